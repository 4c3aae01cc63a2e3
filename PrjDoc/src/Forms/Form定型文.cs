/*
 * A two-grid editor for 定型文 rows, each under one of four fixed 定型区分 parents. The parent table is
 * built in code, and the child table is loaded from the database. A DataRelation on ID links them,
 * so the right grid lists only the children of the row selected on the left. Load awaits
 * Relation_Ini, which loads, binds and hooks the table events, and then runs DgvIni to style the
 * bound columns. Each edit is trimmed in ColumnChanging and checked in ColumnChanged, and new rows
 * get the parent ID and the next ID2. DB_Update writes the changes, and the shared DBUpdateTask
 * field lets 登録, 閉じる and FormClosing see whether a save is still running.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PrjDoc.Forms
{
    public class Form定型文 : Form
    {
        /// <summary>
        /// Source of the left grid and parent of Child_bindingSource, so its Current row decides
        /// which children the right grid shows and which ID a new child row gets.
        /// </summary>
        private readonly BindingSource BindingSource = new BindingSource();
        /// <summary>
        /// Bound through the relation name, so it lists only the child rows of the parent row that
        /// is current.
        /// </summary>
        private readonly BindingSource Child_bindingSource = new BindingSource();
        /// <summary>
        /// Field initializer that runs before the constructor; this parent table is never written
        /// back to the database.
        /// </summary>
        private readonly DataTable dataTable = Get定型区分();
        /// <summary>
        /// Each dictionary key becomes a parent ID, and a child row's ID must equal one of them for
        /// the relation to accept it; for example, key 2 becomes the row with ID 2.
        /// </summary>
        private static DataTable Get定型区分()
        {
            DataTable table = new()
            {
                Columns = { { "ID", typeof(long) },
                            { "Name", typeof(string) } }
            };

            Dictionary<long, string> dict = new()
            { { 1, "題名"    },
              { 2, "摘要"    },
              { 3, "出会者"   },
              { 4, "伺い内容"} };

            foreach (KeyValuePair<long, string> item in dict)
            {
                var row = table.NewRow();
                row["ID"]   = item.Key;
                row["Name"] = item.Value;
                table.Rows.Add(row);
            }

            return table;
        }
        /// <summary>
        /// Replaced in Relation_Ini by the loaded table, and the event handlers are attached to
        /// that replacement, not to this instance.
        /// </summary>
        private DataTable dataTable_定型文 = new("定型文");
        private DataRelation dataRelation;

        private readonly DataSet dataSet = new();

        /// <summary>
        /// Set by 登録 and by the save path of 閉じる; IsCompleted == false means a save is still
        /// running.
        /// </summary>
        private Task DBUpdateTask;
        public Form定型文()
        {
            this.InitializeComponent();
            // The designer size becomes the minimum, so the form can only grow.
            this.MinimumSize = this.Size;
        }
        private async void Form定型文_Load(object sender, EventArgs e)
        {
            // Awaited first because DgvIni walks the grid columns, which exist only once the grids
            // are bound.
            await this.Relation_Ini();

            // The right grid stays hidden until it is bound and its columns are set up. It is
            // shown before they are set, because Mono makes the bound columns anew when the grid
            // becomes visible.
            this.dataGridView2.Visible = true;
            this.DgvIni();
        }
        /// <summary>
        /// Styles the columns of both grids, and every bound column name must be a key of dict; an
        /// unlisted name throws KeyNotFoundException from the indexer.
        /// </summary>
        private void DgvIni()
        {
            // Tuple of visibility, header text and width in pixels; the width is ignored for Name
            // and 定型文, which fill the remaining space.
            Dictionary<string, (bool Visible, string HeaderText, int Width)> dict = new()
            { { "rowid"  , ( false, "rowid"           ,  80) },
              { "ID"     , ( false, "定型区分コード"  ,  80) },
              { "ID2"    , ( true , "表示順"          ,  80) },
              { "Name"   , ( true , "定型区分"        , 250) },
              { "定型文" , ( true , "定型文"          , 250) } };

            List<DataGridView> dataGridViews = new()
            { dataGridView1, dataGridView2 };

            foreach (var dgv in dataGridViews)
            {
                foreach (DataGridViewColumn dgvc in dgv.Columns)
                {
                    //──────ヘッダー設定
                    dgvc.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                    //──────ユーザーによるソート禁止
                    dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;

                    switch (dgvc.Name)
                    {
                        case "Name":
                        case "定型文":
                            dgvc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                            break;
                        default:
                            dgvc.Width = dict[dgvc.Name].Width;
                            break;
                    }

                    dgvc.Visible = dict[dgvc.Name].Visible;
                    dgvc.HeaderText = dict[dgvc.Name].HeaderText;

                    //──────セルスタイル設定
                    switch (dgvc.ValueType!.Name)
                    {
                        case "Int32":
                        case "Int64":
                            dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                            break;
                        case "String":
                            dgvc.DefaultCellStyle.Padding = new Padding(8, 0, 0, 0);
                            dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            break;
                        default:
                            dgvc.DefaultCellStyle.Padding = new Padding(8, 0, 0, 0);
                            dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Enter with no Ctrl or Alt acts as Tab: it moves forward, or backward with Shift, and
        /// returning true marks the key as handled. Other combinations go to the base handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Return)
            {
                if ((keyData & (Keys.Control | Keys.Alt)) == 0)
                {
                    // For example, Shift+Enter gives forward = false, and plain Enter gives
                    // forward = true.
                    ProcessTabKey(!((keyData & Keys.Shift) == Keys.Shift));
                    return true;
                }
            }

            return base.ProcessDialogKey(keyData);
        }
        private void FormHuyouDaityou_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    Cmd_Enter_Click(this.Cmd_Enter, null);
                    break;
                case Keys.F10:
                    Cmd_Close_Click(this.Cmd_Close, null);
                    break;
            }
        }

        /// <summary>
        /// Loads the child rows ordered by "ID, ID2", names both tables, joins them in the DataSet
        /// and binds the master-detail chain.
        /// </summary>
        private async Task Relation_Ini()
        {
            this.dataTable_定型文 = await DB.ClsDB.SelectDB_RowIDAsync(DBName.定型文,null,"ID, ID2");

            // After AcceptChanges the fixed and loaded rows count as Unchanged, so GetChanges
            // later reports only the user's edits.
            this.dataTable.AcceptChanges();
            this.dataTable_定型文.AcceptChanges();

            // The names must be set before DataMember and the relation refer to the tables by
            // name.
            this.dataTable.TableName = "定型区分";
            this.dataTable_定型文.TableName = "定型文";

            this.dataSet.Tables.Add(this.dataTable);
            this.dataSet.Tables.Add(this.dataTable_定型文);

            this.dataRelation = new("定型区分AND定型文", this.dataTable.Columns["ID"]!, this.dataTable_定型文.Columns["ID"]!);

            // By default Relations.Add also creates the key constraints, so a loaded child row
            // whose ID has no parent makes this call throw.
            this.dataSet.Relations.Add(this.dataRelation);

            this.BindingSource.DataSource = this.dataSet;
            this.BindingSource.DataMember = "定型区分";

            this.Child_bindingSource.DataSource = this.BindingSource;
            this.Child_bindingSource.DataMember = "定型区分AND定型文";

            this.dataGridView1.DataSource = this.BindingSource;
            this.dataGridView2.DataSource = this.Child_bindingSource;

            // The left grid lists the parents in ID order.
            this.BindingSource.Sort = "ID";

            //──────TableNewRowイベント
            this.dataTable_定型文.TableNewRow += DataTable_定型文_TableNewRow;

            //──────ColumnChangingイベント
            this.dataTable_定型文.ColumnChanging += DataTable_定型文_ColumnChanging;
            //──────ColumnChangedイベント
            this.dataTable_定型文.ColumnChanged += DataTable_定型文_ColumnChanged;

            //──────CurrentChangedイベント
            this.Child_bindingSource.CurrentChanged += Child_bindingSource_CurrentChanged;
        }
        #region ■　イベント
        /// <summary>
        /// Null when nothing is selected on the left or when the current item is not a DataRowView.
        /// </summary>
        private DataRow? CurrentRow
            => ((this.BindingSource?.Current == null) || (this.BindingSource.Current.GetType() != typeof(DataRowView))) ? null : ((DataRowView)this.BindingSource.Current).Row;
        //──────TableNewRowイベント
        private void DataTable_定型文_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // Computes MAX(ID2) over the children of the selected parent. With no children the
            // result cannot be parsed, so max_ID2 stays 0 and the first row gets ID2 1; with
            // existing values 1, 2 and 5 the new row gets 6. A parent must be selected.
            _ = int.TryParse(this.dataTable_定型文.Compute("MAX(ID2)", "ID = " + this.CurrentRow!["ID"]!.ToString())!.ToString(), out int max_ID2);

            // Setting the parent ID is what makes the new row appear in the child view.
            e.Row["ID"] = this.CurrentRow!["ID"];
            e.Row["ID2"] = max_ID2 + 1;
        }
        //──────CurrentChangedイベント
        private void Child_bindingSource_CurrentChanged(object? sender, EventArgs e)
        {
            if (sender is not BindingSource bindingSource) return;

            if(bindingSource.Current is null)
            {
                return;
            }

            // The delete button is enabled only for a row already in the table; a Detached row is
            // one the grid is still creating.
            if ((bindingSource.Current == null) || (((DataRowView)bindingSource.Current).Row.RowState == DataRowState.Detached))
            {
                this.Cmd_Delete.Enabled = false;
            }
            else
            {
                this.Cmd_Delete.Enabled = true;
            }
        }
        //──────ColumnChanged
        private void DataTable_定型文_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Changes to ID are skipped, so setting the parent key alone runs no check.
            if (e.Column.ColumnName == "ID")
            {
                return;
            }

            // Detached during the check and reattached afterwards, so this handler never runs
            // nested inside itself.
            this.dataTable_定型文.ColumnChanged -= this.DataTable_定型文_ColumnChanged;

            this.Error_Chk(e.Row);

            if (e.Row.GetColumnsInError().Length != 0)
            {
                // The row error makes HasErrors true, and 登録 and 閉じる both depend on that test.
                e.Row.RowError = "エラーを修正してください。";
            }
            else
            {
                e.Row.RowError = null;
            }

            this.dataTable_定型文.ColumnChanged += this.DataTable_定型文_ColumnChanged;
        }
        /// <summary>
        /// Only ID2 and 定型文 are checked. ColumnChanging turns blanks into DBNull, so a 定型文 made
        /// only of spaces counts as missing.
        /// </summary>
        private void Error_Chk(DataRow row)
        {
            //表示順エラー
            if (row["ID2"] == DBNull.Value)
            {
                row.SetColumnError("ID2", "表示順を入力してください。");
            }
            else
            {
                row.SetColumnError("ID2", null);
            }

            //定型文エラー
            if (row["定型文"] == DBNull.Value)
            {
                row.SetColumnError("定型文", "定型文を入力してください。");
            }
            else
            {
                row.SetColumnError("定型文", null);
            }
        }
        //──────ColumnChanging
        private void DataTable_定型文_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            // Every column passes through here, numeric ones too: " abc " becomes "abc", and "   "
            // becomes DBNull.Value.
            if((e.ProposedValue == null) || (string.IsNullOrWhiteSpace(e.ProposedValue.ToString())))
            {
                e.ProposedValue = DBNull.Value;
            }
            else
            {
                e.ProposedValue = e.ProposedValue.ToString()!.Trim();
            }
        }
        //──────登録ボタン
        private async void Cmd_Enter_Click(object sender, EventArgs e)
        {
            // While a save is still running, F5 or the button sends nothing again.
            if (this.DBUpdateTask?.IsCompleted == false) return;
            // Validate commits the cell being edited, so values and errors are current before
            // HasErrors is read.
            this.Validate();

            if (this.dataTable_定型文.HasErrors)
            {
                _ = MessageBox.Show("エラーデータを修正してください。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Stored before the await, so a second F5 or FormClosing sees the running task.
            this.DBUpdateTask = this.DB_Update();
            try
            {
                await DBUpdateTask;
            }
            catch (Exception ex)
            {
                // Cleared after a failure so that the next click can start a new save.
                this.DBUpdateTask?.Dispose();
                this.DBUpdateTask = null;
                _ = MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        //──────閉じるボタン
        private async void Cmd_Close_Click(object sender, EventArgs e)
        {
            this.Validate();

            // With no errors and no changes the form closes at once, and FormClosing then finds
            // nothing to ask about.
            if (!this.dataTable_定型文.HasErrors && this.dataTable_定型文.GetChanges() == null)
            {
                this.Close();

                return;
            }

            if (this.dataTable_定型文.HasErrors)
            {
                switch (MessageBox.Show("データの変更がありますが、データエラーのため登録できません。\n\nデータを破棄して終了しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    case DialogResult.Yes:
                        // Changes are rejected before Close, so FormClosing finds none and does
                        // not ask again.
                        this.dataTable_定型文.RejectChanges();
                        this.Close();
                        break;
                }
            }
            else
            {
                switch (MessageBox.Show("データの変更がありますが、登録されていません。\n\n登録して終了しますか？", "確認", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3))
                {
                    case DialogResult.Yes:
                        // If the save fails or throws, the changes remain, and FormClosing asks
                        // again before the form closes. Kept in the field, as 登録 does, so that
                        // FormClosing refuses to close while the save runs.
                        this.DBUpdateTask = this.DB_Update();
                        try
                        {
                            await DBUpdateTask;
                        }
                        catch (Exception ex)
                        {
                            _ = MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        this.Close();
                        break;
                    case DialogResult.No:
                        this.dataTable_定型文.RejectChanges();
                        this.Close();
                        break;
                }
            }
        }
        //──────更新メソッド
        private async Task DB_Update()
        {
            // Returns normally when nothing changed, so the callers' catch blocks do not run.
            if (this.dataTable_定型文.GetChanges() == null)
            {
                _ = MessageBox.Show("更新されたデータがありません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Only the changed rows are written, and the added ones get their rowid. AcceptChanges
            // runs only on success, so after a failure the edits stay pending and can be saved again.
            if (await DataMaster.ClsDataMasterDB.DB_Proc(DBName.定型文, this.dataTable_定型文))
            {
                this.dataTable_定型文.AcceptChanges();
                _ = MessageBox.Show("登録しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                _ = MessageBox.Show("登録に失敗しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        //──────削除ボタン
        private void Cmd_Delete_Click(object sender, EventArgs e)
        {
            // Rows not yet saved (Added or Detached) are removed without asking, while stored rows
            // need confirmation. Removing a stored row marks it Deleted, so the next save writes
            // the deletion and RejectChanges can restore it.
            if(this.Child_bindingSource?.Current == null)
            {
                return;
            }
            DataRowView drv = (DataRowView)this.Child_bindingSource.Current;
            var state = drv.Row.RowState;

            if (state == DataRowState.Detached|| state == DataRowState.Added)
            {
                this.Child_bindingSource.RemoveCurrent();
            }
            else
            {
                if (MessageBox.Show("削除します。よろしいですか？", "質問", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    this.Child_bindingSource.RemoveCurrent();
                }
            }
        }
        //──────キャンセルボタン
        private void Cmd_Cancel_Click(object sender, EventArgs e)
        {
            if (this.dataTable_定型文.GetChanges() != null)
            {
                // Unhooked so that restoring the old values does not run Error_Chk for every
                // column.
                this.dataTable_定型文.ColumnChanged -= this.DataTable_定型文_ColumnChanged;
                this.dataTable_定型文.RejectChanges();
                this.dataTable_定型文.ColumnChanged += this.DataTable_定型文_ColumnChanged;
            }
        }
        //──────キーダウン
        private void Form定型文_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5:
                    this.Cmd_Enter_Click(null!, null!);
                    break;
                case Keys.F10:
                    this.Cmd_Close_Click(null!, null!);
                    break;
            }
        }
        //──────閉じるイベント
        private void Form定型文_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While a save is running, closing is refused.
            if (this.DBUpdateTask?.IsCompleted == false)
            {
                _ = MessageBox.Show("データベース登録中です。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
                return;
            }

            // Commits any pending cell edit, so GetChanges sees it.
            this.Validate();

            if (this.dataTable_定型文.GetChanges() != null)
            {
                if (MessageBox.Show("データの変更がありますが、登録されていません。\n\n終了しますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
            // Reached also when the close was cancelled; a save cannot be running here, since that
            // case returned earlier.
            this.DBUpdateTask?.Dispose();
            this.DBUpdateTask = null;
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the left grid is read-only with full-row selection, the right grid
        /// starts hidden until Load shows it, and KeyPreview routes key presses to the form first.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new(typeof(Form定型文));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Cmd_Delete = new ClasslLibrary.Controls.ButtonEx();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.Cmd_Cancel = new ClasslLibrary.Controls.ButtonEx();
            this.Cmd_Enter = new ClasslLibrary.Controls.ButtonEx();
            this.Cmd_Close = new ClasslLibrary.Controls.ButtonEx();
            this.dataGridView2 = new ClasslLibrary.DataGridViewEx();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView1.ColumnHeadersHeight = 30;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidth = 65;
            this.dataGridView1.RowTemplate.Height = 30;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(305, 398);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 1;
            // 
            // Cmd_Delete
            // 
            this.Cmd_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Delete.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Delete.Location = new System.Drawing.Point(515, 466);
            this.Cmd_Delete.Name = "Cmd_Delete";
            this.Cmd_Delete.Selectable = false;
            this.Cmd_Delete.Size = new System.Drawing.Size(99, 31);
            this.Cmd_Delete.TabIndex = 3;
            this.Cmd_Delete.TabStop = false;
            this.Cmd_Delete.Text = "削除";
            this.Cmd_Delete.UseVisualStyleBackColor = true;
            this.Cmd_Delete.Click += new System.EventHandler(this.Cmd_Delete_Click);
            // 
            // lbl_Title
            // 
            this.lbl_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Title.BackColor = System.Drawing.Color.MidnightBlue;
            this.lbl_Title.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_Title.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_Title.Location = new System.Drawing.Point(12, 9);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(917, 36);
            this.lbl_Title.TabIndex = 0;
            this.lbl_Title.Text = "定型文登録編集";
            this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Cmd_Cancel
            // 
            this.Cmd_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Cancel.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Cancel.Location = new System.Drawing.Point(619, 466);
            this.Cmd_Cancel.Name = "Cmd_Cancel";
            this.Cmd_Cancel.Selectable = false;
            this.Cmd_Cancel.Size = new System.Drawing.Size(99, 31);
            this.Cmd_Cancel.TabIndex = 4;
            this.Cmd_Cancel.TabStop = false;
            this.Cmd_Cancel.Text = "キャンセル";
            this.Cmd_Cancel.UseVisualStyleBackColor = true;
            this.Cmd_Cancel.Click += new System.EventHandler(this.Cmd_Cancel_Click);
            // 
            // Cmd_Enter
            // 
            this.Cmd_Enter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Enter.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Enter.Location = new System.Drawing.Point(725, 466);
            this.Cmd_Enter.Name = "Cmd_Enter";
            this.Cmd_Enter.Selectable = false;
            this.Cmd_Enter.Size = new System.Drawing.Size(99, 31);
            this.Cmd_Enter.TabIndex = 5;
            this.Cmd_Enter.TabStop = false;
            this.Cmd_Enter.Text = "登録 (F5)";
            this.Cmd_Enter.UseVisualStyleBackColor = true;
            this.Cmd_Enter.Click += new System.EventHandler(this.Cmd_Enter_Click);
            // 
            // Cmd_Close
            // 
            this.Cmd_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Close.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Close.Location = new System.Drawing.Point(830, 466);
            this.Cmd_Close.Name = "Cmd_Close";
            this.Cmd_Close.Selectable = false;
            this.Cmd_Close.Size = new System.Drawing.Size(99, 31);
            this.Cmd_Close.TabIndex = 6;
            this.Cmd_Close.TabStop = false;
            this.Cmd_Close.Text = "閉じる (F10)";
            this.Cmd_Close.UseVisualStyleBackColor = true;
            this.Cmd_Close.Click += new System.EventHandler(this.Cmd_Close_Click);
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToDeleteRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridView2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView2.ColumnHeadersHeight = 30;
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView2.Location = new System.Drawing.Point(0, 0);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.RowHeadersWidth = 65;
            this.dataGridView2.RowTemplate.Height = 30;
            this.dataGridView2.Size = new System.Drawing.Size(608, 398);
            this.dataGridView2.TabIndex = 2;
            this.dataGridView2.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(12, 62);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dataGridView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView2);
            this.splitContainer1.Size = new System.Drawing.Size(917, 398);
            this.splitContainer1.SplitterDistance = 305;
            this.splitContainer1.TabIndex = 7;
            // 
            // Form定型文
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(940, 513);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.Cmd_Delete);
            this.Controls.Add(this.lbl_Title);
            this.Controls.Add(this.Cmd_Cancel);
            this.Controls.Add(this.Cmd_Enter);
            this.Controls.Add(this.Cmd_Close);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Form定型文";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "定型文登録編集";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form定型文_FormClosing);
            this.Load += new System.EventHandler(this.Form定型文_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form定型文_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridView1;
        private ClasslLibrary.Controls.ButtonEx Cmd_Delete;
        private System.Windows.Forms.Label lbl_Title;
        private ClasslLibrary.Controls.ButtonEx Cmd_Cancel;
        private ClasslLibrary.Controls.ButtonEx Cmd_Enter;
        private ClasslLibrary.Controls.ButtonEx Cmd_Close;
        /// <summary>
        /// Declared as DataGridView but created as DataGridViewEx in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
