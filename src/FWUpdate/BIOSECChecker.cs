/*
 * Decides whether the machine's BIOS and embedded controller firmware are recent enough, using the
 * Win32_BIOS WMI class. checkBIOSECInformation reads the BIOS version strings, the caption and the
 * EC major and minor numbers, and looks for a BIOS version entry that contains an ID from aBIOSID.
 * A machine with no such entry passes without further checks. For a matching entry, parseBIOSInfo
 * extracts the numeric BIOS version and validateBIOSECVersion compares it and the combined EC
 * version against fixed minimums.
 */
using System.Management;
using System.Linq;
using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace FWUpdate
{
    /// <summary>
    /// BIOS and EC checker
    /// </summary>
    class BIOSECChecker
    {
        /// <summary>
        /// IDs matched as substrings of the BIOS version entries; only a match makes the BIOS and
        /// EC checks apply.
        /// </summary>
        private string[] aBIOSID = new string[] { "N2H" };

        /// <summary>
        /// Check BIOS and EC
        /// </summary>
        /// <returns>true or false</returns>
        public bool checkBIOSECInformation()
        {
            bool bReturn = true;

            string sBIOSVersion = "";

            // sBIOSInfo collects a readable dump of the requested properties; it does not affect
            // the result.
            string sBIOSInfo = "";
            string sBIOSInfoCut = "";
            string sBIOSCaption = "";
            string sBIOSCaptionCut = "";
            double dECFw = 0.00;
            string sBIOSVersionMajor = "0";
            string sBIOSVersionMinor = "0";

            // Only these four Win32_BIOS properties are read; the Contains test below skips all
            // others.
            string[] sProps = {"BIOSVersion", "Caption", "EmbeddedControllerMajorVersion", "EmbeddedControllerMinorVersion"} ;
            
            using (ManagementObjectSearcher searcher  = new ManagementObjectSearcher("select * from Win32_BIOS"))
            using (ManagementObjectCollection colBIOS = searcher.Get())
            foreach (ManagementObject info in colBIOS)
            {
                foreach (PropertyData data in info.Properties)
                {
                    if (sProps.Contains(data.Name))
                    {
                        sBIOSInfo += Environment.NewLine + data.Name + ": ";
                        // A null or empty value leaves only the property name in the dump and
                        // changes none of the version variables.
                        if (data.Value != null && data.Value.ToString() != "")
                        {
                            // Branches on the runtime type name of the WMI value: string arrays
                            // are handled only for BIOSVersion, UInt16 arrays are just dumped, and
                            // scalar values such as Caption fall to the default branch.
                            switch (data.Value.GetType().ToString())
                            {
                                case "System.String[]":
                                    if (data.Name == "BIOSVersion")
                                    {
                                        string[] sData = (string[])data.Value;
                                        string sDataTemp = "";
                                        foreach (string sDataInfo in sData)
                                        {
                                            foreach (string sId in aBIOSID)
                                            {
                                                // If several entries contain an ID, the last one
                                                // wins, because each match overwrites sBIOSInfoCut.
                                                if (sDataInfo.Contains(sId))
                                                {
                                                    sBIOSInfoCut = sDataInfo;
                                                }
                                            }
                                            sDataTemp = sDataTemp + sDataInfo + " ==";
                                        }
                                        sBIOSInfo += sDataTemp;
                                    }
                                    break;
                                case "System.UInt16[]":
                                    ushort[] sBIOSInfoUint = (ushort[])data.Value;
                                    string sBIOSInfoTemp = "";
                                    foreach (ushort sInfo in sBIOSInfoUint)
                                    {
                                        sBIOSInfoTemp = sBIOSInfoTemp + sInfo.ToString() + " ";
                                    }
                                    sBIOSInfo += sBIOSInfoTemp;
                                    break;
                                default:
                                    sBIOSInfo += data.Value.ToString() + "UINT8";
                                    switch (data.Name)
                                    {
                                        case "EmbeddedControllerMajorVersion":
                                            sBIOSVersionMajor = data.Value.ToString();
                                            break;
                                        case "EmbeddedControllerMinorVersion":
                                            sBIOSVersionMinor = data.Value.ToString();
                                            // Pads the minor number to two digits so it reads as
                                            // hundredths: major 1 and minor 5 give "1.05" (1.05,
                                            // below 1.16), where an unpadded "1.5" would compare
                                            // as 1.5 and pass.
                                            if (sBIOSVersionMinor.Length == 1) sBIOSVersionMinor = "0" + sBIOSVersionMinor;
                                            break;
                                        case "Caption":
                                            sBIOSCaption = data.Value.ToString();
                                            break;
                                        default:
                                            sBIOSVersion = data.Value.ToString();
                                            break;
                                    }
                                    break;
                            }
                        }
                    }
                }
                info.Dispose();
            }
            

            if (sBIOSInfoCut == null || sBIOSInfoCut.Length == 0)
            {
                bReturn = true; //No need to Check the BIOS EC
            }
            else
            {
                if (sBIOSVersionMajor == null || sBIOSVersionMajor.Length == 0) sBIOSVersionMajor = "0";
                if (sBIOSVersionMinor == null || sBIOSVersionMinor.Length == 0) sBIOSVersionMinor = "0";
                //Combine BIOS version to one string value
                dECFw = Convert.ToDouble(sBIOSVersionMajor + "." + sBIOSVersionMinor, CultureInfo.InvariantCulture);
                string[] parsedBIOSInfo = parseBIOSInfo(sBIOSInfoCut);
                if (validateBIOSECVersion(parsedBIOSInfo, dECFw)) bReturn = true; else bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Both limits must hold: the BIOS version in element 1 of the parsed array must be at
        /// least 1.31 and the EC version at least 1.16, each compared as an invariant-culture
        /// double. For example, BIOS 1.31 with EC 1.20 passes, while BIOS 1.30 fails.
        /// </summary>
        private bool validateBIOSECVersion(string[] sBIOSParsed, double dECFw)
        {
            bool bReturn = false;
            bool bBIOSOK = false;
            bool bECOK = false;
            //Check BIOS
            if (Convert.ToDouble(sBIOSParsed[1], CultureInfo.InvariantCulture) >= 1.31) bBIOSOK = true; else bBIOSOK = false;
            if (dECFw >= 1.16) bECOK = true; else bECOK = false;
            //Package result
            if (bBIOSOK && bECOK) bReturn = true; else bReturn = false;
            return bReturn;
        }

        /// <summary>
        /// Upper-cases the first three characters of the first parsed element and tests them
        /// against aBIOSID; that element must be at least three characters long or Substring
        /// throws.
        /// </summary>
        private bool isSystemRTKO1(string[] sBIOSParsed)
        {
            bool bReturn = false;
            //Check BIOS Version ID to decide if the system is RTKO1
            if (aBIOSID.Contains(sBIOSParsed[0].Substring(0, 3).ToUpper())) bReturn = true; else bReturn = false;
            //Package result
            return bReturn;
        }

        /// <summary>
        /// Turns a BIOS version entry into pieces whose element 1 is the numeric version. The split
        /// pattern has a capture group, so Regex.Split keeps the matched parenthesised part as its
        /// own element; letters and parentheses are then removed from every element. For example,
        /// "N2H(1.31)" is lowercased to "n2h(1.31)", split into "n2h", "(1.31)" and "", and cleaned
        /// to "2", "1.31" and "".
        /// </summary>
        private string[] parseBIOSInfo(string sBIOS)
        {
            string[] sBIOSParsed = new string[] { };
            int iCounter = 0;
            //Remove space in one string
            sBIOS = sBIOS.Replace(" ", "");
            //Parse BIOS version string to specific substring, and remove non-digit charactor
            sBIOSParsed = Regex.Split(sBIOS.ToLower(), @"(\(\w\d*.\d*.\))+");
            foreach (string item in sBIOSParsed)
            {
                // Writes back into the same array by index, so the result has as many elements as
                // the split produced.
                sBIOSParsed[iCounter] = Regex.Replace(item, @"(\(|\)|[a-z]|[A-Z])+", "");
                iCounter++;
            }

            //Package result
            return sBIOSParsed;
        }
    }
}
