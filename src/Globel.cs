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
            // A missing file or key, or text that is no UInt16, leaves 0: the Chinese texts.
            UInt16.TryParse(ini_self.IniReadValue("LANGUAGE", "CurLanguage"), out Language);
        }  
    }
}
