// Stand-in for the firmware-info tool that Config.ini's [MEInfo] names, which reads versions from
// the machine's firmware. It reads them from MEInfo.txt in the current folder, "<feature>: <version>"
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
            string[] aLines = File.Exists("MEInfo.txt") ? File.ReadAllLines("MEInfo.txt") : new string[0];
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
