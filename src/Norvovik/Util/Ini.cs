using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Norvovik.Util
{

    /// <summary>
    /// Create a New INI file to store or load data
    /// </summary>
    public class Ini
    {
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA",
             ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName,
        string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileIntA",
             ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName,
        int iDefault, string lpFileName);

        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileStringA",
             ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern bool WritePrivateProfileString(string lpAppName,
         string lpKeyName, string lpString, string lpFileName);

        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileSectionA",
             ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileSection(string lpAppName,
        byte[] lpReturnedString, int nSize, string lpFileName);

        [DllImport("KERNEL32.DLL", EntryPoint = "WritePrivateProfileSectionA",
          ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern bool WritePrivateProfileSection(string lpAppName,
        byte[] data, string lpFileName);

        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileSectionNamesA",
             ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int GetPrivateProfileSectionNames(byte[] lpReturnedString,
        int nSize, string lpFileName);


        private static Dictionary<string, string> _iniDictionary = new Dictionary<string, string>();

        public static Dictionary<string, string> IniDictionary
        {
            get { return _iniDictionary; }
            set { _iniDictionary = value; }
        }

        /// <summary>
        /// Cache key joins section, key and file path with ':', so the same key in two files or two
        /// sections is cached separately; a ':' inside a section or key name can make two different
        /// triples share one entry.
        /// </summary>
        private static string GetKljuc(string section, string key, string filename)
        {
            return section + ":" + key + ":" + filename;
        }

        /// <summary>
        /// Get Value of key from Section in the create .ini file path
        /// </summary>
        /// <param name="section">Section in the .ini</param>
        /// <param name="key">Key in the Seciotn</param>
        /// <param name="filename">path</param>
        /// <returns>returns the value</returns>
        public static string GetINIValue(string filename, string section, string key)
        {
            try
            {

                // Once a value is cached it is returned without reading the file or database
                // again, so edits made to the file by other processes are not seen.
                string sKey = GetKljuc(section, key, filename);

                if (IniDictionary.ContainsKey(sKey))
                {
                    return IniDictionary[sKey];
                }
                else
                {
                    // The database lookup is skipped for any path containing "dldlokal.ini" and
                    // for the key "SisBaza", so these always come from the file itself.
                    if (NorvovikSys.IniKoristiSql && !filename.Contains("dldlokal.ini") && !key.Equals("SisBaza"))
                    {
                        string svrednost = IniDb.GetIni().GetIniValue(filename, section, key);

                        // An empty database result falls through to the file lookup instead of
                        // being cached.
                        if (!string.IsNullOrEmpty(svrednost))
                        {
                            IniDictionary.Add(sKey, svrednost);

                            return svrednost;
                        }
                    }

                    // Values longer than 255 characters are cut off, because the API writes at
                    // most nSize-1 characters plus a terminator.
                    StringBuilder temp = new StringBuilder(256);

                    string sDefault = "";

                    string ret = string.Empty;

                    // Only a non-empty result is cached; a missing or empty key returns
                    // string.Empty and is looked up again on the next call.
                    if (GetPrivateProfileString(section, key, sDefault, temp, temp.Capacity, filename) > 0)
                    {
                        ret = temp.ToString();

                        // Add throws if another thread cached the same key in the meantime; the
                        // catch below then returns string.Empty even though the value was read.
                        IniDictionary.Add(sKey, ret);

                    }

                    return ret;
                }
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        } //end of GetINIValue
        /// <summary>
        /// Write Data to the INI File
        /// </summary>
        /// <param name="section"></param>
        /// Section name
        /// <param name="key"></param>
        /// Key Name
        /// <param name="sValue"></param>
        /// Value Name
        public static bool WriteINIValue(string filename, string section, string key, string sValue)
        {
            // The cache is updated only after the file write succeeds.
            string sKey = GetKljuc(section, key, filename);

            if (!WritePrivateProfileString(section, key, sValue, filename))
            {
                return false;
            }

            if (IniDictionary.ContainsKey(sKey))
            {
                IniDictionary[sKey] = sValue;
            }
            else
            {
                IniDictionary.Add(sKey, sValue);
            }

            return true;
        }

        /// <summary>
        /// Get value of key from section in the .ini file
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static int GetINIInt(string filename, string section, string key)
        {

            // -1 is returned when the key is missing; a value that does not start with digits is
            // read as 0 by the API.
            int sDefault = -1;

            return GetPrivateProfileInt(section, key, sDefault, filename);
        }
        /// <summary>
        /// Returns a StringCollection of the string data found in a section.
        /// </summary>
        /// <param name="filename">The name of the ini file.</param>
        /// <param name="section">The name of the section in the ini file.</param>
        /// <returns>A StringCollection that contains the data.
        /// Each item is one enumerated item (i.e. name/value pair)</returns>
        public static StringCollection GetINISection(string filename, string section)
        {
            StringCollection strings = new StringCollection();

            byte[] buffer = new byte[32769];
            int returned = 0;
            StringBuilder tmpStr = null;

            // Passing the upper bound (32768) rather than the length keeps one spare byte past the
            // area the API may fill.
            returned = GetPrivateProfileSection(section, buffer, buffer.GetUpperBound(0), filename);

            if (returned > 0)
            {
                tmpStr = new StringBuilder();
                // The buffer holds "name=value" entries, each ending in a null byte and followed
                // by one more null; a null ends the current entry and empty entries are skipped.
                for (int i = 0; i <= returned - 1; i++)
                {
                    if (buffer[i] != 0)
                    {
                        // Each byte is mapped one-to-one to a char, so multi-byte ANSI text comes
                        // back garbled.
                        tmpStr.Append(System.Convert.ToChar(buffer[i]));
                    }
                    else
                    {
                        if (tmpStr.Length > 0)
                            strings.Add(tmpStr.ToString());

                        tmpStr = new StringBuilder();
                    }
                }
            }

            return strings;
        }


        /// <summary>
        /// Writes a StringCollection of data to the specified section in the ini file.
        /// </summary>
        /// <param name="filename">The name of the ini file.</param>
        /// <param name="section">The name of the ini section.</param>
        /// <param name="items">A StringCollection of name/value pairs.</param>
        /// <returns>True if the section was written.</returns>
        public static bool WriteINISection(string filename, string section, StringCollection items)
        {
            // Items are packed as ANSI strings, each ending in a null byte, with an extra null at
            // the end; the total size, terminators included, must fit in 32769 bytes or the index
            // runs past the end.
            byte[] blocks = new byte[32769];
            int max = 0;


            foreach (string item in items)
            {
                // Items are encoded with the system ANSI code page; the offset moves by the
                // number of bytes written.
                max += Encoding.Default.GetBytes(item, 0, item.Length, blocks, max);
                blocks[max] = 0;
                max++;
            }

            blocks[max] = 0;

            // WritePrivateProfileSection replaces the whole section with these items; cached
            // values for that section are dropped so they are read again.
            bool written = WritePrivateProfileSection(section, blocks, filename);

            List<string> stale = new List<string>();
            foreach (string k in IniDictionary.Keys)
            {
                if (k.StartsWith(section + ":") && k.EndsWith(":" + filename))
                    stale.Add(k);
            }
            foreach (string k in stale)
                IniDictionary.Remove(k);

            return written;
        }

        /// <summary>
        /// Returns a StringCollection of section names in the specified ini file.
        /// </summary>
        /// <param name="filename">The name of the ini file.</param>
        /// <returns>A StringCollection of section names.</returns>
        public static StringCollection GetINISectionNames(string filename)
        {
            StringCollection strings = new StringCollection();

            byte[] buffer = new byte[32769];
            int returned = 0;
            StringBuilder tmpStr = null;

            // Same double-null-terminated list layout as GetINISection, but holding section names.
            returned = GetPrivateProfileSectionNames(buffer, buffer.GetUpperBound(0), filename);

            if (returned > 0)
            {
                tmpStr = new StringBuilder();
                for (int i = 0; i <= returned - 1; i++)
                {
                    if (buffer[i] != 0)
                    {
                        tmpStr.Append(System.Convert.ToChar(buffer[i]));
                    }
                    else
                    {
                        if (tmpStr.Length > 0)
                            strings.Add(tmpStr.ToString());

                        tmpStr = new StringBuilder();
                    }
                }
            }
            return strings;
        }

        /// <summary>
        /// Reads straight from the file, bypassing both the cache and the database, with the
        /// parameter order section, key, filename.
        /// </summary>
        public static string GetIniValue(string section, string key, string filename)
        {
            int size = 0x100;

            StringBuilder buffer = new StringBuilder(size);
            string temp = "";
            if (GetPrivateProfileString(section, key, temp, buffer, size, filename) > 0)
            {
                return buffer.ToString();
            }

            return string.Empty;
        }
    }

    
}
