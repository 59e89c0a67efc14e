// Stand-in for GameBox.exe, the vendor's game box (not rebuilt): it records that it started, and
// with which arguments, in GameBox.log beside itself. Served in gamebox.zip by stubs/server.sh.
using System.IO;
using System.Reflection;

[assembly: AssemblyFileVersion("2.3.1.0")]

class GameBox
{
    static void Main(string[] args)
    {
        string exe = Assembly.GetEntryAssembly().Location;
        File.AppendAllText(Path.ChangeExtension(exe, ".log"), "started" + string.Concat(System.Array.ConvertAll(args, arg => " " + arg)) + "\n");
    }
}
