namespace Install.Tests
{
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using Xunit;

    public class StartTests
    {
        // 安装程序的产品名和公司名：测试宿主下Application.ProductName随调用的程序集而变
        public static readonly string ProductName = typeof(InstallFrom).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
        public static readonly string CompanyName = typeof(InstallFrom).Assembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company;

        [Fact]
        public void StartShowsTitleDefaultPathFreeSpaceAndInstallButtons()
        {
            // Clears the entry earlier installs leave, so this checks the first-run state.
            Registry.LocalMachine.DeleteSubKeyTree(InstallTests.UninstallKey + ProductName, false);
            using (InstallerWindow window = new InstallerWindow())
            {
                Assert.Equal(ProductName, window.Find<Label>("label_title").Text);
                // The base already ends in a separator, so Combine adds none.
                Assert.Equal(Path.Combine("C:\\Program Files\\", "drabezaGameBox"), window.Find<TextBox>("textBox_path").Text);
                // The drive letter follows the default path; free space is whole MB.
                Assert.Matches(@"^C盘可用空间为\d+M。$", window.Find<Label>("label_diskSpace").Text);
                Assert.True(window.Find<PictureBox>("expressInstall").Enabled);
                Assert.True(window.Find<Button>("button_custom").Enabled);
                Assert.Empty(window.MessageBoxes);
            }
        }
    }
}
