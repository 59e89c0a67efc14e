namespace Install.Tests
{
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    public class StartTests
    {
        // 安装程序的产品名(游戏盒子)：测试宿主下Application.ProductName随调用的程序集而变
        public static readonly string ProductName = typeof(InstallFrom).Assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void StartShowsTitleDefaultPathFreeSpaceAndInstallButtons()
        {
            using (InstallFrom form = new InstallFrom())
            {
                form.Show();

                Assert.Equal(ProductName, Find<Label>(form, "label_title").Text);
                Assert.Equal(Path.Combine("C:\\Program Files\\", "drabezaGameBox"), Find<TextBox>(form, "textBox_path").Text);
                Assert.Matches(@"^C盘可用空间为\d+M。$", Find<Label>(form, "label_diskSpace").Text);
                Assert.True(Find<PictureBox>(form, "expressInstall").Enabled);
                Assert.True(Find<Button>(form, "button_custom").Enabled);
            }
        }
    }
}
