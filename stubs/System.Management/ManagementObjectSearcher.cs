// Stand-in for WMI's ManagementObjectSearcher, which these machines lack. It answers a query's WMI
// class from the file of that name plus .txt beside the exe: Name=Value lines, one object.
using System;
using System.IO;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private string sQuery;

        public ManagementObjectSearcher(string queryString)
        {
            sQuery = queryString;
        }

        /// <summary>
        /// The one object that the class's file describes; no file, no objects
        /// </summary>
        public ManagementObjectCollection Get()
        {
            ManagementObjectCollection lstObjects = new ManagementObjectCollection();
            int iFrom = sQuery.IndexOf(" from ", StringComparison.OrdinalIgnoreCase);
            string sClassName = sQuery.Substring(iFrom + 6).Trim().Split(' ')[0];
            string sFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sClassName + ".txt");
            if (File.Exists(sFile)) lstObjects.Add(new ManagementObject(File.ReadAllLines(sFile)));
            return lstObjects;
        }

        public void Dispose()
        {
        }
    }
}
