namespace PrjDoc.Common
{
    /// <summary>
    /// コンボボックスの項目（年度など）
    /// </summary>
    public class CommonComboBoxItem
    {
        /// <summary>値（ValueMember）</summary>
        public string Value { get; set; }

        /// <summary>表示文字列（DisplayMember）</summary>
        public string Display { get; set; }

        /// <summary>並び順・検索に使う数値（年度では西暦年）</summary>
        public int SortKeyNum { get; set; }
    }
}
