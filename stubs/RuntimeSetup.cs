// Stand-in for Microsoft's runtime installers (not rebuilt), served by stubs/server.sh both as
// dotNetFx40_Full_x86_x64.exe and as vcredist_x86.exe: it registers its runtime as that installer does.
using System;
using System.Reflection;
using Microsoft.Win32;

class RuntimeSetup
{
    static void Main(string[] args)
    {
        string exe = Assembly.GetEntryAssembly().Location;
        if (exe.EndsWith("dotNetFx40_Full_x86_x64.exe"))
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
            {
                key.SetValue("Install", 1, RegistryValueKind.DWord);
                key.SetValue("Version", "4.0.30319");
            }
        }
        else if (exe.EndsWith("vcredist_x86.exe") && Array.IndexOf(args, "/install") >= 0)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\Microsoft\DevDiv\VC\Servicing\12.0\RuntimeMinimum"))
            {
                key.SetValue("Install", 1, RegistryValueKind.DWord);
                key.SetValue("Version", "12.0.21005");
            }
        }
    }
}
