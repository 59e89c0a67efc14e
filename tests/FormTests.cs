namespace Install.Tests
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using Install.Properties;
    using Xunit;

    public class FormTests
    {
        /// <summary>
        /// Must match the form's text exactly; it is also the message box text.
        /// </summary>
        private const string DiskTooSmall = "磁盘不足100M或者不存在,请更换磁盘";

        [Fact]
        public void LicenceTickEnablesTheInstallButtonsAndTheLinkWritesTheLicence()
        {
            using (InstallerWindow window = new InstallerWindow())
            {
                CheckBox licence = window.Find<CheckBox>("checkBox_license");
                licence.Checked = false;
                Assert.False(window.Find<PictureBox>("expressInstall").Enabled);
                Assert.False(window.Find<Button>("button_custom").Enabled);
                licence.Checked = true;
                Assert.True(window.Find<PictureBox>("expressInstall").Enabled);
                Assert.True(window.Find<Button>("button_custom").Enabled);

                // 交给外壳打开文档：Mono下Process.Start对文档抛出异常，只检查写出的文件
                Record.Exception(() => window.Click("label_license"));
                Assert.Equal(Resources.License, File.ReadAllText(Path.GetTempPath() + "gameboxSetup" + @"\License.txt"));
            }
        }

        [Fact]
        public void CustomPanelChecksTheDiskOfThePathAndInstallsNothingWithoutOne()
        {
            using (InstallerWindow window = new InstallerWindow())
            {
                TextBox path = window.Find<TextBox>("textBox_path");
                Label diskSpace = window.Find<Label>("label_diskSpace");
                window.Click("button_custom");
                Assert.True(window.Find<Panel>("panel2").Visible);

                path.Text = "E:\\Games\\drabezaGameBox";
                // A drive that exists shows whole MB free and raises no message box.
                Assert.Matches(@"^E盘可用空间为\d+M。$", diskSpace.Text);
                Assert.Empty(window.MessageBoxes);

                // A path without a drive letter has no disk, so setup must not move on to panel3.
                path.Text = "\\Games\\drabezaGameBox";
                Assert.Equal(DiskTooSmall, diskSpace.Text);
                window.Click("pictureBox_setup");
                Assert.False(window.Find<Panel>("panel3").Visible);

                // The browse dialog is answered with the desktop by InstallerWindow's timer, and
                // the product folder name is appended.
                window.Click("pictureBox_file");
                Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "drabezaGameBox"), path.Text);
                // Two disk prompts in all since the rootless path was typed.
                Assert.Equal(new[] { "系统提示: " + DiskTooSmall, "系统提示: " + DiskTooSmall }, window.MessageBoxes);

                window.Click("pictureBox_return");
                Assert.True(window.Find<Panel>("panel1").Visible);
                Assert.False(window.Find<Panel>("panel2").Visible);
            }
        }

        [Fact]
        public void FinishStartsTheInstalledGameBoxAndExits()
        {
            // Both runtimes are seeded, so the install only fetches the package.
            InstallTests.SetRuntimes("4.0.30319");
            using (InstallerWindow window = new InstallerWindow())
            {
                string log = InstallTests.CustomInstall(window, true, true, false) + "GameBox.log";
                window.Click("pictureBox_complete");

                // Finishing also closes the installer.
                Assert.True(window.Form.IsDisposed);
                // The game box runs on its own, so it is polled. "started" with nothing after
                // means no arguments were passed.
                Assert.True(window.WaitFor(() => File.Exists(log) && File.ReadAllText(log) == "started\n", 10));
            }
        }

        [Fact]
        public void CloseAsksFirstAndNoKeepsTheInstallerOpen()
        {
            using (InstallerWindow window = new InstallerWindow())
            {
                // Recorded as title, ": ", text; the title is the product name plus "安装".
                string question = StartTests.ProductName + "安装: 你确定要退出\"" + StartTests.ProductName + "\"安装程序";
                window.Answer = DialogResult.No;
                window.Click("pictureBox_close");
                Assert.False(window.Form.IsDisposed);

                window.Answer = DialogResult.Yes;
                window.Click("pictureBox_close");
                Assert.True(window.Form.IsDisposed);
                // No keeps the form, and Yes closes it only after the same question is asked
                // again.
                Assert.Equal(new[] { question, question }, window.MessageBoxes);
            }
        }

        [Fact]
        public void CloseAfterTheInstallExitsWithoutAskingAndDeletesTheTempFolder()
        {
            InstallTests.SetRuntimes("4.0.30319");
            using (InstallerWindow window = new InstallerWindow())
            {
                // TEMP is read as is; the folder must be gone after close.
                string tempPath = Environment.GetEnvironmentVariable("TEMP") + "\\gameboxSetup\\";
                InstallTests.CustomInstall(window, true, true, false);
                Assert.True(Directory.Exists(tempPath));

                window.Click("pictureBox_close");
                Assert.True(window.Form.IsDisposed);
                // Once installed, close exits without the confirm question.
                Assert.Empty(window.MessageBoxes);
                Assert.False(Directory.Exists(tempPath));
            }
        }

        [Fact]
        public void RunCmdHandsTheCommandToTheCommandInterpreter()
        {
            string file = Path.GetTempPath() + "runcmd.txt";
            InstallFrom.RunCmd("echo 游戏盒子> \"" + file + "\"");

            // Polled rather than read once, so the test doesn't rely on RunCmd waiting for cmd.
            // Trim drops echo's line break.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(file) && File.ReadAllText(file).Trim() == "游戏盒子", 10000));
        }
    }
}
