/*
 * Lets the user edit the 小分類 table in a grid and writes the edits back together with rebuilt 大分類
 * and 中分類 tables. Load reads 小分類 and fills each row's 大分類 and 中分類 name columns from the two parent
 * tables. It then accepts those fills, binds the table to the grid through a BindingSource, and
 * only after that attaches the DataTable handlers that trim input, copy a value across a
 * multi-cell selection and flag blank key columns. Saving, from the button or F5, refuses while
 * any row has errors; it regenerates both parent tables from the names held in the 小分類 rows, then
 * writes 小分類 and accepts the changes. DBUpdateTask is shared by save, close and FormClosing, so a
 * running save blocks another save and blocks closing.
 */
using ClasslLibrary.Controls;
using PrjDoc.DB;
using PrjDoc.DataMaster;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PrjDoc.Forms
{
    public class Form分類 : Form
    {
        /// <summary>
        /// Sits between DataTable and the grid; its Current row decides whether the delete button
        /// is enabled, and Cmd_Delete removes rows through it.
        /// </summary>
        private BindingSource BindingSource = new BindingSource();
        /// <summary>
        /// Null until Form分類_Load runs; every handler below works on this one table, and its
        /// pending changes are what save, cancel and close act on.
        /// </summary>
        private DataTable DataTable;

        /// <summary>
        /// Columns that DataTable_RowChanged marks with an error when blank, which blocks 登録
        /// through DataTable.HasErrors. Each name must exist as a 小分類 column, since the row is
        /// indexed by it.
        /// </summary>
        private HashSet<string> KeyColumnList = new HashSet<string>()
        {
            "ID",
            "ID2",
            "ID3",
            "簿番",
            "Name",
            "簿冊名"
        };

        /// <summary>
        /// The running or last finished save; null before the first save, after a failed save and
        /// after closing. Cmd_Enter_Click and Form分類_FormClosing check IsCompleted to refuse a
        /// second save or a close while it runs.
        /// </summary>
        private Task DBUpdateTask;

        private System.ComponentModel.IContainer components = null;
        private Label lbl_Title;
        private ButtonEx Cmd_Delete;
        private ButtonEx Cmd_Cancel;
        private ButtonEx Cmd_Enter;
        private ButtonEx Cmd_Close;
        private DataGridView dataGridView1;

        public Form分類()
        {
            // Must come first: it creates dataGridView1 and sets the form size that the next two
            // steps read.
            InitializeComponent();

            //最小サイズを起動時のサイズとする
            MinimumSize = this.Size;

            //DataGridViewをダブルバッファリングにして見た目をキビキビさせる
            ClsFormCommon.EnableDoubleBuffering(dataGridView1);
        }

        private void FormSyokuinDaityou_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    // 登録
                    Cmd_Enter_Click(null, null);
                    break;

                case Keys.F10:
                    // 終了
                    Cmd_Close_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Runs before the grid sees the key, so Enter moves between cells like Tab instead of the
        /// grid's own Enter handling; Ctrl+Enter and Alt+Enter go to the base class unchanged.
        /// </summary>
        [System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.Demand, Window = System.Security.Permissions.UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            //Enterキーが押された時
            if ((keyData & Keys.KeyCode) == Keys.Return &&
                (keyData & (Keys.Control | Keys.Alt)) == Keys.None)
            {
                //普通にタブキーを押した時と同じ動作をさせる
                //Shiftが押されていればフォーカスを戻す
                ProcessTabKey((keyData & Keys.Shift) != Keys.Shift);

                //基本クラスを呼び出さない
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }

        private async void Form分類_Load(object sender, EventArgs e)
        {
            // 分類情報読み込み
            DataTable = ClsDB.SelectDB_SQL(DBName.小分類, "SELECT rowid, * FROM 小分類 ORDER BY ID, ID2, ID3, 簿番");
            // Awaited before AcceptChanges so the names written into 大分類 and 中分類 count as the
            // loaded state and not as user edits; without it GetChanges would report every row and
            // closing would always ask.
            await UpdateDataTable();
            DataTable.AcceptChanges();

            // データグリッドビュー設定
            BindingSource.DataSource = DataTable;
            dataGridView1.DataSource = BindingSource;

            // Runs after binding because it styles the columns the grid generated from DataTable;
            // it renames headers it looks up by their text, so it is meant to run once.
            DgvIni();
            // Handlers are attached only now, so loading and the name fill above run no trimming
            // or checks: a stored row with a blank key column gets no error until it is edited.
            DataTable.ColumnChanging += DataTable_ColumnChanging;
            DataTable.ColumnChanged += DataTable_ColumnChanged;
            DataTable.RowChanged += DataTable_RowChanged;
            DataTable.RowDeleted += DataTable_RowDeleted;
            BindingSource.CurrentChanged += BindingSource_CurrentChanged;

            dataGridView1.Visible = true;
        }

        /// <summary>
        /// HasErrors also looks at rows still in the Deleted state, so a deleted row that had a
        /// blank key would otherwise keep blocking 登録 until the next AcceptChanges.
        /// </summary>
        private void DataTable_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            e.Row.ClearErrors();
        }

        /// <summary>
        /// Writes display names into the 大分類 and 中分類 columns of every loaded row. Parent rows are
        /// indexed by ID and by the (ID, ID2) pair; with duplicate keys the later row wins. A name
        /// replaces the stored value only when the parent has a non-blank Name, so a missing or
        /// blank parent keeps what 小分類 already holds. Example: a row with ID 1 and ID2 3 takes the
        /// Name of 大分類 ID 1 and of 中分類 (1, 3).
        /// </summary>
        private async Task UpdateDataTable()
        {
            var 大分類 = await ClsDB.SelectDBAsync(DBName.大分類);

            var 中分類 = await ClsDB.SelectDBAsync(DBName.中分類);

            var 大分類Dic = new Dictionary<string, DataRow>();

            var 中分類Dic = new Dictionary<(string, string), DataRow>();

            foreach (DataRow row in 大分類.Rows)
            {
                大分類Dic[row["ID"].ToString()] = row;
            }

            foreach (DataRow row in 中分類.Rows)
            {
                中分類Dic[(row["ID"].ToString(), row["ID2"].ToString())] = row;
            }

            foreach (DataRow row in DataTable.Rows)
            {
                if (大分類Dic.ContainsKey(row["ID"].ToString()) && !string.IsNullOrWhiteSpace(大分類Dic[row["ID"].ToString()]["Name"].ToString()))
                {
                    row["大分類"] = 大分類Dic[row["ID"].ToString()]["Name"].ToString();
                }

                if (中分類Dic.ContainsKey((row["ID"].ToString(), row["ID2"].ToString())) && !string.IsNullOrWhiteSpace(中分類Dic[(row["ID"].ToString(), row["ID2"].ToString())]["Name"].ToString()))
                {
                    row["中分類"] = 中分類Dic[(row["ID"].ToString(), row["ID2"].ToString())]["Name"].ToString();
                }
            }
        }

        /// <summary>
        /// Inverse of UpdateDataTable: derives new 大分類 and 中分類 contents from the names held in the
        /// current rows. Rows are scanned in table order and the first row of each ID, or of each
        /// (ID, ID2) pair, fixes the name; later rows with another name are ignored. Example: rows
        /// (1, 1, 総務, 人事) and (1, 2, 総務課, 経理) give 大分類 1 = 総務, 中分類 (1, 1) = 人事 and (1, 2) = 経理.
        /// Deleted rows take no part, so deleting the last row of an ID drops that ID.
        /// </summary>
        private async Task MakeDataTable()
        {
            var 大分類Dic = new Dictionary<string, string>();

            var 中分類Dic = new Dictionary<(string, string), string>();

            foreach (DataRow row in DataTable.Rows)
            {
                if (!new List<DataRowState>()
                {
                    DataRowState.Deleted,
                    DataRowState.Detached
                }.Contains(row.RowState))
                {
                    if (!大分類Dic.ContainsKey(row["ID"].ToString()))

                    {
                        // A DBNull name becomes an empty string here, so the parent row is still
                        // written, with an empty Name.
                        大分類Dic[row["ID"].ToString()] = row["大分類"].ToString();
                    }

                    if (!中分類Dic.ContainsKey((row["ID"].ToString(), row["ID2"].ToString())))
                    {
                        中分類Dic[(row["ID"].ToString(), row["ID2"].ToString())] = row["中分類"].ToString();
                    }
                }
            }

            var 大分類 = await ClsDB.SelectDB_SchemaAsync(DBName.大分類, false);
            var 中分類 = await ClsDB.SelectDB_SchemaAsync(DBName.中分類, false);

            foreach (var m in 大分類Dic)
            {
                var row = 大分類.NewRow();
                row["ID"] = m.Key;
                row["Name"] = m.Value;
                大分類.Rows.Add(row);
            }

            foreach (var m in 中分類Dic)
            {
                var row = 中分類.NewRow();
                row["ID"] = m.Key.Item1;
                row["ID2"] = m.Key.Item2;
                row["Name"] = m.Value;
                中分類.Rows.Add(row);
            }

            // Both parent tables are emptied and refilled on every save, so a parent row not
            // backed by any 小分類 row does not survive it.
            ClsDB.ExecuteNonQuery("DELETE FROM 大分類");
            ClsDB.ExecuteNonQuery("DELETE FROM 中分類");

            // The schema tables start empty, so every row added above is in the Added state and
            // GetChanges returns all of them. A failure stops the save before 小分類 is written
            // and is shown; the edits stay pending, so a later save rebuilds both tables.
            if (!await ClsDataMasterDB.DB_Proc(DBName.大分類, 大分類.GetChanges())
                || !await ClsDataMasterDB.DB_Proc(DBName.中分類, 中分類.GetChanges()))
                throw new Exception("大分類・中分類の登録に失敗しました。");
        }

        /// <summary>
        /// Spreads one edit over a multi-cell selection: the new value is copied into every
        /// selected, writable cell whose grid column Name equals the changed DataTable column. The
        /// handler detaches itself first because each cell write raises ColumnChanged again and
        /// would recurse. With one cell selected it does nothing.
        /// </summary>
        private void DataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            DataTable.ColumnChanged -= DataTable_ColumnChanged;

            if (dataGridView1.SelectedCells.Count > 1)
            {
                foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
                {
                    if (!cell.ReadOnly && e.Column.ColumnName == dataGridView1.Columns[cell.ColumnIndex].Name)
                    {
                        cell.Value = e.ProposedValue;
                    }
                }
            }

            DataTable.ColumnChanged += DataTable_ColumnChanged;
        }

        /// <summary>
        /// Re-checks the required columns after each committed row change: every blank key in
        /// KeyColumnList gets a column error and every filled one has its error cleared. Deleted
        /// and detached rows are skipped since they will not be saved.
        /// </summary>
        private void DataTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Row.RowState == DataRowState.Detached || e.Row.RowState == DataRowState.Deleted) return;

            foreach (var key in KeyColumnList)
            {
                if (string.IsNullOrWhiteSpace(e.Row[key].ToString()))
                {
                    e.Row.SetColumnError(key, "必須入力項目です。");
                }
                else
                {
                    e.Row.SetColumnError(key, null);
                }
            }

            DataTableErrorChk();
        }

        private void DataTableErrorChk()
        {
        }

        /// <summary>
        /// A Detached current row is the grid's new row not yet added to the table; there is
        /// nothing to delete, so the button is disabled.
        /// </summary>
        private void BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (((BindingSource)sender).Current == null) return;

            if (((DataRowView)BindingSource.Current).Row.RowState == DataRowState.Detached)
            {
                Cmd_Delete.Enabled = false;
            }
            else
            {
                Cmd_Delete.Enabled = true;
            }
        }

        /// <summary>
        /// Normalizes every value before it is stored: null, empty or whitespace becomes DBNull,
        /// and anything else is replaced by its trimmed text, e.g. " A12 " becomes "A12". Blank
        /// input therefore counts as missing for the required-column check.
        /// </summary>
        private void DataTable_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (e.ProposedValue == null || string.IsNullOrWhiteSpace(e.ProposedValue.ToString()))
            {
                e.ProposedValue = DBNull.Value;
            }
            else
            {
                e.ProposedValue = e.ProposedValue.ToString().Trim();
            }
        }

        /// <summary>
        /// DataGridViewの共通処理
        /// </summary>
        private void DgvIni()
        {
            /*
             * ヘッダーテキスト = DataTableカラム名
             * {
             *    "ヘッダーテキスト",
             *    new{
             *      表示フラグ   <true :表示,false :非表示>,
             *      列サイズ     <数値には正規化時の幅|指定がなければ自動調整なら0>,
             *      Fillフラグ   <列の一つはtrueにしてもよい>
             *    },
             * },
             */
            var ColumnList = new Dictionary<string, (string 項目名, bool 表示, int 幅, bool Fill)>
            {
                {
                    "rowid",
                    ("rowid", false, 0, false)
                },

                {
                    "ID",
                    ("ID", true, 30, false)
                },

                {
                    "ID2",
                    ("ID", true, 30, false)
                },

                {
                    "ID3",
                    ("ID", true, 30, false)
                },

                {
                    "大分類",
                    ("大分類", true, 60, false)
                },

                {
                    "中分類",
                    ("中分類", true, 100, false)
                },

                {
                    "簿番",
                    ("簿番", true, 70, false)
                },

                {
                    "Name",
                    ("小分類項目名", true, 120, false)
                },

                {
                    "簿冊名",
                    ("簿冊名", true, 240, false)
                },

                 {
                    "保存期間",
                    ("保存期間", true, 80, false)
                },

                 {
                    "保管庫番号",
                    ("保管庫番号", true, 80, false)
                },

                {
                    "備考",
                    ("備考", true, 80, false)
                },

                {
                    "係名",
                    ("係名", true, 80, false)
                },
            };

            // Target display indexes for the leading columns, putting each name column right after
            // its ID: ID, 大分類, ID2, 中分類, ID3, Name.
            var ColumnOrder = new Dictionary<string, int>
            {
                {
                    "ID",
                    0
                },

                {
                    "大分類",
                    1
                },

                {
                    "ID2",
                    2
                },

                {
                    "中分類",
                    3
                },

                {
                    "ID3",
                    4
                },

                {
                    "Name",
                    5
                }
            };

            var dgv = dataGridView1;

            #region デフォルトスタイル

            // デフォルトスタイル
            //フォント
            dgv.Font = new Font("MS UI Gothic", 11F);

            //交互の行フォント
            dgv.AlternatingRowsDefaultCellStyle.Font = dgv.Font;

            //折り返し設定
            dgv.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            #endregion デフォルトスタイル

            #region カラムの初期化

            // カラムの初期化
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                //ソートモード
                column.SortMode = DataGridViewColumnSortMode.NotSortable;

                //ヘッダー
                if (ColumnList.ContainsKey(column.HeaderText))
                {
                    //ヘッダーテキスト位置
                    column.HeaderCell.Style.Alignment = DataGridViewContentAlignment.BottomCenter;

                    //表示・非表示
                    column.Visible = ColumnList[column.HeaderText].表示;

                    // カラムの幅/サイズ
                    if (ColumnList[column.HeaderText].Fill)
                    {
                        // With the current list no column has Fill set, so each listed column gets
                        // a fixed width, raised to MinimumWidth when smaller.
                        column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    }
                    else
                    {
                        //サイズ（.NET は最小幅未満を最小幅にする。Mono は例外）
                        column.Width = Math.Max(ColumnList[column.HeaderText].幅, column.MinimumWidth);
                    }

                    // Renamed last, because the lookups above use the original header text, which
                    // for generated columns is the DataTable column name. ID2 and ID3 are both
                    // shown as ID.
                    column.HeaderText = ColumnList[column.HeaderText].項目名;
                }

                //カラムの種類ごとに位置をあわせる
                switch (column.ValueType.Name)
                {
                    // Alignment goes by the column's value type: integers right, DateTime centred,
                    // text and any other type left.
                    case "Int32":
                    case "Int64":

                        //位置
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        break;

                    case "String":
                        //位置
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        break;

                    case "DateTime":
                        //位置
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        break;

                    default:
                        //位置
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        break;
                }
            }

            #endregion カラムの初期化

            #region ユーザーメソッド

            //ユーザーメソッド
            //表示位置変更

            foreach (var c in ColumnOrder)
            {
                // With no generated columns there is nothing to reorder, so the method ends here.
                if (dgv.Columns.Count > 0)
                {
                    ClasslLibrary.DataGridViewEx.表示位置設定(dgv.Columns[c.Key], c.Value);
                }
                else
                {
                    return;
                }
            }

            #endregion ユーザーメソッド
        }

        /// <summary>
        /// Save entry point for the button and F5. Validate commits a cell still in edit, so its
        /// value reaches DataTable before HasErrors and GetChanges are read. Rows with errors stop
        /// the save before anything is written.
        /// </summary>
        private async void Cmd_Enter_Click(object sender, EventArgs e)
        {
            // While a save is still running, F5 or the button sends nothing again.
            if (DBUpdateTask?.IsCompleted == false) return;

            // フォーカスが残っている場合、CurrentChanged イベントが発生しないため
            this.Validate();

            // データチェック
            if (DataTable.HasErrors)
            {
                MessageBox.Show("エラーデータを修正してください。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // データベース反映
            DBUpdateTask = DB_Update();

            try
            {
                // Exceptions from MakeDataTable or the database layer surface here; the faulted
                // task is dropped and its message shown.
                await DBUpdateTask;
            }
            catch (Exception ex)
            {
                DBUpdateTask?.Dispose();
                DBUpdateTask = null;

                MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Only informs the user when there are no pending changes. Otherwise it rebuilds the
        /// parent tables first, so a failure there throws before 小分類 is written, then passes the
        /// whole table to DB_Proc. AcceptChanges runs only after success and clears the pending
        /// state, so closing no longer asks; on failure the edits stay pending.
        /// </summary>
        private async Task DB_Update()
        {
            if (DataTable.GetChanges() == null)
            {
                MessageBox.Show("更新されたデータがありません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            await MakeDataTable();

            if (await ClsDataMasterDB.DB_Proc(DBName.小分類, DataTable))
            {
                DataTable.AcceptChanges();
                MessageBox.Show("登録しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("登録に失敗しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Close for the button and F10. With no errors and no changes it closes at once. With
        /// errors, only discarding is offered, defaulting to No. Otherwise Yes saves then closes,
        /// No discards then closes, and Cancel stays open.
        /// </summary>
        private async void Cmd_Close_Click(object sender, EventArgs e)
        {
            // フォーカスが残っている場合、CurrentChanged イベントが発生しないため
            this.Validate();

            // & evaluates both sides; the form closes directly only when there are no errors and
            // nothing is pending.
            if (!DataTable.HasErrors & DataTable.GetChanges() == null)
            {
                Close();
                return;
            }

            if (DataTable.HasErrors)
            {
                switch (MessageBox.Show("データの変更がありますが、データエラーのため登録できません。\n\nデータを破棄して終了しますか？",
                    "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    case DialogResult.Yes:
                        // RejectChanges first so FormClosing finds no pending changes and does not
                        // ask a second time.
                        DataTable.RejectChanges();
                        Close();
                        break;

                    case DialogResult.No:
                        break;
                }
            }
            else
            {
                switch (MessageBox.Show("データの変更がありますが、登録されていません。\n\n登録して終了しますか？",
                        "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3))
                {
                    case DialogResult.Yes:
                        // After a successful save no changes remain and FormClosing closes without
                        // asking. If the save did not succeed or threw, FormClosing asks again.
                        // Kept in the field, as 登録 does, so that FormClosing refuses to close
                        // while the save runs.
                        DBUpdateTask = DB_Update();
                        try
                        {
                            await DBUpdateTask;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        Close();

                        break;

                    case DialogResult.No:
                        // Discarded first for the same reason, so FormClosing lets the form close
                        // without a second prompt.
                        DataTable.RejectChanges();

                        Close();
                        break;

                    case DialogResult.Cancel:
                        break;
                }
            }
        }

        /// <summary>
        /// Reverts all pending edits after confirmation. The count is of changed rows, e.g. two
        /// edited rows and one added row show 3件. RejectChanges removes added rows and brings
        /// deleted ones back.
        /// </summary>
        private void Cmd_Cancel_Click(object sender, EventArgs e)
        {
            // 変更点がない場合
            if (DataTable.GetChanges() == null)
            {
                return;
            }

            if (MessageBox.Show((DataTable.GetChanges().Rows.Count).ToString() + "件の変更があります。\n\nすべての変更を、登録前の状態に戻します。", "質問", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DataTable.RejectChanges();
            }
        }

        /// <summary>
        /// The only way to remove rows, since the grid has AllowUserToDeleteRows turned off.
        /// </summary>
        private void Cmd_Delete_Click(object sender, EventArgs e)
        {
            // データカレントの行が Empty の場合は何もしません。
            if (BindingSource?.Current == null) return;

            var state = ((DataRowView)BindingSource.Current).Row.RowState;

            // 行を追加して CurrentCell がある状態・さらに BindingSource.AddNew していない状態
            if (state == DataRowState.Detached || state == DataRowState.Added)
            {
                // A detached or newly added row exists only in memory, so it is removed without
                // asking; removing an added row leaves nothing for the save to send.
                BindingSource.RemoveCurrent();
                BindingSource_CurrentChanged(BindingSource, EventArgs.Empty);
                return;
            }

            if (MessageBox.Show("削除します。よろしいですか？", "質問", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // A stored row is only marked Deleted here; it leaves the database on the next 登録
                // and returns with キャンセル.
                BindingSource.RemoveCurrent();
                // Called directly so the delete button reflects whichever row is current after the
                // removal.
                BindingSource_CurrentChanged(BindingSource, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Ctrl+V and Delete inside the grid replace its own handling; Handled stops further
        /// processing of the key.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.V)
                {
                    Paste();
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.Delete)
            {
                Delete();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Pastes one value into every selected, writable cell in the current cell's column. The
        /// clipboard text is split on tabs and line breaks and only the first piece is used, e.g.
        /// "A1", a tab, then "B1" pastes A1 into each cell. Blank text, including an empty
        /// clipboard, clears the cells to DBNull, skipping cells that already hold DBNull. EndEdit
        /// pushes the values into DataTable so the change events run.
        /// </summary>
        private void Paste()
        {
            if (dataGridView1.SelectedCells.Count > 0)
            {
                var strs = Clipboard.GetText().Split(new char[] { '\t', '\r', '\n' });

                foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
                {
                    if (dataGridView1.CurrentCell.ColumnIndex == cell.ColumnIndex)
                        if (!cell.ReadOnly)
                        {
                            if (string.IsNullOrWhiteSpace(strs[0]))
                            {
                                if (cell.Value != DBNull.Value)
                                {
                                    cell.Value = DBNull.Value;
                                }
                            }
                            else
                            {
                                cell.Value = strs[0];
                            }
                        }
                }

                BindingSource.EndEdit();
            }
        }

        /// <summary>
        /// Unlike Paste, clears every selected writable cell in any column to DBNull; clearing a
        /// key column makes DataTable_RowChanged flag it once EndEdit commits the row.
        /// </summary>
        private void Delete()
        {
            if (dataGridView1.SelectedCells.Count > 0)
            {
                foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
                {
                    if (!cell.ReadOnly)
                    {
                        cell.Value = DBNull.Value;
                    }
                }

                BindingSource.EndEdit();
            }
        }

        /// <summary>
        /// With KeyPreview on, the form gets F5 and F10 before the focused control, so they also
        /// work while the grid has focus.
        /// </summary>
        private void Form分類_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    // 登録
                    Cmd_Enter_Click(sender, new EventArgs());
                    break;

                case Keys.F10:
                    // 終了
                    Cmd_Close_Click(sender, new EventArgs());
                    break;
            }
        }

        /// <summary>
        /// Shows the grid's conversion or commit error in place of the grid's default error dialog;
        /// setting Cancel stops the grid from going on with the failed operation.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message, "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
            e.Cancel = true;
        }

        /// <summary>
        /// Refuses to close while DBUpdateTask is still running. Otherwise it commits any open cell
        /// edit and asks for confirmation when changes are pending. Reached from the title bar as
        /// well as from Close() in Cmd_Close_Click.
        /// </summary>
        private void Form分類_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!(DBUpdateTask?.IsCompleted ?? true))
            {
                MessageBox.Show("データベース登録中です。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);

                e.Cancel = true;

                return;
            }

            this.Validate();

            // データに修正がある場合
            if (DataTable.GetChanges() != null)
            {
                // 確認メッセージ
                if (MessageBox.Show("データの変更がありますが、登録されていません。\n\n終了しますか？",
                    "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    // 処理中断（閉じない）
                    e.Cancel = true;
                }
            }

            // The task reference is cleared even when closing was cancelled above, so the next
            // save starts from a null field.
            DBUpdateTask?.Dispose();
            DBUpdateTask = null;
        }

        /// <summary>
        /// Releases the designer's components, then the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: four buttons at the bottom right and the grid filling the middle.
        /// KeyPreview enables the form-level F5 and F10 handling.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form分類));
            this.lbl_Title = new Label();
            this.Cmd_Delete = new ButtonEx();
            this.Cmd_Cancel = new ButtonEx();
            this.Cmd_Enter = new ButtonEx();
            this.Cmd_Close = new ButtonEx();
            this.dataGridView1 = new ClasslLibrary.DataGridViewEx();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_Title
            // 
            this.lbl_Title.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lbl_Title.BackColor = Color.MidnightBlue;
            this.lbl_Title.Font = new Font("MS UI Gothic", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.lbl_Title.ForeColor = SystemColors.Window;
            this.lbl_Title.Location = new Point(12, 9);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new Size(1065, 36);
            this.lbl_Title.TabIndex = 0;
            this.lbl_Title.Text = "分類登録編集";
            this.lbl_Title.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Cmd_Delete
            // 
            this.Cmd_Delete.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.Cmd_Delete.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Delete.Location = new Point(663, 536);
            this.Cmd_Delete.Name = "Cmd_Delete";
            this.Cmd_Delete.Selectable = false;
            this.Cmd_Delete.Size = new Size(99, 31);
            this.Cmd_Delete.TabIndex = 2;
            this.Cmd_Delete.TabStop = false;
            this.Cmd_Delete.Text = "削除";
            this.Cmd_Delete.UseVisualStyleBackColor = true;
            this.Cmd_Delete.Click += new EventHandler(this.Cmd_Delete_Click);
            // 
            // Cmd_Cancel
            // 
            this.Cmd_Cancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.Cmd_Cancel.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Cancel.Location = new Point(767, 536);
            this.Cmd_Cancel.Name = "Cmd_Cancel";
            this.Cmd_Cancel.Selectable = false;
            this.Cmd_Cancel.Size = new Size(99, 31);
            this.Cmd_Cancel.TabIndex = 3;
            this.Cmd_Cancel.TabStop = false;
            this.Cmd_Cancel.Text = "キャンセル";
            this.Cmd_Cancel.UseVisualStyleBackColor = true;
            this.Cmd_Cancel.Click += new EventHandler(this.Cmd_Cancel_Click);
            // 
            // Cmd_Enter
            // 
            this.Cmd_Enter.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.Cmd_Enter.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Enter.Location = new Point(873, 536);
            this.Cmd_Enter.Name = "Cmd_Enter";
            this.Cmd_Enter.Selectable = false;
            this.Cmd_Enter.Size = new Size(99, 31);
            this.Cmd_Enter.TabIndex = 4;
            this.Cmd_Enter.TabStop = false;
            this.Cmd_Enter.Text = "登録 (F5)";
            this.Cmd_Enter.UseVisualStyleBackColor = true;
            this.Cmd_Enter.Click += new EventHandler(this.Cmd_Enter_Click);
            // 
            // Cmd_Close
            // 
            this.Cmd_Close.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.Cmd_Close.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Close.Location = new Point(978, 536);
            this.Cmd_Close.Name = "Cmd_Close";
            this.Cmd_Close.Selectable = false;
            this.Cmd_Close.Size = new Size(99, 31);
            this.Cmd_Close.TabIndex = 5;
            this.Cmd_Close.TabStop = false;
            this.Cmd_Close.Text = "閉じる (F10)";
            this.Cmd_Close.UseVisualStyleBackColor = true;
            this.Cmd_Close.Click += new EventHandler(this.Cmd_Close_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = SystemColors.GradientInactiveCaption;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dataGridView1.BackgroundColor = Color.Gainsboro;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new Point(12, 58);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new Size(1065, 472);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.DataError += new DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            this.dataGridView1.KeyDown += new KeyEventHandler(this.dataGridView1_KeyDown);
            // 
            // Form分類
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1089, 579);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.Cmd_Delete);
            this.Controls.Add(this.Cmd_Cancel);
            this.Controls.Add(this.Cmd_Enter);
            this.Controls.Add(this.Cmd_Close);
            this.Controls.Add(this.lbl_Title);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Form分類";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "分類登録編集";
            this.FormClosing += new FormClosingEventHandler(this.Form分類_FormClosing);
            this.Load += new EventHandler(this.Form分類_Load);
            this.KeyDown += new KeyEventHandler(this.Form分類_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
