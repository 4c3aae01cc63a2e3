using PrjDoc.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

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
        public static string NetworkPathConvert(string path)
            => path != null && path.StartsWith(@"\\") ? @"\\" + path : path;

        /// <summary>
        /// 年度の一覧（文書に登録された年度と今年度、新しい順）
        /// 年度は4月から始まる
        /// </summary>
        /// <returns>Value と SortKeyNum が西暦年の項目</returns>
        public static async Task<List<CommonComboBoxItem>> GetNendoListAsync()
        {
            var table = await ClsDB.ExecuteQueryAsync("SELECT DISTINCT 年度 FROM 文書 WHERE 年度 IS NOT NULL");
            int 今年度 = DateTime.Today.ToSeirekiNendo();
            return table.AsEnumerable().Select(r => Convert.ToInt32(r["年度"])).Append(今年度).Distinct().OrderByDescending(x => x)
                .Select(x => new CommonComboBoxItem() { Value = x.ToString(), Display = x + "年度", SortKeyNum = x }).ToList();
        }
    }
}
