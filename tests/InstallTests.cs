namespace Install.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;
    using Install.Properties;
    using Microsoft.Win32;
    using Utils;
    using Xunit;

    public class InstallTests
    {
        /// <summary>
        /// The 32-bit uninstall view. Tests read the product's entry here directly.
        /// </summary>
        public const string UninstallKey = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string NetKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4";
        private const string VcKey = @"SOFTWARE\WOW6432Node\Microsoft\DevDiv\VC\Servicing\12.0";

        // 种下(某个版本的).NET 4和VC++ 2013，或者删去它们
        internal static void SetRuntimes(string netVersion)
        {
            // false: a missing key is no error, so an already clean PC can be reset.
            Registry.LocalMachine.DeleteSubKeyTree(NetKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(VcKey, false);
            // null removes both runtimes. Any version plants .NET 4 Full with that version and an
            // empty VC++ 2013 key.
            if (netVersion != null)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(NetKey + @"\Full"))
                {
                    key.SetValue("Version", netVersion);
                }
                // Only the key's existence matters; Close releases the handle CreateSubKey
                // returns.
                Registry.LocalMachine.CreateSubKey(VcKey).Close();
            }
        }

        // 在自定义面板上选择安装位置和选项，立即安装，等到完成面板；返回安装目录
        internal static string CustomInstall(InstallerWindow window, bool startBar, bool startMenu, bool startUp)
        {
            // A fresh GUID folder keeps each install apart. The trailing "/" lets callers append
            // file names directly.
            string installPath = Environment.CurrentDirectory + "/D:/" + Guid.NewGuid().ToString("N") + "/";
            window.Click("button_custom");
            window.Find<TextBox>("textBox_path").Text = installPath;
            window.Find<CheckBox>("checkBox_startBar").Checked = startBar;
            window.Find<CheckBox>("checkBox_startMenu").Checked = startMenu;
            window.Find<CheckBox>("checkBox_startUp").Checked = startUp;
            window.Click("pictureBox_setup");
            // Waits up to WaitFor's default of 60 seconds.
            Assert.True(window.WaitFor(() => window.Find<Panel>("panel4").Visible));
            return installPath;
        }

        // 快捷方式存在且指向这次安装
        private static bool LinksTo(string lnkPath, string target)
        {
            // A missing file gives false instead of throwing, so unchosen options can be asserted.
            return File.Exists(lnkPath) && UtilsTests.ReadShortcut(lnkPath)["Path"] == target;
        }

        private static void AssertInstalled(InstallerWindow window, string installPath, bool startBar, bool startMenu, bool startUp)
        {
            Assert.Empty(window.MessageBoxes);
            Assert.True(File.Exists(installPath + "GameBox.exe"));
            Assert.True(File.Exists(installPath + "data/readme.txt"));
            Assert.Equal(Resources.Uninst, File.ReadAllBytes(installPath + "Uninstall.exe"));
            XmlDocument channel = new XmlDocument { PreserveWhitespace = true };
            // Loaded from the same server the test config points confFileDownUrl at. cfi.dat must
            // decrypt to the same root element.
            channel.Load(ConfigurationManager.AppSettings["confFileDownUrl"] + "demoagent/drabeza.xml");
            Assert.Equal(channel.DocumentElement.OuterXml, UtilsTests.Decrypt(installPath + "cfi.dat", "YOUR_16_CHAR_KEY").DocumentElement.OuterXml);

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(UninstallKey + StartTests.ProductName))
            {
                Assert.Equal(StartTests.ProductName, key.GetValue("DisplayName"));
                // The file version of the packaged GameBox.exe.
                Assert.Equal("2.3.1.0", key.GetValue("DisplayVersion"));
                Assert.Equal(installPath, key.GetValue("InstallLocation"));
                Assert.Equal(installPath + "Uninstall.exe", key.GetValue("UninstallString"));
                Assert.Equal(StartTests.CompanyName, key.GetValue("Publisher"));
                Assert.Equal("http://www.gamebox-vendor.example", key.GetValue("URLInfoAbout"));
                // EstimatedSize is whole KB, truncated: 2,560 bytes gives 2.
                Assert.Equal((int)(MiscUtils.GetDirectoryLength(installPath) / 1024), key.GetValue("EstimatedSize"));
            }

            string name = StartTests.ProductName, exe = installPath + "GameBox.exe";
            Dictionary<string, string> desktop = UtilsTests.ReadShortcut(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\" + name + ".lnk");
            Assert.Equal(exe, desktop["Path"]);
            Assert.Equal(installPath, desktop["WorkingDirectory"]);
            Assert.Equal(startBar, LinksTo(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Internet Explorer\Quick Launch\" + name + ".lnk", exe));
            string menu = Environment.GetFolderPath(Environment.SpecialFolder.Programs) + "\\" + name + "\\" + name;
            Assert.Equal(startMenu, LinksTo(menu + ".lnk", exe));
            Assert.Equal(startMenu, LinksTo(menu + "卸载.lnk", installPath + "Uninstall.exe"));
            using (RegistryKey run = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run"))
            {
                // The Run value must quote the exe and add /autorun. A missing value compares as
                // null and so means no autostart.
                Assert.Equal(startUp, "\"" + exe + "\" /autorun" == (string)run.GetValue(name));
            }
            using (RegistryKey emulation = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION"))
            {
                // 11000 makes the embedded browser control render as IE11; it is written whatever
                // options were chosen.
                Assert.Equal(11000, emulation.GetValue("GameBox.exe"));
            }
        }

        [Fact]
        public void ExpressInstallOnAPcWithoutRuntimesInstallsThemFirst()
        {
            SetRuntimes(null);
            // Clears an earlier run's entry so the values read later come from this install.
            Registry.LocalMachine.DeleteSubKeyTree(UninstallKey + StartTests.ProductName, false);
            using (InstallerWindow window = new InstallerWindow())
            {
                // Express install uses the default path shown; "\\" lets file names be appended.
                string installPath = window.Find<TextBox>("textBox_path").Text + "\\";
                window.Click("expressInstall");

                Assert.True(window.WaitFor(() => window.Find<Panel>("panel4").Visible));
                // Express install means Quick Launch and Start menu links but no autostart.
                AssertInstalled(window, installPath, true, true, false);
                Assert.Equal("4.0.30319", Registry.LocalMachine.OpenSubKey(NetKey + @"\Full").GetValue("Version"));
                Assert.NotNull(Registry.LocalMachine.OpenSubKey(VcKey));
            }
        }

        [Fact]
        public void CustomInstallOnAPcWithRuntimesTakesTheChosenOptions()
        {
            SetRuntimes("4.8.03761");
            using (InstallerWindow window = new InstallerWindow())
            {
                string installPath = CustomInstall(window, false, false, true);

                AssertInstalled(window, installPath, false, false, true);
                Assert.Equal("4.8.03761", Registry.LocalMachine.OpenSubKey(NetKey + @"\Full").GetValue("Version"));
            }
        }

        // 安装中止：一个提示，回到首页，关闭按钮可见
        private static void AssertAborted(InstallerWindow window, string message)
        {
            // Exactly one prompt. A second would mean the install carried on after the failure.
            Assert.True(window.WaitFor(() => window.Find<Panel>("panel1").Visible));
            Assert.True(window.Find<PictureBox>("pictureBox_close").Visible);
            Assert.Equal(new[] { "系统提示: " + message }, window.MessageBoxes);
        }

        // 把一个下载地址指向服务器上没有的文件
        private static void BreakDownload(InstallerWindow window, string setting)
        {
            FieldInfo url = typeof(InstallFrom).GetField(setting, BindingFlags.Instance | BindingFlags.NonPublic);
            // Rewrites the instance field before the click, so the form reads it only when
            // installing; a missing file on the server stands for a network failure.
            url.SetValue(window.Form, ((string)url.GetValue(window.Form)).Replace(":8765/", ":8765/missing/"));
        }

        /// <summary>
        /// Runtimes are removed so their download is reached; downUrl needs them seeded so the
        /// package download is the one attempted.
        /// </summary>
        [Theory]
        [InlineData("netDownUrl", null)]
        [InlineData("vc2013DownUrl", null)]
        [InlineData("downUrl", "4.0.30319")]
        public void AFailedDownloadStopsTheInstallAndGoesBackToTheStart(string setting, string netVersion)
        {
            SetRuntimes(netVersion);
            using (InstallerWindow window = new InstallerWindow())
            {
                string installPath = window.Find<TextBox>("textBox_path").Text + "\\";
                BreakDownload(window, setting);
                window.Click("expressInstall");

                AssertAborted(window, "网络异常!");
                Assert.False(File.Exists(installPath + "Uninstall.exe"));
            }
        }

        [Fact]
        public void AFailedConfigurationDownloadIsNotReportedAsInstalled()
        {
            SetRuntimes("4.0.30319");
            using (InstallerWindow window = new InstallerWindow())
            {
                BreakDownload(window, "confFileDownUrl");
                window.Click("expressInstall");

                AssertAborted(window, "网络异常!");
                // 安装包照样解压完(5秒后)，过5秒本会报告完成
                Assert.False(window.WaitFor(() => window.Find<Panel>("panel4").Visible, 15));
            }
        }

        [Fact]
        public void AFailedVcInstallStopsTheInstallAndGoesBackToTheStart()
        {
            SetRuntimes(null);
            // VC++ 2013的安装程序失败：它要建的注册表项(替身PC上是个文件夹)被同名文件占住
            string blocker = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") + "/LocalMachine/software/wow6432node/microsoft/devdiv/vc/servicing/12.0";
            Directory.CreateDirectory(Path.GetDirectoryName(blocker));
            // An empty file is enough; finally removes it so later tests can create the key.
            File.WriteAllText(blocker, "");
            try
            {
                using (InstallerWindow window = new InstallerWindow())
                {
                    window.Click("expressInstall");

                    AssertAborted(window, "安装异常退出");
                }
            }
            finally
            {
                File.Delete(blocker);
            }
        }
    }
}
