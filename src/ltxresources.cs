/*
 * Static helpers look up localized strings, format packed assembly version numbers, join
 * space-separated words into comma lists, and read serial port entries from the Windows registry
 * key HARDWARE\DEVICEMAP\SERIALCOMM. Localized lookups go through a ResourceManager and
 * CultureInfo held in shared static fields, which callers must assign before calling GetString.
 * The registry readers open the key afresh on each call and return an empty result when the key
 * cannot be read. BaudRate names carry a leading underscore that BaudRateToString strips to give
 * the plain number.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Lormerio.Common
{
    public class EvletixResource
    {
        /// <summary>
        /// Shared by every caller; while it is null, GetString throws inside its try block and
        /// falls back to returning the key.
        /// </summary>
        private static ResourceManager m_resourceManager = null;
        private static CultureInfo m_cultureInfo = null;

        public static CultureInfo Culture
        {
            get { return m_cultureInfo; }
            set { m_cultureInfo = value; }
        }

        public static ResourceManager ResourceManager
        {
            get { return m_resourceManager; }
            set { m_resourceManager = value; }
        }

        /// <summary>
        /// Looks up "preStr.keyStr", or just keyStr when preStr is null. Each literal two-character
        /// backslash-n sequence becomes a real newline, so "a\nb" stored as text yields two lines.
        /// A missing resource makes resStr null, IndexOf then throws, and the key itself is
        /// returned. The result is trimmed, which also drops newlines at either end.
        /// </summary>
        public static string GetString(string preStr, string keyStr)
        {
            string resStr, retStr;
            try
            {
                if (preStr == null)
                    resStr = m_resourceManager.GetString(keyStr, m_cultureInfo);
                else
                    resStr = m_resourceManager.GetString(preStr + "." + keyStr, m_cultureInfo);
                int begI = 0;
                int endI = resStr.IndexOf(@"\n",begI);
                if (endI == -1)//not exist
                    retStr = resStr;
                else
                {
                    retStr = "";
                    while (endI != -1)
                    {
                        retStr += resStr.Substring(begI, endI - begI) + "\n";
                        // Skips both characters of the backslash-n sequence so the next search
                        // starts after it.
                        begI = endI + 2;
                        endI = resStr.IndexOf(@"\n", begI);
                    }
                    retStr += resStr.Substring(begI);
                }
            }
            catch
            {
                retStr = keyStr;
            }
            return retStr.Trim();
        }
    }

    /// <summary> EvletixCommon
    /// </summary>
    public sealed class EvletixCommon
    {
        public static string GetVersion()
        {
            Version asmVersion = Assembly.GetExecutingAssembly().GetName().Version;
            return GetVersion(asmVersion);
        }

        public static string GetVersion(Version v)
        {
            string revStr = v.Revision.ToString();
            string relStr = "";
            char[] trimChars = { '0' };
            string relType = "";

            string minVerStr = v.Minor.ToString();
            string minorStr = "0";
            string patchStr = "0";
            if (minVerStr.Length > 2)
            {
                patchStr = minVerStr.Substring(minVerStr.Length - 2, 2);
                patchStr = patchStr.TrimStart(trimChars);
                // Trimming a patch of "00" leaves an empty string, so Minor 100 gives minor "1"
                // and patch "0".
                if (patchStr == "")
                    patchStr = "0";
                minorStr = minVerStr.Substring(0, minVerStr.Length - 2);
            }
            else
            {
                // With two digits or fewer there is no minor part, so Minor 5 gives "0.5".
                patchStr = minVerStr;
                minorStr = "0";
            }

            if (revStr.Length > 0)
            {
                if (revStr[0] == '1')
                    relType = "D";
                else if (revStr[0] == '2')
                    relType = "T";
                else if (revStr[0] == '3')
                    relType = "B";
                else if (revStr[0] == '4')
                    relType = "RC";
            }
            if (revStr.Length > 1)
            {
                relStr = revStr.Substring(1);
                relStr = relStr.TrimStart(trimChars);
            }

            string strVer = v.Major.ToString() + "." + minorStr + "." + patchStr
                 + "." + v.Build.ToString() + relType + relStr;

            return strVer;
        }

        /// <summary>
        /// Splits on single spaces and joins the words with ", ". A newline is added before items
        /// 10, 21, 32 and so on, so the first line holds ten items and later lines hold eleven. The
        /// comma and space stay before the newline. Runs of spaces produce empty items, so "a  b"
        /// becomes "a, , b".
        /// </summary>
        public static string FormatStr(string str)
        {
            string retStr = "";

            try
            {

                char[] separators = { ' ' };
                str = str.Trim(separators);
                string[] strs = str.Split(separators);
                for (int i = 0; i < strs.Length; i++)
                {
                    if (i % 11 == 10)
                        retStr += "\n";
                    retStr += strs[i];
                    if (i < strs.Length - 1)
                        retStr += ", ";
                }
            }
            catch
            {
                retStr = str;
            }
            return retStr;
        }

        /// <summary>
        /// Converts the Underscore format returned by ToString to a numeric string format
        /// </summary>
        /// <param name="baudRate"></param>
        /// <returns>The numeric string format of the baudRate</returns>
        public static string BaudRateToString(BaudRate baudRate)
        {
            // The underscore is needed because enum names cannot start with a digit, so _9600
            // becomes "9600".
            char[] trimChars = { '_' };
            return baudRate.ToString().TrimStart(trimChars);
        }

        public static string USB_DEVICES = "USBSER";

        /// <summary>
        /// Gets the serial ports available in the system through the registry
        /// </summary>
        /// <returns>Dictionary Key: Port description || Value: Serial Port Name</returns>
        public static System.Collections.Generic.SortedDictionary<string, string> GetComDictionary()
        {
            // Each key is a registry value's data and each value is that value's name. The
            // dictionary is sorted by the data strings.
            System.Collections.Generic.SortedDictionary<string, string> ports = new System.Collections.Generic.SortedDictionary<string, string>();
            try
            {
                using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                    "HARDWARE\\DEVICEMAP\\SERIALCOMM"))
                {
                    // A missing key leaves rk null, and duplicate data makes Add throw. The empty
                    // catch then returns whatever was added so far.
                    string[] valueNames = rk.GetValueNames();

                    for (int j = 0; j < valueNames.Length; j++)
                        ports.Add((string)rk.GetValue(valueNames[j]), valueNames[j]);
                }
            }
            catch { }
            return ports;

        }

        /// <summary>
        /// Gets the serial port identifiers available in the system
        /// </summary>
        /// <returns>array of strings with names</returns>
        public static string[] GetComValueNames()
        {
            string[] ret;
            try
            {
                using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                    "HARDWARE\\DEVICEMAP\\SERIALCOMM"))
                {
                    // Returns the value names in registry order, or an empty array if the key
                    // cannot be opened.
                    ret = rk.GetValueNames();
                }
            }
            catch { ret = new string[0]; }
            return ret;
        }

        /// <summary>
        /// Get the serial port description available in the system
        /// </summary>
        /// <returns>array of strings with names</returns>
        public static string[] GetComNames()
        {
            string[] ret;
            try
            {
                using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                    "HARDWARE\\DEVICEMAP\\SERIALCOMM"))
                {
                    string[] valueNames = rk.GetValueNames();

                    // Holds the data of each value, in the same order as GetComValueNames returns
                    // the names.
                    ret = new string[valueNames.Length];
                    for (int j = 0; j < valueNames.Length; j++)
                        ret[j] = (string)rk.GetValue(valueNames[j]);
                }
            }
            catch { ret = new string[0]; }
            return ret;
        }

        /// <summary>
        /// Converts COM port string to Int
        ///</summary>
        ///<param name="comPortString"> Com Port Name. </param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException">
        /// If the port name is shorter than three characters. Throws an ArgumentOutOfRangeException;
        ///</exception>
        /// <exception cref="NullReferenceException">
        ///The comPortString is a null reference. Throws a NullReferenceException.
        ///</exception>
        /// <exception cref="FormatException">
        /// If the port name after its first three characters is not a number, throws a FormatException.
        /// </exception>
        public static int ComPortStringToInt(string comPortString)
        {
            // Text after the first space is cut off only when that space is past index 0. The
            // first three characters are then dropped and the rest is parsed, so "COM12 USB
            // Serial" gives "COM12", then "12", then 12.
            int descriptionIndex = comPortString.IndexOf(' ');
            string trimmedPort = comPortString;

            if (descriptionIndex > 0) trimmedPort = comPortString.Substring(0, descriptionIndex);

            trimmedPort = trimmedPort.Substring(3);
            // Int16.Parse throws an OverflowException for numbers beyond 32767.
            return Int16.Parse(trimmedPort);
        }
    }

    
    /// <summary>
    /// Each member's numeric value equals its rate in bits per second.
    /// </summary>
    [ComVisible(false)]
    public enum BaudRate
    {
        _300 = 300,
        _600 = 600,
        _1200 = 1200,
        _2400 = 2400,
        _4800 = 4800,
        _9600 = 9600,
        _19200 = 19200,
        _38400 = 38400,
        _57600 = 57600,
        _115200 = 115200,
        _230400 = 230400,
        _460800 = 460800,
        _921600 = 921600
    }

    public delegate void EvletixResourceParmChange();
}
