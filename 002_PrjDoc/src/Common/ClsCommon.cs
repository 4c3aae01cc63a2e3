namespace PrjDoc.Common
{
    /// <summary>
    /// 共通処理
    /// </summary>
    public static class ClsCommon
    {
        /// <summary>
        /// データベースのパスを接続文字列の Data Source に変換する
        /// SQLite は UNC パス (\\server\share\a.db) の先頭の \\ を一つと読むため、先頭を二重にする
        /// </summary>
        /// <param name="path">パス（未選択の場合は null）</param>
        /// <returns></returns>
        public static string NetworkPathCovert(string path)
            => path != null && path.StartsWith(@"\\") ? @"\\" + path : path;
    }
}
