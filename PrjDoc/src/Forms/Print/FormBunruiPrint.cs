/*
 * Print screen for the 小分類 table, with no year filter. The grid lists every row ordered by ID, ID2
 * and ID3. Three buttons print the 基準表, 背ラベル or ラベル report, each chosen through its button's Tag.
 * Each row's category codes and names are copied field by field into the report's columns.
 */
using PrjDoc.DB;
using System.Collections.Generic;
using System.Data;

namespace PrjDoc.Forms
{
    /// <summary>
    /// ファイル管理印刷：小分類（簿冊）ごとの 基準表・背ラベル・ラベル
    /// </summary>
    public class FormBunruiPrint : FormPrintBase
    {
        private ClasslLibrary.Controls.ButtonEx Cmd背ラベル;
        private ClasslLibrary.Controls.ButtonEx Cmdラベル;

        public FormBunruiPrint()
        {
            // Set before Load runs, so the base FormPrintBase_Load skips filling the year list.
            年度あり = false;
            InitializeComponent();
            ReportName = ReportName.基準表;
        }

        protected override DataTable 一覧() => ClsDB.SelectDB(DBName.小分類, null, "ID, ID2, ID3");

        protected override IEnumerable<string> 表示列 => new[] { "ID", "ID2", "ID3", "Name", "簿番", "簿冊名", "保存期間" };

        /// <summary>
        /// An empty sort keeps the ラベル rows in grid order. The other reports sort by the three
        /// category codes.
        /// </summary>
        protected override string 並び順 => ReportName == ReportName.ラベル ? "" : "daicd, chucd, shocd";

        protected override void 写す(DataRow 元, DataRow 帳票)
        {
            値(帳票, "daicd", 元["ID"]);
            値(帳票, "dainame", 元["大分類"]);
            値(帳票, "chucd", 元["ID2"]);
            値(帳票, "chuname", 元["中分類"]);
            値(帳票, "shocd", 元["ID3"]);
            値(帳票, "shoname", 元["Name"]);
            値(帳票, "boban", 元["簿番"]);
            値(帳票, "bosatuna", 元["簿冊名"]);
            値(帳票, "hozon", 元["保存期間"]);
            値(帳票, "hokanko", 元["保管庫番号"]);
            値(帳票, "biko", 元["備考"]);
        }

        private void InitializeComponent()
        {
            this.Cmd背ラベル = new ClasslLibrary.Controls.ButtonEx();
            this.Cmdラベル = new ClasslLibrary.Controls.ButtonEx();
            this.SuspendLayout();
            //
            // LblNendo, CmbNendo：年度はない
            //
            this.LblNendo.Visible = false;
            this.CmbNendo.Visible = false;
            //
            // Cmd_Print
            //
            this.Cmd_Print.Tag = ReportName.基準表;
            this.Cmd_Print.Text = "基準表 (F4)";
            //
            // Cmd背ラベル
            //
            this.Cmd背ラベル.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd背ラベル.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd背ラベル.Location = new System.Drawing.Point(374, 516);
            this.Cmd背ラベル.Name = "Cmd背ラベル";
            this.Cmd背ラベル.Selectable = false;
            this.Cmd背ラベル.Size = new System.Drawing.Size(99, 31);
            this.Cmd背ラベル.TabIndex = 8;
            this.Cmd背ラベル.TabStop = false;
            this.Cmd背ラベル.Tag = ReportName.背ラベル;
            this.Cmd背ラベル.Text = "背ラベル";
            this.Cmd背ラベル.UseVisualStyleBackColor = true;
            this.Cmd背ラベル.Click += new System.EventHandler(this.Cmd_Print_Click);
            //
            // Cmdラベル
            //
            this.Cmdラベル.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmdラベル.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmdラベル.Location = new System.Drawing.Point(479, 516);
            this.Cmdラベル.Name = "Cmdラベル";
            this.Cmdラベル.Selectable = false;
            this.Cmdラベル.Size = new System.Drawing.Size(99, 31);
            this.Cmdラベル.TabIndex = 9;
            this.Cmdラベル.TabStop = false;
            this.Cmdラベル.Tag = ReportName.ラベル;
            this.Cmdラベル.Text = "ラベル";
            this.Cmdラベル.UseVisualStyleBackColor = true;
            this.Cmdラベル.Click += new System.EventHandler(this.Cmd_Print_Click);
            //
            // FormBunruiPrint
            //
            this.Controls.Add(this.Cmd背ラベル);
            this.Controls.Add(this.Cmdラベル);
            this.lbl_Title.Text = "ファイル管理印刷";
            this.Name = "FormBunruiPrint";
            this.Text = "ファイル管理印刷";
            this.ResumeLayout(false);
        }
    }
}
