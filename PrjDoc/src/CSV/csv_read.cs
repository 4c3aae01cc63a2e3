/*
 * A modal dialog that reads a comma-separated Shift_JIS file into a copy of the given table's
 * layout. The file's header row is matched against FieldList, and each position in FieldList is
 * used as a column ordinal of Schema. CmdFile_Click reads the file and stores the table in
 * CsvRead. The PropertyChanged handler then fills the grid, the count and the import button.
 * Import (F5) closes with OK, and only then does GetTable return the table.
 */
using ClasslLibrary.Controls;
using Microsoft.VisualBasic.FileIO;
using PrjDoc.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PrjDoc.Csv
{
    /// <summary>
    /// CSVファイル取込：CSVファイル作成で書いた Shift_JIS のファイルを読み、テーブルの形で返す
    /// <para>見出し（日本語項目名）が FieldList にない列は読み飛ばし、ファイルにない列は返さない。</para>
    /// </summary>
    public class csv_read : Form
    {
        private readonly DataTable Schema;
        private readonly CsvRead CsvRead = new CsvRead();

        private Label lbl_Title;
        private TextBox TxtFile;
        private ButtonEx CmdFile;
        private DataGridView dataGridView1;
        private ButtonEx Cmd_Enter;
        private ButtonEx CmdClose;

        /// <param name="Schema">取り込むテーブルの形</param>
        /// <param name="FieldList">Schema の列と同じ順の日本語項目名</param>
        public csv_read(DataTable Schema, IList<string> FieldList)
        {
            InitializeComponent();
            this.Schema = Schema;
            CsvRead.FieldList = FieldList.ToList();
            CsvRead.PropertyChanged += new PropertyChangedEventHandler(CsvRead_PropertyChanged);
        }

        /// <summary>読み込んだデータ（取込で閉じなかったときは null）</summary>
        public DataTable GetTable() => DialogResult == DialogResult.OK ? CsvRead.CsvDataTable : null;

        /// <summary>ファイルを読み、見出しの項目名で Schema の列に振り分ける</summary>
        private void ReadFile(string FileName)
        {
            // Clone copies the columns but no rows, so the ordinals here match Schema and the
            // FieldList positions.
            DataTable dt = Schema.Clone();
            using (TextFieldParser parser = new TextFieldParser(FileName, Encoding.GetEncoding("shift_jis")))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
                parser.HasFieldsEnclosedInQuotes = true;
                parser.TrimWhiteSpace = false;

                // Each file column maps to its position in FieldList, or -1 when it is absent. For
                // example, the header "名前,不明,コード" with FieldList [コード, 名前] gives [1, -1, 0]. With
                // duplicate headers, both file columns map to the first match, and the later value
                // wins.
                int[] index = (parser.ReadFields() ?? new string[0]).Select(x => CsvRead.FieldList.IndexOf(x)).ToArray();
                while (!parser.EndOfData)
                {
                    string[] fields = parser.ReadFields();
                    DataRow dr = dt.NewRow();
                    // Fields past the header's length are ignored, and a short row leaves its
                    // remaining columns null.
                    for (int i = 0; i < fields.Length && i < index.Length; i++)
                    {
                        if (index[i] < 0) continue;
                        // An empty field becomes DBNull. A text value that the column's type
                        // cannot take throws, and CmdFile_Click reports it.
                        dr[index[i]] = string.IsNullOrEmpty(fields[i]) ? DBNull.Value : (object)fields[i];
                    }
                    dt.Rows.Add(dr);
                }

                //ファイルにない列は返さない（取込先の値はそのまま）
                foreach (DataColumn c in Schema.Columns) if (!index.Contains(c.Ordinal)) dt.Columns.Remove(c.ColumnName);
            }

            // The table is set only after the whole file has parsed, so a failed read keeps the
            // previous table and grid.
            CsvRead.CsvDataTable = dt;
            CsvRead.SetFlag = false;
            CsvRead.SetFlag = true;
        }

        private void CsvRead_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            dataGridView1.DataSource = CsvRead.CsvDataTable;
            // Import stays disabled for a file with a header but no data rows.
            Cmd_Enter.Enabled = CsvRead.CsvDataTable.Rows.Count > 0;
            // N0 adds digit grouping, so 1234 rows show as "1,234 件".
            lbl_Title.Text = $"CSVファイル取込　{CsvRead.CsvDataTable.Rows.Count:N0} 件";
        }

        private void CmdFile_Click(object sender, EventArgs e)
        {
            using OpenFileDialog ofd = new OpenFileDialog()
            {
                Filter = "CSVファイル(*.csv)|*.csv",
                Title = "取り込むファイルを選択してください。",
                RestoreDirectory = true
            };
            if (ofd.ShowDialog() != DialogResult.OK) return;

            // TxtFile changes only after a successful read, so it always names the file shown in
            // the grid.
            try
            {
                ReadFile(ofd.FileName);
                TxtFile.Text = ofd.FileName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void Cmd_Enter_Click(object sender, EventArgs e)
        {
            // F5 calls this handler directly, bypassing the button's disabled state, so the check
            // is repeated here.
            if (!Cmd_Enter.Enabled) return;
            DialogResult = DialogResult.OK;
        }

        private void CmdClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// KeyPreview lets the form see F5 and F10 before the focused control, since the buttons
        /// take no focus.
        /// </summary>
        private void csv_read_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    Cmd_Enter_Click(Cmd_Enter, EventArgs.Empty);
                    break;

                case Keys.F10:
                    CmdClose_Click(CmdClose, EventArgs.Empty);
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.lbl_Title = new System.Windows.Forms.Label();
            this.TxtFile = new System.Windows.Forms.TextBox();
            this.CmdFile = new ClasslLibrary.Controls.ButtonEx();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Cmd_Enter = new ClasslLibrary.Controls.ButtonEx();
            this.CmdClose = new ClasslLibrary.Controls.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            //
            // lbl_Title
            //
            this.lbl_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Title.BackColor = System.Drawing.Color.MidnightBlue;
            this.lbl_Title.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_Title.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_Title.Location = new System.Drawing.Point(8, 8);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(884, 36);
            this.lbl_Title.TabIndex = 0;
            this.lbl_Title.Text = "CSVファイル取込";
            this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // TxtFile
            //
            this.TxtFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtFile.Location = new System.Drawing.Point(12, 56);
            this.TxtFile.Name = "TxtFile";
            this.TxtFile.ReadOnly = true;
            this.TxtFile.Size = new System.Drawing.Size(771, 22);
            this.TxtFile.TabIndex = 1;
            this.TxtFile.TabStop = false;
            //
            // CmdFile
            //
            this.CmdFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdFile.Location = new System.Drawing.Point(789, 52);
            this.CmdFile.Name = "CmdFile";
            this.CmdFile.Size = new System.Drawing.Size(99, 31);
            this.CmdFile.TabIndex = 2;
            this.CmdFile.Text = "ファイル選択";
            this.CmdFile.UseVisualStyleBackColor = true;
            this.CmdFile.Click += new System.EventHandler(this.CmdFile_Click);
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
            this.dataGridView1.Size = new System.Drawing.Size(876, 356);
            this.dataGridView1.TabIndex = 3;
            //
            // Cmd_Enter
            //
            this.Cmd_Enter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Enter.Enabled = false;
            this.Cmd_Enter.Location = new System.Drawing.Point(684, 457);
            this.Cmd_Enter.Name = "Cmd_Enter";
            this.Cmd_Enter.Selectable = false;
            this.Cmd_Enter.Size = new System.Drawing.Size(99, 31);
            this.Cmd_Enter.TabIndex = 4;
            this.Cmd_Enter.TabStop = false;
            this.Cmd_Enter.Text = "取込 (F5)";
            this.Cmd_Enter.UseVisualStyleBackColor = true;
            this.Cmd_Enter.Click += new System.EventHandler(this.Cmd_Enter_Click);
            //
            // CmdClose
            //
            this.CmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdClose.Location = new System.Drawing.Point(789, 457);
            this.CmdClose.Name = "CmdClose";
            this.CmdClose.Selectable = false;
            this.CmdClose.Size = new System.Drawing.Size(99, 31);
            this.CmdClose.TabIndex = 5;
            this.CmdClose.TabStop = false;
            this.CmdClose.Text = "閉じる (F10)";
            this.CmdClose.UseVisualStyleBackColor = true;
            this.CmdClose.Click += new System.EventHandler(this.CmdClose_Click);
            //
            // csv_read
            //
            this.ClientSize = new System.Drawing.Size(900, 500);
            this.Controls.Add(this.lbl_Title);
            this.Controls.Add(this.TxtFile);
            this.Controls.Add(this.CmdFile);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.Cmd_Enter);
            this.Controls.Add(this.CmdClose);
            this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.KeyPreview = true;
            this.Name = "csv_read";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CSVファイル取込";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.csv_read_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
