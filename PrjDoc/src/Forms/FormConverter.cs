/*
 * Copies the contents of an old-format database file into a new-format SQLite file, both chosen
 * with the browse buttons or typed into the text boxes. The copy button or F5 checks that both
 * files exist, locks the inputs and runs Copy on a thread-pool task. Copy walks OldTables, reads
 * each old table into DataTableA and builds the new table's rows in DataTableB; 文書 is mapped
 * column by column in DataCopy, and 分類 is split into three tables by DataCopy2. DB_Proc writes
 * each finished DataTable by its row states, one transaction per call. Progress<int> carries
 * progress to the bar and label, and FormClosing blocks closing while CopyTask runs.
 */
using ClasslLibrary.Controls;

using PrjDoc.DB;
using PrjDoc.DBIni;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PrjDoc.Forms
{
    public partial class FormConverter : Form
    {
        /// <summary>
        /// Shared by every instance and replaced in each constructor; minDateTime and maxDateTime
        /// read it, so it must be set before GetDate runs.
        /// </summary>
        private static CultureInfo ci;
        /// <summary>
        /// Rows of the old table currently being copied, reloaded by Copy for each OldTables entry
        /// and read by DataCopy and DataCopy2.
        /// </summary>
        private DataTable DataTableA;
        /// <summary>
        /// Empty new-format table that receives the converted rows; its schema comes from a "Limit
        /// 0" query on the target file.
        /// </summary>
        private DataTable DataTableB;
        /// <summary>
        /// Set only while a copy runs, so FormConverter_FormClosing can tell whether closing must
        /// be refused.
        /// </summary>
        private Task CopyTask;

        /// <summary>
        /// Earliest date the Japanese calendar supports; GetDate turns anything before it into
        /// DBNull.
        /// </summary>
        private DateTime minDateTime => ci.DateTimeFormat.Calendar.MinSupportedDateTime;
        /// <summary>
        /// Latest date the Japanese calendar supports; GetDate turns anything after it into DBNull.
        /// </summary>
        private DateTime maxDateTime => ci.DateTimeFormat.Calendar.MaxSupportedDateTime;

        /// <summary>
        /// コピー元のテーブルと表示テキスト、ソートなど
        /// </summary>
        private Dictionary<string, (string NewTable, string OrderBy)> OldTables = new Dictionary<string, (string NewTable, string OrderBy)>
        {
            { "DbunshoD", ("文書", null) },
            { "Haifusaki", ("配布先", null) },
            { "Hozonnen", ("保存年", null) },
            { "MbnruiA", ("分類", null) },
            { "Mhsn100", ("発信人", null) },
            { "Mjsn100", ("受信人", null) },
            { "Myyb100", ("場所", null) },
            { "Myyt100", ("開催地", null) },
        };

        /// <summary>
        /// Builds the form, sets up the Japanese-calendar culture and, when the configured database
        /// exists, prefills it as the copy target.
        /// </summary>
        public FormConverter()
        {
            // Must run before MinimumSize = Size so that Size already holds the designed
            // dimensions.
            InitializeComponent();

            ci = new CultureInfo("ja-JP");
            // Swapping in JapaneseCalendar narrows the supported date range that minDateTime and
            // maxDateTime report.
            ci.DateTimeFormat.Calendar = new JapaneseCalendar();

            // Stops the user from shrinking the window below its designed size.
            MinimumSize = Size;

            if (File.Exists(StaticDB.DBPathName))
            {
                // "\\\\" in source is two backslashes, so a stored path such as C:\\data\\a.db
                // appears as C:\data\a.db.
                tbNewFile.Text = StaticDB.DBPathName.Replace("\\\\", "\\");
            }
        }

        /// <summary>
        /// Lets the user pick the source database; only a confirmed selection replaces the text
        /// box.
        /// </summary>
        private void CmdBaseFile_Click(object sender, EventArgs e)
        {
            var ofd = new OpenFileDialog
            {
                InitialDirectory = StaticDB.DBFolderPath,
                Filter = "データベースファイル(*.DB)|*.DB|バックアップファイル(*.BAK)|*.BAK|すべてのファイル(*.*)|*.*",
                FilterIndex = 1,
                Title = "ベースになるデータベースを指定してください。",
            };

            // A path already typed wins over the default folder, but only when its directory
            // exists.
            if (!string.IsNullOrWhiteSpace(tbBaseFile.Text) && Directory.Exists(Path.GetDirectoryName(tbBaseFile.Text)))
            {
                ofd.InitialDirectory = Path.GetDirectoryName(tbBaseFile.Text);
            }

            if (ofd.ShowDialog() == DialogResult.OK && ofd.FileName != null)
            {
                tbBaseFile.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// Same as CmdBaseFile_Click but for the target file, filtering on *.db only.
        /// </summary>
        private void CmdNewFile_Click(object sender, EventArgs e)
        {
            var ofd = new OpenFileDialog
            {
                InitialDirectory = StaticDB.DBFolderPath,
                Filter = "データベースファイル(*.db)|*.db|すべてのファイル(*.*)|*.*",
                FilterIndex = 1,
                Title = "コピー先データベースを指定してください。",
            };

            if (!string.IsNullOrWhiteSpace(tbNewFile.Text) && Directory.Exists(Path.GetDirectoryName(tbNewFile.Text)))
            {
                ofd.InitialDirectory = Path.GetDirectoryName(tbNewFile.Text);
            }

            if (ofd.ShowDialog() == DialogResult.OK && ofd.FileName != null)
            {
                tbNewFile.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// Runs the whole copy off the UI thread and restores the controls afterwards, whether it
        /// succeeded or not.
        /// </summary>
        private async void CmdCopy_Click(object sender, EventArgs e)
        {
            // Returns silently if either path is missing, so no message is shown for a bad path.
            if (!File.Exists(tbBaseFile.Text) || !File.Exists(tbNewFile.Text)) return;

            // One bar step per OldTables entry; with the eight entries the bar runs 0 to 8.
            progressBar1.Maximum = OldTables.Count;
            progressBar1.Value = 0;

            // Created on the UI thread, so ShowProgress runs there even though Copy reports from a
            // worker thread.
            var progress = new Progress<int>(ShowProgress);

            // The files cannot be changed while the copy reads their paths.
            CmdCopy.Enabled = CmdBaseFile.Enabled = CmdNewFile.Enabled = false;
            tbBaseFile.ReadOnly = tbNewFile.ReadOnly = true;

            try
            {
                // The field is assigned before the await so FormClosing sees a running task for
                // the whole copy.
                CopyTask = Task.Run(() => Copy(progress));

                // Any exception thrown inside Copy, including the "登録に失敗しました" ones, is rethrown
                // here and lands in the catch.
                await CopyTask;

                MessageBox.Show("完了しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // A failure stops the copy at that table; tables already written stay in the
                // target file.
                MessageBox.Show(ex.Message, "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // The task has finished by now, so disposing it is allowed; clearing the field
                // lets the form close again.
                CopyTask.Dispose();

                CopyTask = null;

                CmdCopy.Enabled = CmdBaseFile.Enabled = CmdNewFile.Enabled = true;
                tbBaseFile.ReadOnly = tbNewFile.ReadOnly = false;
            }
        }

        /// <summary>
        /// Moves the bar and shows "n / total 完了"; for example the third report shows "3 / 8 完了".
        /// </summary>
        private void ShowProgress(int Cnt)
        {
            progressBar1.Value = Cnt;

            LblCount.Text = string.Format("{0} / {1} 完了", Cnt, OldTables.Count);
        }

        /// <summary>
        /// For each OldTables entry, loads the old rows, converts them into DataTableB or the three
        /// 分類 tables and writes them, reporting progress first.
        /// </summary>
        private void Copy(IProgress<int> progress)
        {
            int Cnt = 0;

            foreach (var item in OldTables)
            {
                // The count is raised before the table is copied, so "1 / 8" is showing while the
                // first table is still in progress.
                progress.Report(++Cnt);

                // All OrderBy values are null, so no ORDER BY is appended and the query is a plain
                // SELECT *.
                DataTableA = ClsDB.ExecuteQuery("SELECT * FROM " + item.Key + (item.Value.OrderBy == null ? null : " ORDER BY " + item.Value.OrderBy), tbBaseFile.Text);

                // 分類 skips this because DataCopy2 loads its own three target schemas.
                if (item.Value.NewTable != "分類")
                {
                    // "Limit 0" returns no rows, only the target's columns, giving an empty table
                    // to fill.
                    DataTableB = ClsDB.ExecuteQuery("SELECT * FROM " + item.Value.NewTable + " Limit 0", tbNewFile.Text);
                }

                // テーブルネームは入れないと何故かエラーになる
                DataTableB.TableName = item.Value.NewTable;

                // 文書 rows are sorted by year and number, plus branch number when the old table has
                // edaban, before conversion, so they are added in that order.
                if (item.Value.NewTable == "文書")
                {
                    if (DataTableA.Columns.Contains("edaban"))
                        DataTableA = new DataView(DataTableA) { Sort = "Nendo, bango, edaban" }.ToTable();
                    else
                        DataTableA = new DataView(DataTableA) { Sort = "Nendo, bango" }.ToTable();

                    // The clear runs as its own call outside DB_Proc's transaction, so it stays in
                    // effect even if the inserts that follow fail.
                    ClsDB.ExecuteNonQuery("DELETE FROM 文書", tbNewFile.Text);
                    DataCopy();

                    // Rows added by DataCopy are in the Added state, so DB_Proc turns them into
                    // INSERTs.
                    if (!DB_Proc(tbNewFile.Text, item.Value.NewTable, DataTableB)) throw new Exception(item.Value.NewTable + "の登録に失敗しました。");
                }
                else if (item.Value.NewTable == "分類")
                {
                    // DataCopy2 clears, builds and writes its three tables itself.
                    DataCopy2();
                }
                else
                {
                    // Copies by column position, so the old table needs at least as many columns
                    // as the new one, in the same order.
                    foreach (DataRow oldRow in DataTableA.Rows)
                    {
                        // Rows whose second column is null, empty or whitespace are dropped.
                        if (!string.IsNullOrWhiteSpace(oldRow[1].ToString()))
                        {
                            var newRow = DataTableB.NewRow();

                            foreach (DataColumn column in DataTableB.Columns)
                                newRow[column.Ordinal] = oldRow[column.Ordinal];

                            DataTableB.Rows.Add(newRow);
                        }
                    }

                    // Clears the target only after the rows are built, just before they are
                    // inserted.
                    ClsDB.ExecuteNonQuery("DELETE FROM " + item.Value.NewTable, tbNewFile.Text);

                    if (!DB_Proc(tbNewFile.Text, item.Value.NewTable, DataTableB)) throw new Exception(item.Value.NewTable + "の登録に失敗しました。");
                }
            }
        }

        /// <summary>
        /// 共通で重複せず使われる その他のデータをコピー
        /// </summary>
        private void DataCopy()
        {
            // Builds one new 文書 row per old row, matching old column names to new ones; old
            // columns not listed in the switch are skipped.
            foreach (DataRow MotoRow in DataTableA.Rows)
            {
                var row = DataTableB.NewRow();

                foreach (DataColumn column in DataTableA.Columns)
                {
                    switch (column.ColumnName)
                    {
                        case "nendo":
                            row["年度"] = MotoRow[column];
                            break;

                        case "rsbango":
                            row["発行番号"] = MotoRow[column];
                            break;

                        case "rsyymmdd":
                            // Date columns go through GetDate, so unparsable or out-of-range
                            // values become DBNull.
                            row["発行日付"] = GetDate(MotoRow[column]);
                            break;

                        case "sjyymmdd":
                            row["受付日付"] = GetDate(MotoRow[column]);
                            break;

                        case "bango":
                            row["文書番号"] = MotoRow[column];
                            break;

                        case "edaban":
                            row["枝番"] = MotoRow[column];
                            break;

                        case "hsyymmdd":
                            row["発送日付"] = GetDate(MotoRow[column]);
                            break;

                        case "hsn":
                            row["発信人"] = MotoRow[column];
                            break;

                        case "jsn":
                            row["受信人"] = MotoRow[column];
                            break;

                        case "title":
                            row["題名"] = MotoRow[column];
                            break;

                        case "daicd":
                            row["大分類"] = MotoRow[column];
                            break;

                        case "chucd":
                            row["中分類"] = MotoRow[column];
                            break;

                        case "shocd":
                            row["小分類"] = MotoRow[column];
                            break;

                        case "hozon":
                            row["保存期限"] = MotoRow[column];
                            break;

                        case "ansyymmdd":
                            row["回答期限"] = GetDate(MotoRow[column]);
                            break;

                        case "kaigiyymmdd1":
                            row["出張日付1"] = GetDate(MotoRow[column]);
                            break;

                        case "kaigiKigo1":
                            row["記号1"] = MotoRow[column];
                            break;

                        case "kaigiyymmdd2":
                            row["出張日付2"] = GetDate(MotoRow[column]);
                            break;

                        case "kaigiKigo2":
                            row["記号2"] = MotoRow[column];
                            break;

                        case "kaigiyymmdd3":
                            row["出張日付3"] = GetDate(MotoRow[column]);
                            break;

                        case "kaigiKigo3":
                            row["記号3"] = MotoRow[column];
                            break;

                        case "kaigiyymmdd4":
                            row["出張日付4"] = GetDate(MotoRow[column]);
                            break;

                        case "basho":
                            row["開催地"] = MotoRow[column];
                            break;

                        case "basho1":
                            row["場所"] = MotoRow[column];
                            break;

                        case "deai":
                            row["出会者1"] = MotoRow[column];
                            break;

                        case "deai1":
                            row["出会者2"] = MotoRow[column];
                            break;

                        case "haifusaki":
                            row["配布先"] = MotoRow[column];
                            break;

                        case "etc":
                            row["その他"] = MotoRow[column];
                            break;

                        case "biko":
                            row["備考"] = MotoRow[column];
                            break;

                        case "haifuyymmdd":
                            row["配布日付"] = GetDate(MotoRow[column]);
                            break;

                        case "kankoubutu":
                            row["刊行物"] = MotoRow[column];
                            break;

                        case "flnm":
                            row["flnm"] = MotoRow[column];
                            break;

                        case "ukagai":
                            row["伺い内容"] = MotoRow[column];
                            break;

                        default:
                            break;
                    }
                }

                DataTableB.Rows.Add(row);
            }
        }

        /// <summary>
        /// Returns the value as a DateTime when it parses and lies inside the Japanese calendar's
        /// range, otherwise DBNull.
        /// </summary>
        private object GetDate(object Date)
        {
            if (Date == DBNull.Value) return DBNull.Value;

            // Parses with the thread's current culture; on failure date stays DateTime.MinValue,
            // which is below minDateTime, so DBNull is returned.
            DateTime.TryParse(Date.ToString(), out DateTime date);

            if (date >= minDateTime && date <= maxDateTime) return date;

            return DBNull.Value;
        }

        /// <summary>
        /// 分類をコピー
        /// </summary>
        private void DataCopy2()
        {
            // Empties all three 分類 tables in one call before they are rebuilt.
            ClsDB.ExecuteNonQuery(new List<string>
            {
                "DELETE FROM 大分類;",
                "DELETE FROM 中分類;",
                "DELETE FROM 小分類;"
            }, tbNewFile.Text) ;

            var dt1 = ClsDB.ExecuteQuery("SELECT * FROM 大分類 Limit 0", tbNewFile.Text);
            var dt2 = ClsDB.ExecuteQuery("SELECT * FROM 中分類 Limit 0", tbNewFile.Text);
            var dt3 = ClsDB.ExecuteQuery("SELECT * FROM 小分類 Limit 0", tbNewFile.Text);

            // Maps daicd to its name; a later row with the same daicd keeps the first name, since
            // existing keys are skipped.
            var dt1ID = new Dictionary<string, string>();
            // Maps a (daicd, chucd) pair to its name; the indexer overwrites, so the last row for
            // a pair wins. For rows (01,02,"X") then (01,02,"Y"), 中分類 gets "Y".
            var dt2ID = new Dictionary<(string, string), string>();

            foreach (DataRow r in DataTableA.Rows)
            {
                if (!dt1ID.ContainsKey(r["daicd"].ToString()))
                    dt1ID[r["daicd"].ToString()] = r["dainame"].ToString();
            }

            foreach (var item in dt1ID)
            {
                var r = dt1.NewRow();

                r["ID"] = item.Key;
                r["Name"] = item.Value;

                dt1.Rows.Add(r);
            }

            foreach (DataRow r in DataTableA.Rows)
            {
                dt2ID[(r["daicd"].ToString(), r["chucd"].ToString())] = r["chuname"].ToString();
            }

            foreach (var item in dt2ID)
            {
                var r = dt2.NewRow();

                r["ID"] = item.Key.Item1;
                r["ID2"] = item.Key.Item2;
                r["Name"] = item.Value;

                dt2.Rows.Add(r);
            }

            // 小分類 gets one row per source row with no dedup, plus the 大分類 and 中分類 names looked up
            // from the maps.
            foreach (DataRow r in DataTableA.Rows)
            {
                var r2 = dt3.NewRow();

                r2["ID"] = r["daicd"];
                r2["ID2"] = r["chucd"];
                r2["ID3"] = r["shocd"];
                // Both lookups always find a key, because the maps were built from these same
                // rows.
                r2["大分類"] = dt1ID[r["daicd"].ToString()];
                r2["中分類"] = dt2ID[(r["daicd"].ToString(), r["chucd"].ToString())];
                r2["簿番"] = r["boban"];
                r2["Name"] = r["shoname"];
                r2["簿冊名"] = r["bosatuna"];
                r2["保存期間"] = r["hozon"];
                r2["保管庫番号"] = r["hokanko"];
                r2["備考"] = r["biko"];
                r2["係名"] = r["kakari"];

                dt3.Rows.Add(r2);
            }

            // Each table is its own DB_Proc transaction and || stops at the first failure, so
            // earlier tables stay committed and later ones are not tried.
            if (!DB_Proc(tbNewFile.Text, "大分類", dt1) || !DB_Proc(tbNewFile.Text, "中分類", dt2) || !DB_Proc(tbNewFile.Text, "小分類", dt3))
                throw new Exception("分類の登録に失敗しました。");
        }

        #region DB_Proc

        /// <summary>
        /// DBの処理
        /// </summary>
        public static bool DB_Proc(string FileName, string TableName, DataTable dataTable)
        {
            // A null table writes nothing and counts as failure.
            if (dataTable == null) return false;

            bool valDelete;
            bool valUpdate;
            bool valInsert;

            using (SQLiteConnection cn = new SQLiteConnection(ClsDB.GetConnectionString(FileName)))
            {
                cn.Open();

                // Delete, update and insert share one transaction and are committed only if all
                // three succeed.
                using (var dbTrans = cn.BeginTransaction())
                {
                    // All three run even if one fails, since their results are combined only
                    // afterwards.
                    valDelete = DB_Delete(TableName, cn, dataTable);
                    valUpdate = DB_Update(TableName, cn, dataTable);
                    valInsert = DB_Insert(TableName, cn, dataTable);

                    if (valDelete && valInsert && valUpdate) dbTrans.Commit();
                    else dbTrans.Rollback();
                }

                cn.Close();

                return valDelete && valUpdate && valInsert; // valDelete & valUpdate & valInsert = TrueならCommit
            }
        }

        /// <summary>
        /// 一意制約を使ったテーブルの更新
        /// </summary>
        private static bool DB_Delete(string TableName, SQLiteConnection cn, DataTable dataTable)
        {
            if (dataTable == null) return false;

            // The first column is used as the key for deleting.
            string fieldName = dataTable.Columns[0].ColumnName;

            // Only rows marked Deleted are visited; tables filled only through NewRow and Rows.Add
            // contain none.
            foreach (DataRowView r in new DataView(dataTable) { RowStateFilter = DataViewRowState.Deleted })
            {
                using (var cmd = new SQLiteCommand(cn) { CommandText = "DELETE FROM " + TableName + " WHERE " + fieldName + " = @key" })
                {
                    // For a deleted row the view returns the original value, so the key is the
                    // value the row had before deletion.
                    cmd.Parameters.AddWithValue("@key", r[0]);

                    try
                    {
                        Console.WriteLine(cmd.CommandText);
                        // Prints the number of rows the delete affected.
                        Console.WriteLine(cmd.ExecuteNonQuery());
                    }
                    catch (SQLiteException ex)
                    {
                        Console.WriteLine(ex);

                        // Stops at the first failing row; DB_Proc then rolls back.
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// 主キーを使ったテーブルの挿入
        /// </summary>
        private static bool DB_Insert(string TableName, SQLiteConnection cn, DataTable dataTable)
        {
            // Writes every row in the Added state as one INSERT each, reusing one statement text.
            if (dataTable == null) return false;

            var fieldNames = new List<string>();
            var paramNames = new List<string>();
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                fieldNames.Add(QuoteIdentifier(dataTable.Columns[i].ColumnName));
                paramNames.Add("@p" + i);
            }

            // For columns ID and Name this gives INSERT INTO 大分類 ("ID","Name") VALUES (@p0,@p1);.
            string commandText = "INSERT INTO " + TableName + " (" + string.Join(",", fieldNames) + ") VALUES (" + string.Join(",", paramNames) + ");";

            foreach (DataRowView r in new DataView(dataTable) { RowStateFilter = DataViewRowState.Added })
            {
                using (var cmd = new SQLiteCommand(cn) { CommandText = commandText })
                {
                    for (int i = 0; i < paramNames.Count; i++)
                    {
                        // Values are taken by position, so @p0 matches column 0.
                        cmd.Parameters.AddWithValue(paramNames[i], r.Row[i]);
                    }

                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException)
                    {
                        // The first failing row ends the loop with false, and DB_Proc rolls back
                        // the rows already inserted.
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Wraps a name in double quotes and doubles any quote inside it, so a"b becomes "a""b".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// 主キーを使ったテーブルの更新
        /// </summary>
        private static bool DB_Update(string TableName, SQLiteConnection cn, DataTable dataTable)
        {
            // Rewrites every column of each ModifiedCurrent row, matching the row by its first
            // column.
            if (dataTable == null) return false;

            string FieldName = dataTable.Columns[0].ColumnName;

            var setList = new List<string>();
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                setList.Add(QuoteIdentifier(dataTable.Columns[i].ColumnName) + " = @p" + i);
            }

            foreach (DataRowView r in new DataView(dataTable) { RowStateFilter = DataViewRowState.ModifiedCurrent })
            {
                using (var cmd = new SQLiteCommand(cn) { CommandText = "UPDATE " + TableName + " SET " + string.Join(", ", setList) + " WHERE " + FieldName + " = @key" })
                {
                    for (int i = 0; i < dataTable.Columns.Count; i++)
                    {
                        cmd.Parameters.AddWithValue("@p" + i, r.Row[i]);
                    }
                    // The key value comes from the view, which for ModifiedCurrent rows shows the
                    // current value.
                    cmd.Parameters.AddWithValue("@key", r[0]);

                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion DB_Proc

        /// <summary>
        /// The close may be cancelled by FormConverter_FormClosing while a copy runs.
        /// </summary>
        private void CmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Receives keys before the focused control because KeyPreview is on.
        /// </summary>
        private void FormConverter_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    // Not while a copy runs, as the disabled button.
                    if (CmdCopy.Enabled) CmdCopy_Click(CmdCopy, new EventArgs());
                    break;

                case Keys.F10:
                    // F10 reaches the same Close call as the button, so it is also refused during
                    // a copy.
                    CmdClose_Click(CmdClose, new EventArgs());
                    break;

                default:
                    break;
            }
        }

        private void FormConverter_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Keeps the window open until the copy task completes, so the worker never outlives
            // the form.
            if (!(CopyTask is null) && CopyTask.IsCompleted == false)
            {
                e.Cancel = true;
            }
        }
    }
}
