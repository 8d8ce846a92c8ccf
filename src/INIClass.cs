using System;
using System.IO;

namespace NetMassUpdate
{
    /// <summary>
    /// 读取 INI 配置文件
    /// </summary>
    public class INIClass
    {
        private string path;

        public INIClass(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// The value of key under [Section]; "" when the file, the section or the key is missing.
        /// Names are compared without regard to case.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(path)) return "";
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection && line.IndexOf('=') > 0
                    && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return "";
        }
    }
}
