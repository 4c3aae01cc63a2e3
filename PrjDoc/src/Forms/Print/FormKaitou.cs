/*
 * One form serves two reports. The constructor flag picks the answer or dispatch layout and the
 * matching title, over the selected year's documents.
 */
using System.Collections.Generic;
using System.Data;

namespace PrjDoc.Forms
{
    /// <summary>
    /// 回答文書印刷：選んだ文書ごとに1枚（回答 = false のときは発送文書の書式）
    /// </summary>
    public class FormKaitou : FormPrintBase
    {
        public FormKaitou(bool 回答)
        {
            InitializeComponent();
            ReportName = 回答 ? ReportName.回答文書書式 : ReportName.発送文書書式;
            lbl_Title.Text = Text = 回答 ? "回答文書印刷" : "発送文書印刷";
        }

        protected override IEnumerable<string> 表示列 => new[] { "文書番号", "枝番", "題名", "発信人", "発行番号", "発行日付" };

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "FormKaitou";
            this.ResumeLayout(false);
        }
    }
}
