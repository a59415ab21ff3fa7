/*
 * Sets up visual styles and text rendering, then runs FormMain as the main form until it closes.
 */
using System;
using System.Windows.Forms;

// ログ設定はApp.configの<log4net>セクションから読む
[assembly: log4net.Config.XmlConfigurator()]

namespace MireRia
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, or WinForms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
