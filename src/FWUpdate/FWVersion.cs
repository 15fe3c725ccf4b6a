/*
 * Parses a dotted four-part version such as "16.1.25.1885" into Major, Minor, Hotfix and Build.
 * Success is reported through ReturnCode and failure text through ErrorMessage. The constructor
 * does all the work, and the object is read-only afterwards. Parsing stops at the first part that
 * is not an integer, so later parts keep the default 0.
 */
using System;

namespace FWUpdate
{
    public class FWVersion
    {
        /// <summary>
        /// Exactly this many dot-separated parts are required.
        /// </summary>
        private int iTokenCount = 4;
        public FWVersion(string sVersion)
        {
            // Split keeps empty parts, so "1..2.3" gives four parts and fails at the second one.
            string[] aTokenVersion = sVersion.Split('.');
            int iErr = 0;
            string sLogFile = "";

            if (aTokenVersion.Length == iTokenCount)
            {
                for (int i = 0; i < iTokenCount; i++)
                {
                    int iVersion = 0;
                    // int.TryParse with default styles accepts surrounding whitespace and a
                    // leading sign, so " 1" or "-1" count as valid parts; values beyond the int
                    // range fail.
                    if (int.TryParse(aTokenVersion[i], out iVersion))
                    {
                        switch (i)
                        {
                            case 0:
                                Major = iVersion;
                                ReturnCode = true;
                                break;
                            case 1:
                                Minor = iVersion;
                                ReturnCode = true;
                                break;
                            case 2:
                                Hotfix = iVersion;
                                ReturnCode = true;
                                break;
                            case 3:
                                Build = iVersion;
                                ReturnCode = true;
                                break;
                            default:
                                ReturnCode = true;
                                break;
                        }
                    }
                    else
                    {
                        // Remembers which part failed so the message below can name it; for
                        // example, "10.0.x.1" fails at index 2 and reports the hotfix version.
                        iErr = i;
                        ErrorMessage = "\nIncorrect or missing paramaters.";
                        ReturnCode = false;
                        break;
                    }
                }
                // The part-specific message replaces the generic one and is also written to the
                // console.
                if (!ReturnCode)
                {
                    switch (iErr)
                    {
                        case 0:
                            ErrorMessage = "\nInvalid FW format! Please check major version.";
                            Console.WriteLine("\nInvalid FW format! Please check major version.");
                            ReturnCode = false;
                            break;
                        case 1:
                            ErrorMessage = "\nInvalid FW format! Please check minor version.";
                            Console.WriteLine("\nInvalid FW format! Please check minor version.");
                            ReturnCode = false;
                            break;
                        case 2:
                            ErrorMessage = "\nInvalid FW format! Please check hotfix version.";
                            Console.WriteLine("\nInvalid FW format! Please check hotfix version.");
                            ReturnCode = false;
                            break;
                        case 3:
                            ErrorMessage = "\nInvalid FW format! Please check build version.";
                            Console.WriteLine("\nInvalid FW format! Please check build version.");
                            ReturnCode = false;
                            break;
                        default:
                            break;

                    }
                }
                if (!string.IsNullOrEmpty(sLogFile))
                {
                    LogWriter logFile = new LogWriter(sLogFile);
                }
            }
            else
            {
                // A wrong number of parts, such as "1.2.3", gets only the generic message, and
                // nothing is written to the console.
                ErrorMessage = "\nIncorrect or missing paramaters.";
                ReturnCode = false;
                LogWriter logFile = new LogWriter(sLogFile);
            }
        }
        public int Major { get; }
        public int Minor { get; }
        public int Hotfix { get; }
        public int Build { get; }
        public bool ReturnCode { get; }
        public string ErrorMessage { get; }
    }
}
