/*
 * Collects extension methods for showing dates in the Japanese era calendar, for fiscal years that
 * start in April, and for SQLite date strings. It also parses strings and enums to integers and
 * splits sequences into chunks. Every era method formats through the lazily built culture ci,
 * whose calendar is the shared JapaneseCalendar. Each era method first returns null for dates
 * outside that calendar's supported range, using minDateTime and maxDateTime. When nendo_Flag is
 * set, a date from January to March is moved back one year before formatting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace PrjDoc.Ctr
{
    /// <summary>
    /// Extensionを集めたクラス。
    /// </summary>
    public static class ExtensionMethods
    {
        #region 元号に関するメソッド
        /// <summary>
        /// 和暦のカレンダー。
        /// </summary>
        private static readonly JapaneseCalendar JapaneseCalendar = new JapaneseCalendar();
        /// <summary>
        /// 系列の最小年月日。
        /// </summary>
        private static DateTime minDateTime = ci.DateTimeFormat.Calendar.MinSupportedDateTime;
        /// <summary>
        /// 系列の最大年月日。
        /// </summary>
        private static DateTime maxDateTime = ci.DateTimeFormat.Calendar.MaxSupportedDateTime;
        /// <summary>
        /// 代表的な元号のアルファベット。
        /// </summary>
        private static string[] Gengou_Alpha = new string[] { "M", "T", "S", "H", "R", "?", "?", "?" };
        #endregion
        #region 和暦日時の取得メソッド
        /// <summary>
        /// その日付の和暦日付文字列を取得（漢字を使います）。
        /// </summary>
        /// <param name="date">日付。</param>
        /// <param name="nendo_Flag">真：年度日時（年がまたぐ三か月は前年度）。偽：暦。</param>
        /// <returns></returns>
        public static string ToWarekinenString(this DateTime date, bool nendo_Flag = false)
        {
            // A date outside the Japanese calendar's range gives null, as the methods it joins do.
            if (date.ToWarekiYearString(nendo_Flag) is null) return null;
            // In the fiscal case the flag is passed on, so the era name and the year both come
            // from the date moved back one year for January to March.
            if (nendo_Flag)
            {
                // The two-digit year "01" becomes "元". Example: era year 5 gives the era name, "
                // 05", then " 年".
                return date.ToGengou_Kanji_String(nendo_Flag) + " " + date.ToWarekiYearString(nendo_Flag).Replace("01", "元") + " 年";
            }
            return date.ToGengou_Kanji_String() + " " + date.ToWarekiYearString().Replace("01", "元") + " 年";
        }
        #endregion
        #region 元号文字列の取得メソッド
        /// <summary>
        /// その日付の元号文字列を得ます（アルファベットで取得できます）。
        /// </summary>
        /// <param name="date">日時。</param>
        /// <param name="nendo_Flag">真：年度日時（年がまたぐ三か月は前年度）。偽：暦。</param>
        /// <returns>その日時の系列文字列。</returns>
        public static string ToGengouString(this DateTime date, bool nendo_Flag = false)
        {
            DateTime function_datetime = date;
            // A local calendar is used for GetEra. It matches the shared JapaneseCalendar used by
            // ci.
            System.Globalization.JapaneseCalendar jp = new JapaneseCalendar();
            // Example: a February date in year Y is treated as February of year Y-1, so it belongs
            // to the fiscal year that began in April of Y-1.
            if (nendo_Flag && (function_datetime.Month >= 1 && function_datetime.Month <= 3))
            {
                function_datetime = function_datetime.AddYears(-1);
            }

            // The check runs after the fiscal shift, so a January date just inside the range can
            // still return null.
            if (function_datetime < minDateTime || function_datetime > maxDateTime)
            {
                return null;
            }

            // This guards the array index. An era number outside 1 to Gengou_Alpha.Length returns
            // null instead of throwing.
            if (jp.GetEra(function_datetime) >= 1 &&
                        jp.GetEra(function_datetime) <= Gengou_Alpha.Length)
            {
                return Gengou_Alpha[jp.GetEra(function_datetime) - 1];
            }
            return null;
        }
        /// <summary>
        /// その日付の元号文字列を得ます（漢字で取得できます）。
        /// </summary>
        /// <param name="date">日時。</param>
        /// <param name="nendo_Flag">真：年度日時（年がまたぐ三か月は前年度）。偽：暦。</param>
        /// <returns>その日時の系列文字列。</returns>
        public static string ToGengou_Kanji_String(this DateTime date, bool nendo_Flag = false)
        {
            DateTime function_datetime = date;
            if (nendo_Flag && (function_datetime.Month >= 1 && function_datetime.Month <= 3))
            {
                function_datetime = function_datetime.AddYears(-1);
            }

            if (function_datetime < minDateTime || function_datetime > maxDateTime)
            {
                return null;
            }
            // With ci's calendar set to JapaneseCalendar, "gg" gives the era name.
            return function_datetime.ToString("gg", ci);
        }
        #endregion
        #region 和暦年文字列の取得メソッド
        /// <summary>
        /// その日付の和暦年の文字列を得ます。
        /// </summary>
        /// <param name="date">日時。</param>
        /// <param name="nendo_Flag">真：年度日時（年がまたぐ三か月は前年度）。偽：暦。</param>
        /// <param name="IsFirstyear">元年0かどうか。</param>
        /// <returns>その日時の和暦年文字列。</returns>
        public static string ToWarekiYearString(this DateTime date, bool nendo_Flag = false, bool IsFirstyear = false)
        {
            DateTime function_datetime = date;
            if (nendo_Flag && (function_datetime.Month >= 1 && function_datetime.Month <= 3))
            {
                function_datetime = function_datetime.AddYears(-1);
            }
            if (function_datetime < minDateTime || function_datetime > maxDateTime)
            {
                return null;
            }
            if (IsFirstyear)
            {
                // With IsFirstyear, the first year of an era gives "元". Any other year gives the
                // two-digit era year, such as "05".
                return function_datetime.ToString("yy", ci) == "01" ? "元" : function_datetime.ToString("yy", ci);
            }
            return function_datetime.ToString("yy", ci);
        }
        #endregion
        #region 和暦日時文字列の取得メソッド
        /// <summary>
        /// その日付の和暦文字列をスラッシュ区切りで得ます（記号を使います）。
        /// </summary>
        /// <param name="date">日付。</param>
        /// <returns>その日時の和暦日付文字列（アルファベット）。</returns>
        public static string ToWarekiDateString(this DateTime date)
        {
            System.Globalization.JapaneseCalendar jp = new JapaneseCalendar();
            // There is no fiscal shift here; the date is used as given.
            if (date < minDateTime || date > maxDateTime)
            {
                return null;
            }

            if (jp.GetEra(date) >= 1 &&
                        jp.GetEra(date) <= Gengou_Alpha.Length)
            {
                var alpha = Gengou_Alpha[jp.GetEra(date) - 1];
                // Example: era 4, era year 5, month 4 and day 1 give "H05/04/01".
                return string.Format("{0}{1:00}/{2:00}/{3:00}", alpha, jp.GetYear(date), date.Month, date.Day);
            }
            return null;
        }
        /// <summary>
        /// その日付の和暦文字列を年月日区切りで得ます（漢字を使います）。
        /// 指定で曜日が出力されます。
        /// </summary>
        /// <param name="date">日付。</param>
        /// <param name="WeekdayFlag">真：曜日を付す。偽：曜日を付さない。</param>
        /// <returns>その日時の和暦日付文字列（漢字）。</returns>
        public static string ToWarekiDateString_Kanji(this DateTime date, bool WeekdayFlag = false)
        {
            JapaneseCalendar jp = new JapaneseCalendar();
            if (date < minDateTime || date > maxDateTime)
            {
                return null;
            }

            if (jp.GetEra(date) >= 1 &&
                        jp.GetEra(date) <= Gengou_Alpha.Length)
            {
                // Year, month and day are zero-padded to two digits, and year 01 becomes "元".
                // Example: era year 1, month 4 and day 1 give the era name followed by "元年04月01日".
                return string.Format("{0}年{1:00}月{2:00}日{3}",
                    date.ToString("gg", ci) + jp.GetYear(date).ToString("00").Replace("01", "元"),
                    date.Month, date.Day, WeekdayFlag ? string.Format(" ({0:dddd})", date) : null);
            }
            return null;
        }
        #endregion
        #region 西暦年度文字列の取得メソッド
        /// <summary>
        /// 日付を西暦の年度に変換して取得します。
        /// </summary>
        /// <param name="date">日付。</param>
        /// <returns>西暦年度（文字列）。</returns>
        public static string ToSeirekiNendoString(this DateTime date)
        {
            DateTime function_date;
            // The fiscal year starts in April. January to March belong to the previous year, so
            // month 2 of year Y gives Y-1 and month 4 gives Y.
            if (date.Month >= 1 && date.Month <= 3)
            {
                function_date = new DateTime(date.Year - 1, 4, 1);
            }
            else
            {
                function_date = new DateTime(date.Year, 4, 1);
            }
            return function_date.Year.ToString();
        }
        #endregion
        #region SQLite日付文字列の取得メソッド
        /// <summary>
        /// SQLiteの日付文字列を出力します。
        /// </summary>
        /// <param name="date">日付。</param>
        /// <returns>SQLite用日時文字列（西暦-月-日）。</returns>
        public static string ToSQLiteDateString(this DateTime date)
        {
            // "00" pads to at least two digits, so month 3 and day 7 give "03" and "07". The year
            // is written as is, for example 2024 gives "2024".
            return string.Format("{0:00}-{1:00}-{2:00}", date.Year, date.Month, date.Day);
        }
        #endregion
        #region 数値保存拡張
        /// <summary>
        /// Enumを数値に変換します。
        /// </summary>
        /// <param name="value">列挙体。</param>
        /// <returns>数値。</returns>
        public static int ToInt32(this Enum value)
        {
            // The enum's underlying value is converted. Values outside the int range make Convert
            // throw OverflowException.
            return Convert.ToInt32(value);
        }

        /// <summary>
        /// 文字を数値に変換します。
        /// </summary>
        /// <param name="value">文字列。</param>
        /// <returns>数値。</returns>
        public static int ToInt32(this string value)
        {
            int retb;
            // A null, non-numeric or out-of-range string gives 0, the same result as the text "0".
            if (Int32.TryParse(value, out retb))
            {
                return retb;
            }
            return 0;
        }



        /// <summary>
        /// 文字を数値に変換します。
        /// </summary>
        /// <param name="value">文字列。</param>
        /// <returns>数値。</returns>
        public static long ToInt64(this string value)
        {
            long retb;
            // As with ToInt32, 0 is returned for any text that fails to parse as a long.
            if (Int64.TryParse(value, out retb))
            {
                return retb;
            }
            return 0;
        }
        #endregion

        #region 配列拡張
        /// <summary>
        /// リストを分割します
        /// </summary>
        /// <param name="SplitCount">分割する数</param>
        /// <returns>分割されたリスト</returns>
        public static IEnumerable<IEnumerable<T>> SplitList<T>(this IEnumerable<T> Values, int SplitCount)
        {
            // SplitCount is the number of chunks wanted, not the chunk size. Count() enumerates
            // Values once here, and the chunks enumerate it again.
            var Data_Count = Values.Count();
            SplitCount = Data_Count < SplitCount ? Data_Count : SplitCount; //分割数指定がデータ数より多いときは、分割数をデータ数にする
            if (SplitCount <= 0)
            {
                return new IEnumerable<T>[0];
            }

            // Example: 10 items split 3 ways give a chunk size of ceil(10/3) = 4, so the chunks
            // hold 4, 4 and 2 items.
            var Count = (int)Math.Ceiling((decimal)Data_Count / (decimal)SplitCount);  //切り上げ除算でまず1ページの件数を求める

            // Each inner chunk is a lazy Skip/Take over Values, so it reflects Values as it is
            // when the chunk is read.
            return Enumerable.Range(0, SplitCount).Select(x =>  //分割した数だけ操作を繰り返す
            {
                //1ページ目のときは、先頭からPageCount分だけ取得
                if (x == 0)
                {
                    return Values.Take(Count);
                }
                else
                {
                    //それ以外は、先頭からPageCount*Page分だけ削除したリストを飛ばして、更にPageCount件取得
                    return Values.Skip(Count * x).Take(Count);
                }
            }).Where(x => x.Any()).ToArray();   //最後の何も入ってない配列は除去する
        }
        #endregion
        #region 静的変数
        /// <summary>
        /// 和暦のカルチャ情報。
        /// </summary>
        private static CultureInfo _CultureInfo;
        /// <summary>
        /// The culture is built on first read, which happens while the static date bounds above are
        /// initialized.
        /// </summary>
        private static CultureInfo ci
        {
            get
            {
                if (_CultureInfo == null)
                {
                    _CultureInfo = new CultureInfo(@"ja-JP");
                    // The Japanese calendar must be set so that "gg" gives era names and "yy"
                    // gives the era year instead of Gregorian values.
                    _CultureInfo.DateTimeFormat.Calendar = JapaneseCalendar;
                }
                return _CultureInfo;
            }

        }
        #endregion
    }
}
