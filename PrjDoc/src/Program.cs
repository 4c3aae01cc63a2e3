/*
 * Starts the WinForms application: it prepares the settings folder, sets the rendering defaults
 * and runs the main menu as the message loop.
 */
using System;
using System.Windows.Forms;

namespace PrjDoc
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                // 設定ファイルのフォルダー（ProgramData\PrjDoc）を作成
                ClsIni.ChkAppDataPath();
            }
            catch (PlatformNotSupportedException)
            {
                // Mono はアクセス権の付与に対応していない（フォルダーは作成済み）
            }
            Application.EnableVisualStyles();
            // This must run before the first window is created; otherwise WinForms throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Forms.MainMenu());
        }
    }
}
