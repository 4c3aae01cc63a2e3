/*
 * A search-scope selector made of nine LabelEx options, each sharing two handlers. When an
 * option's Checked state changes, the control looks up that option's number from 1 to 9 and raises
 * PropertyChanged with it. Hovering over an option shows its description in the explanation label,
 * and that text is cleared whenever the control's visibility changes. Both lookups use
 * dictionaries that the constructor fills after the designer has created the labels.
 */
using ClasslLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace PrjDoc.Ctr
{
    public partial class SerchAssist : ClasslLibrary.Controls.UserControl_Base
    {

        #region メンバー

        Dictionary<LabelEx, string> LabelCaptionDic = new Dictionary<LabelEx, string>();
        /// <summary>
        /// Maps each label to the number reported in PropertyChangedEventArgs.Id. It is keyed by
        /// object so the raw event sender can be looked up without a cast.
        /// </summary>
        Dictionary<object, int> ControlDic = new Dictionary<object, int>();

        #endregion メンバー

        #region コンストラクタ

        public SerchAssist()
        {
            InitializeComponent();

            // Runs after InitializeComponent because the labels are null before it, and a null
            // dictionary key throws. Every label wired to Common_MouseMove needs an entry here.
            this.LabelCaptionDic = new Dictionary<LabelEx, string>()
            {
                { Lbl1, "【 すべて 】のデータを検索します。" },
                { Lbl2, "【 文書番号・発行番号・題名・配布先 】のデータを検索します。" },
                { Lbl3, "【 発行日付 】のデータを検索します。" },
                { Lbl4, "【 すべての日付 】のデータを検索します。" },
                { Lbl5, "【 発行番号 ・ 文書番号 】のデータを検索します。" },
                { Lbl6, "【 開催地 ・ 場　所 】　のデータを検索します。" },
                { Lbl7, "【 配布先 】のデータを検索します。" },
                { Lbl8, "【 発信人 ・ 受信人 ・ 出会者 ・ 配布先 】のデータを検索します。" },
                { Lbl9, "【 題　名 ・ その他 ・ 備　考 】のデータを検索します。" },

            };

            // Numbers follow the label names, not the layout or tab order. For example, Lbl7 sits
            // first on the second row with tab index 6 but reports 7.
            this.ControlDic = new Dictionary<object, int>()
            {
                {Lbl1 ,1},
                {Lbl2,2 },
                {Lbl3,3 },
                {Lbl4,4 },
                {Lbl5,5 },
                {Lbl6,6 },
                {Lbl7,7 },
                {Lbl8,8 },
                {Lbl9,9 }
            };
        }

        #endregion コンストラクタ

        #region イベント

        #region プロパティ変更イベントの実装

        /// <summary>
        /// This nested type is separate from System.ComponentModel.PropertyChangedEventArgs, so
        /// subscribers must use this one.
        /// </summary>
        public class PropertyChangedEventArgs : EventArgs
        {
            #region IDを返却・設定する

            public int Id { get; set; }

            #endregion IDを返却・設定する
        }

        /// <summary>
        /// プロパティ変更イベント
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        #endregion プロパティ変更イベントの実装

        private void Common_CheckedChanged(object sender, EventArgs e)
        {
            // A sender that is not in the map raises nothing.
            if(this.ControlDic.ContainsKey(sender))
            {
                // Subscribers receive the label itself as sender, not this control, and only its
                // number.
                this.PropertyChanged?.Invoke(sender, new PropertyChangedEventArgs() { Id = this.ControlDic[sender] });
            }
        }

        /// <summary>
        /// マウスカーソルが上に乗った時
        /// </summary>
        private void Common_MouseMove(object sender, MouseEventArgs e)
        {
            // The cast requires a LabelEx sender, and the indexer throws KeyNotFoundException for
            // an unmapped label.
            this.LblExplanation.Text = this.LabelCaptionDic[(LabelEx)sender];
        }

        /// <summary>
        /// 表示・非表示変更時
        /// </summary>
        private void SerchAssist_VisibleChanged(object sender, EventArgs e)
        {
            // 説明を初期化
            this.LblExplanation.Text = null;
        }
        private void Common_Click(object sender, EventArgs e)
        {


        }
        #endregion イベント
    }
}
