/*
 * Runs a borderless WinForms setup wizard whose docked panels stand in for pages: panel1 is the
 * start page, panel2 the custom-path page, panel3 the progress page and panel4 the finish page,
 * and ShowPanel makes exactly one visible. Installing runs a chain of WebClient downloads: if
 * needed, the .NET Framework installer, then the VC 2013 runtime, then the package zip, then a
 * config file. Each completion handler starts the next step or calls InstallAbort. Unpacking and
 * the VC wait run on background threads and report back through InvokeIfNeeded. InstallComplete
 * then writes the uninstall registry entry, the shortcuts and the browser emulation value.
 */
namespace Install
{
    using Properties;
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Security.AccessControl;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Utils;
    using Microsoft.Win32;

    
    public partial class InstallFrom : Form
    {
        /// <summary>
        /// Folder name appended to any chosen base folder; Load sets it to channelName plus a fixed
        /// suffix when it is null or empty.
        /// </summary>
        private string installFolderName;
        /// <summary>
        /// Copied from Application.ProductName in Load and used as the uninstall registry subkey
        /// name, the shortcut file names and the Run value name.
        /// </summary>
        private string _productName;
        /// <summary>
        /// Set first by InitInstallPath, then by every edit of textBox_path; InitCatalog adds a
        /// trailing backslash, which later concatenations such as + "Uninstall.exe" depend on.
        /// </summary>
        private string _installPath;
        /// <summary>
        /// Per-run download folder under %TEMP%, ending in a backslash; InstallFrom_FormClosing
        /// deletes it with its contents.
        /// </summary>
        private string _tempPath;
        /// <summary>
        /// Temp location of the downloaded config file, set in client_DownloadFileCompleted and
        /// read again when that download finishes.
        /// </summary>
        private string _tempConfFilePath;

        // 移动Form
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// Used with the constants below to hand a mouse-down to the system's window-move loop.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// WM_SYSCOMMAND is sent with wParam SC_MOVE + HTCAPTION, that is 0xF010 + 0x0002 = 0xF012,
        /// so the drag behaves like a drag on a title bar, which this borderless form lacks.
        /// </summary>
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        [DllImport("User32.dll")]
        private static extern IntPtr WindowFromPoint(Point p);
        /// <summary>
        /// Window handle to move, looked up once on the first drag and then reused.
        /// </summary>
        private IntPtr moveObject = IntPtr.Zero;

        public InstallFrom()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Order matters here: _productName and installFolderName must be set before
        /// InitInstallPath, which builds its registry key and default folder from them, and
        /// _tempPath must be set before any download starts.
        /// </summary>
        private void InstallFrom_Load(object sender, EventArgs e)
        {
            this._productName = Application.ProductName;
            this.label_title.Text = _productName;

            if (this.installFolderName == null || this.installFolderName == string.Empty)
            {
                installFolderName = this.channelName + "GameBox";
            }

            // Adds the agent segment to the configured base URL; the config download later appends
            // channelName + ".xml". This runs on each Load, so the segment is added once per form.
            this.confFileDownUrl = confFileDownUrl + agentName + "/";
            this._installPath = this.InitInstallPath();
            this._tempPath = System.Environment.GetEnvironmentVariable("TEMP") + "\\" + tempFolderName + "\\";
            // Setting Text fires TextBox_path_TextChanged, which copies the path into _installPath
            // and runs the disk-space check before the user clicks anything.
            this.textBox_path.Text = this._installPath;

            // Quick Launch and Start Menu shortcuts default to on; the startup entry defaults to
            // off.
            this.checkBox_startBar.Checked = true;
            this.checkBox_startMenu.Checked = true;
            this.checkBox_startUp.Checked = false;
        }

        /// <summary>
        /// Reuses the InstallLocation from an earlier install's uninstall entry; otherwise it picks
        /// the first existing base folder from D:\, %systemdrive%\Program Files (x86)\ and
        /// %systemdrive%\Program Files\, and appends installFolderName.
        /// </summary>
        private string InitInstallPath()
        {
            string installPath = string.Empty;
            try
            {
                // The key is opened for writing; a missing key makes OpenSubKey return null, and
                // the exception from GetValue is swallowed, leaving installPath empty so the
                // fallback runs.
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(this.GetRegUninstallLocal() + this._productName, true))
                {
                    installPath = registryKey.GetValue("InstallLocation", installPath).ToString();
                }
            }
            catch
            {
            }
            if (string.IsNullOrEmpty(installPath))
            {
                installPath = "D:\\";
                // Example: with no D: drive and systemdrive C:, the check fails and the path
                // becomes C:\Program Files (x86)\ if that exists, else C:\Program Files\; the last
                // choice is not checked for existence.
                if (!Directory.Exists(installPath))
                {
                    installPath = System.Environment.ExpandEnvironmentVariables("%systemdrive%") + "\\Program Files (x86)\\";
                    if (!Directory.Exists(installPath))
                    {
                        installPath = System.Environment.ExpandEnvironmentVariables("%systemdrive%") + "\\Program Files\\";
                    }
                }
                // Path.Combine adds the separator, e.g. D:\ + folder name gives D:\<folder>, with
                // no trailing backslash until InitCatalog.
                installPath = Path.Combine(installPath, this.installFolderName);
            }
            return installPath;
        }

        /// <summary>
        /// Lets the user drag the form by its header panel.
        /// </summary>
        private void Panel_background_MouseDown(object sender, MouseEventArgs e)
        {
            // Uses the parent's handle when the form is hosted in another window, otherwise the
            // form's own handle.
            if (this.moveObject == IntPtr.Zero)
                moveObject = Parent == null ? Handle : Parent.Handle;
            // Mouse capture must be released first, or the system move loop started by SendMessage
            // cannot track the mouse.
            ReleaseCapture();
            SendMessage(moveObject, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }

        /// <summary>
        /// Asks for confirmation unless the finish page (panel4) is showing, where it exits at
        /// once.
        /// </summary>
        private void PictureBox_close_Click(object sender, EventArgs e)
        {
            if (!this.panel4.Visible)
            {
                if (System.Windows.Forms.MessageBox.Show("你确定要退出\"" + this._productName + "\"安装程序", this._productName + "安装", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
            }
            Application.Exit();
        }

        /// <summary>
        /// Hover, leave and press handlers below only swap images from Resources; no MouseUp
        /// handler restores the hover image, so a pressed image stays until the mouse leaves.
        /// </summary>
        private void PictureBox_close_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox_close.Image = Resources.close_hover;
        }

        private void PictureBox_close_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox_close.Image = Resources.close;
        }

        /// <summary>
        /// Moves the image down 1 pixel for a pressed look; MouseUp moves it back, so the two must
        /// stay paired.
        /// </summary>
        private void PictureBox_close_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBox_close.Image = Resources.close_press;
            this.pictureBox_close.Location = new Point(this.pictureBox_close.Location.X, this.pictureBox_close.Location.Y + 1);
        }

        private void PictureBox_close_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBox_close.Location = new Point(this.pictureBox_close.Location.X, this.pictureBox_close.Location.Y - 1);
        }

        /// <summary>
        /// Image swaps for the folder-browse button.
        /// </summary>
        private void PictureBox_file_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox_file.Image = Resources.file_hover;
        }

        private void PictureBox_file_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox_file.Image = Resources.file;
        }

        private void PictureBox_file_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBox_file.Image = Resources.file_press;
        }

        /// <summary>
        /// Image swaps for the install button on the custom page, whose Click is wired to
        /// ExpressInstall_Click.
        /// </summary>
        private void PictureBox_setup_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox_setup.Image = Resources.setup_hover;
        }

        private void PictureBox_setup_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox_setup.Image = Resources.setup;
        }

        private void PictureBox_setup_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBox_setup.Image = Resources.setup_press;
        }

        private void PictureBox_return_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox_return.Image = Resources.return_hover;
        }

        private void PictureBox_return_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox_return.Image = Resources._return;
        }

        private void PictureBox_return_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBox_return.Image = Resources.return_press;
        }

        /// <summary>
        /// Image swaps for the install button on the start page.
        /// </summary>
        private void ExpressInstall_MouseEnter(object sender, EventArgs e)
        {
            this.expressInstall.Image = Resources.expressInstall_hover;
        }

        private void ExpressInstall_MouseLeave(object sender, EventArgs e)
        {
            this.expressInstall.Image = Resources.expressInstall;
        }

        private void ExpressInstall_MouseDown(object sender, MouseEventArgs e)
        {
            this.expressInstall.Image = Resources.expressInstall_press;
        }

        /// <summary>
        /// Image swaps for the button on the finish page.
        /// </summary>
        private void PictureBox_complete_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox_complete.Image = Resources.complete_hover;
        }

        private void PictureBox_complete_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox_complete.Image = Resources.complete;
        }

        private void PictureBox_complete_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBox_complete.Image = Resources.complete_press;
        }

        /// <summary>
        /// Opens the custom-path page; it is only enabled while the license box is checked.
        /// </summary>
        private void Button_custom_Click(object sender, EventArgs e)
        {
            this.ShowPanel(this.panel2);
        }

        private void PictureBox_return_Click(object sender, EventArgs e)
        {
            this.ShowPanel(this.panel1);
        }

        /// <summary>
        /// Handles both install buttons. Nothing happens when the last disk check left
        /// _installStatus false. Otherwise it stops running copies of the program, removes the old
        /// uninstall entry, switches to the progress page and starts the download chain.
        /// </summary>
        private void ExpressInstall_Click(object sender, EventArgs e)
        {
            if (this._installStatus)
            {
                //关闭进程
                foreach (Process process in Process.GetProcessesByName(MiscUtils.GetFileName(this.productExeName)))
                {
                    // GetProcessesByName expects a name without extension, hence
                    // MiscUtils.GetFileName on the exe name.
                    process.Kill();
                }
                //删除注册表
                try
                {
                    // The DeleteSubKey call passes false, so a missing subkey is not an error;
                    // other failures are swallowed.
                    using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(GetRegUninstallLocal(), true))
                    {
                        registryKey.DeleteSubKey(this._productName, false);
                    }
                }
                catch
                {
                }
                // Close stays hidden during install; InstallAbort and InstallComplete make it
                // visible again.
                this.pictureBox_close.Visible = false;
                this.ShowPanel(this.panel3);
                //开始安装
                this.InstallProgram();
            }
        }

        /// <summary>
        /// Lets the user choose a base folder, then appends installFolderName, e.g. E:\Apps gives
        /// E:\Apps\&lt;folder&gt;.
        /// </summary>
        private void PictureBox_file_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog
            {
                Description = "浏览文件夹"
            };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (string.IsNullOrEmpty(dialog.SelectedPath))
                {
                    MessageBox.Show(this, "文件夹路径不能为空", "系统提示");
                }
                else
                {
                    // Assigning Text triggers TextChanged and therefore a new disk-space check.
                    this.textBox_path.Text = Path.Combine(dialog.SelectedPath, this.installFolderName);
                }
            }
        }
        // 获取磁盘可用空间
        private void GetDiskFreeSpace()
        {
            string strDisk = "";
            long diskFreeSpace = 0L;
            string diskTips;
            // The drive letter is everything before the first colon, e.g. "d:\Games" gives index 1
            // and "D". A path with no colon keeps 0 MB and fails the check below.
            int index = this._installPath.IndexOf(':', 0);
            if (index != -1)
            {
                strDisk = this._installPath.Substring(0, index).ToUpper();
                // Bytes to MB by dividing by 1024 twice, e.g. 5,368,709,120 bytes gives 5120.
                diskFreeSpace = MiscUtils.GetHardDiskFreeSpace(strDisk) / 0x400L / 0x400L;
            }

            // At least 100 MB lets ExpressInstall_Click proceed. Below that it shows a message
            // box, and since this runs on every TextChanged, it shows one for each keystroke that
            // leaves the path failing.
            if (diskFreeSpace >= 100L)
            {
                diskTips = strDisk + "盘可用空间为" + diskFreeSpace.ToString() + "M。";
                this._installStatus = true;
            }
            else
            {
                diskTips = "磁盘不足100M或者不存在,请更换磁盘";
                MessageBox.Show(diskTips, "系统提示");
                this._installStatus = false;
            }
            this.label_diskSpace.Text = diskTips;
        }

        private void TextBox_path_TextChanged(object sender, EventArgs e)
        {
            this._installPath = this.textBox_path.Text;
            this.GetDiskFreeSpace();
        }

        /// <summary>
        /// Relies on the trailing backslash added by InitCatalog to join folder and exe name, then
        /// closes the installer.
        /// </summary>
        private void PictureBox_complete_Click(object sender, EventArgs e)
        {
            Process.Start(this._installPath + this.productExeName);
            Application.Exit();
        }

        /// <summary>
        /// Checks connectivity first; InitCatalog has to run before StartInstall because every
        /// download writes into _tempPath.
        /// </summary>
        private void InstallProgram()
        {
            if (isConnected())
            {
                this.InitCatalog(); //创建文件夹
                this.StartInstall();
            }
            else
            {
                this.InstallAbort("网络异常!");
            }
        }

        // 安装中止：提示，回到首页并显示关闭按钮
        private void InstallAbort(string text)
        {
            System.Windows.Forms.MessageBox.Show(text, "系统提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            this.pictureBox_close.Visible = true;
            // Leaving panel3 also tells ReleaseImport not to finish, since it checks
            // panel3.Visible.
            this.ShowPanel(this.panel1);
        }

        // 下载出错或被取消：中止安装
        private bool DownloadFailed(AsyncCompletedEventArgs e)
        {
            // Both an error and a cancellation count as failure; callers return at once when this
            // is true.
            bool failed = e.Error != null || e.Cancelled;
            if (failed)
            {
                this.InstallAbort("网络异常!");
            }
            return failed;
        }
        /// <summary>
        /// Returns true only when a subkey named exactly "12.0" exists under the 32-bit view of the
        /// VC servicing key; any exception, including the one thrown when the key is missing, gives
        /// false.
        /// </summary>
        public bool IsInstallVc2013x86()
        {
            {
                try
                {
                    using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\DevDiv\VC\Servicing\"))
                    {
                        foreach (var keyName in key.GetSubKeyNames())
                        {
                            if (keyName == "12.0")
                            {
                                return true;
                            }
                        }
                    }

                }
                catch
                {
                }
                return false;
            }
        }
        /// <summary>
        /// Finds the largest Version value under the NDP key's v* subkeys and compares it to
        /// version as text by ordinal order, not by number. For example, "4.8.04084" &gt; "4" is
        /// true because it extends the same prefix, "3.5.30729" gives false, and exactly "4" gives
        /// false.
        /// </summary>
        private bool IsInstallNet4(string version = "4")
        {
            String maxVersion = "0";
            using (RegistryKey NDP = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                // 遍历NDP下的所有子键
                foreach (var versionKeyName in NDP.GetSubKeyNames())
                {
                    // Only v-prefixed subkeys are version entries; other children are skipped.
                    if (versionKeyName.StartsWith("v"))
                    {
                        var versionKey = NDP.OpenSubKey(versionKeyName);
                        //获取.NET Framework的安装程序中指定的版本
                        var currentKeyVersion = (string)versionKey.GetValue("Version", "");
                        if (string.CompareOrdinal(currentKeyVersion, maxVersion) > 0)
                            maxVersion = currentKeyVersion;
                        //当vX.X下没有Version的时候遍历子键
                        if ((currentKeyVersion == ""))
                        {
                            // Some version keys keep Version only in their child keys, so those
                            // are checked too when the parent has none.
                            foreach (string subKeyName in versionKey.GetSubKeyNames())
                            {
                                currentKeyVersion = (string)versionKey.OpenSubKey(subKeyName).GetValue("Version", "");
                                if (string.CompareOrdinal(currentKeyVersion, maxVersion) > 0)
                                    maxVersion = currentKeyVersion;
                            }
                        }
                    }
                }
            }
            return string.CompareOrdinal(maxVersion, version) > 0;
        }
        /// <summary>
        /// Resets the progress page for a new step: caption, size label (default "0M"), percent
        /// text and bar all go back to the start.
        /// </summary>
        private void SetTipsText(string downTips, string labelSize = "0M")
        {
            this.label_downTips.Text = downTips;
            label_size.Text = labelSize;
            label_value.Text = "0%";
            this.downloadBar.Value = 0;
        }
        /// <summary>
        /// First step of the chain: whichever prerequisite is missing is downloaded first, and its
        /// completion handler carries on; with both present it goes straight to the package.
        /// </summary>
        private void StartInstall()
        {
            if (!this.IsInstallNet4("4"))
            {
                this.SetTipsText("正在安装环境，请稍后...");
                using (var webClient = new WebClient())
                {
                    webClient.DownloadProgressChanged += client_DownloadNetProgressChanged;
                    webClient.DownloadFileCompleted += client_DownloadNetCompleted;
                    // Saved under the temp folder using the URL's file name, which the completion
                    // handler uses again to find the installer.
                    webClient.DownloadFileAsync(new Uri(this.netDownUrl), this._tempPath + MiscUtils.GetUrlFileName(this.netDownUrl));
                }
            }
            else if (!this.IsInstallVc2013x86())
            {
                using (var webClient = new WebClient())
                {
                    SetTipsText("正在安装VC环境，请稍后...");
                    webClient.DownloadProgressChanged += client_DownloadVCProgressChanged;
                    webClient.DownloadFileCompleted += client_DownloadVCCompleted;
                    webClient.DownloadFileAsync(new Uri(this.vc2013DownUrl), this._tempPath + MiscUtils.GetUrlFileName(this.vc2013DownUrl));
                }
            }
            else
            {
                SetTipsText("正在为你下载安装包，请稍后");
                this.StartDownPackage();
            }

        }
        /// <summary>
        /// Adds a trailing backslash when neither separator ends the path, e.g. D:\Box becomes
        /// D:\Box\, then creates the temp and install folders if they are missing.
        /// </summary>
        private void InitCatalog()
        {
            // 拼出最终安装的的文件完整路径
            string lastChar = this._installPath.Substring(this._installPath.Length - 1, 1);
            if (!lastChar.Equals("\\") && !lastChar.Equals("/"))
            {
                this._installPath += "\\";
            }
            if (!Directory.Exists(this._tempPath))
            {
                Directory.CreateDirectory(this._tempPath);
            }
            if (!Directory.Exists(this._installPath))
            {
                Directory.CreateDirectory(this._installPath);
            }
        }
        /// <summary>
        /// /进度条设置进度值
        /// </summary>
        /// <param name="value"></param>
        private void SetProgressBar(int value)
        {
            // The designer leaves Minimum and Maximum at their defaults of 0 and 100, so value
            // must stay in that range or the setter throws.
            this.downloadBar.Value = value;
            this.label_value.Text = value.ToString() + "%";
        }

        /// <summary>
        /// Progress is held below 90 so the bar does not fill while the runtime still has to be
        /// installed; SetProgressBar(100) follows the install. Size is whole MB, e.g. 73,400,320
        /// bytes gives 70M.
        /// </summary>
        private void client_DownloadNetProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            label_size.Text = (e.TotalBytesToReceive / 1024 / 1024) + "M";
            if(e.ProgressPercentage < 90)
            {
                this.SetProgressBar(e.ProgressPercentage);
            }
        }

        /// <summary>
        /// Same 90% hold as the .NET download, for the VC runtime; the wait thread sets 100 when it
        /// is done.
        /// </summary>
        private void client_DownloadVCProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            label_size.Text = (e.TotalBytesToReceive / 1024 / 1024) + "M";
            if (e.ProgressPercentage < 90)
            {
                this.SetProgressBar(e.ProgressPercentage);
            }
        }

        /// <summary>
        /// The package download shows its full percentage.
        /// </summary>
        private void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            label_size.Text = (e.TotalBytesToReceive / 1024 / 1024) + "M";
            this.SetProgressBar(e.ProgressPercentage);
        }

        /// <summary>
        /// Downloads downUrl + packageName into the temp folder; client_DownloadFileCompleted
        /// continues from there.
        /// </summary>
        private void StartDownPackage()
        {
            SetTipsText("正在为你下载安装包，请稍后");
            //开始下载
            using (var webClient = new WebClient())
            {
                webClient.DownloadProgressChanged += client_DownloadProgressChanged;
                webClient.DownloadFileCompleted += client_DownloadFileCompleted;
                webClient.DownloadFileAsync(new Uri(this.downUrl + packageName), this._tempPath + packageName);
            }
        }

        /// <summary>
        /// Runs the downloaded .NET installer and blocks the UI thread until it exits, then
        /// re-reads the registry; while .NET 4 is still missing, it offers a retry or quits the
        /// application.
        /// </summary>
        private void client_DownloadNetCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (this.DownloadFailed(e))
                return;
            string netPath = this._tempPath + MiscUtils.GetUrlFileName(this.netDownUrl);
            // 运行net4.0
            Process installProcess = Process.Start(netPath);
            if (installProcess != null)
            {
               installProcess.WaitForExit();
            }
            while (!IsInstallNet4("4"))
            {/* 安装失败提示重新安装或者退出*/
                if(MessageBox.Show("安装异常退出,是否重新安装", "系统提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) ==DialogResult.OK)
                {
                    Process ps = Process.Start(netPath);
                    if(ps != null)
                    ps.WaitForExit();
                }else
                {
                    // Return is needed because Application.Exit does not stop this method by
                    // itself.
                    Application.Exit();
                    return;
                }
            }
            this.SetProgressBar(100);
            // Continues the chain exactly as StartInstall would after the .NET check.
            if (!IsInstallVc2013x86())
            {
                //安装VC2013
                using (var webClient = new WebClient())
                {
                    SetTipsText("正在安装VC环境，请稍后...", "0M");
                    webClient.DownloadProgressChanged += client_DownloadVCProgressChanged;
                    webClient.DownloadFileCompleted += client_DownloadVCCompleted;
                    webClient.DownloadFileAsync(new Uri(this.vc2013DownUrl), this._tempPath + MiscUtils.GetUrlFileName(this.vc2013DownUrl));
                }
            }
            else
            {
                SetTipsText("正在为你下载安装包，请稍后");
                this.StartDownPackage();
            }
            
        }

        /// <summary>
        /// Starts the VC installer silently with no window, then waits on a background thread so
        /// the UI stays responsive.
        /// </summary>
        private void client_DownloadVCCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (this.DownloadFailed(e))
                return;
            string vcPath = this._tempPath + MiscUtils.GetUrlFileName(this.vc2013DownUrl);
            //// vc2013运行
            Process vcSetup = Process.Start(new ProcessStartInfo(vcPath, "/install /quiet /norestart")
            {
                UseShellExecute = false,
                CreateNoWindow = true
            });
            // Polls every 500 ms until the registry shows the runtime or the installer process has
            // exited, whichever comes first.
            Thread thread = 
                new Thread(() =>
                {
                    while (!IsInstallVc2013x86() && !vcSetup.HasExited)
                    {
                        Thread.Sleep(500);
                    }
                    this.InvokeIfNeeded(
                        () =>
                        {
                            // Checked again because the loop also ends when the installer exits
                            // without installing the runtime.
                            if (!IsInstallVc2013x86())
                            {
                                this.InstallAbort("安装异常退出");
                                return;
                            }
                            this.SetProgressBar(100);
                            this.StartDownPackage();
                        });
                });
            thread.IsBackground = true;
            thread.Start();
           
            
        }

        /// <summary>
        /// After the package arrives, it starts the config download, switches the caption, starts
        /// unpacking and writes the uninstaller from embedded resources; the config download and
        /// the unpack run at the same time.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (this.DownloadFailed(e))
                return;
            this._tempConfFilePath = this._tempPath + encryptedFileName;
            //开始下载
            using (var webClient = new WebClient())
            {
                webClient.DownloadFileCompleted += client_DownloadConfFileCompleted;
                webClient.DownloadFileAsync(
                    new Uri(this.confFileDownUrl + this.channelName + ".xml"), this._tempConfFilePath);
            }
            // Passing an empty size clears the MB label, which has no meaning during unpacking.
            SetTipsText("正在为您安装软件...", "");
            this.StartUnZip();
            //添加卸载
            File.WriteAllBytes(this._installPath + "Uninstall.exe", Resources.Uninst);
        }

        /// <summary>
        /// Hands the downloaded config file, a target path inside the install folder, the element
        /// name "configuration" and keygen to SignXml.FileEncryption.
        /// </summary>
        private void client_DownloadConfFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (this.DownloadFailed(e))
                return;
            SignXml xml = new SignXml();
            xml.FileEncryption(this._tempConfFilePath, this._installPath + this.encryptedFileName, "configuration", this.keygen);
        }

        /// <summary>
        /// Unpacks on a background thread after a 5-second wait. UpNum and ReleaseImport are passed
        /// as Compress callbacks, and both marshal their UI work back through InvokeIfNeeded.
        /// </summary>
        private void StartUnZip()
        {
            Thread thread = new Thread(() =>
            {
                Thread.Sleep(5000);
                string packagePath = this._tempPath + this.packageName;
                Compress compress = new Compress();
                compress.UpNumObj = this.UpNum;
                compress.overD = this.ReleaseImport;
                compress.isRootPath = false;
                compress.Unpack(packagePath, this._installPath, "");
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void UpNum(double index, double num)
        {
            this.InvokeIfNeeded(() =>
            {
                // Example: index 37 of num 120 gives 30.83, which rounds to 31%.
                int percent = (int)Math.Round(index / num * 100.0, 0);
                this.downloadBar.Value = percent;
                this.label_value.Text = percent.ToString() + "%";
            });
        }

        /// <summary>
        /// Waits 5 seconds inside the delegate, which runs on the UI thread, then finishes only if
        /// the progress page is still showing, that is, no abort switched to panel1.
        /// </summary>
        private void ReleaseImport()
        {
            this.InvokeIfNeeded(() =>
            {
                Thread.Sleep(5000);
                if (this.panel3.Visible) // 安装未中止
                    this.InstallComplete();
            });
        }

        /// <summary>
        /// This nested parameterless delegate is what InvokeIfNeeded takes; inside the class it
        /// hides System.Action.
        /// </summary>
        public delegate void Action();
        /// <summary>
        /// 跨线程操作UI
        /// </summary>
        /// <param name="action"></param>
        public void InvokeIfNeeded(Action action)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the action on the UI thread and returns at once, so the
                // caller does not wait for it.
                this.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Registers the program, creates shortcuts and sets browser emulation, then shows the
        /// finish page. GetBrowserVersion throws below IE 7, and then the panel switch does not
        /// happen. On Windows 7 or later the version is capped at 11 (IE 9 gives 9, IE 11 gives
        /// 11); otherwise it is raised to at least 7.
        /// </summary>
        private void InstallComplete()
        {
            RegeditProgram();
            CreateShortcuts();
            var ieVersion = this.GetBrowserVersion();
            if (IfWindowsSupport())
            {
                this.SetWebBrowserFeatures(ieVersion < 11 ? ieVersion : 11);
            }
            else
            {
                this.SetWebBrowserFeatures(ieVersion < 7 ? 7 : ieVersion);
            }
            this.ShowPanel(this.panel4);
            this.panel_background.BackgroundImage = Resources.background2;
            this.pictureBox_close.Visible = true;
        }

        /// <summary>
        /// Creates the product's subkey under the uninstall path, then reopens it for writing to
        /// fill in the values shown in the system's program list; any failure is shown as a message
        /// box.
        /// </summary>
        private void RegeditProgram() {
            try
            {
                // Reads the installed exe, so this only works after unpacking has put it in place.
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(this._installPath + productExeName);
                RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(GetRegUninstallLocal(), true);
                registryKey.CreateSubKey(this._productName);
                registryKey.Close();
                using (registryKey = Registry.LocalMachine.OpenSubKey(GetRegUninstallLocal() + this._productName, true))
                {
                    registryKey.SetValue("DisplayIcon", this._installPath + "Uninstall.exe");
                    registryKey.SetValue("DisplayName", Application.ProductName);
                    registryKey.SetValue("DisplayVersion", fileVersionInfo.FileVersion);
                    // Estimated size in KB as a DWORD, e.g. 52,428,800 bytes gives 51200.
                    registryKey.SetValue("EstimatedSize", MiscUtils.GetDirectoryLength(this._installPath) / 1024, RegistryValueKind.DWord);
                    registryKey.SetValue("InstallLocation", this._installPath);
                    registryKey.SetValue("Publisher", Application.CompanyName);
                    registryKey.SetValue("UninstallString", this._installPath + "Uninstall.exe");
                    registryKey.SetValue("URLInfoAbout", this.companyUrl);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// Writes the embedded license text as UTF-8 into the temp folder on first use, then opens
        /// it with the shell's default handler for .txt.
        /// </summary>
        private void Label_license_Click(object sender, EventArgs e)
        {
            string tempPath = Path.GetTempPath() + this.tempFolderName;
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            tempPath += @"\License.txt";
            // An existing file is reused as is, so it is written only once per temp folder.
            if (!File.Exists(tempPath))
            {
                using (var fs = new FileStream(tempPath, FileMode.Create))
                {
                    byte[] data = Encoding.UTF8.GetBytes(Resources.License);
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                }
            }
            Process.Start(tempPath);
        }

        /// <summary>
        /// Both ways to start installing stay disabled while the license is unchecked.
        /// </summary>
        private void CheckBox_license_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.checkBox_license.Checked)
            {
                this.expressInstall.Enabled = false;
                this.button_custom.Enabled = false;
            }
            else
            {
                this.expressInstall.Enabled = true;
                this.button_custom.Enabled = true;
            }
        }

        /// <summary>
        /// Builds a new underlined Font from the current one on hover; MouseLeave builds the
        /// regular one again.
        /// </summary>
        private void Label_license_MouseEnter(object sender, EventArgs e)
        {
            this.label_license.Font = new Font(this.label_license.Font.FontFamily, this.label_license.Font.Size, FontStyle.Underline);
        }

        private void Label_license_MouseLeave(object sender, EventArgs e)
        {
            this.label_license.Font = new Font(this.label_license.Font.FontFamily, this.label_license.Font.Size, FontStyle.Regular);
        }

        /// <summary>
        /// The desktop shortcut is always created; the Quick Launch, Start Menu and startup entries
        /// depend on the checkboxes on the custom page.
        /// </summary>
        private void CreateShortcuts()
        {
            Shortcut shortcut = new Shortcut
            {
                Path = this._installPath + this.productExeName,
                Arguments = "",
                WorkingDirectory = this._installPath,
                Description = ""
            };
            shortcut.Save(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "\\" + this._productName + ".lnk");
            if (this.checkBox_startBar.Checked || this.checkBox_startMenu.Checked || this.checkBox_startUp.Checked)
            {
                if (this.checkBox_startBar.Checked)
                {
                    // Quick Launch lives under the roaming AppData folder.
                    shortcut.Save(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Internet Explorer\Quick Launch\" + this._productName + ".lnk");
                }
                if (this.checkBox_startMenu.Checked)
                {
                    string startMenuFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Programs) + "\\" + this._productName + "\\";
                    if (!Directory.Exists(startMenuFolder))
                    {
                        Directory.CreateDirectory(startMenuFolder);
                    }
                    shortcut.Save(startMenuFolder + this._productName + ".lnk");
                    // Path is changed to the uninstaller only after the program shortcut has been
                    // saved; any later Save would also point at the uninstaller.
                    shortcut.Path = this._installPath + "Uninstall.exe";
                    shortcut.Save(startMenuFolder + this._productName + "卸载.lnk");
                }
                if (this.checkBox_startUp.Checked)
                {
                    try
                    {
                        // Startup is a per-user Run value holding the quoted exe path and an
                        // /autorun argument; failures are shown, not thrown.
                        using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true))
                        {
                            registryKey.SetValue(this._productName, "\"" + this._installPath + this.productExeName + "\" /autorun");
                        }
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(exception.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the Wow6432Node uninstall path when IntPtr.Size is 8, i.e. when this process is
        /// 64-bit.
        /// </summary>
        private string GetRegUninstallLocal()
        {
            if (this.Is64BitSystem())
            {
                return @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
            }
            return @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        }

        private bool Is64BitSystem()// 判断是操作系统是否是64位的
        {
            return IntPtr.Size == 8;
        }

        /// <summary>
        /// Uses wininet's InternetGetConnectedState; the returned connection flags are ignored.
        /// </summary>
        private bool isConnected()//判断网络是否可用
        {
            int connectionDescription;
            return InternetGetConnectedState(out connectionDescription, 0);
        }

        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int connectionDescription, int reservedValue);

        /// <summary>
        /// Appears in the default folder name and in the config file name fetched from the server.
        /// </summary>
        private string channelName = "drabeza";
        private string agentName = "demoagent";
        /// <summary>
        /// Used to find running processes, launch the program, build shortcuts and key the browser
        /// emulation value.
        /// </summary>
        private string productExeName = "GameBox.exe";
        private string tempFolderName = "gameboxSetup";
        private string packageName = "gamebox.zip";
        /// <summary>
        /// The config file keeps this name both in the temp folder and in the install folder.
        /// </summary>
        private string encryptedFileName = "cfi.dat";
        private string companyUrl = "http://www.gamebox-vendor.example";
        /// <summary>
        /// Passed to SignXml.FileEncryption along with the config file.
        /// </summary>
        private string keygen = "YOUR_16_CHAR_KEY";
        /// <summary>
        /// AppSettings returns null for any key that is absent from the config file.
        /// </summary>
        private string downUrl = ConfigurationManager.AppSettings["downUrl"];
        private string confFileDownUrl = ConfigurationManager.AppSettings["confFileDownUrl"];
        private string netDownUrl = ConfigurationManager.AppSettings["netDownUrl"];
        private string vc2013DownUrl = ConfigurationManager.AppSettings["vc2013DownUrl"];
        /// <summary>
        /// Set by GetDiskFreeSpace; ExpressInstall_Click does nothing while it is false.
        /// </summary>
        private bool _installStatus = true; //安装状态
        /// <summary>
        /// Reads OSVersion: major above 6, or 6 with minor at least 1, counts as supported; 6.1
        /// gives true, 6.0 gives false.
        /// </summary>
        public static bool IfWindowsSupport()//是否支持win6.1以上操作系统
        {
            bool isWin10Plus = System.Environment.OSVersion.Version.Major > 6;
            bool isWin7Plus = System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor >= 1;
            if (!isWin10Plus && !isWin7Plus)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 设置ie浏览器模式
        /// </summary>
        /// <param name="ieVersion">ie版本号</param>
        public void SetWebBrowserFeatures(int ieVersion)
        {
            // Skips the registry write inside the forms designer.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                return;
            uint IeMode = GetEmulationMode(ieVersion);
            using (RegistryKey registryKey =
                Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
                    @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION"))
            {
                // FEATURE_BROWSER_EMULATION is keyed by exe name, so the value applies to the
                // installed program's browser controls for the current user.
                registryKey.SetValue(productExeName, IeMode, RegistryValueKind.DWord);
            }
        }

        //返回对应的模式值
        private uint GetEmulationMode(int browserVersion)
        {
            // Versions 7 to 11 map to version times 1000; anything else, such as 12, falls back to
            // 11000.
            uint mode = 11000;
            switch (browserVersion)
            {
                case 7:
                    mode = 7000;
                    break;
                case 8:
                    mode = 8000;
                    break;
                case 9:
                    mode = 9000;
                    break;
                case 10:
                    mode = 10000; break;
                case 11:
                    mode = 11000; break;
            }
            return mode;
        }

        /// <summary>
        /// 获取浏览器的版本号,至少要求IE7
        /// </summary>
        /// <returns>当前ie版本</returns>
        private int GetBrowserVersion()
        {
            // Prefers svcVersion, falls back to Version, and parses the text before the first dot,
            // e.g. "11.0.9600.16384" gives 11. A value that does not parse leaves 0 and leads to
            // the exception below.
            int browserVersion = 0;
            using (var ieKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer",
                RegistryKeyPermissionCheck.ReadSubTree,
               RegistryRights.QueryValues))
            {
                var version = ieKey.GetValue("svcVersion");
                if (null == version)
                {
                    version = ieKey.GetValue("Version");
                    if (null == version)
                        throw new ApplicationException("Microsoft Internet Explorer is required!");
                }

                int.TryParse(version.ToString().Split('.')[0], out browserVersion);
            }

            if (browserVersion < 7)
            {
                throw new ApplicationException("不支持的浏览器版本!");
            }
            return browserVersion;
        }


        /// <summary>
        /// The panels are all docked Fill in the same area, so every other panel is hidden first to
        /// leave only the requested one visible.
        /// </summary>
        private void ShowPanel(Panel panel)
        {
            this.panel1.Visible = false;
            this.panel2.Visible = false;
            this.panel3.Visible = false;
            this.panel4.Visible = false;
            panel.Visible = true;
        }

        // 执行cmd
        public static void RunCmd(string cmd)
        {
            // Starts a hidden cmd.exe with redirected streams and writes cmd to its standard
            // input; it does not wait for the command or read its output before the using block
            // disposes the process object.
            using (var myPro = new Process())
            {
                //指定启动进程是调用的应用程序和命令行参数
                var pi = new ProcessStartInfo("cmd.exe");
                pi.UseShellExecute = false;
                pi.RedirectStandardInput = true;
                pi.RedirectStandardOutput = true;
                pi.RedirectStandardError = true;
                pi.CreateNoWindow = true;
                myPro.StartInfo = pi;
                myPro.Start();
                myPro.StandardInput.WriteLine(cmd);
                myPro.StandardInput.AutoFlush = true;
            }
        }

        /// <summary>
        /// Deletes the temp download folder and everything in it when the form closes.
        /// </summary>
        private void InstallFrom_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Directory.Exists(this._tempPath))
            {
                Directory.Delete(this._tempPath, true);
            }
        }
    }
}
