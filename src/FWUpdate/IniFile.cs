using System;
using System.Collections.Generic;
using System.IO;

namespace FWUpdate
{
    /// <summary>
    /// Reads an INI file: [Section] headers and Key=Value lines. Sections and keys match without
    /// regard to case, as in Windows INI files.
    /// </summary>
    public class IniFile
    {
        private Dictionary<string, string> dictValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Read the whole file; a missing file leaves every value at its default
        /// </summary>
        /// <param name="sFile">Path for the INI file</param>
        /// <param name="sCommentDelimiter">Text from this delimiter to the end of a line is ignored</param>
        public IniFile(string sFile, string sCommentDelimiter)
        {
            if (!File.Exists(sFile)) return;
            string sSection = "";
            foreach (string sFileLine in File.ReadAllLines(sFile))
            {
                string sLine = sFileLine;
                int iComment = sLine.IndexOf(sCommentDelimiter);
                if (iComment >= 0) sLine = sLine.Substring(0, iComment);
                sLine = sLine.Trim();
                int iEquals = sLine.IndexOf('=');
                if (sLine.StartsWith("[") && sLine.EndsWith("]"))
                {
                    sSection = sLine.Substring(1, sLine.Length - 2).Trim();
                }
                else if (iEquals > 0)
                {
                    dictValues[sSection + "]" + sLine.Substring(0, iEquals).Trim()] = sLine.Substring(iEquals + 1);
                }
            }
        }

        public string GetValue(string sSection, string sKey, string sDefault)
        {
            string sValue;
            if (dictValues.TryGetValue(sSection + "]" + sKey, out sValue)) return sValue;
            return sDefault;
        }
    }
}
