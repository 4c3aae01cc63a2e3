using System.Collections.Generic;
using System.Data;

namespace PrjDoc.Forms
{
    /// <summary>
    /// 回答期限一覧印刷：回答期限のある文書（回答期限の順）
    /// </summary>
    public class FormKigen : FormPrintBase
    {
        public FormKigen()
        {
            InitializeComponent();
            ReportName = ReportName.回答期限;
        }

        /// <summary>
        /// Only DBNull counts as having no deadline. Any other value, even an empty string, keeps
        /// the row.
        /// </summary>
        protected override bool 対象(DataRow row) => row["回答期限"] != System.DBNull.Value;

        protected override IEnumerable<string> 表示列 => new[] { "文書番号", "枝番", "題名", "回答期限", "受付日付", "発信人" };

        /// <summary>
        /// Rows with the same deadline fall back to document number and then branch number.
        /// </summary>
        protected override string 並び順 => "ansyymmdd, bango, edaban";

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lbl_Title.Text = "回答期限一覧印刷";
            this.Name = "FormKigen";
            this.Text = "回答期限一覧印刷";
            this.ResumeLayout(false);
        }
    }
}
