/*
 * Global static folder and file path strings for two databases.
 */
namespace PrjDoc.DBIni
{
    public static class StaticDB
    {
        public static string DBFolderPath;
        public static string DBPathName;
        public static string KihonDBFolderPath;
        public static string KihonDBPathName;
    }
}
