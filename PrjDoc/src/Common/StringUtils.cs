using System.Globalization;

namespace PrjDoc.Common
{
    /// <summary>
    /// 文字列の処理
    /// </summary>
    public static class StringUtils
    {
        private static readonly CompareInfo CompareInfo = new CultureInfo("ja-JP").CompareInfo;

        /// <summary>
        /// 大文字・小文字、全角・半角を区別せずに value が source に含まれるかどうか
        /// </summary>
        /// <param name="source">検索される文字列（null は一致なし）</param>
        /// <param name="value">検索する文字列</param>
        public static bool ContainsIgnoreCaseWidth(this string source, string value)
            => source != null && CompareInfo.IndexOf(source, value, CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth) >= 0;
    }
}
