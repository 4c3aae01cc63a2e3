/*
 * Loads document rows for a fiscal year, lets the user narrow them by keyword and by number range,
 * and prints the chosen rows in one of two report layouts. On load the current year is read into
 * DataTable, grouped by year in DataDic and bound to the grid through BindingSource, and then the
 * five earlier years are merged in. Each change to the year, the range boxes, the search text or
 * the AND/OR choice goes through Common_TextChanged to TextSerch. TextSerch cancels any running
 * search, scans that year's rows on a pool thread under LockObject, and fills NoList with the
 * matching 文書番号 values. SetRowfilter then combines the year, the range, JyoukenList and NoList
 * into the BindingSource filter and updates the count label. The print handlers take the filtered
 * grid rows, or only the selected ones, map them back to DataTable rows and fill a report table
 * for the preview.
 */
using ClasslLibrary;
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
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PrjDoc.Forms
{
    /// <summary>
    /// The designer code sits in this same class, so InitializeComponent below creates every
    /// control and attaches every handler. The handlers share the fields declared next instead of
    /// passing values to each other.
    /// </summary>
    public class FormSerchPrint : Form
    {

        /// <summary>
        /// Year taken from the combo box. It is written only by Common_TextChanged through its out
        /// argument and read by DataTableIni and DataTableIni2; the search, filter and print code
        /// each parse their own local copy.
        /// </summary>
        int Nendo;
        /// <summary>
        /// Backing field of DataTable. It starts with the current year's rows and later also holds
        /// the merged older years.
        /// </summary>
        DataTable _DataTable;
        /// <summary>
        /// Source of the running search's token. TextSerch cancels and replaces it for each new
        /// search, and drops it when there is nothing to search.
        /// </summary>
        CancellationTokenSource Cts;

        /// <summary>
        /// Designer container, released in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CmbNendo;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.DataGridView dataGridView1;
        private ClasslLibrary.Controls.ButtonEx Cmd_Print;
        private ClasslLibrary.Controls.ButtonEx Cmd_Close;
        private System.Windows.Forms.TextBox TxtMin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TxtMax;
        private PrjDoc.Ctr.TextBoxEx TxtSerch;
        private System.Windows.Forms.Label LblCount;
        private System.Windows.Forms.GroupBox Jyouken;
        private System.Windows.Forms.RadioButton RdOr;
        private System.Windows.Forms.RadioButton RdAnd;
        private System.Windows.Forms.Label label3;
        private ClasslLibrary.Controls.ButtonEx CmdPrint2;
        private System.Windows.Forms.Panel panel1;
        private ClasslLibrary.Controls.RadioButtonEx Cmd_Select;
        private ClasslLibrary.Controls.RadioButtonEx Cmd_All;

        /// <summary>
        /// The setter ignores an assignment of the list it already holds.
        /// </summary>
        public List<CommonComboBoxItem> NendoList { get => _NendoList; set { if (_NendoList == value) return; _NendoList = value; } }
        List<CommonComboBoxItem> _NendoList = new();
        /// <summary>
        /// 文書番号 values matched by the latest keyword search. The pool-thread search rebuilds it
        /// under LockObject, and SetRowfilter turns it into an IN list.
        /// </summary>
        HashSet<int> NoList = new();
        /// <summary>最後の検索の検索語（SetRowfilter が見る）</summary>
        HashSet<string> JyoukenList = new();

        /// <summary>
        /// Column sets for keyword search. Only "Default" names columns of the grid's table. The
        /// other sets use the report field names that the print handlers fill.
        /// </summary>
        Dictionary<String, HashSet<String>> SerchDataColumnList = new Dictionary<string, HashSet<string>>
        {
            {
                "-1", new HashSet<string>
                {
                    "rsbango","bango","hsn","jsn","title","daicd","chucd","shocd","basho","basho1","deai",
                    "deai1","haifusaki","etc","biko","hassoho","kankoubutu","flnm","ukagai","rsyymmdd",
                    "sjyymmdd","hsyymmdd","ansyymmdd","kaigiyymmdd1","kaigiyymmdd2","kaigiyymmdd3","kaigiyymmdd4","haifuyymmdd"
                }
            },
            {
                "Classification", new HashSet<string>
                {
                    "daicd","chucd","shocd"
                }
            },
            {
                "Numbers", new HashSet<string>
                {
                    "rsbango","bango"
                }
            },
            {
                "Dates", new HashSet<string>
                {
                    "rsyymmdd","sjyymmdd","hsyymmdd","ansyymmdd","kaigiyymmdd1","kaigiyymmdd2","kaigiyymmdd3","kaigiyymmdd4","haifuyymmdd"
                }
            },
            {
                "Place", new HashSet<string>
                {
                    "basho","basho1"
                }
            },
            {
                "Humans", new HashSet<string>
                {
                    "hsn","jsn","deai","deai1","haifusaki"
                }
            },
            {
                "Documents", new HashSet<string>
                {
                    "title","etc","biko","ukagai"
                }
            },
            {
                "Default", new HashSet<string>
                {
                    "文書番号","題名"
                }
            }
        };


        /// <summary>
        /// The grid binds through this source, so filter and sort changes apply without querying
        /// the database again.
        /// </summary>
        BindingSource BindingSource = new BindingSource();
        /// <summary>
        /// Nendo,HashSet<row>
        /// </summary>
        Dictionary<long, HashSet<DataRow>> DataDic = new Dictionary<long, HashSet<DataRow>>();

        /// <summary>
        /// Shared by DataTableIni2 while it adds older years to DataTable and DataDic, and by the
        /// search loop while it walks a year's set of rows in DataDic.
        /// </summary>
        object LockObject = new object();

        public FormSerchPrint()
        {
            // This must run before the next line, because Size holds the designer's size only
            // after it.
            InitializeComponent();
            // The designer size becomes the lower bound, so the anchored layout cannot be
            // squeezed.
            this.MinimumSize = this.Size;
        }

        #region enter/tab control
        [System.Security.Permissions.UIPermission(System.Security.Permissions.SecurityAction.Demand, Window =
System.Security.Permissions.UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter without Ctrl or Alt moves focus forward, and Shift+Enter moves it back. On the
            // two print buttons and the close button Enter is left unprocessed, so it goes to the
            // button. With no active control the key is swallowed.
            if ((keyData & Keys.KeyCode) == Keys.Return &&
                (keyData & (Keys.Control | Keys.Alt)) == 0)
            {
                // nameof gives the field names, and these match Name only because the designer
                // sets Name to the field name.
                Control control = this.ActiveControl;
                if (control == null)
                    return true;
                switch (control.Name)
                {
                    case nameof(Cmd_Print):
                        return false;
                    case nameof(CmdPrint2):
                        return false;
                    case nameof(Cmd_Close):
                        return false;
                    default:
                        ProcessTabKey((keyData & Keys.Shift) != Keys.Shift);
                        break;
                }
                // Returning true marks Enter as handled, so the form does not process it any
                // further.
                return true;
            }
            // Other keys, and Enter with Ctrl or Alt, get the standard dialog key handling.
            return base.ProcessDialogKey(keyData);
        }
        #endregion

        /// <summary>
        /// The single table that the grid shows and the print handlers look up. DataTableIni
        /// replaces it and DataTableIni2 merges into it, so a lookup by year finds any loaded year.
        /// </summary>
        public DataTable DataTable { get => _DataTable; set => _DataTable = value; }

        /// <summary>
        /// The continuation for the year list runs on the UI context, so it may set controls. If
        /// loading the list failed, t.Result throws there and the rest of the continuation is
        /// skipped.
        /// </summary>
        private async void FormSerchPrint_Load(object sender, EventArgs e)
        {
            ClsFormCommon.EnableDoubleBuffering(dataGridView1);

            //年度読み込み
            await ClsCommon.GetNendoListAsync().ContinueWith(
                    (t) =>
                    {
                        // BeginUpdate and EndUpdate hold back repaints while DataSource and the
                        // Value and Display member names are set.
                        CmbNendo.BeginUpdate();
                        CmbNendo.DataSource = t.Result;
                        CmbNendo.ValueMember = "Value";
                        CmbNendo.DisplayMember = "Display";
                        CmbNendo.EndUpdate();

                        //年選択
                        CmbNendo.SelectedItem = t.Result.FirstOrDefault(
                            (r) =>
                            {
                                // The fiscal year starts in April, so January to March count
                                // toward the previous year. For example, February 2025 selects
                                // 2024.
                                return r.SortKeyNum == (DateTime.Now.Month < 4 ? DateTime.Now.Year - 1 : DateTime.Now.Year);
                            });

                        // Assigning SelectedItem above raises SelectedIndexChanged, and
                        // Common_TextChanged then stores the parsed year in the Nendo field.
                        // DataTableIni reads that field, so this call must stay after the
                        // selection.
                        DataTableIni();

                        // The year is parsed again into a local. It matches the Nendo field set
                        // earlier, and a failed parse leaves 0, which gives the filter 年度 = 0.
                        int.TryParse((CmbNendo.SelectedItem as CommonComboBoxItem).Value, out var year);
                        // The year filter is set before any search runs, and rows are listed
                        // newest first down to the branch number.
                        BindingSource.Filter = $"年度 = {year}";
                        BindingSource.Sort = $"年度 DESC, 文書番号 DESC, 枝番 DESC";

                        // Both controls start disabled in the designer. TxtSerch is enabled only
                        // here, after DataDic holds the current year, so typing cannot start a
                        // search over an empty index.
                        CmbNendo.Enabled = true;
                        TxtSerch.Enabled = true;
                    }, TaskScheduler.FromCurrentSynchronizationContext());

            // Older years are loaded only after the current year is bound and shown, so the user
            // can search before they arrive.
            await DataTableIni2();
        }

        /// <summary>
        /// Called once from the Load continuation, after Nendo has been set. It queries only that
        /// year, so the grid can show rows before the older years arrive.
        /// </summary>
        void DataTableIni()
        {
            // The condition is built from the int field, so it contains only the number.
            DataTable = ClsDB.SelectDB(DBName.文書, $"年度 = {Nendo}", null);

            //辞書作成
            foreach (DataRow row in DataTable.Rows)
            {
                // Rows whose 年度 does not parse are left out of DataDic, so they never match a
                // keyword and are not counted in the total.
                if (long.TryParse(row["年度"].ToString(), out var year))
                {
                    // Rows are grouped per year, and each year's set holds DataRow references, so
                    // the search reads the current values of these rows.
                    if (DataDic.ContainsKey(year))
                        DataDic[year].Add(row);
                    else
                        DataDic[year] = new HashSet<DataRow> { row };
                }
            }

            // DataDic is filled before binding, so the first filter and the first count already
            // see these rows.
            BindingSource.DataSource = DataTable;

            // The grid is hidden while it is bound and its columns are styled, so it is not
            // redrawn once per column.
            dataGridView1.SuspendLayout();
            dataGridView1.Visible = false;
            dataGridView1.DataSource = BindingSource;
            DgvIni();
            dataGridView1.Visible = true;
            dataGridView1.ResumeLayout();
        }
        /// <summary>
        /// Loads the five earlier years in one query and adds them to the bound table and to
        /// DataDic. No other years are loaded in this class, so for any other year DataDic has no
        /// entry and the count label shows 0 / 0.
        /// </summary>
        async Task DataTableIni2()
        {
            // Enumerable.Range(start, count) yields the five years before Nendo, not Nendo itself.
            // For Nendo 2024 that is 2019 to 2023, giving the filter "年度 IN
            // (2019,2020,2021,2022,2023)".
            var r = Enumerable.Range(Nendo - 5, 5);

            // The await resumes on the UI context captured in Load, so the merge and the CmbNendo
            // change below run on the UI thread.
            DataTable dataTable = await ClsDB.SelectDBAsync(DBName.文書, "年度 IN (" + string.Join(",", r.ToList()) + ")", null);

            // A search running on the pool thread reads the table and DataDic under the same lock.
            lock (LockObject)
            {
                // Merge copies the fetched rows into the bound table, and the single-year
                // BindingSource filter keeps them out of view until their year is chosen. DataDic
                // below gets the fetched table's own rows, not these copies. That is enough,
                // because the search reads only their text and 文書番号.
                DataTable.Merge(dataTable);

                //辞書作成
                foreach (DataRow row in dataTable.Rows)
                {
                    if (long.TryParse(row["年度"].ToString(), out var year))
                    {
                        // Same grouping as in DataTableIni, here for the fetched older rows.
                        if (DataDic.ContainsKey(year))
                            DataDic[year].Add(row);
                        else
                            DataDic[year] = new HashSet<DataRow> { row };
                    }
                }
            }

            // The Load continuation already enabled CmbNendo, and it stays enabled once the older
            // years are in.
            CmbNendo.Enabled = true;
        }
        /// <summary>
        /// HeaderDic maps each DataTable column name to its header text, its visibility and its
        /// width. Columns whose header is not a key keep their generated settings.
        /// </summary>
        void DgvIni()
        {
            var dgv = dataGridView1;
            //ヘッダー定義(項目名,表示,幅)
            Dictionary<String, (String ReName, Boolean, Int32 Width)> HeaderDic =
                new Dictionary<string, (string ReName, bool, int)>
                {
                { "rowid", ("行番号", false,0) },
                { "年度", ("年度", false,0) },
                { "発行番号", ("発行番号", false, 120) },
                { "発行日付", ("発行日付", false, 120) },
                { "受付日付", ("受付日付", false, 120) },
                { "文書番号", ("文書番号", true, 80) },
                { "枝番", ("枝番", true, 50) },
                { "発送日付", ("発送日付", false, 120) },
                { "発信人", ("発信人", false, 150) },
                { "受信人", ("受信人", false, 150) },
                { "題名", ("題　名", true, dgv.Width - 80) },
                { "大分類", ("大分類", false, 80) },
                { "中分類", ("中分類", false, 80) },
                { "小分類", ("小分類", false, 80) },
                { "保存期限", ("保存", false, 50) },
                { "回答期限", ("回答期限", false, 120) },
                { "出張日付1", ("出張日", false, 120) },
                { "記号1", ("区分", false, 30) },
                { "出張日付2", ("出張日", false, 120) },
                { "記号2", ("区分", false, 30) },
                { "出張日付3", ("出張日", false, 120) },
                { "記号3", ("区分", false, 30) },
                { "出張日付4", ("出張日", false, 120) },
                { "開催地", ("開催地", false, 200) },
                { "場所", ("場　所", false, 200) },
                { "出会者1", ("出会者", false, 100) },
                { "出会者2", ("出会者", false, 100) },
                { "配布先", ("配布先", false, 100) },
                { "その他", ("その他", false, 200) },
                { "備考", ("備　考", false, 200) },
                { "配布日付", ("配布日付", false, 120) },
                { "発送方法", ("発送方法", false, 80) },
                { "刊行物", ("刊行物", false, 80) },
                { "flnm", (" ", false, 30) },
                { "伺い内容", ("伺い内容", false, 300) }
                };

            //一般的に
            dgv.Font = new System.Drawing.Font("MS UI Gothic", 11.00F);
            // Alternating rows are given the same font explicitly, so both row styles use the 11
            // pt font.
            dgv.AlternatingRowsDefaultCellStyle.Font = dgv.Font;

            foreach (DataGridViewColumn col in dgv.Columns)
            {
                if (HeaderDic.ContainsKey(col.HeaderText))
                {
                    col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.BottomCenter;

                    // Only 文書番号, 枝番 and 題名 are marked visible, so every other matched column is
                    // hidden.
                    col.Visible = HeaderDic[col.HeaderText].Item2;
                    // 題名 fills the remaining width, so its width entry in HeaderDic is never
                    // applied.
                    if (col.Name == "題名")
                        col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    else
                        col.Width = Math.Max(HeaderDic[col.HeaderText].Width, col.MinimumWidth);

                    // HeaderText is the lookup key above, so the rename must stay the last use of
                    // HeaderText in this block.
                    col.HeaderText = HeaderDic[col.HeaderText].ReName;
                }

                // Integer columns are right-aligned, and all other types are left-aligned.
                switch (col.ValueType.Name)
                {
                    case "Int32":
                    case "Int64":
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                        break;

                    case "String":
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                        break;
                    default:
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        break;
                }

            }
        }

        /// <summary>
        /// Attached to year selection, both range boxes, the search box and the AND button. RdOr
        /// needs no handler of its own, because switching it also changes RdAnd.Checked.
        /// </summary>
        private async void Common_TextChanged(object sender, EventArgs e)
        {
            // out writes the field Nendo here, which DataTableIni depends on. TextSerch and
            // SetRowfilter parse into locals of the same name instead. Before the year list is
            // loaded there is no year, and nothing is done.
            if (!int.TryParse((CmbNendo.SelectedItem as CommonComboBoxItem)?.Value, out Nendo))
                return;

            try
            {

                // A search cancelled by a newer one ends here as a TaskCanceledException, which is
                // only written to the console. Any other exception leaves this async void handler.
                await TextSerch();

            }
            catch (TaskCanceledException tc)
            {
                Console.WriteLine(tc.Message ?? "");
            }
        }

        /// <summary>
        /// Esc reaches this handler through CancelButton, and F10 reaches it through the KeyDown
        /// handler.
        /// </summary>
        private void Cmd_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private async Task TextSerch()
        {
            // The local Nendo hides the field, so this search uses the year shown in the combo box
            // at the moment of the call.
            if (!int.TryParse((CmbNendo.SelectedItem as CommonComboBoxItem).Value, out int Nendo))
                return;

            //一度もどす
            dataGridView1.Invalidate();

            // The previous search is cancelled before its source is replaced, so it stops at its
            // next token check.
            if (Cts == null)
                Cts = new CancellationTokenSource();// 新しい CancellationTokenSource の作成
            else
            {
                Cts.Cancel(); // 前の操作をキャンセル
                Cts = new CancellationTokenSource();// 新しい CancellationTokenSource の作成
            }

            // The token is taken now, so the closure and the continuation keep this run's token
            // even after a later call replaces Cts.
            CancellationToken token = Cts.Token;

            // The field gets a fresh set for SetRowfilter to read, and the local keeps this run's
            // words. A later call assigns its own set to the field, so it does not change the
            // words this run is matching.
            HashSet<string> JyoukenList = this.JyoukenList = new HashSet<string>();

            string TargetStr = TxtSerch.Text.Replace(",", " ").Replace("　", " ").Replace("、", " ").Replace("，", " ");

            JyoukenList.Clear();
            foreach (string jyouken in TargetStr.Split(' '))
            {
                if (string.IsNullOrWhiteSpace(jyouken) == false)
                    JyoukenList.Add(jyouken);
            }

            //条件なしならListClear
            if (JyoukenList.Count == 0 || !DataDic.ContainsKey(Nendo))
            {
                if (Cts != null)
                {
                    // The source is disposed and cleared, so the next search creates a new one
                    // without cancelling anything.
                    Cts.Dispose(); // 古い CancellationTokenSource リソースの解放
                    Cts = null;
                }
                // With no words, an empty NoList lets SetRowfilter apply only the year and the
                // range. With words but no loaded rows for the year, the same call ends in 1 = 0
                // and shows nothing.
                NoList.Clear();
                SetRowfilter();

                return;
            }

            // Only the Default set is searched, which means 文書番号 and 題名.
            string ColName = "Default";
            // The token goes to Task.Run and to the continuation. If it is cancelled before they
            // start, they end as Canceled and the await throws to Common_TextChanged. A run that
            // sees the token inside its loop just returns and completes normally, and the check at
            // the start of the continuation then stops it.
            await Task.Run(() =>
            {
                {
                    // Serialises searches on NoList, so an older run that is still finishing
                    // cannot interleave its Clear and Add calls with a newer run.
                    lock (LockObject)
                    {
                        NoList.Clear();

                        if (!DataDic.ContainsKey(Nendo))
                            return;

                        // The set has no fixed order, which does not matter because only
                        // membership in NoList counts.
                        foreach (DataRow Rows in DataDic[Nendo])
                        {
                            // The token is checked once per row here and again per column below,
                            // so a cancelled run stops within one cell comparison.
                            if (token.IsCancellationRequested) return;

                            // In AND mode the flag starts true and each word can only clear it. In
                            // OR mode it starts false and any word can set it. An empty word list
                            // never reaches here.
                            bool flg = RdAnd.Checked;
                            bool sflg = false;

                            // For each word, sflg becomes true if any Default column holds that
                            // word. With the words 予算 and 会議, a title 予算会議 passes in both modes,
                            // while a title holding only 予算 passes in OR mode but not in AND mode.
                            foreach (var jyouken in JyoukenList)
                            {
                                sflg = false;
                                // Both columns are read as text, so 文書番号 can match a word made of
                                // digits.
                                foreach (string ColStr in SerchDataColumnList[ColName])
                                {
                                    //非同期キャンセル処理
                                    if (token.IsCancellationRequested) return;

                                    // Deleted and Detached rows are skipped because reading their
                                    // current values throws.
                                    if (Rows.RowState != DataRowState.Deleted
                                        && Rows.RowState != DataRowState.Detached
                                        && !string.IsNullOrWhiteSpace(Rows[ColStr].ToString()))
                                        if (Rows[ColStr].ToString().ContainsIgnoreCaseWidth(jyouken))
                                        {
                                            sflg = true;
                                            break;
                                        }
                                }

                                // The mode is read from the radio button again for each word, in
                                // the same way flg was seeded.
                                if (RdAnd.Checked) flg &= sflg;
                                else flg |= sflg;
                            }

                            if (flg)
                                NoList.Add(int.Parse(Rows["文書番号"].ToString()));
                        }
                    }
                }

                if (token.IsCancellationRequested) return;
            }, token).ContinueWith((Task task) =>
            {
                // A newer search cancels this token, so stale results never overwrite the filter.
                // The continuation runs on the UI context because SetRowfilter touches the
                // BindingSource and the label.
                if (token.IsCancellationRequested) return;
                if (!task.IsCompleted) return;

                SetRowfilter();
            }, token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());

        }

        /// <summary>
        /// Builds the whole filter again on each call from the combo box, both range boxes,
        /// JyoukenList and NoList, and then refreshes the count label.
        /// </summary>
        private void SetRowfilter()
        {
            if (!int.TryParse((CmbNendo.SelectedItem as CommonComboBoxItem).Value, out int Nendo))
                return;

            string SelectString = $"年度 = {Nendo}";
            int.TryParse(TxtMin.Text, out int Min);
            if (!int.TryParse(TxtMax.Text, out int Max))
                Max = int.MaxValue;

            // A blank or non-numeric min counts as 0, and a blank max counts as int.MaxValue. For
            // example, "10" and "" give 10 to 2147483647; "5" and "5" give 5; reversed ends are
            // swapped, as the 文書 screen's search takes them.
            if (Min > Max) (Min, Max) = (Max, Min);
            SelectString += $" And (文書番号 >= {Min} And 文書番号 <= {Max})";

            // With keywords only the numbers they matched are shown; none matched shows none.
            if (JyoukenList.Count > 0)
                SelectString += NoList.Count > 0 ? $" And 文書番号 IN({string.Join(",", NoList.ToList())})" : " And 1 = 0";

            // For example, year 2024, range "" to "50" and NoList {3, 7} give 年度 = 2024 And (文書番号
            // >= 0 And 文書番号 <= 50) And 文書番号 IN(3,7). Assigning Filter applies it to the bound rows
            // right away.
            BindingSource.Filter = SelectString;

            // Shows rows passing the filter against all rows of the year, for example "検索件数：120 /
            // 1,350 件".
            if (DataDic.ContainsKey(Nendo))
                LblCount.Text = $"検索件数：{BindingSource.Count.ToString("N0")} / {DataDic[Nendo].Count.ToString("N0")} 件";
            else
                LblCount.Text = $"検索件数：{0} / {0} 件";
        }

        /// <summary>
        /// Checks the filtered count first, then the layout file. It then builds the code labels,
        /// the row lookup and the list of keys to print, and fills the report table in that order.
        /// Each early exit shows a message, except a year that does not parse.
        /// </summary>
        private void Cmd_Print_Click(object sender, EventArgs e)
        {
            //選択あり、1つならすべて
            //選択あり、複数ならその行のみ
            if (BindingSource.Count == 0)
            {
                MessageBox.Show("印刷データがありません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var PrintList = new List<(Int32, Int32)>();
            var DicRow = new Dictionary<(Int32, Int32), DataRow>();
            var Dai = new Dictionary<string, string>();
            var Chu = new Dictionary<(string, string), string>();
            var Sho = new Dictionary<(string, string, string), string>();

            ReportName reportName = ReportName.文書件名一覧;

            string layoutName = ClsReport.GetReportFilePath(reportName);

            // 帳票定義ファイルの存在チェック
            if (!File.Exists(layoutName))
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("印刷に必要な帳票デザインファイルが見つかりません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!int.TryParse((CmbNendo.SelectedItem as CommonComboBoxItem).Value, out int Nendo))
                return;



            // Each code label is the ID, a colon and the first character of the name. For example,
            // ID "3" with name "総務" gives "3:総". Blank names are skipped, and for a repeated ID
            // the first row wins.
            foreach (DataRow item in ClsDB.SelectDB(DBName.大分類, null, null).Rows)
            {
                if (!Dai.ContainsKey(item["ID"].ToString())
                    && !string.IsNullOrWhiteSpace(item["Name"].ToString()))
                    Dai[item["ID"].ToString()] = item["ID"].ToString() + ":" + item["Name"].ToString().Substring(0, 1);
            }
            // Middle codes are keyed by the pair (大分類, 中分類), so the same 中分類 ID under different
            // 大分類 gives separate labels.
            foreach (DataRow item in ClsDB.SelectDB(DBName.中分類, null, null).Rows)
            {
                if (!Chu.ContainsKey((item["ID"].ToString(), item["ID2"].ToString()))
                    && !string.IsNullOrWhiteSpace(item["Name"].ToString()))
                    Chu[(item["ID"].ToString(), item["ID2"].ToString())] = item["ID2"].ToString() + ":" + item["Name"].ToString().Substring(0, 1);
            }
            foreach (DataRow item in ClsDB.SelectDB(DBName.小分類, null, null).Rows)
            {
                // 小分類 codes are keyed by the full triple, and the label shows only ID3.
                if (!Sho.ContainsKey((item["ID"].ToString(), item["ID2"].ToString(), item["ID3"].ToString()))
                    && !string.IsNullOrWhiteSpace(item["Name"].ToString()))
                    Sho[(item["ID"].ToString(), item["ID2"].ToString(), item["ID3"].ToString())] = item["ID3"].ToString() + ":" + item["Name"].ToString().Substring(0, 1);
            }

            // Maps (文書番号, 枝番) back to the source row. A blank 枝番 becomes 0, and a later row with
            // the same pair replaces the earlier one.
            foreach (DataRow dataRow in DataTable.Select("年度 = " + Nendo))
            {
                if (int.TryParse(dataRow["文書番号"].ToString(), out int No))
                {
                    int.TryParse(dataRow["枝番"].ToString(), out int Ed);
                    DicRow[(No, Ed)] = dataRow;
                }
            }

            //選択行取得
            var SelectRowList = new HashSet<DataGridViewRow>();
            // "All" takes every grid row, which means only the rows passing the current filter.
            // Otherwise only the selected rows are taken.
            if (Cmd_All.Checked)
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                    SelectRowList.Add(row);
            }
            else
            {
                foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                    SelectRowList.Add(row);
            }

            // In Select mode this is reached when nothing is selected. In All mode it is reached
            // only when the filtered grid has no rows.
            if (SelectRowList.Count == 0)
            {
                MessageBox.Show("印刷データがありません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The HashSet keeps each grid row once. Print order comes from the sort later on, not
            // from this loop.
            foreach (DataGridViewRow row in SelectRowList)
            {

                // Grid rows whose 文書番号 does not parse are not printed.
                if (int.TryParse(row.Cells["文書番号"].Value.ToString(), out int No))
                {
                    // A blank 枝番 becomes 0, the same rule used when DicRow was built, so the key
                    // matches.
                    int.TryParse(row.Cells["枝番"].Value.ToString(), out int Ed);
                    PrintList.Add((No, Ed));
                }
            }

            // Rows are created with NewRow on this table, so each field name assigned below must
            // be one of its columns, or the assignment throws.
            DataTable dataTable = PrjDoc.Forms.Print.ClsReport.GetReportDataTable(reportName);

            foreach (var key in PrintList)
            {
                // Looks up the (文書番号, 枝番) pair in the dictionary built above, and throws
                // KeyNotFoundException if the pair is not there.
                DataRow row = DicRow[key];

                string Dc = null;
                string Cc = null;
                string Sc = null;
                // A code missing from its table leaves the label null. For example, 大分類 3 and 中分類
                // 2 with a 中分類 row (3, 2, 人事) give Cc "2:人".
                if (Dai.ContainsKey(row["大分類"].ToString()))
                    Dc = Dai[row["大分類"].ToString()];
                if (Chu.ContainsKey((row["大分類"].ToString(), row["中分類"].ToString())))
                    Cc = Chu[(row["大分類"].ToString(), row["中分類"].ToString())];
                if (Sho.ContainsKey((row["大分類"].ToString(), row["中分類"].ToString(), row["小分類"].ToString())))
                    Sc = Sho[(row["大分類"].ToString(), row["中分類"].ToString(), row["小分類"].ToString())];

                // Every report field is copied straight from the source row, except nendo and the
                // three code labels.
                DataRow DaR = dataTable.NewRow();
                // A fixed 31 December date makes the converted year depend only on 年度.
                DaR["nendo"] = new DateTime(int.Parse(row["年度"].ToString()), 12, 31).ToWarekiYearString(true, false);
                DaR["rsbango"] = row["発行番号"];
                DaR["rsyymmdd"] = row["発行日付"];
                DaR["sjyymmdd"] = row["受付日付"];
                DaR["bango"] = row["文書番号"];
                DaR["hsyymmdd"] = row["発送日付"];
                DaR["hsn"] = row["発信人"];
                DaR["jsn"] = row["受信人"];
                DaR["title"] = row["題名"];
                DaR["daicd"] = Dc;
                DaR["chucd"] = Cc;
                DaR["shocd"] = Sc;
                DaR["hozon"] = row["保存期限"];
                DaR["ansyymmdd"] = row["回答期限"];
                DaR["kaigiyymmdd1"] = row["出張日付1"];
                DaR["kaigiKigo1"] = row["記号1"];
                DaR["kaigiyymmdd2"] = row["出張日付2"];
                DaR["kaigiKigo2"] = row["記号2"];
                DaR["kaigiyymmdd3"] = row["出張日付3"];
                DaR["kaigiKigo3"] = row["記号3"];
                DaR["kaigiyymmdd4"] = row["出張日付4"];
                DaR["basho"] = row["開催地"];
                DaR["basho1"] = row["場所"];
                DaR["deai"] = row["出会者1"];
                DaR["deai1"] = row["出会者2"];
                DaR["haifusaki"] = row["配布先"];
                DaR["haifuyymmdd"] = row["配布日付"];
                DaR["etc"] = row["その他"];

                DaR["edaban"] = row["枝番"];

                dataTable.Rows.Add(DaR);
            }

            // The layout file is read as JSON and used to build the report before it is filled.
            Report report = new Report(jp.co.systembase.json.Json.Read(layoutName));
            // Sorting by bango and then edaban makes the print order independent of grid order and
            // selection order.
            report.Fill(new ReportDataSource(new DataView(dataTable) { Sort = "bango, edaban" }.ToTable()));

            using FmPrintPreview preview = new FmPrintPreview(new Printer(report.GetPages()));
            preview.StartUpZoomFit = true;
            // ShowDialog blocks until the preview is closed, and the using declaration disposes
            // the preview when the method returns.
            preview.ShowDialog();
        }

        /// <summary>
        /// Same flow as Cmd_Print_Click, but it fills only the fields of the received-documents
        /// layout.
        /// </summary>
        private void CmdPrint2_Click(object sender, EventArgs e)
        {
         //選択あり、1つならすべて
         //選択あり、複数ならその行のみ
            if (BindingSource.Count == 0)
            {
                MessageBox.Show("印刷データがありません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var PrintList = new List<(Int32, Int32)>();
            var DicRow = new Dictionary<(Int32, Int32), DataRow>();
            var Dai = new Dictionary<string, string>();
            var Chu = new Dictionary<(string, string), string>();
            var Sho = new Dictionary<(string, string, string), string>();

            ReportName reportName = ReportName.受付文書一覧;

            string layoutName =ClsReport.GetReportFilePath(reportName);

            // 帳票定義ファイルの存在チェック
            if (!File.Exists(layoutName))
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("印刷に必要な帳票デザインファイルが見つかりません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!int.TryParse((CmbNendo.SelectedItem as CommonComboBoxItem).Value, out int Nendo))
                return;

            // The code labels are built the same way as in Cmd_Print_Click: the ID, a colon and
            // the first character of the name.
            foreach (DataRow item in ClsDB.SelectDB(DBName.大分類, null, null).Rows)
            {
                if (!Dai.ContainsKey(item["ID"].ToString())
                    && !string.IsNullOrWhiteSpace(item["Name"].ToString()))
                    Dai[item["ID"].ToString()] = item["ID"].ToString() + ":" + item["Name"].ToString().Substring(0, 1);
            }
            foreach (DataRow item in ClsDB.SelectDB(DBName.中分類, null, null).Rows)
            {
                if (!Chu.ContainsKey((item["ID"].ToString(), item["ID2"].ToString()))
                    && !string.IsNullOrWhiteSpace(item["Name"].ToString()))
                    Chu[(item["ID"].ToString(), item["ID2"].ToString())] = item["ID2"].ToString() + ":" + item["Name"].ToString().Substring(0, 1);
            }
            foreach (DataRow item in ClsDB.SelectDB(DBName.小分類, null, null).Rows)
            {
                if (!Sho.ContainsKey((item["ID"].ToString(), item["ID2"].ToString(), item["ID3"].ToString()))
                    && !string.IsNullOrWhiteSpace(item["Name"].ToString()))
                    Sho[(item["ID"].ToString(), item["ID2"].ToString(), item["ID3"].ToString())] = item["ID3"].ToString() + ":" + item["Name"].ToString().Substring(0, 1);
            }

            // As in Cmd_Print_Click, a blank 枝番 becomes 0 and a repeated pair keeps the later row.
            foreach (DataRow dataRow in DataTable.Select("年度 = " + Nendo))
            {
                if (int.TryParse(dataRow["文書番号"].ToString(), out int No))
                {
                    int.TryParse(dataRow["枝番"].ToString(), out int Ed);
                    DicRow[(No, Ed)] = dataRow;
                }
            }

            //選択行取得
            var SelectRowList = new HashSet<DataGridViewRow>();
            if (Cmd_All.Checked)
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                    SelectRowList.Add(row);
            }
            else
            {
                foreach (DataGridViewRow row in dataGridView1.SelectedRows)
                    SelectRowList.Add(row);
            }

            if (SelectRowList.Count == 0)
            {
                MessageBox.Show("印刷データがありません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            foreach (DataGridViewRow row in SelectRowList)
            {

                if (int.TryParse(row.Cells["文書番号"].Value.ToString(), out int No))
                {
                    int.TryParse(row.Cells["枝番"].Value.ToString(), out int Ed);
                    PrintList.Add((No, Ed));
                }
            }

            DataTable dataTable = PrjDoc.Forms.Print.ClsReport.GetReportDataTable(reportName);

            // Only the fields this layout uses are set. The others, nendo included, keep their
            // defaults in each new row.
            foreach (var key in PrintList)
            {
                DataRow row = DicRow[key];

                string Dc = null;
                string Cc = null;
                string Sc = null;
                if (Dai.ContainsKey(row["大分類"].ToString()))
                    Dc = Dai[row["大分類"].ToString()];
                if (Chu.ContainsKey((row["大分類"].ToString(), row["中分類"].ToString())))
                    Cc = Chu[(row["大分類"].ToString(), row["中分類"].ToString())];
                if (Sho.ContainsKey((row["大分類"].ToString(), row["中分類"].ToString(), row["小分類"].ToString())))
                    Sc = Sho[(row["大分類"].ToString(), row["中分類"].ToString(), row["小分類"].ToString())];

                DataRow DaR = dataTable.NewRow();
                DaR["bango"] = row["文書番号"];
                DaR["title"] = row["題名"];
                DaR["sjyymmdd"] = row["受付日付"];
                DaR["hsn"] = row["発信人"];
                DaR["jsn"] = row["受信人"];
                DaR["daicd"] = Dc;
                DaR["chucd"] = Cc;
                DaR["shocd"] = Sc;
                DaR["haifusaki"] = row["配布先"];

                DaR["edaban"] = row["枝番"];

                dataTable.Rows.Add(DaR);
            }

            Report report = new Report(jp.co.systembase.json.Json.Read(layoutName));
            // Sorted by bango and then edaban, as in the register print, so selection order does
            // not change print order.
            report.Fill(new ReportDataSource(new DataView(dataTable) { Sort = "bango, edaban" }.ToTable()));
            using FmPrintPreview preview = new FmPrintPreview(new Printer(report.GetPages()));
            preview.StartUpZoomFit = true;
            preview.ShowDialog();
        }

        private void CmdClear_Click(object sender, EventArgs e)
        {
            // Emptying NoList drops the keyword restriction, and the number range filter still
            // applies.
            NoList.Clear();
            SetRowfilter();
            // Focus goes back to the search box after clearing.
            TxtSerch.Select();
        }

        /// <summary>
        /// KeyPreview is on, so F4 prints the register and F10 closes whichever control has focus.
        /// </summary>
        private void FormSerchPrint_KeyDown(object sender, KeyEventArgs e)
        {
            // e.Handled is not set, so the key still reaches the focused control after the action
            // runs.
            switch (e.KeyCode)
            {

                case Keys.F4:
                    Cmd_Print_Click(sender, e);
                    break;
                case Keys.F10:
                    Cmd_Close_Click(sender, e);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Exactly one selected row switches to "All", and a multiple selection switches to
        /// "Select". With nothing selected, "Select" leads to the no-data message when printing.
        /// </summary>
        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 1)
                Cmd_All.Checked = true;
            else
                Cmd_Select.Checked = true;
        }

        /// <summary>
        /// Only components is released here. base.Dispose disposes the child controls, the grid
        /// included.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. CmbNendo and TxtSerch start disabled until Load enables them,
        /// KeyPreview routes F4 and F10 to FormSerchPrint_KeyDown, and CancelButton maps Esc to
        /// Cmd_Close. The grid is read-only, uses full-row selection and does not let users add or
        /// delete rows, so SelectedRows always holds whole rows. The clear button of TxtSerch calls
        /// CmdClear_Click. The print and close buttons have TabStop off, so focus moves driven by
        /// Enter pass over them.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSerchPrint));
            this.label1 = new System.Windows.Forms.Label();
            this.CmbNendo = new System.Windows.Forms.ComboBox();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Cmd_Print = new ClasslLibrary.Controls.ButtonEx();
            this.Cmd_Close = new ClasslLibrary.Controls.ButtonEx();
            this.TxtMin = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TxtMax = new System.Windows.Forms.TextBox();
            this.TxtSerch = new PrjDoc.Ctr.TextBoxEx();
            this.LblCount = new System.Windows.Forms.Label();
            this.Jyouken = new System.Windows.Forms.GroupBox();
            this.RdOr = new System.Windows.Forms.RadioButton();
            this.RdAnd = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.CmdPrint2 = new ClasslLibrary.Controls.ButtonEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Cmd_Select = new ClasslLibrary.Controls.RadioButtonEx();
            this.Cmd_All = new ClasslLibrary.Controls.RadioButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.Jyouken.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.MidnightBlue;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(19, 15);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(3);
            this.label1.Size = new System.Drawing.Size(72, 24);
            this.label1.TabIndex = 1;
            this.label1.Text = "年度　：";
            // 
            // CmbNendo
            // 
            this.CmbNendo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbNendo.Enabled = false;
            this.CmbNendo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmbNendo.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.CmbNendo.FormattingEnabled = true;
            this.CmbNendo.Location = new System.Drawing.Point(97, 14);
            this.CmbNendo.Name = "CmbNendo";
            this.CmbNendo.Size = new System.Drawing.Size(199, 27);
            this.CmbNendo.TabIndex = 2;
            this.CmbNendo.SelectedIndexChanged += new System.EventHandler(this.Common_TextChanged);
            // 
            // lbl_Title
            // 
            this.lbl_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Title.BackColor = System.Drawing.Color.MidnightBlue;
            this.lbl_Title.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_Title.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_Title.Location = new System.Drawing.Point(12, 9);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(942, 36);
            this.lbl_Title.TabIndex = 0;
            this.lbl_Title.Text = "文書件名簿・受付文書印刷";
            this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.BackgroundColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeight = 30;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.EnableHeadersVisualStyles = false;
            this.dataGridView1.Location = new System.Drawing.Point(12, 125);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 40;
            this.dataGridView1.RowTemplate.Height = 26;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(942, 423);
            this.dataGridView1.TabIndex = 9;
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // Cmd_Print
            // 
            this.Cmd_Print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Print.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Print.Location = new System.Drawing.Point(503, 564);
            this.Cmd_Print.Name = "Cmd_Print";
            this.Cmd_Print.Selectable = false;
            this.Cmd_Print.Size = new System.Drawing.Size(170, 31);
            this.Cmd_Print.TabIndex = 12;
            this.Cmd_Print.TabStop = false;
            this.Cmd_Print.Text = "文書件名簿印刷";
            this.Cmd_Print.UseVisualStyleBackColor = true;
            this.Cmd_Print.Click += new System.EventHandler(this.Cmd_Print_Click);
            // 
            // Cmd_Close
            // 
            this.Cmd_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cmd_Close.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Close.Location = new System.Drawing.Point(855, 564);
            this.Cmd_Close.Name = "Cmd_Close";
            this.Cmd_Close.Selectable = false;
            this.Cmd_Close.Size = new System.Drawing.Size(99, 31);
            this.Cmd_Close.TabIndex = 14;
            this.Cmd_Close.TabStop = false;
            this.Cmd_Close.Text = "閉じる (F10)";
            this.Cmd_Close.UseVisualStyleBackColor = true;
            this.Cmd_Close.Click += new System.EventHandler(this.Cmd_Close_Click);
            // 
            // TxtMin
            // 
            this.TxtMin.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtMin.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.TxtMin.Location = new System.Drawing.Point(13, 84);
            this.TxtMin.Name = "TxtMin";
            this.TxtMin.Size = new System.Drawing.Size(97, 22);
            this.TxtMin.TabIndex = 5;
            this.TxtMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TxtMin.TextChanged += new System.EventHandler(this.Common_TextChanged);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(13, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(195, 33);
            this.label2.TabIndex = 4;
            this.label2.Text = "文書番号";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TxtMax
            // 
            this.TxtMax.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtMax.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.TxtMax.Location = new System.Drawing.Point(111, 84);
            this.TxtMax.Name = "TxtMax";
            this.TxtMax.Size = new System.Drawing.Size(97, 22);
            this.TxtMax.TabIndex = 6;
            this.TxtMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TxtMax.TextChanged += new System.EventHandler(this.Common_TextChanged);
            // 
            // TxtSerch
            // 
            this.TxtSerch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtSerch.DisplayClearButton = true;
            this.TxtSerch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxtSerch.Enabled = false;
            this.TxtSerch.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtSerch.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TxtSerch.Location = new System.Drawing.Point(0, 34);
            this.TxtSerch.Name = "TxtSerch";
            this.TxtSerch.Size = new System.Drawing.Size(561, 22);
            this.TxtSerch.TabIndex = 1;
            this.TxtSerch.WaterMarkText = "検索文字列を入力して下さい。";
            this.TxtSerch.ClearButton_Click += new System.EventHandler(this.CmdClear_Click);
            this.TxtSerch.TextChanged += new System.EventHandler(this.Common_TextChanged);
            // 
            // LblCount
            // 
            this.LblCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LblCount.BackColor = System.Drawing.Color.MidnightBlue;
            this.LblCount.Font = new System.Drawing.Font("游ゴシック", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblCount.ForeColor = System.Drawing.Color.White;
            this.LblCount.Location = new System.Drawing.Point(669, 9);
            this.LblCount.Name = "LblCount";
            this.LblCount.Size = new System.Drawing.Size(282, 35);
            this.LblCount.TabIndex = 3;
            this.LblCount.Text = "件数";
            this.LblCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Jyouken
            // 
            this.Jyouken.Controls.Add(this.RdOr);
            this.Jyouken.Controls.Add(this.RdAnd);
            this.Jyouken.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Jyouken.Location = new System.Drawing.Point(787, 50);
            this.Jyouken.Name = "Jyouken";
            this.Jyouken.Size = new System.Drawing.Size(164, 69);
            this.Jyouken.TabIndex = 8;
            this.Jyouken.TabStop = false;
            this.Jyouken.Text = "検索区分";
            // 
            // RdOr
            // 
            this.RdOr.Location = new System.Drawing.Point(89, 29);
            this.RdOr.Name = "RdOr";
            this.RdOr.Size = new System.Drawing.Size(63, 23);
            this.RdOr.TabIndex = 1;
            this.RdOr.Text = "OR";
            this.RdOr.UseVisualStyleBackColor = true;
            // 
            // RdAnd
            // 
            this.RdAnd.Checked = true;
            this.RdAnd.Location = new System.Drawing.Point(12, 29);
            this.RdAnd.Name = "RdAnd";
            this.RdAnd.Size = new System.Drawing.Size(63, 23);
            this.RdAnd.TabIndex = 0;
            this.RdAnd.TabStop = true;
            this.RdAnd.Text = "AND";
            this.RdAnd.UseVisualStyleBackColor = true;
            this.RdAnd.CheckedChanged += new System.EventHandler(this.Common_TextChanged);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(561, 34);
            this.label3.TabIndex = 0;
            this.label3.Text = "題名検索";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CmdPrint2
            // 
            this.CmdPrint2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdPrint2.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.CmdPrint2.Location = new System.Drawing.Point(679, 564);
            this.CmdPrint2.Name = "CmdPrint2";
            this.CmdPrint2.Selectable = false;
            this.CmdPrint2.Size = new System.Drawing.Size(170, 31);
            this.CmdPrint2.TabIndex = 13;
            this.CmdPrint2.TabStop = false;
            this.CmdPrint2.Text = "受付文書印刷";
            this.CmdPrint2.UseVisualStyleBackColor = true;
            this.CmdPrint2.Click += new System.EventHandler(this.CmdPrint2_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TxtSerch);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.panel1.Location = new System.Drawing.Point(214, 50);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(561, 57);
            this.panel1.TabIndex = 7;
            // 
            // Cmd_Select
            // 
            this.Cmd_Select.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Select.Appearance = System.Windows.Forms.Appearance.Button;
            this.Cmd_Select.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.Cmd_Select.CheckedForeColor = System.Drawing.Color.White;
            this.Cmd_Select.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Select.Location = new System.Drawing.Point(398, 564);
            this.Cmd_Select.MouseEnterBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.Cmd_Select.Name = "Cmd_Select";
            this.Cmd_Select.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.Cmd_Select.NormalForeColor = System.Drawing.SystemColors.ControlText;
            this.Cmd_Select.Selectable = false;
            this.Cmd_Select.Size = new System.Drawing.Size(99, 31);
            this.Cmd_Select.TabIndex = 11;
            this.Cmd_Select.TabStop = true;
            this.Cmd_Select.Text = "選択";
            this.Cmd_Select.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Cmd_Select.UseVisualStyleBackColor = true;
            // 
            // Cmd_All
            // 
            this.Cmd_All.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_All.Appearance = System.Windows.Forms.Appearance.Button;
            this.Cmd_All.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.Cmd_All.CheckedForeColor = System.Drawing.Color.White;
            this.Cmd_All.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_All.Location = new System.Drawing.Point(293, 564);
            this.Cmd_All.MouseEnterBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.Cmd_All.Name = "Cmd_All";
            this.Cmd_All.NormalBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.Cmd_All.NormalForeColor = System.Drawing.SystemColors.ControlText;
            this.Cmd_All.Selectable = false;
            this.Cmd_All.Size = new System.Drawing.Size(99, 31);
            this.Cmd_All.TabIndex = 10;
            this.Cmd_All.TabStop = true;
            this.Cmd_All.Text = "すべて";
            this.Cmd_All.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Cmd_All.UseVisualStyleBackColor = true;
            // 
            // FormSerchPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.Cmd_Close;
            this.ClientSize = new System.Drawing.Size(966, 607);
            this.Controls.Add(this.Cmd_Select);
            this.Controls.Add(this.Cmd_All);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.CmdPrint2);
            this.Controls.Add(this.Jyouken);
            this.Controls.Add(this.LblCount);
            this.Controls.Add(this.TxtMax);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.TxtMin);
            this.Controls.Add(this.Cmd_Print);
            this.Controls.Add(this.Cmd_Close);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CmbNendo);
            this.Controls.Add(this.lbl_Title);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormSerchPrint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文書件名簿・受付文書印刷";
            this.Load += new System.EventHandler(this.FormSerchPrint_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSerchPrint_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.Jyouken.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}
