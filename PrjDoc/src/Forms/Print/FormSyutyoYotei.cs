/*
 * Print form for the trip-schedule list. Its 対象 override accepts a row when any of 出張日付1 to 出張日付4
 * is not DBNull. 表示列 names the eight columns shown, and the constructor picks the 出張予定一覧 report.
 */
using System.Collections.Generic;
using System.Data;

namespace PrjDoc.Forms
{
    /// <summary>
    /// 出張予定一覧印刷：出張日付のある文書
    /// </summary>
    public class FormSyutyoYotei : FormPrintBase
    {
        public FormSyutyoYotei()
        {
            InitializeComponent();
            ReportName = ReportName.出張予定一覧;
        }

        /// <summary>
        /// A row whose four trip dates are all DBNull is not a target, even if it has a 場所.
        /// </summary>
        protected override bool 対象(DataRow row) => row["出張日付1"] != System.DBNull.Value || row["出張日付2"] != System.DBNull.Value || row["出張日付3"] != System.DBNull.Value || row["出張日付4"] != System.DBNull.Value;

        protected override IEnumerable<string> 表示列 => new[] { "文書番号", "枝番", "題名", "出張日付1", "出張日付2", "出張日付3", "出張日付4", "場所" };

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lbl_Title.Text = "出張予定一覧印刷";
            this.Name = "FormSyutyoYotei";
            this.Text = "出張予定一覧印刷";
            this.ResumeLayout(false);
        }
    }
}
