[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Install.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    // 像Program一样创建并显示安装窗口；按名字找控件，像点击一样触发事件；回答弹出的消息框并记下其标题和内容
    public sealed class InstallerWindow : IDisposable
    {
        /// <summary>
        /// A new form per test. Tests run one at a time since they share OpenForms, the registry
        /// and the temp folder.
        /// </summary>
        public readonly InstallFrom Form = new InstallFrom();
        public readonly List<string> MessageBoxes = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        /// <summary>
        /// A WinForms timer ticks only while messages are pumped, so dialogs are answered from
        /// within their own modal loop or WaitFor.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 100 };

        // 测试宿主在测试程序集的目录里运行：回到启动测试时的工作目录，即替身PC(C盘)
        static InstallerWindow()
        {
            Environment.CurrentDirectory = Environment.GetEnvironmentVariable("PWD");
        }

        public InstallerWindow()
        {
            this.timer.Tick += (sender, e) =>
            {
                // ToList copies first, since closing a box changes OpenForms during the loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form != this.Form).ToList())
                {
                    // Message boxes are told apart by their private msgbox_text field; any other
                    // form is taken for the folder browser.
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text == null)
                    {
                        // 浏览文件夹对话框：选中第一个文件夹(桌面)，按确定
                        TreeView tree = box.Controls.OfType<TreeView>().First();
                        tree.SelectedNode = tree.Nodes[0];
                        box.AcceptButton.PerformClick();
                        continue;
                    }
                    this.MessageBoxes.Add(box.Text + ": " + text.GetValue(box));
                    // Closes the modal box and hands Answer back to the caller.
                    box.DialogResult = this.Answer;
                }
            };
            this.timer.Start();
            this.Form.Show();
        }

        public T Find<T>(string name) where T : Control
        {
            // Searches nested controls too; an unknown name throws IndexOutOfRangeException.
            return (T)this.Form.Controls.Find(name, true)[0];
        }

        public void Click(string name)
        {
            // The protected OnClick raises Click even on a PictureBox, which has no PerformClick.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this.Find<Control>(name), new object[] { EventArgs.Empty });
        }

        // 处理消息直到条件成立或超时
        public bool WaitFor(Func<bool> condition, int seconds = 60)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            // Checked once more so a condition met at the deadline still counts.
            return condition();
        }

        public void Dispose()
        {
            this.timer.Dispose();
            this.Form.Dispose();
            // 取走Application.Exit留下的退出消息：不然它会立即结束下一个测试的第一个消息框
            Application.DoEvents();
        }
    }
}
