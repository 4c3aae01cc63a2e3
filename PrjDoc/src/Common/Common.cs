/*
 * Exposes the range of dates a JapaneseCalendar accepts, for use as the bounds on entered dates.
 */
using System;
using System.Globalization;

namespace PrjDoc.Common
{
    /// <summary>
    /// 共通の値
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// One shared calendar instance backs both bounds, so the limits always come from the same
        /// calendar.
        /// </summary>
        private static readonly Calendar 和暦 = new JapaneseCalendar();

        /// <summary>入力できる日付の最小値（和暦の範囲、明治6/1/1）</summary>
        public static DateTime MinSupportedDateTime => 和暦.MinSupportedDateTime;

        /// <summary>入力できる日付の最大値（和暦の範囲、9999/12/31）</summary>
        public static DateTime MaxSupportedDateTime => 和暦.MaxSupportedDateTime;
    }
}
