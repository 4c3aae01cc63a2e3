/*
 * Shared base for the print screens. On Load it fills the year combo (when 年度あり) with the current
 * year selected, then builds the grid. 一覧 fetches the rows, 対象 filters them, and only the columns
 * named in 表示列 stay visible. Printing copies either every grid row or only the selected rows into
 * the report table through 写す, sorts them by 並び順, fills the layout file for ReportName and shows a
 * preview. Subclasses set ReportName in their constructor and override those members as needed.
 */
using jp.co.systembase.json;
using jp.co.systembase.report;
using jp.co.systembase.report.data;
using jp.co.systembase.report.renderer.gdi;
using PrjDoc.Common;
using PrjDoc.DB;
using PrjDoc.Forms.Print;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PrjDoc.Forms
{
    /// <summary>
    /// 印刷画面の共通部分：年度を選び、一覧の行（すべて または 選択した行）を帳票に写してプレビューを表示する
    /// <para>各画面は帳票（ReportName）、一覧の行、表示する列、帳票の列への写し方を決める。</para>
    /// </summary>
    public class FormPrintBase : Form
    {
        /// <summary>
        /// The report to print. Clicking a button whose Tag holds a ReportName replaces it, and the
        /// new value stays for later prints.
        /// </summary>
        protected ReportName ReportName;

        /// <summary>年度で一覧を絞る画面か</summary>
        protected bool 年度あり = true;

        /// <summary>
        /// Holds the filtered copy of the rows. The grid binds to this, not to the table returned
        /// by 一覧.
        /// </summary>
        private readonly BindingSource BindingSource = new BindingSource();

        protected System.Windows.Forms.Label lbl_Title;
        protected System.Windows.Forms.Label LblNendo;
        protected System.Windows.Forms.ComboBox CmbNendo;
        protected System.Windows.Forms.DataGridView dataGridView1;
        protected ClasslLibrary.Controls.RadioButtonEx Cmd_All;
        protected ClasslLibrary.Controls.RadioButtonEx Cmd_Select;
        protected ClasslLibrary.Controls.ButtonEx Cmd_Print;
        protected ClasslLibrary.Controls.ButtonEx Cmd_Close;

        public FormPrintBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns 0 when no year item is selected, for example before Load fills the combo or on
        /// screens without a year.
        /// </summary>
        protected int Nendo => int.TryParse((CmbNendo.SelectedItem as CommonComboBoxItem)?.Value, out int nendo) ? nendo : 0;

        /// <summary>一覧の元になる行（既定は選んだ年度の文書）</summary>
        protected virtual DataTable 一覧() => ClsDB.SelectDB(DBName.文書, $"年度 = {Nendo}", "文書番号, 枝番");

        /// <summary>一覧に載せる行か</summary>
        protected virtual bool 対象(DataRow row) => true;

        /// <summary>一覧に表示する列</summary>
        protected virtual IEnumerable<string> 表示列 => new[] { "文書番号", "枝番", "題名" };

        /// <summary>帳票の行の並び順</summary>
        protected virtual string 並び順 => "bango, edaban";

        /// <summary>帳票の列に入れる文書の列（FormSerchPrint と同じ対応）</summary>
        private static readonly IReadOnlyDictionary<string, string> 文書の列 = new Dictionary<string, string>()
        {
            { "bango", "文書番号" }, { "edaban", "枝番" }, { "title", "題名" }, { "hsn", "発信人" }, { "jsn", "受信人" },
            { "rsbango", "発行番号" }, { "rsyymmdd", "発行日付" }, { "sjyymmdd", "受付日付" }, { "ansyymmdd", "回答期限" },
            { "kaigiyymmdd1", "出張日付1" }, { "kaigiKigo1", "記号1" }, { "kaigiyymmdd2", "出張日付2" }, { "kaigiKigo2", "記号2" },
            { "kaigiyymmdd3", "出張日付3" }, { "kaigiKigo3", "記号3" }, { "kaigiyymmdd4", "出張日付4" },
            { "basho1", "場所" }, { "haifusaki", "配布先" }, { "haifuyymmdd", "配布日付" }
        };

        /// <summary>一覧の行を帳票の行に写す（既定は文書の列）</summary>
        protected virtual void 写す(DataRow 元, DataRow 帳票)
        {
            // Only report columns that have an entry in 文書の列 are filled. Other columns are left as
            // NewRow created them.
            foreach (DataColumn column in 帳票.Table.Columns)
            {
                // Reading 元[name] throws if the listed table lacks that column, so every mapped
                // document column must exist in the result of 一覧.
                if (文書の列.TryGetValue(column.ColumnName, out string name)) 値(帳票, column.ColumnName, 元[name]);
            }
        }

        /// <summary>帳票に列があれば値を入れる（空欄は DBNull）</summary>
        protected static void 値(DataRow 帳票, string 列, object value)
        {
            // Null and whitespace-only text both become DBNull: "  " stores DBNull, while "0" is
            // kept. A column missing from the report is skipped.
            if (帳票.Table.Columns.Contains(列)) 帳票[列] = string.IsNullOrWhiteSpace(value?.ToString()) ? DBNull.Value : value;
        }

        private async void FormPrintBase_Load(object sender, EventArgs e)
        {
            if (年度あり)
            {
                // GetNendoListAsync always appends the current year, so the selection below always
                // finds an item.
                List<CommonComboBoxItem> list = await ClsCommon.GetNendoListAsync();
                CmbNendo.DataSource = list;
                CmbNendo.ValueMember = "Value";
                CmbNendo.DisplayMember = "Display";
                CmbNendo.SelectedItem = list.FirstOrDefault(r => r.SortKeyNum == DateTime.Today.ToSeirekiNendo());
                // The handler is attached only after the selection is set, so filling the combo
                // does not rebuild the list before the single call below.
                CmbNendo.SelectedIndexChanged += new EventHandler(Common_Changed);
            }
            一覧更新();
        }

        protected void Common_Changed(object sender, EventArgs e) => 一覧更新();

        protected void 一覧更新()
        {
            DataTable dt = 一覧();
            List<DataRow> rows = dt.AsEnumerable().Where(対象).ToList();
            // CopyToDataTable throws on an empty sequence, so an empty result binds to a
            // column-only clone instead. This keeps the grid's columns.
            BindingSource.DataSource = rows.Any() ? rows.CopyToDataTable() : dt.Clone();
            dataGridView1.DataSource = BindingSource;
            // Visibility is reapplied on every rebuild. A column shows only if its name appears in
            // 表示列.
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                column.Visible = 表示列.Contains(column.Name);
            }
        }

        /// <summary>帳票に渡すデータ：一覧のすべての行、または選択した行</summary>
        internal DataTable 印刷データ()
        {
            DataTable report = ClsReport.GetReportDataTable(ReportName);
            // With すべて checked, every grid row is printed. Otherwise only the selected rows are
            // printed, in selection order until the sort below.
            IEnumerable<DataGridViewRow> rows = Cmd_All.Checked ? dataGridView1.Rows.Cast<DataGridViewRow>() : dataGridView1.SelectedRows.Cast<DataGridViewRow>();
            foreach (DataGridViewRow row in rows)
            {
                DataRow dr = report.NewRow();
                // DataBoundItem is a view over the filtered copy, so 写す reads that copy rather
                // than the table from 一覧.
                写す(((DataRowView)row.DataBoundItem).Row, dr);
                report.Rows.Add(dr);
            }
            // Sorting through a DataView and ToTable returns a new table. An empty 並び順 keeps the
            // order rows were added.
            return new DataView(report) { Sort = 並び順 }.ToTable();
        }

        /// <summary>帳票を印刷する（ボタンの Tag に ReportName があればその帳票）</summary>
        protected void Cmd_Print_Click(object sender, EventArgs e)
        {
            // Only a Control whose Tag is a ReportName changes the report. F4 passes Cmd_Print, so
            // that button's Tag applies as well.
            if (sender is Control { Tag: ReportName name }) ReportName = name;
            DataTable data = 印刷データ();
            // Checked before the layout file is looked up, so an empty list never reaches the
            // report engine.
            if (data.Rows.Count == 0)
            {
                MessageBox.Show("印刷データがありません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string layoutName = ClsReport.GetReportFilePath(ReportName);
            if (!File.Exists(layoutName))
            {
                MessageBox.Show("印刷に必要な帳票デザインファイルが見つかりません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The layout JSON is read on every print, so changes to the file apply on the next
            // click.
            Report report = new Report(Json.Read(layoutName));
            report.Fill(new ReportDataSource(data));
            using FmPrintPreview preview = new FmPrintPreview(new Printer(report.GetPages()));
            preview.StartUpZoomFit = true;
            preview.ShowDialog();
        }

        private void Cmd_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>1行だけ選んだときは すべて、複数行なら 選択</summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // Selecting exactly one row switches to すべて. Zero or several selected rows switch to
            // 選択, and with zero rows a print then reports that there is no data.
            if (dataGridView1.SelectedRows.Count == 1)
                Cmd_All.Checked = true;
            else
                Cmd_Select.Checked = true;
        }

        private void FormPrintBase_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F4:
                    // PerformClick does nothing on a button that takes no focus
                    Cmd_Print_Click(Cmd_Print, e);
                    break;
                case Keys.F10:
                    Cmd_Close_Click(sender, e);
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.lbl_Title = new System.Windows.Forms.Label();
            this.LblNendo = new System.Windows.Forms.Label();
            this.CmbNendo = new System.Windows.Forms.ComboBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Cmd_All = new ClasslLibrary.Controls.RadioButtonEx();
            this.Cmd_Select = new ClasslLibrary.Controls.RadioButtonEx();
            this.Cmd_Print = new ClasslLibrary.Controls.ButtonEx();
            this.Cmd_Close = new ClasslLibrary.Controls.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            //
            // lbl_Title
            //
            this.lbl_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Title.BackColor = System.Drawing.Color.MidnightBlue;
            this.lbl_Title.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_Title.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_Title.Location = new System.Drawing.Point(12, 9);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(776, 36);
            this.lbl_Title.TabIndex = 0;
            this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // LblNendo
            //
            this.LblNendo.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblNendo.Location = new System.Drawing.Point(12, 56);
            this.LblNendo.Name = "LblNendo";
            this.LblNendo.Size = new System.Drawing.Size(80, 24);
            this.LblNendo.TabIndex = 1;
            this.LblNendo.Text = "年度　：";
            //
            // CmbNendo
            //
            this.CmbNendo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbNendo.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.CmbNendo.Location = new System.Drawing.Point(94, 53);
            this.CmbNendo.Name = "CmbNendo";
            this.CmbNendo.Size = new System.Drawing.Size(199, 27);
            this.CmbNendo.TabIndex = 2;
            //
            // Cmd_All
            //
            this.Cmd_All.Checked = true;
            this.Cmd_All.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_All.Location = new System.Drawing.Point(310, 55);
            this.Cmd_All.Name = "Cmd_All";
            this.Cmd_All.Size = new System.Drawing.Size(80, 24);
            this.Cmd_All.TabIndex = 3;
            this.Cmd_All.TabStop = true;
            this.Cmd_All.Text = "すべて";
            //
            // Cmd_Select
            //
            this.Cmd_Select.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Select.Location = new System.Drawing.Point(396, 55);
            this.Cmd_Select.Name = "Cmd_Select";
            this.Cmd_Select.Size = new System.Drawing.Size(80, 24);
            this.Cmd_Select.TabIndex = 4;
            this.Cmd_Select.Text = "選択";
            //
            // dataGridView1
            //
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.dataGridView1.Location = new System.Drawing.Point(12, 92);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(776, 410);
            this.dataGridView1.TabIndex = 5;
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            //
            // Cmd_Print
            //
            this.Cmd_Print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Print.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Print.Location = new System.Drawing.Point(584, 516);
            this.Cmd_Print.Name = "Cmd_Print";
            this.Cmd_Print.Selectable = false;
            this.Cmd_Print.Size = new System.Drawing.Size(99, 31);
            this.Cmd_Print.TabIndex = 6;
            this.Cmd_Print.TabStop = false;
            this.Cmd_Print.Text = "印刷 (F4)";
            this.Cmd_Print.UseVisualStyleBackColor = true;
            this.Cmd_Print.Click += new System.EventHandler(this.Cmd_Print_Click);
            //
            // Cmd_Close
            //
            this.Cmd_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Close.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Close.Location = new System.Drawing.Point(689, 516);
            this.Cmd_Close.Name = "Cmd_Close";
            this.Cmd_Close.Selectable = false;
            this.Cmd_Close.Size = new System.Drawing.Size(99, 31);
            this.Cmd_Close.TabIndex = 7;
            this.Cmd_Close.TabStop = false;
            this.Cmd_Close.Text = "閉じる (F10)";
            this.Cmd_Close.UseVisualStyleBackColor = true;
            this.Cmd_Close.Click += new System.EventHandler(this.Cmd_Close_Click);
            //
            // FormPrintBase
            //
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Controls.Add(this.lbl_Title);
            this.Controls.Add(this.LblNendo);
            this.Controls.Add(this.CmbNendo);
            this.Controls.Add(this.Cmd_All);
            this.Controls.Add(this.Cmd_Select);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.Cmd_Print);
            this.Controls.Add(this.Cmd_Close);
            this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(816, 599);
            this.Name = "FormPrintBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPrintBase_KeyDown);
            this.Load += new System.EventHandler(this.FormPrintBase_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
