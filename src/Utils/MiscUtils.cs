/*
 * Static helpers that strip the extension from an executable name, take the file name at the end
 * of a URL, read the free space on a drive through the Win32 GetDiskFreeSpaceEx call, and total
 * the byte size of a directory tree.
 */
namespace Utils
{
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;

    public static class MiscUtils
    {
        [DllImport("kernel32.dll")]
        private static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

        // 程序名去掉扩展名，即进程名
        public static string GetFileName(string exeName)
        {
            return Path.GetFileNameWithoutExtension(exeName);
        }

        // 下载地址最后的文件名
        public static string GetUrlFileName(string url)
        {
            // With no '/' present, LastIndexOf returns -1 and the whole string comes back; a
            // trailing '/' gives an empty string.
            return url.Substring(url.LastIndexOf('/') + 1);
        }

        // 磁盘可用空间(字节)
        public static long GetHardDiskFreeSpace(string strDisk)
        {
            ulong freeBytesAvailable, totalBytes, totalFreeBytes;
            // strDisk is a bare drive letter, so "C" becomes "C:\"; the free bytes returned are
            // those available to the calling user.
            GetDiskFreeSpaceEx(strDisk + ":\\", out freeBytesAvailable, out totalBytes, out totalFreeBytes);
            return (long)freeBytesAvailable;
        }

        // 文件夹下所有文件的大小(字节)
        public static long GetDirectoryLength(string dirPath)
        {
            // Searches every subdirectory; an empty tree sums to 0.
            return new DirectoryInfo(dirPath).GetFiles("*", SearchOption.AllDirectories).Sum(file => file.Length);
        }
    }
}
