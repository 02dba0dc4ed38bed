/*
 * Starts the WinForms app. Global.LoadConfig runs before FrmMain is created so the main window
 * finds settings loaded, and Run blocks until that window closes.
 */
using System;
using System.Windows.Forms;

namespace Notion.ProductionTools
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点：先加载配置和语言，再打开主窗口
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Global.LoadConfig();
            Application.Run(new FrmMain());
        }
    }
}
