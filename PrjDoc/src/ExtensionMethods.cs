/*
 * Extension methods that format a DateTime as Japanese era (wareki) text, or as a Gregorian fiscal
 * year or date string. A static constructor sets up a ja-JP culture whose calendar is
 * JapaneseCalendar and caches that calendar's supported range; every era method returns null for
 * dates outside it. The era-letter, era-name and era-year methods share one fiscal-year rule: with
 * nendo_Flag, dates in January to March are moved back one year before the era is read, so results
 * follow an April-start year. ToWarekinenString joins the kanji era name and the era year from
 * those helpers.
 */
#nullable disable

using System;
using System.Globalization;

namespace PrjDoc
{
    /// <summary>
    /// DateTime型和string型を考慮した拡張メソッドを定義するクラス
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// 和暦元号のアルファベットの配列
        /// </summary>	
        private static string[] Gengou_Alpha =
        {
            "M",// = M 明治
            "T",// = T 大正
            "S",// = S 昭和
            "H",// = H 平成
            "R",// = R 令和
            "?",// 元号制定...
            "?",
            "?",
        };

        /// <summary>
        /// カルチャ情報のオブジェクト
        /// </summary>
        private static CultureInfo ci;

        /// <summary>
        /// 和暦年の最小年を格納しているオブジェクト
        /// 最小年(明治6/1/1)
        /// </summary>
        private static DateTime minDateTime;

        /// <summary>
        /// 和暦年の最大年を格納しているオブジェクト
        /// 最大年(9999/12/31)
        /// </summary>
        private static DateTime maxDateTime;

        /// <summary>
        /// プロパティ初期化メソッド
        /// </summary>
        static ExtensionMethods()
        {
            // Setting JapaneseCalendar on the culture makes the "gg" format yield the era name,
            // and "yy" the two-digit year within the era, for every call that formats with ci.
            ci = new CultureInfo("ja-JP");
            ci.DateTimeFormat.Calendar = new System.Globalization.JapaneseCalendar();

            // 和暦年の最小年(明治6/1/1)
            minDateTime = ci.DateTimeFormat.Calendar.MinSupportedDateTime;

            // 和暦年の最大年(9999/12/31)
            maxDateTime = ci.DateTimeFormat.Calendar.MaxSupportedDateTime;
        }

        /// <summary>
        /// 和暦年ツールチップ用メソッド
        /// </summary>
        /// <param name="date">System.DateTime型</param>
        /// <param name="nendo_Flag">年度ボタンが押されている際には true</param>
        /// <returns>作成された和暦年(令和 元 年)</returns>
        public static string ToWarekinenString(this DateTime date, bool nendo_Flag = false)
        {
            //和暦の範囲外ならnullで返す
            if (ToWarekiYearString(date, nendo_Flag) is null) return null;
            // Both branches build the same layout; the fiscal branch passes the flag on so that
            // era and year come from the shifted date. Example: 2019-05-01 gives 令和 元 年 because
            // the year string "01" becomes 元, while 2024-02-10 in fiscal mode is read as
            // 2023-02-10 and gives 令和 05 年.
            if (nendo_Flag == true)
            {
                //元号記号 + 年 + 年を付けて文字を返す
                return ToGengou_Kanji_String(date, nendo_Flag) + " " + ToWarekiYearString(date, nendo_Flag).Replace("01", "元") + " 年";
            }
            else
            {
                return ToGengou_Kanji_String(date) + " " + ToWarekiYearString(date).Replace("01", "元") + " 年";
            }
        }

        /// <summary>
        /// Alphaで和暦を取得する用メソッド
        /// </summary>
        /// <param name="date">System.DateTime型</param>
        /// <param name="nendo_Flag">年度ボタンが押されている際には true</param>
        /// <returns>アルファベットの和暦年を返して(M,T,S,H,R)</returns>
        public static string ToGengouString(this DateTime date, bool nendo_Flag = false)
        {
            //和暦取得用
            JapaneseCalendar japaneseCalendar = new System.Globalization.JapaneseCalendar();

            //年度ボタンが押されていて、その月が1月～3月だったら + 1
            //取得する値は元号に合わせた和暦をだしたいため - 1にしたい
            if (nendo_Flag && date.Month >= 1 && date.Month <= 3)
            {
                // Example: 2024-01-15 with the fiscal flag is evaluated as 2023-01-15.
                date = date.AddYears(-1);
            }

            // The range check runs before any GetEra call, so no out-of-range date reaches the
            // calendar.
            if (date < minDateTime || date > maxDateTime)
            {
                return null;
            }
            else if (japaneseCalendar.GetEra(date) >= 1 && japaneseCalendar.GetEra(date) <= Gengou_Alpha.Length)
            {
                // JapaneseCalendar numbers eras from 1 (明治) upward, so era N maps to index N-1;
                // 2023-10-02 is era 5 and gives "R", and the bounds check keeps any other era
                // number from indexing outside the array.
                return Gengou_Alpha[japaneseCalendar.GetEra(date) - 1];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 漢字で和暦を取得する用メソッド
        /// </summary>
        /// <param name="date">System.DateTime型</param>
        /// <param name="nendo_Flag">年度ボタンが押されている際には true</param>
        /// <returns>例　→　(令和、昭和、大正、平成、明治)　</returns>
        public static string ToGengou_Kanji_String(this DateTime date, bool nendo_Flag = false)
        {
            //年度ボタンが押されていて、その月が1月～3月だったら + 1
            //取得する値は元号に合わせた和暦をだしたいため - 1にしたい
            if (nendo_Flag && date.Month >= 1 && date.Month <= 3)
            {
                // Example: 2020-03-31 in fiscal mode becomes 2019-03-31, which lies in 平成, so 平成
                // is returned although the real date is in 令和.
                date = date.AddYears(-1);
            }

            if (date < minDateTime || date > maxDateTime)
            {
                //最小年より小さかったり最大より大きいならnullで返す
                return null;
            }
            else
            {
                //dateのgg(元号|令和,平成,昭和,大正,明治)を文字列として返す
                return date.ToString("gg", ci);
            }
        }

        /// <summary>
        /// (令和を元年と文字を置き換える)和暦の年だけを抽出する用メソッド
        /// </summary>
        /// <param name="date">System.DateTime型</param>
        /// <param name="nendo_Flag">年度ボタンが押されている際には true</param>
        /// <param name="IsFirstyear">令和〇元年とする場合は true　令和〇年の場合は false</param>
        /// <returns>01</returns>
        public static string ToWarekiYearString(this DateTime date, bool nendo_Flag = false, bool IsFirstyear = false)
        {
            //年度ボタンが押されていて、その月が1月～3月だったら + 1
            //取得する値は元号に合わせた和暦をだしたいため - 1にしたい
            if (nendo_Flag && date.Month >= 1 && date.Month <= 3)
            {
                // This shift must match ToGengou_Kanji_String so the era name and the year stay
                // consistent in fiscal mode.
                date = date.AddYears(-1);
            }

            // The bounds are tested against the shifted date, so in fiscal mode a date just above
            // the lower bound can still return null.
            if (date < minDateTime || date > maxDateTime)
            {
                //最小年より小さかったり最大より大きいならnullで返す
                return null;
            }
            else
            {

                // Example: 2019-06-01 gives "01", or "元" when IsFirstyear is true; 2023-06-01
                // gives "05" in both cases.
                if (IsFirstyear == false)
                {
                    //和暦取得用|年のみ取得 例(01)
                    return date.ToString("yy", ci);
                }
                else
                {
                    //01を元年と置き換える
                    return date.ToString("yy", ci) == "01" ? "元" : date.ToString("yy", ci);
                }
            }
        }

        /// <summary>
        /// 数字型和暦(R05/10/02)を取得する用メソッド
        /// </summary>
        /// <param name="date">System.DateTime型</param>
        /// <returns>R05/10/02</returns>
        public static string ToWarekiDateString(this DateTime date)
        {
            //和暦取得用
            JapaneseCalendar japaneseCalendar = new System.Globalization.JapaneseCalendar();

            // No fiscal shift applies here, so the date is formatted as given; GetYear returns the
            // year within the era, so 1989-01-08 gives H01/01/08.
            if (date < minDateTime || date > maxDateTime)
            {
                return null;
            }
            else if (japaneseCalendar.GetEra(date) >= 1 && japaneseCalendar.GetEra(date) <= Gengou_Alpha.Length)
            {
                //記号を取得し変数に代入する
                string gengouChar = Gengou_Alpha[japaneseCalendar.GetEra(date) - 1];

                //記号 + 年 + 月 + 日
                return gengouChar + japaneseCalendar.GetYear(date).ToString("00") + "/" + date.Month.ToString("00") + "/" + date.Day.ToString("00");
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 漢字で和暦+日にちと表示する用メソッド
        /// </summary>
        /// <param name="date">System.DateTime型</param>
        /// <param name="WeekdayFlag">曜日も表示したい場合 true・しない場合 false</param>
        /// <returns>(令和元年11月20日)</returns>
        public static string ToWarekiDateString_Kanji(this DateTime date, bool WeekdayFlag = false)
        {
            //和暦取得用
            JapaneseCalendar japaneseCalendar = new System.Globalization.JapaneseCalendar();

            // Month and day are zero-padded and only an era year of exactly 01 becomes 元, so
            // 2019-05-01 gives 令和元年05月01日. The weekday uses ToString("dddd") without ci, so it
            // follows the current culture; when WeekdayFlag is false, the null operand adds
            // nothing.
            if (date < minDateTime || date > maxDateTime)
            {
                return null;
            }
            else if (japaneseCalendar.GetEra(date) >= 1 && japaneseCalendar.GetEra(date) <= Gengou_Alpha.Length)
            {
                //dateのgg(元号|令和,平成,昭和,大正,明治)を文字列として取得,和暦で年を取得,年を始めのみ抜き出し 令和1年 ⇒ 01,
                //月、日を格納,月と日の前に「0」を挿入 1月1日 ⇒ 01月01日

                //フォーマット形式書き出し
                return date.ToString("gg", ci) +
                      japaneseCalendar.GetYear(date).ToString("00").Replace("01", "元") +
                      "年" +
                      date.Month.ToString("00") +
                      "月" +
                      date.Day.ToString("00") +
                      "日" +
                      (WeekdayFlag ? " (" + date.ToString("dddd") + ")" : null);
            }
            else
            {
                return null;
            }
        }

        #region カスタム
        /// <summary>
        /// 年度制作
        /// </summary>
        /// <param name="date">System.DateTime型</param>
        /// <returns>4月20日と入力されたら2022 ,3月20日と入力されたら　2023帰ってくる(元年度)</returns>
        public static int ToSeirekiNendo(this DateTime date)
        {
            //年度の日時用
            DateTime yearDateTime;

            //dateに入ってる月が1月～3月だったら 年度の日時用の日付に入る年 - 1
            if (date.Month >= 1 && date.Month <= 3)
            {
                // January to March belong to the fiscal year that began the previous April:
                // 2023-03-20 gives 2022, and 2022-04-20 also gives 2022.
                yearDateTime = new DateTime((date.Year - 1), 4, 1);
            }
            else
            {
                yearDateTime = new DateTime(date.Year, 4, 1);
            }

            //4月1日から始まってるので4月1日
            return yearDateTime.Year;
        }

        /// <summary>
        /// SQLite形式の日付(yyyy-MM-dd)にして返す用メソッド
        /// </summary>
        /// <param name="date">System.DateTime型</param>
        /// <returns>2025-01-20</returns>
        public static string ToSQLiteDateString(this DateTime date)
        {
            // Each part is padded to at least two digits, so 2024-07-05 gives "2024-07-05", the
            // yyyy-MM-dd text form for four-digit years.
            return date.Year.ToString("00") + "-" + date.Month.ToString("00") + "-" + date.Day.ToString("00");
        }
        #endregion
    }
}
