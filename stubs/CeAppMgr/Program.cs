// Stand-in for ActiveSync's application manager (CEAPPMGR.EXE), which installs on the connected device the CAB files
// that the .ini file it is handed names: with no device here, it records each .ini file in CEAPPMGR.log beside itself.
using System;
using System.IO;

namespace CeAppMgr
{
    static class Program
    {
        static void Main(string[] args)
        {
            File.AppendAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CEAPPMGR.log"), args);
        }
    }
}
