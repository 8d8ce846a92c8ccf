/*
 * Starts the update window unless another process with this program's name is running; in that
 * case it shows a notice in the Config.ini language and returns.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace NetMassUpdate
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Process[] processes = Process.GetProcesses();
            int num = 0;
            foreach (Process process in processes)
            {
                // The count includes the current process, so num > 1 means at least one other
                // same-named process exists.
                if (process.ProcessName == Process.GetCurrentProcess().ProcessName)
                {
                    num++;
                }
            }
            if (num > 1)
            {
                // A language value matching neither enum member shows no notice, but the program
                // still returns.
                if (Globel.Language == ((ushort)SysLanage.Chinese))
                {
                    MessageBox.Show("程序已经运行!", "提示");
                }
                else if (Globel.Language == ((ushort)SysLanage.English))
                {
                    MessageBox.Show("Process is Exist!", "Tips");
                }
                Application.Exit();
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ExtendUpdata());
        }
    }
}
