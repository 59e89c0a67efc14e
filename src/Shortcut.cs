namespace Install
{
    using System;
    using System.IO;
    using System.Text;

    /// <summary>
    /// 快捷方式，按Windows的Shell Link(.lnk)文件格式(MS-SHLLINK)直接写出，不依赖COM的IShellLink
    /// </summary>
    public class Shortcut
    {
        public string Path { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
        public string Description { get; set; }

        public void Save(string lnkPath)
        {
            // StringData按格式规定的顺序: NAME_STRING, WORKING_DIR, COMMAND_LINE_ARGUMENTS
            string[] strings = { this.Description, this.WorkingDirectory, this.Arguments };
            int[] stringFlags = { 0x04, 0x10, 0x20 }; // HasName, HasWorkingDir, HasArguments
            // HasLinkInfo is always set because LinkInfo is always written. No IDList is written,
            // so LocalBasePath alone names the target.
            int linkFlags = 0x02 | 0x80;              // HasLinkInfo, IsUnicode
            for (int i = 0; i < strings.Length; i++)
            {
                // A null or empty string gets neither its flag nor a StringData entry. This test
                // and the write loop below must skip the same items.
                if (!string.IsNullOrEmpty(strings[i]))
                {
                    linkFlags |= stringFlags[i];
                }
            }
            // Written in the Encoding.Default code page, so a reader has to decode with that same
            // code page.
            byte[] localBasePath = Encoding.Default.GetBytes(this.Path + "\0");
            // The header is seven ints (28 bytes). The VolumeID is four ints plus one label byte
            // (17). For "C:\a.exe" (9 bytes with NUL), LinkInfoSize = 28 + 17 + 9 + 1 = 55.
            const int linkInfoHeaderSize = 0x1C, volumeIdSize = 0x11;
            using (BinaryWriter writer = new BinaryWriter(File.Create(lnkPath)))
            {
                // ShellLinkHeader
                writer.Write(0x4C);
                // This CLSID is fixed by the format for every shell link.
                writer.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
                writer.Write(linkFlags);
                writer.Write(new byte[36]); // FileAttributes, CreationTime, AccessTime, WriteTime, FileSize, IconIndex
                writer.Write(1);            // ShowCommand: SW_SHOWNORMAL
                writer.Write(new byte[12]); // HotKey, Reserved1-3
                // LinkInfo: VolumeID(本地磁盘) + LocalBasePath + CommonPathSuffix("")
                writer.Write(linkInfoHeaderSize + volumeIdSize + localBasePath.Length + 1);
                writer.Write(linkInfoHeaderSize);
                writer.Write(1);            // VolumeIDAndLocalBasePath
                writer.Write(linkInfoHeaderSize);
                // LocalBasePath starts right after the VolumeID.
                writer.Write(linkInfoHeaderSize + volumeIdSize);
                writer.Write(0);            // CommonNetworkRelativeLinkOffset
                // CommonPathSuffix is the byte after LocalBasePath's NUL: the single zero byte
                // written last.
                writer.Write(linkInfoHeaderSize + volumeIdSize + localBasePath.Length);
                writer.Write(volumeIdSize);
                writer.Write(3);            // DRIVE_FIXED
                writer.Write(0);            // DriveSerialNumber
                // The label starts 16 bytes into the VolumeID, right after its four ints.
                writer.Write(0x10);         // VolumeLabelOffset
                writer.Write((byte)0);      // VolumeLabel ""
                writer.Write(localBasePath);
                writer.Write((byte)0);
                foreach (string str in strings)
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // The count is in UTF-16 units, not bytes, and the string has no
                        // terminator.
                        writer.Write((ushort)str.Length);
                        writer.Write(Encoding.Unicode.GetBytes(str));
                    }
                }
                // Four zero bytes end the ExtraData section.
                writer.Write(0);            // TerminalBlock
            }
        }
    }
}
