/*
 * Builds file paths inside a shared folder under the common application data directory, and
 * creates that folder when it is missing. Config and XML file names take the first command-line
 * argument as a suffix, so instances started with different arguments keep separate files side by
 * side. The path getters only build strings and never create anything, so ChkAppDataPath must run
 * before files are written there. The static fields hold settings shared across the whole process.
 */
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System;
using System.Windows.Forms;
namespace PrjDoc
{
    class ClsIni
    {
        //エンターキーでカーソル移動
        public static bool EnterKeyFlag = false;

        // ★ 共通アプリデータフォルダ（ProgramData\PrjDoc）
        public static string AppDataPath
        {
            get
            {
              	// The path is rebuilt on every access and is never cached.
              	return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\PrjDoc";
            }
        }

        // ★ アプリの実行フォルダ（アプリケーションフォルダ）
        public static string AppPath
        {
            get
            {
                // exeがあるフォルダ
                return Application.StartupPath;
            }
        }

        // ★ アプリフォルダ直下に Sp系.config があるなら true
        private static bool HasStartupPathSpConfig()
        {
           // StartupPath＝アプリのインストールフォルダ（exeがある場所）を調べ
           // その直下に Sp系.config（例：Sp1.exe の隣が Sp1.config）があるか をチェック

            string config = Path.Combine(AppPath, GetConfigPath("Sp"));
            
            // Sp1.config が存在するなら true
            return File.Exists(config);
        }

        // ★ config のフルパス（共通アプリデータフォルダ）
        public static string ConfigPath
        {
            get
            {
                //例：Sp1 の場合 -> Sp1.config
                return Path.Combine(AppDataPath, GetConfigPath("Sp"));
            }
        }

        // ★ 引数付きアプリ対応 config 名
        public static string GetConfigPath(string FileName)
        {
            var argment = Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the executable path at index 0, so a length of 1 means no
            // user argument was given. Example: "Sp" with argument "1" gives "Sp1.config", and
            // with no argument gives "Sp.config".
            if (argment.Length == 1)
            {
                return FileName + ".config";
            }
            // Only the first user argument is used, and any later ones are ignored.
            return FileName + argment[1] + ".config";
        }

        public static string GetXmlPath(string FileName, string 拡張子 = "xml")
        {
            var argment = Environment.GetCommandLineArgs();
            if (argment.Length == 1)
            {
                return Path.Combine(AppDataPath, FileName + "." + 拡張子);
            }
            // Example: GetXmlPath("Data") started with argument "2" gives AppDataPath\Data2.xml.
            return Path.Combine(AppDataPath, FileName + argment[1] + "." + 拡張子);
        }


        public static void ChkAppDataPath()
        {
            if (Directory.Exists(AppDataPath) == true)
            {
                // An existing folder is left alone, so its access rules are not applied again.
                return;
            }

            // ★ 共通フォルダ（ProgramData系）を作成
            Directory.CreateDirectory(AppDataPath);

            // Permissions are set only right after this method creates the folder.
            SetAccessControl();
        }

        /// <summary>
        /// アクセス権の付与
        /// </summary>
        private static void SetAccessControl()
        {
            if (Directory.Exists(AppDataPath) == true)
            {
                // The inheritance flags carry this rule down to subfolders and files created
                // inside the folder.
                FileSystemAccessRule rule = new FileSystemAccessRule(
                    new NTAccount("everyone"),
                    FileSystemRights.FullControl,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    AccessControlType.Allow);

                // The rule is added to the folder's existing access list, which is read and then
                // written back rather than replaced.
                DirectorySecurity directorySecurity = Directory.GetAccessControl(AppDataPath);
                directorySecurity.SetAccessRule(rule);
                Directory.SetAccessControl(AppDataPath, directorySecurity);
            }
        }
        public static string SchoolName;
        public static string schoolno;
    }
}
