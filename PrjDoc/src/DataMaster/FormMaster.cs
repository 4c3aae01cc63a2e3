/*
 * Edits one master table, chosen by a DBName, in a grid and saves it back. Load fetches the rows
 * through ClsDB.SelectDB_RowIDAsync, marks them unchanged and binds them through bindingSource to
 * the grid. It then sets up the columns and hooks the table and binding events. Each edit is
 * trimmed (blanks become DBNull), and item changes or deletions rerun Error_Chk, which sets
 * RowError on rows whose key column is empty or repeated. The register, close, cancel and closing
 * paths all read the table's GetChanges and HasErrors, and DBUpdateTask blocks a second save or a
 * close while a save is running.
 */
using ClasslLibrary.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using PrjDoc.DB;

namespace PrjDoc.DataMaster
{
    public partial class FormMaster : Form
    {
        /// <summary>
        /// Assigned only in FormMaster_Load, so every handler that reads it depends on the load
        /// having finished. Its change tracking (GetChanges, HasErrors, RejectChanges,
        /// AcceptChanges) decides what saving, cancelling and closing do.
        /// </summary>
        private DataTable dataTable;
        /// <summary>
        /// Name of the key column that Error_Chk compares and Select_Error_Column jumps to. It is
        /// set to the text "ID" in FormMaster_Load and is also passed to the load query.
        /// </summary>
        private string ID;
        /// <summary>
        /// The save started by 登録 or by Close → Yes, and null when none has started. While it is
        /// not completed, Cmd_Enter_Click returns at once and FormClosing cancels the close.
        /// Cmd_Enter_Click clears it after an exception, and FormClosing clears it otherwise.
        /// </summary>
        private Task DBUpdateTask = null;
        /// <summary>
        /// Sits between dataTable and the grid. Its Current row drives the Delete button and
        /// deletion, and its ListChanged event triggers the error check.
        /// </summary>
        private BindingSource bindingSource = new BindingSource();

        /// <summary>
        /// The master being edited; it picks the title, the rows loaded, the header names in
        /// ClsDB.Field_JpName and the target of ClsDataMasterDB.DB_Proc.
        /// </summary>
        private DBName dBName { get; set; }

        #region イベント

        /// <summary>
        /// dBName is stored before InitializeComponent because the title below is built from it.
        /// The designed size becomes the minimum, so the window can grow but not shrink below its
        /// initial layout.
        /// </summary>
        public FormMaster(DBName dBName)
        {
            this.dBName = dBName;
            InitializeComponent();

            // サイズ指定
            this.MinimumSize = this.Size;

            // タイトル

            this.Text = this.dBName.ToString();
            // The window caption and the title label both show the enum name followed by 登録編集; a
            // value named Foo gives Foo登録編集.
            this.Text = this.Text + "登録編集";
            this.lbl_Title.Text = this.Text;
        }
        /// <summary>
        /// Receives keys while a child control has focus because the designer sets KeyPreview. F5
        /// and F10 call the button handlers with null arguments, which those handlers never read.
        /// </summary>
        private void FormMaster_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    Cmd_Enter_Click(null, null);
                    break;

                case Keys.F10:
                    Cmd_Close_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Turns Enter without Ctrl or Alt into Tab navigation, so Enter moves to the next control
        /// and Shift+Enter to the previous one, since forward is true only when Shift is absent.
        /// </summary>
        [UIPermission(SecurityAction.Demand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Return
                && (keyData & (Keys.Control | Keys.Alt)) == 0)
            {
                // Enterのみの場合はTabキーの処理
                ProcessTabKey(!((keyData & Keys.Shift) == Keys.Shift));
                // 他のコントロールでPreviewKeyDownイベントを発生させない
                return true;
            }
            else
            {
                // Any other key, including Ctrl+Enter and Alt+Enter, gets the normal dialog-key
                // handling.
                return base.ProcessDialogKey(keyData);
            }
        }
        /// <summary>
        /// Async so the form stays responsive while the query runs. The steps must run in this
        /// order: fetch, accept, bind, show, set up columns, attach handlers, then check once.
        /// </summary>
        private async void FormMaster_Load(object sender, EventArgs e)
        {
            ID = nameof(ID);

            dataTable = await ClsDB.SelectDB_RowIDAsync(this.dBName, null,ID);

            // Marks every loaded row Unchanged, so GetChanges returns null until the user edits.
            // Cancel, Close and FormClosing rely on that to decide whether to prompt.
            this.dataTable.AcceptChanges();

            bindingSource.DataSource = this.dataTable;

            this.dataGridViewEx1.DataSource = this.bindingSource;

            // The designer starts the grid hidden, so the user never sees it before its headers
            // and widths are set. It is shown before they are set, because Mono makes the bound
            // columns anew when the grid becomes visible.
            this.dataGridViewEx1.Visible = true;

            Dgv_Ini();

            // Attached only after the table is loaded and accepted. TableNewRow numbers new rows,
            // ColumnChanging normalizes input, ColumnChanged re-enables Delete, and RowDeleted
            // clears the errors of a deleted row, which Error_Chk skips and would otherwise never
            // reset.
            this.dataTable.TableNewRow += new DataTableNewRowEventHandler(DataTable_TableNewRow);
            this.dataTable.ColumnChanging += new DataColumnChangeEventHandler(DataTable_ColumnChanging);
            this.dataTable.ColumnChanged += new DataColumnChangeEventHandler(DataTable_ColumnChanged);
            this.dataTable.RowDeleted += new DataRowChangeEventHandler(DataTable_RowDeleted);

            // Reruns the duplicate and required checks after each item change or deletion.
            this.bindingSource.ListChanged += new ListChangedEventHandler(BindingSource_ListChanged);

            // Keeps the Delete button in step with whether the current row is Detached.
            this.bindingSource.CurrentChanged += new EventHandler(BindingSource_CurrentChanged);

            // Runs once so that duplicates already stored are flagged before the user edits.
            Error_Chk();
        }
        /// <summary>
        /// 新規行の番号を付与する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataTable_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // ID 付与
            _ = int.TryParse(dataTable.Compute("MAX(ID)", null).ToString(), out int id);
            // New rows get one more than the current maximum ID. With a maximum of 7 the new row
            // gets 8. On an empty table MAX yields DBNull, whose text "" fails to parse and leaves
            // id at 0, so the first row gets 1.
            e.Row["ID"] = ++id;
        }
        /// <summary>
        /// カレント行の変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Nothing is current on an empty list, and the button is left as it is.
            if (((BindingSource)sender).Current == null)
            {
                return;
            }

            bool 削除ボタン = true;

            // A Detached current row, such as one begun through AddNew and not yet committed to
            // the table, is not offered for deletion.
            if (((DataRowView)bindingSource.Current).Row.RowState == DataRowState.Detached)
            {
                削除ボタン = false;
            }

            Cmd_Delete.Enabled = 削除ボタン;
        }
        /// <summary>
        /// 行が編集された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Any committed column value re-enables Delete, undoing the disable that
            // BindingSource_CurrentChanged applies to a Detached row.
            this.Cmd_Delete.Enabled = true;
        }
        /// <summary>
        /// List の変更
        /// 入力エラーがあるとき DataGridView のエラー処理によって、Item の変更が発生する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            // ItemAdded and Reset do not rerun the check; a new row is checked once one of its
            // values changes.
            if (e.ListChangedType == ListChangedType.ItemChanged ||
                e.ListChangedType == ListChangedType.ItemDeleted)
            {
                // The errors set by the check change the list again; .NET's BindingSource does not
                // raise ListChanged inside its own ListChanged, Mono's does.
                this.bindingSource.ListChanged -= BindingSource_ListChanged;
                // Error_Chk clears and re-sets the errors of every live row, not just the changed
                // one.
                this.Error_Chk();
                this.bindingSource.ListChanged += BindingSource_ListChanged;
            }
        }
        /// <summary>
        /// データ修正時の前処理（データ修正前後のデータを指定できる）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataTable_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            // ここでデータとして入力されるデータが決まるっぽい

            if (e.ProposedValue == null || string.IsNullOrWhiteSpace(e.ProposedValue.ToString()))
            {
                // DBNull.Value
                e.ProposedValue = DBNull.Value;
                // Null, empty or whitespace-only input is stored as DBNull, so "" and "   " both
                // count as missing in the required-field check.
                return;
            }

            // Every other value is replaced by its trimmed text form, for example " 12 " becomes
            // "12".
            e.ProposedValue = e.ProposedValue.ToString().Trim();
        }
        #endregion

        /// <summary>
        /// データチェック
        /// </summary>
        private void Error_Chk()
        {
            // Each live row is compared with every other live row, so the work grows with the
            // square of the row count. Detached and Deleted rows are neither checked nor used for
            // comparison.
            foreach (DataRow dataRow in this.dataTable.Rows)
            {
                if (dataRow.RowState == DataRowState.Detached ||
                    dataRow.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                // エラーのクリア
                dataRow.ClearErrors();

                // Rows.Count includes Deleted rows, so a single live row beside a deleted one
                // still enters the loop and simply finds no partner.
                if (this.dataTable.Rows.Count > 1)
                {
                    // 重複の検索
                    foreach (DataRow dataRow1 in this.dataTable.Rows)
                    {
                        if (dataRow1.RowState == DataRowState.Detached ||
                            dataRow1.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }

                        if (dataRow == dataRow1) continue;
                        if (ID == "ID" && dataRow[ID].ToString() == dataRow1[ID].ToString())
                        {
                            dataRow.RowError = "Noが重複しています。";
                        }
                        else if (ID == "Month" && dataRow[ID].ToString() == dataRow1[ID].ToString())
                        {
                            dataRow.RowError = "採用月が重複しています。";
                        }
                    }
                }

                // Checked last, so an empty key shows the required-field message even when a
                // duplicate message was set above; a row keeps only the last RowError assigned.
                if (string.IsNullOrWhiteSpace(dataRow[ID].ToString()))
                {
                    dataRow.RowError = "入力必須項目が未入力です。";
                }
            }

            // Repaints the grid so the row error icons follow the new RowError values.
            this.dataGridViewEx1.Refresh();
        }

        /// <summary>
        /// 行の削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataTable_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            // エラーのクリア
            e.Row.ClearErrors();
        }
        /// <summary>
        /// DataGridView の初期化
        /// </summary>
        private void Dgv_Ini()
        {
            // The fonts are set in code, so the designer's grid font settings do not apply to
            // cells or headers.
            this.dataGridViewEx1.DefaultCellStyle.Font = new Font("MS UI Gothic", 12);
            this.dataGridViewEx1.ColumnHeadersDefaultCellStyle.Font = new Font("MS UI Gothic", 12);

            // Header names are taken by position. Without a rowid column, the column at Index 2
            // gets fildJpName[2]; with one, it gets fildJpName[1].
            string[] fildJpName = ClsDB.Field_JpName[this.dBName].ToArray();

            foreach (DataGridViewColumn dataGridViewColumn in this.dataGridViewEx1.Columns)
            {
                // The rowid column is hidden and skipped, so it gets no header, alignment or
                // width.
                if (dataGridViewColumn.Name == "rowid")
                {
                    dataGridViewColumn.Visible = false;
                    continue;
                }

                // ColumnHeaderText
                dataGridViewColumn.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                if (this.dataTable.Columns.Contains("rowid"))
                {

                    dataGridViewColumn.HeaderText = fildJpName[dataGridViewColumn.Index - 1];

                }
                else
                {
                    dataGridViewColumn.HeaderText = fildJpName[dataGridViewColumn.Index];
                }
                // ソート不可
                dataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;

                // セルの配置
                switch (dataGridViewColumn.ValueType.Name)
                {
                    // Int32 and Int64 are right-aligned and Boolean is centred; String and every
                    // other type are left-aligned.
                    case "Int32":
                    case "Int64":
                        dataGridViewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        break;
                    case "String":
                        dataGridViewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        break;
                    case "Boolean":
                        dataGridViewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        break;
                    default:
                        dataGridViewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        break;
                }

                // Width
                switch (dataGridViewColumn.Index)
                {
                    // Widths go by grid index: 0 is 80 px, 2 fills the remaining width, and 1 and
                    // every later column are 100 px.
                    case 0:
                        dataGridViewColumn.Width = 80;
                        break;
                    case 1:
                        dataGridViewColumn.Width = 100;
                        break;
                    case 2:
                        dataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        break;
                    default:
                        dataGridViewColumn.Width = 100;
                        break;
                }

            }
            
        }

        private void dataGridViewEx1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // 行ヘッダーに行番号表示
            Rectangle rectangle = e.RowBounds;
            // The number is drawn right-aligned in the header width minus 18 px; with the
            // designer's 65 px header that leaves 47 px.
            rectangle.Width = ((DataGridView)sender).RowHeadersWidth - 18;
            // RowIndex is zero-based, so the first row shows 1. (Mono's row style inherits no font.)
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), e.InheritedRowStyle.Font ?? ((DataGridView)sender).DefaultCellStyle.Font, rectangle, e.InheritedRowStyle.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        /// <summary>
        /// When several cells are selected and the current cell changes, its value is copied to the
        /// other selected cells of the same kind, so one edit fills a block.
        /// </summary>
        private void dataGridViewEx1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A single-cell edit needs no copying.
            if (dataGridViewEx1.SelectedCells.Count <= 1) return;

            // Edits in column 0, or with a negative column index, are never copied.
            if (e.ColumnIndex <= 0) return;


            // テキストボックスの場合
            if (dataGridViewEx1.CurrentCell is DataGridViewTextBoxCell cell)
            {
                // Detached while writing the other cells, because each write raises
                // CellValueChanged again. It is reattached before returning.
                dataGridViewEx1.CellValueChanged -= new DataGridViewCellEventHandler(this.dataGridViewEx1_CellValueChanged);
                foreach (DataGridViewCell dataGridViewCell in dataGridViewEx1.SelectedCells)
                {
                    if (dataGridViewCell is DataGridViewTextBoxCell &&
                        dataGridViewCell.ColumnIndex > 0 &&
                        dataGridViewEx1.CurrentCell != dataGridViewCell)
                    {
                        // An emptied current cell empties the other selected text cells.
                        if (dataGridViewEx1.CurrentCell.Value == DBNull.Value)
                        {
                            if (dataGridViewCell.Value != DBNull.Value)
                            {
                                dataGridViewCell.Value = DBNull.Value;
                            }
                        }
                        else
                        {
                            // Otherwise each selected text cell takes the current cell's value.
                            if (dataGridViewCell.Value != dataGridViewEx1.CurrentCell.Value)
                            {
                                dataGridViewCell.Value = dataGridViewEx1.CurrentCell.Value;
                            }
                        }

                    }
                }
                dataGridViewEx1.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellValueChanged);

                return;
            }

            if (dataGridViewEx1.CurrentCell is DataGridViewCheckBoxCell checkBox)
            {
                dataGridViewEx1.CellValueChanged -= new DataGridViewCellEventHandler(this.dataGridViewEx1_CellValueChanged);
                foreach (DataGridViewCell dataGridViewCell in dataGridViewEx1.SelectedCells)
                {
                    if (dataGridViewCell is DataGridViewCheckBoxCell &&
                        dataGridViewCell.ColumnIndex > 0 &&
                        dataGridViewEx1.CurrentCell != dataGridViewCell)
                    {
                        if (dataGridViewEx1.CurrentCell.Value == DBNull.Value)
                        {
                            if (dataGridViewCell.Value.ToString() != false.ToString())
                            {
                                dataGridViewCell.Value = false;
                            }
                        }
                        else
                        {
                            if (dataGridViewCell.Value != dataGridViewEx1.CurrentCell.Value)
                            {
                                dataGridViewCell.Value = dataGridViewEx1.CurrentCell.Value;
                            }
                        }
                    }
                }
                dataGridViewEx1.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewEx1_CellValueChanged);
                return;
            }
        }

        /// <summary>
        /// ＤＢ登録
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Cmd_Enter_Click(object sender, EventArgs e)
        {
            // While a save is still running, F5 or the button sends nothing again.
            if (DBUpdateTask?.IsCompleted == false) return;
            // Validate commits a pending cell edit into the table, so the check and the save see
            // the value still being typed.
            this.Validate();

            // Rerun here so HasErrors reflects the latest edits, not only those that raised
            // ListChanged.
            Error_Chk();
            if (dataTable.HasErrors)
            {
                // Jumps to the first row with an error before the message, so the user lands on
                // it.
                Select_Error_Column();

                _ = System.Windows.Forms.MessageBox.Show("エラーデータを修正してください。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Kept in the field before awaiting, so a second F5 and FormClosing can see that a
            // save is in progress.
            DBUpdateTask = DB_Update();
            try
            {
                await DBUpdateTask;
            }
            catch (Exception ex)
            {
                // After an exception the task is dropped, so the next press starts a new save. A
                // false result from DB_Proc does not throw; it is reported inside DB_Update.
                this.DBUpdateTask?.Dispose();
                this.DBUpdateTask = null;

                _ = System.Windows.Forms.MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// データベース登録処理
        /// </summary>
        /// <returns></returns>
        private async Task DB_Update()
        {
            // With no added, changed or deleted rows, nothing is sent and only a notice is shown.
            if (dataTable.GetChanges() is null)
            {
                _ = System.Windows.Forms.MessageBox.Show("更新されたデータがありません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The whole table, with its row states, is handed to DB_Proc.
            if (await ClsDataMasterDB.DB_Proc(this.dBName, dataTable))
            {
                // Only on success are the rows marked unchanged, which clears GetChanges so later
                // closes don't prompt. On failure the changes stay pending.
                dataTable.AcceptChanges();

                _ = System.Windows.Forms.MessageBox.Show("登録しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                _ = System.Windows.Forms.MessageBox.Show("登録に失敗しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Cmd_Close_Click(object sender, EventArgs e)
        {
            // Validate commits any pending cell edit first. There are three outcomes: with no
            // errors and no changes the form closes at once; with errors the user may discard
            // (default No); otherwise the user may save, discard or stay (default Cancel).
            this.Validate();
            if (dataTable.HasErrors == false
                && dataTable.GetChanges() == null)
            {
                this.Close();
            }
            else if (dataTable.HasErrors == true)
            {
                this.Select_Error_Column();

                switch (System.Windows.Forms.MessageBox.Show("データの変更がありますが、データエラーのため登録できません。" +
                    "\n\nデータを破棄して終了しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    case DialogResult.Yes:
                        // Rejected before Close, so FormClosing finds no changes and does not ask
                        // a second time.
                        dataTable.RejectChanges();
                        this.Close();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (System.Windows.Forms.MessageBox.Show("データの変更がありますが、登録されていません。" +
                    "\n\n登録して終了しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3))
                {
                    case DialogResult.Cancel:
                        break;
                    case DialogResult.Yes:
                        // Close is called even if the save reports failure or throws. The changes
                        // are then still pending, so FormClosing asks again. Kept in the field, as
                        // 登録 does, so that FormClosing refuses to close while the save runs.
                        DBUpdateTask = this.DB_Update();
                        try
                        {
                            await DBUpdateTask;
                        }
                        catch (Exception ex)
                        {
                            _ = System.Windows.Forms.MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        this.Close();
                        break;
                    case DialogResult.No:
                        // Discarding before Close likewise keeps FormClosing from prompting again.
                        this.dataTable.RejectChanges();
                        this.Close();
                        break;
                }
            }
        }
        /// <summary>
        /// キャンセル
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cmd_Cancel_Click(object sender, EventArgs e)
        {
            // With nothing to undo, the button does nothing and shows no message.
            if (dataTable.GetChanges() is null)
            {
                return;
            }

            // Counts changed rows of every kind; for example, two edited rows and one deleted row
            // give 3.
            string msg = dataTable.GetChanges().Rows.Count.ToString() + "件の変更があります。" +
                "\n\nすべての変更を、登録前の状態に戻します。";

            if (System.Windows.Forms.MessageBox.Show(msg, "質問", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Returns the table to its last accepted state, meaning the load or the last
                // successful save. Added rows disappear and deleted ones return.
                dataTable.RejectChanges();
            }
        }
        /// <summary>
        /// セルの選択状況によりDGVのイベントをキャンセル
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewEx1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Every edit is allowed to start; nothing is cancelled here.
            e.Cancel = false;
        }
        /// <summary>
        /// 現在の行を削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cmd_Delete_Click(object sender, EventArgs e)
        {
            // With nothing current there is nothing to delete.
            if (bindingSource?.Current == null)
            { return; }

            DataRowState dataRowState = ((DataRowView)bindingSource.Current).Row.RowState;

            // Rows never saved, whether Detached or Added, are removed without asking, because no
            // stored data is lost.
            if (dataRowState == DataRowState.Detached || dataRowState == DataRowState.Added)
            {
                bindingSource.RemoveCurrent();
                // Called by hand with bindingSource as sender, because the handler casts its
                // sender, so the button follows the row that is now current.
                this.BindingSource_CurrentChanged(bindingSource, null);
                return;
            }

            // Saved rows need confirmation, with No as the default.
            if (System.Windows.Forms.MessageBox.Show("削除します。よろしいですか？", "質問", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Mono's grid keeps the open edit and writes it into the row that takes this one's place.
                this.dataGridViewEx1.CancelEdit();
                // A saved row becomes Deleted and stays in GetChanges until the next save, so
                // DB_Proc receives the deletion.
                this.bindingSource.RemoveCurrent();
                this.BindingSource_CurrentChanged(this.bindingSource, null);
            }
        }
        /// <summary>
        /// 最初のエラーカラムを選択する
        /// </summary>
        private void Select_Error_Column()
        {
            DataGridView dataGridView = this.dataGridViewEx1;

            // An empty grid has no row to select.
            if (dataGridView.Rows.Count == 0)
            {
                return;
            }

            // Each item is a grid row; its ErrorText is checked, and the first row that has one
            // wins.
            foreach (DataGridViewRow dataGridViewCell in dataGridView.Rows)
            {
                if (string.IsNullOrWhiteSpace(dataGridViewCell.ErrorText))
                {
                    continue;
                }

                // A row's RowError shows up as the grid row's ErrorText. The first such row is
                // selected and scrolled into view, on its ID (Cells[0] is the hidden rowid).
                dataGridViewEx1.CurrentCell = dataGridViewCell.Cells[ID];
                // Scrolls that row to the top and gives the grid focus, so the user can start
                // correcting it.
                this.dataGridViewEx1.FirstDisplayedScrollingRowIndex = dataGridViewEx1.CurrentCell.RowIndex;
                this.dataGridViewEx1.Select();
                break;
            }
        }

        private void dataGridViewEx1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only text editors get an IME mode; check box editors are left as they are.
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridView dataGridView1 = (DataGridView)sender;
                DataGridViewTextBoxEditingControl textBox = (DataGridViewTextBoxEditingControl)e.Control;
                // Column 1 has the IME turned off, and every other text column opens in Hiragana
                // mode.
                if (dataGridView1.CurrentCell.ColumnIndex == 1)
                {
                    textBox.ImeMode = ImeMode.Disable;
                }
                else
                {
                    textBox.ImeMode = ImeMode.Hiragana;
                }
            }
        }


        private void dataGridViewEx1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Errors not tied to a cell are not cancelled and show no message.
            if (e.ColumnIndex < 0)
            {
                // セル以外のエラー処理
                e.Cancel = false;
                return;
            }

            // A failed conversion can be raised while focus moves to a button. For Delete the
            // error passes silently, since the row is being removed.
            if (this.ActiveControl?.Equals(this.Cmd_Delete) ?? false)
            {
                // 削除ボタン
                e.Cancel = false;
                return;
            }
            else if (this.ActiveControl?.Equals(this.Cmd_Close) ?? false)
            {
                // 閉じるボタン
                this.dataTable.RejectChanges();
                // For Close the table's changes are rejected first, so closing goes ahead without
                // a format message.
                e.Cancel = false;
                return;
            }
            else
            {
                // In any other case the event is cancelled and a message is shown, and Delete is
                // enabled so the faulty row can still be removed.
                e.Cancel = true;
                this.Cmd_Delete.Enabled = true;
                _ = System.Windows.Forms.MessageBox.Show("入力できないデータ形式です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void dataGridViewEx1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // カレントセルのコミット
            if (this.dataGridViewEx1.IsCurrentCellDirty)
            {
                // When the cell being left has uncommitted changes, the current row's edit is
                // committed through the BindingSource.
                bindingSource.EndEdit();
            }

        }

        private void FormMaster_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A null task counts as completed. A running save blocks the close, so the form never
            // goes away under DB_Update.
            if (!(DBUpdateTask?.IsCompleted ?? true))
            {
                // DB更新中
                System.Windows.Forms.MessageBox.Show("データベース登録中です。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
                return;
            }

            // Validate commits any pending edit before GetChanges is read.
            this.Validate();

            // Unsaved changes ask again, with Cancel as the default. The Close button's discard
            // path rejects changes, and a successful save accepts them, so those paths reach here
            // with nothing to ask.
            if (dataTable.GetChanges() is null == false)
            {
                if (System.Windows.Forms.MessageBox.Show("データの変更がありますが、登録されていません。" +
                 "\n\n終了しますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                 == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }

            // Runs whether or not the close was cancelled. Any task left here has already
            // completed, because a running one returned above.
            this.DBUpdateTask?.Dispose();
            this.DBUpdateTask = null;
        }

        private void FormMaster_Shown(object sender, EventArgs e)
        {
            // Focus goes to the grid on first display, so typing and Enter navigation start in the
            // cells.
            dataGridViewEx1.Select();
        }
    }
}
