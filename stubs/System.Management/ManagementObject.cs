// Stand-in for WMI's ManagementObject: the properties read from Name=Value lines, with WMI's types
// where the code reads them.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObject : IDisposable
    {
        public ManagementObject(string[] aLines)
        {
            List<string> lstBIOSVersion = new List<string>();
            foreach (string sLine in aLines)
            {
                int iEquals = sLine.IndexOf('=');
                if (iEquals <= 0) continue;
                string sName = sLine.Substring(0, iEquals).Trim();
                string sValue = sLine.Substring(iEquals + 1).Trim();
                switch (sName)
                {
                    case "BIOSVersion":
                        lstBIOSVersion.Add(sValue);
                        break;
                    case "EmbeddedControllerMajorVersion":
                    case "EmbeddedControllerMinorVersion":
                        Properties.Add(new PropertyData(sName, byte.Parse(sValue)));
                        break;
                    default:
                        Properties.Add(new PropertyData(sName, sValue));
                        break;
                }
            }
            // WMI gives BIOSVersion as a string array, one entry a line, in order.
            if (lstBIOSVersion.Count > 0) Properties.Add(new PropertyData("BIOSVersion", lstBIOSVersion.ToArray()));
        }

        public List<PropertyData> Properties { get; } = new List<PropertyData>();

        public void Dispose()
        {
        }
    }
}
