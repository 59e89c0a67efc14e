namespace Install.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.Cryptography.Xml;
    using System.Text;
    using System.Xml;
    using ICSharpCode.SharpZipLib.Zip;
    using Utils;
    using Xunit;

    public class UtilsTests : IDisposable
    {
        /// <summary>
        /// A new folder per test instance, and xUnit makes one instance per test, so Dispose
        /// removes only this test's files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + "/";

        public UtilsTests()
        {
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            Directory.Delete(this.folder, true);
        }

        // 用同一密钥解密cfi.dat，返回解出的文档
        public static XmlDocument Decrypt(string path, string key)
        {
            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(File.ReadAllText(path));
            XmlElement element = (XmlElement)doc.GetElementsByTagName("EncryptedData", EncryptedXml.XmlEncNamespaceUrl)[0];
            EncryptedData data = new EncryptedData();
            data.LoadXml(element);
            // The key string's UTF-8 bytes are the AES key: 16 ASCII characters give 128 bits. No
            // IV is set because DecryptData reads it from the front of the cipher value.
            using (RijndaelManaged aes = new RijndaelManaged { Key = Encoding.UTF8.GetBytes(key) })
            {
                EncryptedXml exml = new EncryptedXml();
                // The decrypted XML takes the place of the EncryptedData element.
                exml.ReplaceData(element, exml.DecryptData(data, aes));
            }
            return doc;
        }

        [Fact]
        public void SignXmlEncryptsTheElementForItsKeyOnly()
        {
            string source = this.folder + "channel.xml", target = this.folder + "cfi.dat";
            const string configuration = "<configuration><add key=\"channel\" value=\"drabeza\" /></configuration>";
            File.WriteAllText(source, "<?xml version=\"1.0\"?><root>" + configuration + "</root>");

            new SignXml().FileEncryption(source, target, "configuration", "0123456789abcdef");

            // The channel value must not appear in clear text.
            Assert.DoesNotContain("drabeza", File.ReadAllText(target));
            Assert.Equal(configuration, Decrypt(target, "0123456789abcdef").DocumentElement.InnerXml);
            // A wrong key must throw rather than yield a document.
            Assert.ThrowsAny<Exception>(() => Decrypt(target, "fedcba9876543210"));
        }

        private string MakeZip(string password)
        {
            string path = this.folder + "package.zip";
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(path)) { Password = password })
            {
                // A name ending in "/" is a directory entry with no content.
                foreach (string name in new[] { "GameBox.exe", "data/", "data/readme.txt" })
                {
                    zip.PutNextEntry(new ZipEntry(name));
                    byte[] content = Encoding.UTF8.GetBytes(name.EndsWith("/") ? "" : "content of " + name);
                    zip.Write(content, 0, content.Length);
                }
            }
            return path;
        }

        private List<string> Unpack(string zipPath, bool isRootPath, string password)
        {
            List<string> calls = new List<string>();
            Compress compress = new Compress
            {
                UpNumObj = (index, num) => calls.Add(index + "/" + num),
                overD = () => calls.Add("over"),
                isRootPath = isRootPath
            };
            compress.Unpack(zipPath, this.folder + "out/", password);
            return calls;
        }

        [Fact]
        public void CompressKeepsFoldersAndCountsEveryEntryThenEndsOnce()
        {
            // An empty password counts as none.
            List<string> calls = this.Unpack(this.MakeZip(null), false, "");

            // One progress call per entry, the directory included, then over once.
            Assert.Equal(new[] { "1/3", "2/3", "3/3", "over" }, calls);
            Assert.Equal("content of GameBox.exe", File.ReadAllText(this.folder + "out/GameBox.exe"));
            Assert.Equal("content of data/readme.txt", File.ReadAllText(this.folder + "out/data/readme.txt"));
        }

        [Fact]
        public void CompressWithRootPathPutsEveryFileInTheTargetFolder()
        {
            this.Unpack(this.MakeZip(null), true, "");

            Assert.True(File.Exists(this.folder + "out/readme.txt"));
            // With isRootPath the directory entry creates nothing.
            Assert.False(Directory.Exists(this.folder + "out/data"));
        }

        [Fact]
        public void CompressOpensAPasswordProtectedZip()
        {
            string zip = this.MakeZip("secret");

            // Reading without the password throws. The second run overwrites any partial output,
            // since File.Create truncates.
            Assert.ThrowsAny<Exception>(() => this.Unpack(zip, false, ""));
            this.Unpack(zip, false, "secret");
            Assert.Equal("content of data/readme.txt", File.ReadAllText(this.folder + "out/data/readme.txt"));
        }

        [Fact]
        public void CompressLeavesOutEntriesThatLeaveTheTargetFolder()
        {
            string zipPath = this.folder + "package.zip";
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipPath)))
            {
                // Would resolve to folder/outside.txt, one level above out/.
                zip.PutNextEntry(new ZipEntry("../outside.txt"));
                zip.PutNextEntry(new ZipEntry("GameBox.exe"));
            }

            // The skipped entry still counts, so there are two progress calls.
            Assert.Equal(new[] { "1/2", "2/2", "over" }, this.Unpack(zipPath, false, ""));
            Assert.False(File.Exists(this.folder + "outside.txt"));
            Assert.True(File.Exists(this.folder + "out/GameBox.exe"));
        }

        // 按MS-SHLLINK格式读出快捷方式的目标、工作目录、参数和说明
        public static Dictionary<string, string> ReadShortcut(string path)
        {
            byte[] lnk = File.ReadAllBytes(path);
            int flags = BitConverter.ToInt32(lnk, 0x14);
            // The header size is its first int (0x4C). A set HasLinkTargetIDList puts a 2-byte
            // size and the list before LinkInfo. Shortcut writes none, so LinkInfo starts at 0x4C.
            int linkInfo = BitConverter.ToInt32(lnk, 0) + ((flags & 0x01) != 0 ? 2 + BitConverter.ToUInt16(lnk, 0x4C) : 0);
            // LocalBasePathOffset sits 16 bytes into LinkInfo and counts from LinkInfo's start.
            int basePath = linkInfo + BitConverter.ToInt32(lnk, linkInfo + 0x10);
            Dictionary<string, string> result = new Dictionary<string, string>
            {
                ["Path"] = Encoding.Default.GetString(lnk, basePath, Array.IndexOf(lnk, (byte)0, basePath) - basePath)
            };
            // StringData follows LinkInfo, whose first int is its size.
            int offset = linkInfo + BitConverter.ToInt32(lnk, linkInfo);
            // The flag is 0x04 << i: 0x04, 0x08, 0x10, 0x20, in on-disk order. Absent strings read
            // as empty.
            string[] names = { "Description", "RelativePath", "WorkingDirectory", "Arguments" };
            for (int i = 0; i < names.Length; i++)
            {
                result[names[i]] = "";
                if ((flags & (0x04 << i)) != 0)
                {
                    // The count is UTF-16 units, two bytes each.
                    int length = BitConverter.ToUInt16(lnk, offset) * 2;
                    result[names[i]] = Encoding.Unicode.GetString(lnk, offset + 2, length);
                    offset += 2 + length;
                }
            }
            return result;
        }

        [Fact]
        public void ShortcutSavesAShellLinkThatReadsBack()
        {
            new Shortcut
            {
                Path = "C:\\Program Files\\游戏盒子\\GameBox.exe",
                Arguments = "/autorun",
                WorkingDirectory = "C:\\Program Files\\游戏盒子\\",
                Description = "游戏盒子"
            }.Save(this.folder + "游戏盒子.lnk");

            Dictionary<string, string> shortcut = ReadShortcut(this.folder + "游戏盒子.lnk");
            Assert.Equal("C:\\Program Files\\游戏盒子\\GameBox.exe", shortcut["Path"]);
            Assert.Equal("C:\\Program Files\\游戏盒子\\", shortcut["WorkingDirectory"]);
            Assert.Equal("/autorun", shortcut["Arguments"]);
            Assert.Equal("游戏盒子", shortcut["Description"]);
        }

        [Fact]
        public void MiscUtilsNamesAndMeasures()
        {
            Directory.CreateDirectory(this.folder + "sub");
            File.WriteAllBytes(this.folder + "a.bin", new byte[300]);
            File.WriteAllBytes(this.folder + "sub/b.bin", new byte[700]);

            // The extension is dropped.
            Assert.Equal("GameBox", MiscUtils.GetFileName("GameBox.exe"));
            Assert.Equal("vcredist_x86.exe", MiscUtils.GetUrlFileName("https://downloads.example/x/vcredist_x86.exe"));
            // Counted recursively: 300 + 700 bytes.
            Assert.Equal(1000, MiscUtils.GetDirectoryLength(this.folder));
        }
    }
}
