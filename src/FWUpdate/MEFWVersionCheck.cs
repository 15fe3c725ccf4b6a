/*
 * Obtains the installed version of one firmware component by running the MEInfo tool named in
 * Config.ini and reading its output. The constructor does all the work. It maps FWType to a
 * feature label, and checkRequiredFiles confirms the tool exists. ExecuteExeSimple then runs the
 * tool with -feat and the label, collecting standard output into sSilentMessage, and the matching
 * line is reduced to a dotted number in MEInfoVersion. ExitCode is 1 after parsing, iError (0) on
 * failure and INVALID_PARAMETER for an unknown FWType.
 */
using System.IO;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;

namespace FWUpdate
{
    public class MEFWVersionCheck
    {
        //Control variables - START

        private string sSilentMessage;
        readonly string gLabelMain = "MEFW Version: ";
        readonly string sError = "Error";
        readonly int iError = 0;
        /// <summary>
        /// Feature label passed to the tool and searched for in its output; being readonly, it can
        /// only be set here or in the constructor.
        /// </summary>
        readonly string sMEInfoVersion = "";
        /// <summary>
        /// ExitCode for an FWType that maps to no label.
        /// </summary>
        readonly int INVALID_PARAMETER = 723;

        private string m_exePath = string.Empty;
        private string sLogTitle = string.Empty;
        private bool bCreateLogFile = false;
        private string sFWType = string.Empty;
        public MEFWVersionCheck(string LogTitle = "", bool createLogFile = false, string FWType = "")
        {
            sLogTitle = LogTitle;
            bCreateLogFile = createLogFile;
            sFWType = FWType;
            // FWType is compared case-insensitively through ToUpper; an empty or unrecognised
            // value leaves the label empty.
            if (sFWType.ToUpper() == "ME")
            {
                sMEInfoVersion = "FW Version";
            }
            else if (sFWType.ToUpper() == "PMC")
            {
                sMEInfoVersion = "PMC FW Version";
            }
            else if (sFWType.ToUpper() == "OEM")
            {
                sMEInfoVersion = "OEM FW Version";
            }
            else if (sFWType.ToUpper() == "ISHC")
            {
                sMEInfoVersion = "ISHC FW Version";
            }
            else if (sFWType.ToUpper() == "IUNT")
            {
                sMEInfoVersion = "IUNT FW Version";
            }
            else if (sFWType.ToUpper() == "IOM")
            {
                sMEInfoVersion = "IOM FW Version";
            }
            else if (sFWType.ToUpper() == "NPHY")
            {
                sMEInfoVersion = "NPHY FW Version";
            }
            else if (sFWType.ToUpper() == "TBT")
            {
                sMEInfoVersion = "TBT FW Version";
            }
            else if (sFWType.ToUpper() == "PCHC")
            {
                sMEInfoVersion = "PCHC FW Version";
            }
            else
            {
                sMEInfoVersion = "";
            }
            // Config.ini and the tool are both resolved against the assembly directory.
            m_exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Starts at 0; each outcome below overwrites it.
            ExitCode = 0;
            ConfigFile objConfigFile = new ConfigFile(m_exePath + @"\Config.ini");

            string sMEInfoVersionNumber = "";

            if(!string.IsNullOrEmpty(sMEInfoVersion))
            {
                if (checkRequiredFiles())
                {
                    // Passes the label quoted, for example -feat "PMC FW Version"; success is
                    // judged from the captured output alone.
                    ExecuteExeSimple(m_exePath + "\\" + objConfigFile.MEInfo, "-feat \"" + sMEInfoVersion + "\"");


                    string[] separatingStrings = new string[0];
                    try
                    {
                        // If the tool could not be started, sSilentMessage is still null, so Split
                        // throws and the catch below sets ExitCode to iError. The newline added
                        // before the first captured line produces an empty entry, which
                        // RemoveEmptyEntries drops.
                        separatingStrings = sSilentMessage.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        foreach (string singleString in separatingStrings)
                        {
                            // The match is case-insensitive and the last matching line wins; for
                            // "ME" the label "FW Version" would also match a line containing a
                            // longer label such as "PMC FW Version".
                            if (singleString.ToLower().Contains(sMEInfoVersion.ToLower()))
                            {
                                // Replace is case-sensitive, so a line matched in a different case
                                // keeps its label text until the regex below strips the letters.
                                sMEInfoVersionNumber = singleString.Replace(sMEInfoVersion, "").Trim();
                            }
                        }
                        // Keeps only digits and dots: a line "FW Version: 16.1.25.1885" becomes ":
                        // 16.1.25.1885" and then "16.1.25.1885".
                        sMEInfoVersionNumber = Regex.Replace(sMEInfoVersionNumber, "[^0-9.]+", "");
                        sMEInfoVersionNumber = sMEInfoVersionNumber.Trim();
                        MEInfoVersion = sMEInfoVersionNumber;
                        // Set even when no line matched, in which case MEInfoVersion is an empty
                        // string.
                        ExitCode = 1;
                    }
                    catch (Exception ex)
                    {
                        LogWriter logFile = new LogWriter(ex.Message);
                        ExitCode = iError;
                    }
                }
                else
                {
                    ExitCode = iError;
                    MEInfoVersion = "0.0.0.0";
                }
            }
            else
            {
                // MEInfoVersion is left null on this path.
                ExitCode = INVALID_PARAMETER;
            }
        }

        public string MEInfoVersion { get; set; }
        public int ExitCode { get; set; }

        /// <summary>
        /// Run exe file in simple window with messages
        /// </summary>
        /// <param name="sName">Full exe path</param>
        /// <param name="sParams">Paramaters for exe process</param>
        /// <returns>Process exit code</returns>
        private int ExecuteExeSimple(string sName, string sParams)
        {
            int iExit = 0;
            
            Process procCmd = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = sName,
                Arguments = sParams,
                WindowStyle = ProcessWindowStyle.Hidden,
                CreateNoWindow = true,
                UseShellExecute = false,
                WorkingDirectory = Directory.GetCurrentDirectory(),
                RedirectStandardOutput = true
            };
            procCmd.EnableRaisingEvents = true;
            procCmd.StartInfo = startInfo;
            try
            {
                procCmd.Start();
                // Reads standard output to its end before WaitForExit so the tool cannot block on
                // a full output pipe; each line is appended after a newline.
                while (!procCmd.StandardOutput.EndOfStream)
                {
                    string line = procCmd.StandardOutput.ReadLine();
                    
                    sSilentMessage = sSilentMessage + Environment.NewLine + line;
                    
                }
                procCmd.WaitForExit();
                iExit = procCmd.ExitCode;
            }
            catch (Exception e)
            {
                LogWriter logFile = new LogWriter(e.Message);
                // On a start or read failure, MEInfoVersion becomes "MEFW Version: Error" and 0 is
                // returned.
                MEInfoVersion = gLabelMain + sError;
            }
            finally
            {
                procCmd.Close();
            }
            return iExit;
        }

        public bool checkRequiredFiles()
        {
            // Recomputes the assembly directory and rereads Config.ini itself, so it can also be
            // called on its own after construction.
            m_exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            bool bReturn = false;
            ConfigFile objConfigFile = new ConfigFile(m_exePath + @"\Config.ini");
            // Only checks that the file exists, resolved against the assembly directory.
            string filePath = m_exePath + "\\" + objConfigFile.MEInfo;
            if (File.Exists(filePath))
            {
                bReturn = true;
            }
            else
            {
                bReturn = false;
            }
            // On failure it logs through LogWriter and sets ExitCode to iError, matching the
            // constructor's handling.
            if (!bReturn)
            {
                ExitCode = iError;
                LogWriter logFile = new LogWriter("The system cannot find the MEFWInfo64.exe/MEFWInfo64.exe executable file.");
            }

            return bReturn;
        }
    }
}
