using System;
using System.IO;
using System.Reflection;

namespace FWUpdate
{
    /// <summary>
    /// Appends one line, the date and time and the message, to FWCapsuleUpdate.log beside the
    /// program's own assembly
    /// </summary>
    public class LogWriter
    {
        public LogWriter(string sMessage)
        {
            string sLogPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            File.AppendAllText(Path.Combine(sLogPath, "FWCapsuleUpdate.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + sMessage + Environment.NewLine);
        }
    }
}
