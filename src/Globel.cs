using System;
using System.Net;
using System.Windows.Forms;

namespace NetMassUpdate
{
    public static class Globel
    {
        /// <summary>
        /// 服务端ip
        /// </summary>
        public static IPAddress HostIP;
        /// <summary>
        /// 终端类型
        /// </summary>
        public static int TerminalIndex; 
        public static string FilePath;

        public static UInt16 Language;
        
        static Globel()
        {
            TerminalIndex = 0;
            // The path depends on the current working directory, not the executable's folder.
            INIClass ini_self = new INIClass(Environment.CurrentDirectory + "\\Config.ini");
            // Convert.ToUInt16 throws on non-numeric or out-of-range text, failing type
            // initialization.
            Language = Convert.ToUInt16(ini_self.IniReadValue("LANGUAGE", "CurLanguage"));
        }  
    }
}
