namespace Install
{
    partial class InstallFrom
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallFrom));
            this.panel_background = new System.Windows.Forms.Panel();
            this.pictureBox_close = new System.Windows.Forms.PictureBox();
            this.label_title = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.expressInstall = new System.Windows.Forms.PictureBox();
            this.label_license = new System.Windows.Forms.Label();
            this.checkBox_license = new MyCheckBox();
            this.button_custom = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox_return = new System.Windows.Forms.PictureBox();
            this.pictureBox_setup = new System.Windows.Forms.PictureBox();
            this.pictureBox_file = new System.Windows.Forms.PictureBox();
            this.checkBox_startUp = new MyCheckBox();
            this.checkBox_startMenu = new MyCheckBox();
            this.checkBox_startBar = new MyCheckBox();
            this.label_diskSpace = new System.Windows.Forms.Label();
            this.textBox_path = new System.Windows.Forms.TextBox();
            this.label_tips = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label_size = new System.Windows.Forms.Label();
            this.label_value = new System.Windows.Forms.Label();
            this.label_downTips = new System.Windows.Forms.Label();
            this.downloadBar = new System.Windows.Forms.ProgressBar();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pictureBox_complete = new System.Windows.Forms.PictureBox();
            this.panel_background.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expressInstall)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_return)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_setup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_file)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_complete)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_background
            // 
            this.panel_background.BackgroundImage = global::Install.Properties.Resources.background1;
            this.panel_background.Controls.Add(this.pictureBox_close);
            this.panel_background.Controls.Add(this.label_title);
            this.panel_background.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel_background.Location = new System.Drawing.Point(0, 0);
            this.panel_background.Name = "panel_background";
            this.panel_background.Size = new System.Drawing.Size(586, 301);
            this.panel_background.TabIndex = 1;
            this.panel_background.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Panel_background_MouseDown);
            // 
            // pictureBox_close
            // 
            this.pictureBox_close.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_close.Image = global::Install.Properties.Resources.close_press;
            this.pictureBox_close.Location = new System.Drawing.Point(554, 0);
            this.pictureBox_close.Name = "pictureBox_close";
            this.pictureBox_close.Size = new System.Drawing.Size(32, 32);
            this.pictureBox_close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_close.TabIndex = 2;
            this.pictureBox_close.TabStop = false;
            this.pictureBox_close.Click += new System.EventHandler(this.PictureBox_close_Click);
            this.pictureBox_close.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_close_MouseDown);
            this.pictureBox_close.MouseEnter += new System.EventHandler(this.PictureBox_close_MouseEnter);
            this.pictureBox_close.MouseLeave += new System.EventHandler(this.PictureBox_close_MouseLeave);
            this.pictureBox_close.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_close_MouseUp);
            // 
            // label_title
            // 
            this.label_title.AutoSize = true;
            this.label_title.BackColor = System.Drawing.Color.Transparent;
            this.label_title.Font = new System.Drawing.Font("微软雅黑", 13F, System.Drawing.FontStyle.Bold);
            this.label_title.ForeColor = System.Drawing.Color.White;
            this.label_title.Location = new System.Drawing.Point(9, 9);
            this.label_title.Name = "label_title";
            this.label_title.Size = new System.Drawing.Size(84, 25);
            this.label_title.TabIndex = 0;
            this.label_title.Text = "游戏盒子";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.expressInstall);
            this.panel1.Controls.Add(this.label_license);
            this.panel1.Controls.Add(this.checkBox_license);
            this.panel1.Controls.Add(this.button_custom);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 301);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(586, 141);
            this.panel1.TabIndex = 2;
            // 
            // expressInstall
            // 
            this.expressInstall.Image = global::Install.Properties.Resources.expressInstall;
            this.expressInstall.Location = new System.Drawing.Point(192, 31);
            this.expressInstall.Name = "expressInstall";
            this.expressInstall.Size = new System.Drawing.Size(200, 58);
            this.expressInstall.TabIndex = 18;
            this.expressInstall.TabStop = false;
            this.expressInstall.Click += new System.EventHandler(this.ExpressInstall_Click);
            this.expressInstall.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExpressInstall_MouseDown);
            this.expressInstall.MouseEnter += new System.EventHandler(this.ExpressInstall_MouseEnter);
            this.expressInstall.MouseLeave += new System.EventHandler(this.ExpressInstall_MouseLeave);
            // 
            // label_license
            // 
            this.label_license.AutoSize = true;
            this.label_license.ForeColor = System.Drawing.Color.FromArgb(47, 186, 66);
            this.label_license.Location = new System.Drawing.Point(156, 119);
            this.label_license.Name = "label_license";
            this.label_license.Size = new System.Drawing.Size(101, 12);
            this.label_license.TabIndex = 13;
            this.label_license.Text = "《许可使用协议》";
            this.label_license.Click += new System.EventHandler(this.Label_license_Click);
            this.label_license.MouseEnter += new System.EventHandler(this.Label_license_MouseEnter);
            this.label_license.MouseLeave += new System.EventHandler(this.Label_license_MouseLeave);
            // 
            // checkBox_license
            // 
            this.checkBox_license.AutoSize = true;
            this.checkBox_license.BorderBgColor = System.Drawing.Color.FromArgb(232, 233, 237);
            this.checkBox_license.Checked = true;
            this.checkBox_license.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_license.FontColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.checkBox_license.Location = new System.Drawing.Point(5, 116);
            this.checkBox_license.Name = "checkBox_license";
            this.checkBox_license.Size = new System.Drawing.Size(156, 16);
            this.checkBox_license.TabIndex = 15;
            this.checkBox_license.Text = "我已阅读并同意游戏盒子";
            this.checkBox_license.UseVisualStyleBackColor = true;
            this.checkBox_license.CheckedChanged += new System.EventHandler(this.CheckBox_license_CheckedChanged);
            // 
            // button_custom
            // 
            this.button_custom.AutoSize = true;
            this.button_custom.BackColor = System.Drawing.Color.Transparent;
            this.button_custom.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.button_custom.FlatAppearance.BorderSize = 0;
            this.button_custom.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.button_custom.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.button_custom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_custom.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.button_custom.ForeColor = System.Drawing.Color.FromArgb(49, 143, 237);
            this.button_custom.Image = global::Install.Properties.Resources.next;
            this.button_custom.Location = new System.Drawing.Point(470, 107);
            this.button_custom.Name = "button_custom";
            this.button_custom.Size = new System.Drawing.Size(110, 30);
            this.button_custom.TabIndex = 14;
            this.button_custom.Text = "自定义安装";
            this.button_custom.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.button_custom.UseVisualStyleBackColor = false;
            this.button_custom.Click += new System.EventHandler(this.Button_custom_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox_return);
            this.panel2.Controls.Add(this.pictureBox_setup);
            this.panel2.Controls.Add(this.pictureBox_file);
            this.panel2.Controls.Add(this.checkBox_startUp);
            this.panel2.Controls.Add(this.checkBox_startMenu);
            this.panel2.Controls.Add(this.checkBox_startBar);
            this.panel2.Controls.Add(this.label_diskSpace);
            this.panel2.Controls.Add(this.textBox_path);
            this.panel2.Controls.Add(this.label_tips);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 301);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(586, 141);
            this.panel2.TabIndex = 17;
            this.panel2.Visible = false;
            // 
            // pictureBox_return
            // 
            this.pictureBox_return.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_return.Image = global::Install.Properties.Resources._return;
            this.pictureBox_return.Location = new System.Drawing.Point(480, 102);
            this.pictureBox_return.Name = "pictureBox_return";
            this.pictureBox_return.Size = new System.Drawing.Size(100, 30);
            this.pictureBox_return.TabIndex = 15;
            this.pictureBox_return.TabStop = false;
            this.pictureBox_return.Click += new System.EventHandler(this.PictureBox_return_Click);
            this.pictureBox_return.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_return_MouseDown);
            this.pictureBox_return.MouseEnter += new System.EventHandler(this.PictureBox_return_MouseEnter);
            this.pictureBox_return.MouseLeave += new System.EventHandler(this.PictureBox_return_MouseLeave);
            // 
            // pictureBox_setup
            // 
            this.pictureBox_setup.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_setup.Image = global::Install.Properties.Resources.setup;
            this.pictureBox_setup.Location = new System.Drawing.Point(377, 102);
            this.pictureBox_setup.Name = "pictureBox_setup";
            this.pictureBox_setup.Size = new System.Drawing.Size(100, 30);
            this.pictureBox_setup.TabIndex = 14;
            this.pictureBox_setup.TabStop = false;
            this.pictureBox_setup.Click += new System.EventHandler(this.ExpressInstall_Click);
            this.pictureBox_setup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_setup_MouseDown);
            this.pictureBox_setup.MouseEnter += new System.EventHandler(this.PictureBox_setup_MouseEnter);
            this.pictureBox_setup.MouseLeave += new System.EventHandler(this.PictureBox_setup_MouseLeave);
            // 
            // pictureBox_file
            // 
            this.pictureBox_file.Image = global::Install.Properties.Resources.file;
            this.pictureBox_file.Location = new System.Drawing.Point(481, 28);
            this.pictureBox_file.Name = "pictureBox_file";
            this.pictureBox_file.Size = new System.Drawing.Size(100, 30);
            this.pictureBox_file.TabIndex = 13;
            this.pictureBox_file.TabStop = false;
            this.pictureBox_file.Click += new System.EventHandler(this.PictureBox_file_Click);
            this.pictureBox_file.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_file_MouseDown);
            this.pictureBox_file.MouseEnter += new System.EventHandler(this.PictureBox_file_MouseEnter);
            this.pictureBox_file.MouseLeave += new System.EventHandler(this.PictureBox_file_MouseLeave);
            // 
            // checkBox_startUp
            // 
            this.checkBox_startUp.AutoSize = true;
            this.checkBox_startUp.BorderBgColor = System.Drawing.Color.FromArgb(232, 233, 237);
            this.checkBox_startUp.FontColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.checkBox_startUp.Location = new System.Drawing.Point(254, 94);
            this.checkBox_startUp.Name = "checkBox_startUp";
            this.checkBox_startUp.Size = new System.Drawing.Size(96, 16);
            this.checkBox_startUp.TabIndex = 9;
            this.checkBox_startUp.Text = "添加开机启动";
            this.checkBox_startUp.UseVisualStyleBackColor = true;
            // 
            // checkBox_startMenu
            // 
            this.checkBox_startMenu.AutoSize = true;
            this.checkBox_startMenu.BorderBgColor = System.Drawing.Color.FromArgb(232, 233, 237);
            this.checkBox_startMenu.FontColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.checkBox_startMenu.Location = new System.Drawing.Point(128, 94);
            this.checkBox_startMenu.Name = "checkBox_startMenu";
            this.checkBox_startMenu.Size = new System.Drawing.Size(120, 16);
            this.checkBox_startMenu.TabIndex = 8;
            this.checkBox_startMenu.Text = "添加菜单快捷方式";
            this.checkBox_startMenu.UseVisualStyleBackColor = true;
            // 
            // checkBox_startBar
            // 
            this.checkBox_startBar.AutoSize = true;
            this.checkBox_startBar.BorderBgColor = System.Drawing.Color.FromArgb(232, 233, 237);
            this.checkBox_startBar.FontColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.checkBox_startBar.Location = new System.Drawing.Point(14, 94);
            this.checkBox_startBar.Name = "checkBox_startBar";
            this.checkBox_startBar.Size = new System.Drawing.Size(108, 16);
            this.checkBox_startBar.TabIndex = 7;
            this.checkBox_startBar.Text = "添加快捷启动栏";
            this.checkBox_startBar.UseVisualStyleBackColor = true;
            // 
            // label_diskSpace
            // 
            this.label_diskSpace.AutoSize = true;
            this.label_diskSpace.ForeColor = System.Drawing.Color.FromArgb(158, 158, 158);
            this.label_diskSpace.Location = new System.Drawing.Point(12, 61);
            this.label_diskSpace.Name = "label_diskSpace";
            this.label_diskSpace.Size = new System.Drawing.Size(107, 12);
            this.label_diskSpace.TabIndex = 6;
            this.label_diskSpace.Text = "E盘可用空间为0M。";
            // 
            // textBox_path
            // 
            this.textBox_path.BackColor = System.Drawing.Color.White;
            this.textBox_path.Font = new System.Drawing.Font("宋体", 12F);
            this.textBox_path.Location = new System.Drawing.Point(14, 30);
            this.textBox_path.Name = "textBox_path";
            this.textBox_path.Size = new System.Drawing.Size(463, 26);
            this.textBox_path.TabIndex = 5;
            this.textBox_path.TextChanged += new System.EventHandler(this.TextBox_path_TextChanged);
            // 
            // label_tips
            // 
            this.label_tips.AutoSize = true;
            this.label_tips.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_tips.Location = new System.Drawing.Point(12, 12);
            this.label_tips.Name = "label_tips";
            this.label_tips.Size = new System.Drawing.Size(65, 12);
            this.label_tips.TabIndex = 4;
            this.label_tips.Text = "安装位置：";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label_size);
            this.panel3.Controls.Add(this.label_value);
            this.panel3.Controls.Add(this.label_downTips);
            this.panel3.Controls.Add(this.downloadBar);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 301);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(586, 141);
            this.panel3.TabIndex = 13;
            this.panel3.Visible = false;
            // 
            // label_size
            // 
            this.label_size.AutoSize = true;
            this.label_size.ForeColor = System.Drawing.Color.FromArgb(122, 122, 122);
            this.label_size.Location = new System.Drawing.Point(549, 82);
            this.label_size.Name = "label_size";
            this.label_size.Size = new System.Drawing.Size(17, 12);
            this.label_size.TabIndex = 7;
            this.label_size.Text = "0M";
            // 
            // label_value
            // 
            this.label_value.AutoSize = true;
            this.label_value.ForeColor = System.Drawing.Color.FromArgb(122, 122, 122);
            this.label_value.Location = new System.Drawing.Point(286, 82);
            this.label_value.Name = "label_value";
            this.label_value.Size = new System.Drawing.Size(17, 12);
            this.label_value.TabIndex = 6;
            this.label_value.Text = "0%";
            // 
            // label_downTips
            // 
            this.label_downTips.AutoSize = true;
            this.label_downTips.ForeColor = System.Drawing.Color.FromArgb(122, 122, 122);
            this.label_downTips.Location = new System.Drawing.Point(20, 82);
            this.label_downTips.Name = "label_downTips";
            this.label_downTips.Size = new System.Drawing.Size(161, 12);
            this.label_downTips.TabIndex = 5;
            this.label_downTips.Text = "正在为你下载安装包，请稍后";
            // 
            // downloadBar
            // 
            this.downloadBar.BackColor = System.Drawing.Color.White;
            this.downloadBar.Location = new System.Drawing.Point(20, 53);
            this.downloadBar.Name = "downloadBar";
            this.downloadBar.Size = new System.Drawing.Size(546, 22);
            this.downloadBar.Step = 1;
            this.downloadBar.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.pictureBox_complete);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 301);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(586, 141);
            this.panel4.TabIndex = 8;
            this.panel4.Visible = false;
            // 
            // pictureBox_complete
            // 
            this.pictureBox_complete.Image = global::Install.Properties.Resources.complete;
            this.pictureBox_complete.Location = new System.Drawing.Point(192, 31);
            this.pictureBox_complete.Name = "pictureBox_complete";
            this.pictureBox_complete.Size = new System.Drawing.Size(200, 58);
            this.pictureBox_complete.TabIndex = 1;
            this.pictureBox_complete.TabStop = false;
            this.pictureBox_complete.Click += new System.EventHandler(this.PictureBox_complete_Click);
            this.pictureBox_complete.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_complete_MouseDown);
            this.pictureBox_complete.MouseEnter += new System.EventHandler(this.PictureBox_complete_MouseEnter);
            this.pictureBox_complete.MouseLeave += new System.EventHandler(this.PictureBox_complete_MouseLeave);
            // 
            // InstallFrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(586, 442);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel_background);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InstallFrom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "游戏盒子安装";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InstallFrom_FormClosing);
            this.Load += new System.EventHandler(this.InstallFrom_Load);
            this.panel_background.ResumeLayout(false);
            this.panel_background.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_close)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expressInstall)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_return)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_setup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_file)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_complete)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel_background;
        private System.Windows.Forms.PictureBox pictureBox_close;
        private System.Windows.Forms.Label label_title;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button_custom;
        private System.Windows.Forms.Label label_license;
        private MyCheckBox checkBox_license;
        private System.Windows.Forms.Panel panel2;
        private MyCheckBox checkBox_startBar;
        private System.Windows.Forms.Label label_diskSpace;
        private System.Windows.Forms.TextBox textBox_path;
        private System.Windows.Forms.Label label_tips;
        private MyCheckBox checkBox_startUp;
        private MyCheckBox checkBox_startMenu;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label_size;
        private System.Windows.Forms.Label label_value;
        private System.Windows.Forms.Label label_downTips;
        private System.Windows.Forms.ProgressBar downloadBar;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox expressInstall;
        private System.Windows.Forms.PictureBox pictureBox_file;
        private System.Windows.Forms.PictureBox pictureBox_setup;
        private System.Windows.Forms.PictureBox pictureBox_return;
        private System.Windows.Forms.PictureBox pictureBox_complete;
    }
}
