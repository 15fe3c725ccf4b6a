// Stand-in for the firmware-info tool that Config.ini's [MEInfo] names, which reads versions from
// the machine's firmware. It reads them from MEInfo.txt beside it, "<feature>: <version>"
// lines, and for -feat "<feature>" prints that feature's line alone.
using System;
using System.IO;

namespace MEInfo
{
    class Program
    {
        static int Main(string[] args)
        {
            int iFeat = Array.IndexOf(args, "-feat");
            string sFeature = iFeat >= 0 && iFeat + 1 < args.Length ? args[iFeat + 1] : "";
            // Started by a Windows path, Mono keeps its backslash in this exe's own location.
            string sFile = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/')), "MEInfo.txt");
            string[] aLines = File.Exists(sFile) ? File.ReadAllLines(sFile) : new string[0];
            foreach (string sLine in aLines)
            {
                int iColon = sLine.IndexOf(':');
                if (iColon > 0 && string.Equals(sLine.Substring(0, iColon).Trim(), sFeature, StringComparison.OrdinalIgnoreCase))
                {
                    Console.WriteLine(sLine.Trim());
                    return 0;
                }
            }
            Console.WriteLine(sFeature + ": not found");
            return 1;
        }
    }
}
