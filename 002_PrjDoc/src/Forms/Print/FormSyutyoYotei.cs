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

        protected override bool 対象(DataRow row) => row["出張日付1"] != System.DBNull.Value || row["出張日付2"] != System.DBNull.Value || row["出張日付3"] != System.DBNull.Value || row["出張日付4"] != System.DBNull.Value;

        protected override IEnumerable<string> 表示列 => new[] { "文書番号", "枝番", "題名", "出張日付1", "出張日付2", "出張日付3", "出張日付4", "場所" };

        protected override void 写す(DataRow 元, DataRow 帳票)
        {
            値(帳票, "bango", 元["文書番号"]);
            値(帳票, "edaban", 元["枝番"]);
            値(帳票, "title", 元["題名"]);
            値(帳票, "kaigiyymmdd1", 元["出張日付1"]);
            値(帳票, "kaigiKigo1", 元["記号1"]);
            値(帳票, "kaigiyymmdd2", 元["出張日付2"]);
            値(帳票, "kaigiKigo2", 元["記号2"]);
            値(帳票, "kaigiyymmdd3", 元["出張日付3"]);
            値(帳票, "kaigiKigo3", 元["記号3"]);
            値(帳票, "kaigiyymmdd4", 元["出張日付4"]);
            値(帳票, "basho1", 元["場所"]);
            値(帳票, "haifusaki", 元["配布先"]);
        }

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
