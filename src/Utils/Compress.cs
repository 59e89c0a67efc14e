namespace Utils
{
    using System;
    using System.IO;
    using ICSharpCode.SharpZipLib.Zip;

    public class Compress
    {
        public delegate void UpNum(double index, double num);
        public delegate void overDelegate();

        public UpNum UpNumObj;         // 每解压一项后报告进度
        public overDelegate overD;     // 全部解压完成
        public bool isRootPath;        // 为true时不保留压缩包内的目录，文件全部解压到目标文件夹

        // 解压zip到目标文件夹(目标文件夹 + 项名)；项名跳出目标文件夹(如"../")的项不解压
        public void Unpack(string zipPath, string targetFolder, string password)
        {
            using (ZipFile zipFile = new ZipFile(zipPath))
            {
                if (!string.IsNullOrEmpty(password))
                {
                    zipFile.Password = password;
                }
                int index = 0;
                string targetFullPath = Path.GetFullPath(targetFolder);
                foreach (ZipEntry entry in zipFile)
                {
                    // targetFolder is concatenated, not combined, so it must end with a separator.
                    // With isRootPath a directory entry yields just targetFolder and only counts
                    // toward progress.
                    string path = targetFolder + (this.isRootPath ? Path.GetFileName(entry.Name) : entry.Name);
                    // ".." is resolved before the prefix compare, so "../x" falls outside and is
                    // skipped.
                    bool inside = Path.GetFullPath(path).StartsWith(targetFullPath, StringComparison.Ordinal);
                    if (entry.IsFile && inside)
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        using (Stream input = zipFile.GetInputStream(entry))
                        using (FileStream output = File.Create(path))
                        {
                            input.CopyTo(output);
                        }
                    }
                    else if (!this.isRootPath && inside)
                    {
                        Directory.CreateDirectory(path);
                    }
                    // Called for every entry, skipped ones too, so index ends at Count. Both
                    // delegates must be set.
                    this.UpNumObj(++index, zipFile.Count);
                }
            }
            // Reached only if no entry threw, and after the zip is closed.
            this.overD();
        }
    }
}
