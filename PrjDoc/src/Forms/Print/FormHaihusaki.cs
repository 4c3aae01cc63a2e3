/*
 * Lists the selected year's documents whose 配布先 equals the destination picked in a combo box, for
 * the 配布先別文書一覧 report.
 */
using PrjDoc.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrjDoc.Forms
{
    /// <summary>
    /// 配布先別文書一覧印刷：選んだ配布先の文書
    /// </summary>
    public class FormHaihusaki : FormPrintBase
    {
        private System.Windows.Forms.Label Lbl配布先;
        private System.Windows.Forms.ComboBox Cmb配布先;

        public FormHaihusaki()
        {
            InitializeComponent();
            ReportName = ReportName.配布先別文書一覧;
            // The combo is filled in the constructor, before Load. Changing its selection later
            // rebuilds the list through Common_Changed.
            Cmb配布先.DataSource = ClsDB.SelectDB(DBName.配布先, null, "ID").AsEnumerable().Select(x => x["Name"].ToString()).ToList();
        }

        /// <summary>
        /// This is an exact text match, so an empty combo text matches only documents whose 配布先 is
        /// empty or DBNull.
        /// </summary>
        protected override bool 対象(DataRow row) => row["配布先"].ToString() == Cmb配布先.Text;

        protected override IEnumerable<string> 表示列 => new[] { "文書番号", "枝番", "題名", "配布先", "配布日付", "発信人", "受信人" };

        private void InitializeComponent()
        {
            this.Lbl配布先 = new System.Windows.Forms.Label();
            this.Cmb配布先 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            //
            // Lbl配布先
            //
            this.Lbl配布先.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Lbl配布先.Location = new System.Drawing.Point(490, 56);
            this.Lbl配布先.Name = "Lbl配布先";
            this.Lbl配布先.Size = new System.Drawing.Size(90, 24);
            this.Lbl配布先.Text = "配布先：";
            //
            // Cmb配布先
            //
            this.Cmb配布先.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cmb配布先.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmb配布先.Location = new System.Drawing.Point(580, 53);
            this.Cmb配布先.Name = "Cmb配布先";
            this.Cmb配布先.Size = new System.Drawing.Size(208, 27);
            this.Cmb配布先.TabIndex = 8;
            this.Cmb配布先.SelectedIndexChanged += new System.EventHandler(this.Common_Changed);
            //
            // FormHaihusaki
            //
            this.Controls.Add(this.Lbl配布先);
            this.Controls.Add(this.Cmb配布先);
            this.lbl_Title.Text = "配布先別文書一覧印刷";
            this.Name = "FormHaihusaki";
            this.Text = "配布先別文書一覧印刷";
            this.ResumeLayout(false);
        }
    }
}
