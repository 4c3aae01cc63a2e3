/*
 * Windows Forms screen that loads the rows of the 文書 table from SQLite into a DataTable, shows
 * them in an editable grid, narrows them with a multi-word search and writes edits back to the
 * database. Loading runs in a fixed order: the year list fills CmbNendo, DataTableIni queries the
 * chosen year and builds the grid, and DataTableIni2Async merges the five preceding years; only
 * after that are the column-change handlers attached and the form enabled. Every search input
 * feeds Common_SelectedIndexChanged, whose TextSerch scans rows on a worker thread into NoList
 * under LockObject and cancels any earlier search through the shared Cts. SetRowfilter then turns
 * the year, the number range, the hits and the extract option into the BindingSource filter. The
 * 大分類/中分類/小分類 combo cells get per-row lists from views prebuilt in OnHandleCreated; saving goes
 * through MakeSQL, and CSV import and export work on the same DataTable.
 */
using ClasslLibrary;
using ClasslLibrary.Controls;
using PrjDoc.Common;
using PrjDoc.Csv;
using PrjDoc.Ctr;
using PrjDoc.DB;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static PrjDoc.Common.ClsCommon;
using static PrjDoc.CSV.ClsCSV;
using static PrjDoc.DB.ClsDB;

namespace PrjDoc.Forms
{
    public class FormSerch : Form
    {
        /// <summary>
        /// Member names double as master table names: GetTable puts the enum value into its SQL
        /// text, where it formats as the member name, so renaming a member changes the table that
        /// is queried.
        /// </summary>
        private enum TableName
        {
            大分類 = 0, 中分類, 小分類, 保存年
        }

        /// <summary>
        /// Year picked in CmbNendo, parsed from the selected item's Value in FormSerch_Load and
        /// Common_SelectedIndexChanged; DataTableIni, DataTableIni2Async and the CSV export build
        /// their year conditions from it.
        /// </summary>
        private int Nendo;

        public List<CommonComboBoxItem> NendoList { get; } = new List<CommonComboBoxItem>();

        public List<CommonComboBoxItem> ColumnList { get; } = new List<CommonComboBoxItem>();

        /// <summary>
        /// Caption shown after the search label for each SerchID; the keys 1 to 9 are the same as
        /// those of SerchDataColumnList, and an ID missing here leaves the caption with no
        /// search-item part.
        /// </summary>
        private readonly static IReadOnlyDictionary<int, string> SerchTitleList = new Dictionary<int, string>()
        {
            {1, "【 すべて 】" },
            {2, "【 通　常 】" },
            {3, "【 発行日付 】" },
            {4, "【 日　付 】" },
            {5, "【 番　号 】" },
            {6, "【 場　所 】" },
            {7, "【 配布先 】" },
            {8, "【 人　物 】" },
            {9, "【 内　容 】" },
    };

        private DataTable_Base _DataTable;
        /// <summary>
        /// The setter skips the assignment when the new table is the same instance as the current
        /// one (DataTable keeps reference equality) or both are null.
        /// </summary>
        private DataTable_Base DataTable
        {
            get => _DataTable;
            set
            {
                if ((_DataTable)?.Equals(value) ?? (value is null)) return;
                _DataTable = value;
            }
        }

        private BindingSource_Base _BindingSource;
        /// <summary>
        /// Created on first read and then kept, so DataTableIni, the grid binding and the filter
        /// code all work on one BindingSource.
        /// </summary>
        private BindingSource_Base BindingSource
        {
            get
            {
                if (_BindingSource is null) _BindingSource = new BindingSource_Base();
                return _BindingSource;
            }
        }

        /// <summary>
        /// Rows of DataTable grouped by 年度 as a long; DataDicIni rebuilds it at the end of loading
        /// and at the start of every TextSerch, so it holds rows added by CSV import and drops
        /// deleted ones. TextSerch scans DataDic[Nendo], and SetRowfilter uses its count as the
        /// total.
        /// </summary>
        private ILookup<long, DataRow> DataDic;
        private int _SerchID = 1;
        /// <summary>
        /// Changing the ID redraws the caption and re-runs the search with the new column set;
        /// setting the same value does nothing. TextSerch indexes SerchDataColumnList with this
        /// value, so it must stay one of that dictionary's keys 1 to 9.
        /// </summary>
        public int SerchID
        {
            get => _SerchID;
            set
            {
                if (_SerchID == value) return;
                _SerchID = value;
                SerchTitleUpdate();
                Common_SelectedIndexChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Columns TextSerch looks in for each SerchID. A term hits a row when any listed column
        /// contains it, date columns being compared through their ToString text; ID 5, for example,
        /// looks only at 発行番号 and 文書番号, while ID 1 spans every text and date column.
        /// </summary>
        private static readonly IReadOnlyDictionary<int, HashSet<string>> SerchDataColumnList = new Dictionary<int, HashSet<string>>()
        {
            {
                1,
                new HashSet<string>()
                {
                    "発行番号", "文書番号", "発信人", "受信人", "題名", "大分類", "中分類", "小分類",
                    "開催地", "場所", "出会者1", "出会者2", "配布先", "その他", "備考", "発送方法",
                    "刊行物", "flnm", "伺い内容",
                    "発行日付", "受付日付", "発送日付", "回答期限",
                    "出張日付1", "出張日付2", "出張日付3", "出張日付4", "配布日付"
                }
            },
            {
                2,new HashSet<string>(){"文書番号", "発行番号", "題名", "配布先"}
            },
            {
                3,new HashSet<string>(){ "発行日付" }
            },
            {
                4,new HashSet<string>(){ "発行日付", "受付日付", "発送日付", "回答期限", "出張日付1", "出張日付2", "出張日付3", "出張日付4", "配布日付" }
            },
            {
                5,new HashSet<string>(){ "発行番号", "文書番号"}
            },
            {
                6,new HashSet<string>(){ "開催地", "場所"}
            },
            {
                7,new HashSet<string>(){ "配布先"}
            },
            {
                8,new HashSet<string>(){ "発信人", "受信人", "出会者1", "出会者2", "配布先"}
            },
            {
                9,new HashSet<string>(){ "題名", "その他", "備考"}
            }
        };

        /// <summary>
        /// 文書番号 values of the rows the last search matched; SetRowfilter builds its IN list from
        /// them and the count label shows their number. Written on the worker thread inside
        /// LockObject.
        /// </summary>
        private readonly HashSet<int> NoList = new HashSet<int>();

        /// <summary>
        /// Guards JyoukenList and NoList between the UI thread and the search worker; TextSerch
        /// holds it for the whole scan, so a newer search blocks until an older scan has stopped.
        /// </summary>
        private readonly object LockObject = new object();

        /// <summary>
        /// Cancellation source for the load and for the search running now. TextSerch cancels and
        /// replaces it, completions dispose it and set it to null, and FormSerch_FormClosing takes
        /// a non-null value as the sign that work is still running.
        /// </summary>
        private CancellationTokenSource Cts;

        private static readonly int WM_KEYDOWN = 0x100;

        private static readonly int WM_SYSKEYDOWN = 0x104;

        /// <summary>
        /// Search terms split from TxtSerch, without duplicates since it is a set.
        /// dataGridView1_CellFormatting also reads it to pick cells to highlight, and when it is
        /// empty SetRowfilter does not filter on hits.
        /// </summary>
        private readonly HashSet<string> JyoukenList = new HashSet<string>();

        /// <summary>
        /// Last filter expression built by SetRowfilter and handed to BindingSource.Filter.
        /// </summary>
        private string FilterStr;

        /// <summary>
        /// Master tables shaped by GetTable, each with its 指定なし rows; they are static, so every
        /// instance of the form shares them, and each OnHandleCreated loads them again.
        /// </summary>
        private static DataTable 大分類;
        private static DataTable 中分類;
        private static DataTable 小分類;
        private static DataTable 保存年;

        /// <summary>
        /// Column objects made by DataGridViewColumnsIni; DataTableIni adds these same instances to
        /// the grid, so settings made on them earlier, such as the combo data sources in
        /// OnHandleCreated, carry over.
        /// </summary>
        private static IEnumerable<DataGridViewColumn> DataGridViewColumns;

        /// <summary>
        /// Style given to cells that contain a search term; DgvIni creates it from the grid's
        /// default style and BtnFont_Click replaces it.
        /// </summary>
        private DataGridViewCellStyle HighlightCellStyle;

        /// <summary>
        /// One 中分類 view per 大分類 ID, DBNull included, each filtered to the rows with that ID;
        /// Set中分類DataSource hands a row's combo cell the view that matches the row's 大分類.
        /// </summary>
        private IReadOnlyDictionary<object, DataView> 中分類DataViewDic;

        private readonly HashSet<DataGridViewComboBoxCellEx> 中分類CellList = new HashSet<DataGridViewComboBoxCellEx>();

        /// <summary>
        /// One 小分類 view per (大分類, 中分類) pair taken from the 中分類 rows, including the DBNull
        /// placeholder pairs; Set小分類DataSource picks the view that matches a row's two values.
        /// </summary>
        private IReadOnlyDictionary<(object 大分類, object 中分類), DataView> 小分類DataViewDic;

        private readonly HashSet<DataGridViewComboBoxCellEx> 小分類CellList = new HashSet<DataGridViewComboBoxCellEx>();

        /// <summary>
        /// Task running the last save's SQL; FormSerch_FormClosing refuses to close while it has
        /// not completed.
        /// </summary>
        private Task DBUpdateTask;

        private InputAssist _Panel;

        private SerchAssist _PanelAssist;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label LblNendo;
        private System.Windows.Forms.ComboBox CmbNendo;
        private System.Windows.Forms.DataGridView dataGridView1;
        private PrjDoc.Ctr.TextBoxEx TxtSerch;
        private System.Windows.Forms.Label LblCount;
        private ClasslLibrary.Controls.ButtonEx Cmd_Delete;
        private ClasslLibrary.Controls.ButtonEx Cmd_Enter;
        private ClasslLibrary.Controls.ButtonEx CmdClose;
        private System.Windows.Forms.GroupBox Jyouken;
        private System.Windows.Forms.RadioButton RdOr;
        private System.Windows.Forms.RadioButton RdAnd;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.GroupBox GbFilter;
        private System.Windows.Forms.RadioButton Rd出張;
        private System.Windows.Forms.RadioButton Rd回答期限;
        private System.Windows.Forms.RadioButton RdNon;
        private System.Windows.Forms.TextBox TxtMax;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TxtMin;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem ファイルFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 閉じるQToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem レコードToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 元に戻すUToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem すべての編集を元に戻すToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 表示VToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem すべての項目を表示するToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ハイライト表示を行うToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVファイル作成ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 題名で固定するToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVファイル取込ToolStripMenuItem;
        private PrjDoc.Ctr.ColorLabel lblSerchText2;
        private ClasslLibrary.Controls.ButtonEx button1;

        /// <summary>
        /// Columns for which F1 opens the input panel in PanelOpen; DataTableIni marks their
        /// headers with " (*)".
        /// </summary>
        private static IEnumerable<string> F1_ColumnNames { get; } = new List<string>()
        {
            "配布先","発信人","受信人","開催地","場所","題名","その他","出会者1","出会者2"
        };

        /// <summary>
        /// Turns the pending changes of a DataTable into SQL text for one table keyed by one
        /// column; FormSerch passes the 文書 table and its first column, rowid.
        /// </summary>
        private class MakeSQL
        {
            public string TableName { get; set; }
            public string Key { get; set; }

            public MakeSQL()
            {
            }

            public MakeSQL(string TableName, string Key)
            {
                this.TableName = TableName;
                this.Key = Key;
            }

            /// <summary>
            /// Builds the statements in the order delete, update, insert by scanning three
            /// DataViews filtered by row state; the field list of 文書 is fetched once and passed to
            /// Get_Values for each changed or added row. Rows that never changed produce nothing,
            /// so a table without changes gives an empty sequence.
            /// </summary>
            public async Task<IEnumerable<string>> GetSQL(DataTable DataTable)
            {
                List<string> SQLList = new List<string>();
                IEnumerable<string> fldList = await Get_DB_FieldsAsync(DBName.文書, false);

                // 削除
                DataView dv = new DataView(DataTable) { RowStateFilter = DataViewRowState.Deleted };
                foreach (DataRowView r in dv)
                {
                    // A deleted row keeps only its original version, so the key is read with
                    // DataRowVersion.Original; reading the current version of a deleted row
                    // throws.
                    SQLList.Add(string.Format(@"DELETE FROM {0} WHERE {1} = {2}", TableName, Key, r.Row[Key, DataRowVersion.Original]));
                }

                // 更新
                dv = new DataView(DataTable) { RowStateFilter = DataViewRowState.ModifiedCurrent };
                foreach (DataRowView r in dv)
                {
                    // Get_Values is called with true here and with false for inserts; the WHERE
                    // clause uses the row's current key value.
                    SQLList.Add(string.Format(@"UPDATE {0} SET {1} WHERE {2} = {3}", TableName, Get_Values(r.Row, true, fldList), Key, r.Row[Key]));
                }

                // 新規
                dv = new DataView(DataTable) { RowStateFilter = DataViewRowState.Added };
                foreach (DataRowView r in dv)
                {
                    // Added rows have no rowid yet; Cmd_Enter_Click reads it back from the
                    // database after these statements have run.
                    SQLList.Add($"INSERT INTO {TableName} VALUES ({Get_Values(r.Row, false, fldList)});");
                }

                return SQLList.ToArray();
            }
        }

        /// <summary>
        /// Display settings kept in an XML file through one static XML_Property_Base; each property
        /// reads or writes one named value.
        /// </summary>
        private class XML_Property
        {
            private readonly static XML_Property_Base XML_Property_Base = new XML_Property_Base("PrjDoc") { XmlFileName = ClsIni.GetXmlPath("文書_Setting", "xml") };

            public static bool すべての項目を表示する
            {
                // Values are stored as bool.ToString(), so only the text "True" reads as true, and
                // a missing or different value reads as false.
                get => XML_Property_Base.GetValue("すべての項目を表示する") == true.ToString();
                set => XML_Property_Base.SetValue(value.ToString(), "すべての項目を表示する");
            }

            public static bool ハイライト表示を行う
            {
                get => XML_Property_Base.GetValue("ハイライト表示を行う") == true.ToString();
                set => XML_Property_Base.SetValue(value.ToString(), "ハイライト表示を行う");
            }

            public static bool 題名で固定する
            {
                get => XML_Property_Base.GetValue("題名で固定する") == true.ToString();
                set => XML_Property_Base.SetValue(value.ToString(), "題名で固定する");
            }

            /// <summary>
            /// A missing, unreadable or Minimized value comes back as Normal, so the form never
            /// reopens minimized; Maximized comes back as stored.
            /// </summary>
            public static FormWindowState WindowsState
            {
                get 
                {
                    string Value = XML_Property_Base.GetValue("WindowsState");
                    if (string.IsNullOrWhiteSpace(Value)) return FormWindowState.Normal;
                    if (Enum.TryParse(Value, out FormWindowState fw))
                    {
                        if (fw != FormWindowState.Minimized) return fw;
                        return FormWindowState.Normal;
                    }
                    else
                    {
                        return FormWindowState.Normal;
                    }

                }
                set => XML_Property_Base.SetValue(value.ToString(), "WindowsState");
            }
        }

        public FormSerch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the coloured caption in lblSerchText2: three parts for a known SerchID, the last
        /// one taken from SerchTitleList, and otherwise a single part.
        /// </summary>
        private void SerchTitleUpdate()
        {
            if (SerchTitleList.ContainsKey(SerchID))
            {
                lblSerchText2.TextList = new List<TextColor>()
                {
                    new TextColor() { Text = "検　索　", Color = Color.Black },
                    new TextColor() { Text = " 検索項目：", Color = Color.Blue },
                    new TextColor() { Text = SerchTitleList[SerchID], Color = Color.Blue }
                };
                return;
            }

            lblSerchText2.TextList = new List<TextColor>()
            {
                new TextColor() { Text = "検　索", Color = Color.Black }
            };
        }

        /// <summary>
        /// Turns Enter without Ctrl or Alt into a focus move like Tab, backwards when Shift is
        /// held. Controls with the three listed names are left to handle Enter themselves, and with
        /// no active control the key is swallowed.
        /// </summary>
        [UIPermission(SecurityAction.Demand, Window = UIPermissionWindow.AllWindows)]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Return && (keyData & (Keys.Control | Keys.Alt)) == Keys.None)
            {
                Control c = ActiveControl;
                if (c == null) return true;

                switch (c.Name)
                {
                    case "CmdReg":
                    case "Cmd_Close":
                    case "TxtTekiyou":
                        return false;

                    default:
                        ProcessTabKey((keyData & Keys.Shift) != Keys.Shift);
                        return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Form-wide shortcuts: F5 saves through Cmd_Enter_Click and F10 closes. They act only on
        /// key-down messages with no modifier; every other key goes to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // While the form is disabled, as it is during loading, every command key is swallowed,
            // so no shortcut can run before the data is in place.
            if (!Enabled) return true;

            Keys modifiers = keyData & Keys.Modifiers;
            Keys keyCode = keyData & Keys.KeyCode;

            // WM_KEYDOWN and WM_SYSKEYDOWN are the only message types handled here, and any
            // modifier sends the key on unchanged, so Shift+F5 does not save.
            if (!new List<int>() { WM_KEYDOWN, WM_SYSKEYDOWN }.Contains(msg.Msg) || modifiers != Keys.None)
                return base.ProcessCmdKey(ref msg, keyData);

            switch (keyCode)
            {
                case Keys.F5:
                    Cmd_Enter_Click(this, EventArgs.Empty);
                    return true;

                case Keys.F10:
                    CmdClose_Click(this, EventArgs.Empty);
                    return true;

                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// Input panel created on first use and added to the form hidden; PanelOpen fills and shows
        /// it, and FormSerch_Click hides it.
        /// </summary>
        public InputAssist Panel
        {
            get
            {
                if (_Panel is null)
                {
                    _Panel = new InputAssist() { BorderStyle = BorderStyle.FixedSingle, Visible = false };
                    Controls.Add(_Panel);
                }
                return _Panel;
            }
        }

        /// <summary>
        /// Search-item chooser created on first use; its two events place it under the search box
        /// and feed the chosen ID into SerchID.
        /// </summary>
        public SerchAssist PanelAssist
        {
            get
            {
                if (_PanelAssist is null)
                {
                    _PanelAssist = new SerchAssist() { BorderStyle = BorderStyle.FixedSingle, Visible = false };
                    _PanelAssist.VisibleChanging += new EventHandler<UserControl_Base.VisibleChangingEventArgs>(PanelAssist_VisibleChanging);
                    _PanelAssist.PropertyChanged += new EventHandler<SerchAssist.PropertyChangedEventArgs>(PanelAssist_PropertyChanged);
                    Controls.Add(_PanelAssist);
                }
                return _PanelAssist;
            }
        }

        /// <summary>
        /// Runs before each visibility change, so the chooser always opens directly below panel1,
        /// aligned with its left edge and as wide as it.
        /// </summary>
        private void PanelAssist_VisibleChanging(object sender, UserControl_Base.VisibleChangingEventArgs e)
        {
            PanelAssist.Width = panel1.Width;
            PanelAssist.Location = new Point(panel1.Location.X, panel1.Location.Y + panel1.Height);
        }

        /// <summary>
        /// Setting SerchID updates the caption and re-runs the search; the ID is also written to
        /// the console.
        /// </summary>
        private void PanelAssist_PropertyChanged(object sender, SerchAssist.PropertyChangedEventArgs e)
        {
            Console.WriteLine("ID:{0}", e.Id.ToString());
            SerchID = e.Id;
        }

        /// <summary>
        /// Restores the saved display settings, then builds the master tables, the per-row combo
        /// views and the grid columns. WinForms creates the handle before raising Load, so
        /// everything built here is ready when DataTableIni adds the columns to the grid.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            //保存した表示の設定
            すべての項目を表示するToolStripMenuItem.Checked = XML_Property.すべての項目を表示する;
            ハイライト表示を行うToolStripMenuItem.Checked = XML_Property.ハイライト表示を行う;
            題名で固定するToolStripMenuItem.Checked = XML_Property.題名で固定する;
            WindowState = XML_Property.WindowsState;
            // The CheckedChanged handlers are attached only after the saved values are set, so
            // restoring the values neither writes the settings back nor calls DgvIni before the
            // grid has data.
            すべての項目を表示するToolStripMenuItem.CheckedChanged += new EventHandler(すべての項目を表示するToolStripMenuItem_CheckedChanged);
            ハイライト表示を行うToolStripMenuItem.CheckedChanged += new EventHandler(ハイライト表示を行うToolStripMenuItem_CheckedChanged);
            題名で固定するToolStripMenuItem.CheckedChanged += new EventHandler(題名で固定するToolStripMenuItem_CheckedChanged);

            大分類 = GetTable(TableName.大分類);
            中分類 = GetTable(TableName.中分類);
            小分類 = GetTable(TableName.小分類);
            保存年 = GetTable(TableName.保存年);

            // GetTable adds one (ID, null, null) 指定なし row per (ID, ID2) group, so an ID with
            // several 中分類 gets identical rows; this distinct copy over ID, ID2, ID3 and Name keeps
            // one of them. Example: groups (1,1) and (1,2) give two (1, null, null) rows, which
            // become one.
            小分類 = new DataView(小分類).ToTable(true, new string[] { "ID", "ID2", "ID3", "Name" });

            //中分類が大分類選択時で指定なしの処理
            DataRow dr = null;
            // Gives every real 中分類, meaning each row with a non-null ID2, its own 指定なし 小分類 with
            // ID3 null, so a row can keep a 中分類 without choosing a 小分類.
            foreach (DataRow d1 in 中分類.AsEnumerable().Where(x => x["ID2"] != DBNull.Value))
            {
                dr = 小分類.NewRow();
                dr["ID"] = d1["ID"];
                dr["ID2"] = d1["ID2"];
                dr["ID3"] = DBNull.Value;
                dr["Name"] = "指定なし";
                小分類.Rows.Add(dr);
            }

            Dictionary<object, DataView> d = new Dictionary<object, DataView>();

            foreach (DataRow dr1 in 大分類.Rows)
            {
                // One view per 大分類 ID, the DBNull placeholder included, whose RowFilter keeps the
                // 中分類 rows of that ID. For ID 1 the filter is ID = '1', which shows the (1, null)
                // 指定なし row and the real 中分類 under 1.
                d[dr1[0]] = new DataView(中分類) { RowFilter = (dr1[0] == DBNull.Value) ? "ID Is Null" : $"ID = '{dr1[0]}'" };
            }

            中分類DataViewDic = d;

            Dictionary<(object 大分類, object 中分類), DataView> 小分類Dv = new Dictionary<(object 大分類, object 中分類), DataView>();
            foreach (DataRow dr1 in 中分類.Rows)
            {
                小分類 = new DataView(小分類) { Sort = "ID, ID2, ID3" }.ToTable();
                // Keys are the raw (ID, ID2) values of each 中分類 row, the same pairs 中分類Dic holds;
                // DBNull parts become Is Null in the filter. For example, (1, DBNull) gives ID =
                // '1' AND ID2 Is Null, which selects the (1, null, null) placeholder.
                string id = dr1[0] == DBNull.Value ? "ID Is Null " : $"ID = '{dr1[0]}'";
                string id2 = dr1[1] == DBNull.Value ? "ID2 Is Null " : $"ID2 = '{dr1[1]}'";
                小分類Dv[(dr1[0], dr1[1])] = new DataView(小分類) { RowFilter = id + " AND " + id2 };
            }

            小分類DataViewDic = 小分類Dv;

            // The columns must exist before the next two lines give the 中分類 and 小分類 columns the
            // views for the DBNull keys; each row's cell later gets its own view from
            // Set中分類DataSource and Set小分類DataSource.
            DataGridViewColumnsIni();

            //コンボボックスのデータソースを大分類・中分類・小分類マスターに設定
            (DataGridViewColumns.FirstOrDefault(x => x.Name == "中分類") as DataGridViewComboBoxColumn).DataSource = 中分類DataViewDic[DBNull.Value];
            (DataGridViewColumns.FirstOrDefault(x => x.Name == "小分類") as DataGridViewComboBoxColumn).DataSource = 小分類DataViewDic[(DBNull.Value, DBNull.Value)];

            MinimumSize = Size;
            SerchTitleUpdate();
            // Resize is hooked last, so applying the saved window state above does not store it
            // again.
            Resize += new EventHandler(FormSerch_Resize);
        }

        /// <summary>
        /// Creates the grid's column set with fixed names bound to the 文書 columns. The four combo
        /// columns draw their values from the master tables, so GetTable must have run first; 中分類
        /// and 小分類 start without a data source and list their parent columns in ID.
        /// </summary>
        private void DataGridViewColumnsIni()
        {
            DataGridViewColumns = new HashSet<DataGridViewColumn>()
            {
                new DataGridViewTextBoxColumn() { Name = "rowid", DataPropertyName = "rowid" },
                new DataGridViewTextBoxColumn() { Name = "年度", DataPropertyName = "年度" },
                new DataGridViewTextBoxColumn() { Name = "発行番号", DataPropertyName = "発行番号" },
                new DataGridViewTextBoxColumn() { Name = "発行日付", DataPropertyName = "発行日付" },
                new DataGridViewTextBoxColumn() { Name = "受付日付", DataPropertyName = "受付日付" },
                new DataGridViewTextBoxColumn() { Name = "文書番号", DataPropertyName = "文書番号" },
                new DataGridViewTextBoxColumn() { Name = "枝番", DataPropertyName = "枝番" },
                new DataGridViewTextBoxColumn() { Name = "発送日付", DataPropertyName = "発送日付" },
                new DataGridViewTextBoxColumn() { Name = "発信人", DataPropertyName = "発信人" },
                new DataGridViewTextBoxColumn() { Name = "受信人", DataPropertyName = "受信人" },
                new DataGridViewTextBoxColumn() { Name = "題名", DataPropertyName = "題名", Width = 300 },
                new DataGridViewComboBoxColumnEx() { Name = "大分類", DataPropertyName = "大分類", DataSource = 大分類, DisplayMember = "Name", ValueMember = "ID", DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing },
                new DataGridViewComboBoxColumnEx() { Name = "中分類", DataPropertyName = "中分類", DataSource = null, ID = new Collection<string>() { "大分類" }, DisplayMember = "Name", ValueMember = "ID2", DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing },
                new DataGridViewComboBoxColumnEx() { Name = "小分類", DataPropertyName = "小分類", DataSource = null, ID = new Collection<string>() { "大分類", "中分類" }, DisplayMember = "Name", ValueMember = "ID3", DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing },
                new DataGridViewComboBoxColumnEx() { Name = "保存期限", DataPropertyName = "保存期限", DataSource = new DataView(保存年) { Sort = "ID" }, DisplayMember = "Name", ValueMember = "ID", DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing },
                new DataGridViewTextBoxColumn() { Name = "回答期限", DataPropertyName = "回答期限" },
                new DataGridViewTextBoxColumn() { Name = "出張日付1", DataPropertyName = "出張日付1" },
                new DataGridViewTextBoxColumn() { Name = "記号1", DataPropertyName = "記号1" },
                new DataGridViewTextBoxColumn() { Name = "出張日付2", DataPropertyName = "出張日付2" },
                new DataGridViewTextBoxColumn() { Name = "記号2", DataPropertyName = "記号2" },
                new DataGridViewTextBoxColumn() { Name = "出張日付3", DataPropertyName = "出張日付3" },
                new DataGridViewTextBoxColumn() { Name = "記号3", DataPropertyName = "記号3" },
                new DataGridViewTextBoxColumn() { Name = "出張日付4", DataPropertyName = "出張日付4" },
                new DataGridViewTextBoxColumn() { Name = "開催地", DataPropertyName = "開催地" },
                new DataGridViewTextBoxColumn() { Name = "場所", DataPropertyName = "場所" },
                new DataGridViewTextBoxColumn() { Name = "出会者1", DataPropertyName = "出会者1" },
                new DataGridViewTextBoxColumn() { Name = "出会者2", DataPropertyName = "出会者2" },
                new DataGridViewTextBoxColumn() { Name = "配布先", DataPropertyName = "配布先" },
                new DataGridViewTextBoxColumn() { Name = "その他", DataPropertyName = "その他" },
                new DataGridViewTextBoxColumn() { Name = "備考", DataPropertyName = "備考" },
                new DataGridViewTextBoxColumn() { Name = "配布日付", DataPropertyName = "配布日付" },
                new DataGridViewTextBoxColumn() { Name = "発送方法", DataPropertyName = "発送方法" },
                new DataGridViewTextBoxColumn() { Name = "刊行物", DataPropertyName = "刊行物" },
                new DataGridViewTextBoxColumn() { Name = "flnm", DataPropertyName = "flnm" },
                new DataGridViewTextBoxColumn() { Name = "伺い内容", DataPropertyName = "伺い内容" }
            };
        }

        /// <summary>
        /// Loads in sequence: the year list, the selected year's rows with the grid setup, then the
        /// five earlier years. Only when all three succeed are the change handlers attached and the
        /// form enabled, and the token lets FormSerch_FormClosing stop the load.
        /// </summary>
        private async void FormSerch_Load(object sender, EventArgs e)
        {
            Cts = new CancellationTokenSource();
            CancellationToken token = Cts.Token;
            ClsFormCommon.EnableDoubleBuffering(dataGridView1);

            // The continuation runs on the UI thread because it fills CmbNendo; if the year query
            // fails, the error surfaces when t.Result is read and the await below catches it.
            Task task = ClsCommon.GetNendoListAsync().ContinueWith(t =>
            {
                CmbNendo.BeginUpdate();
                CmbNendo.DataSource = t.Result;
                CmbNendo.ValueMember = "Value";
                CmbNendo.DisplayMember = "Display";
                CmbNendo.EndUpdate();
                // Selects the fiscal year that began in April: in February 2025 the month is below
                // 4, so 2024 is chosen; in May 2025 it is 2025.
                CmbNendo.SelectedItem = t.Result.FirstOrDefault(r => r.SortKeyNum == (DateTime.Now.Month < 4 ? DateTime.Now.Year - 1 : DateTime.Now.Year));
                // The handler is attached after the selection, so filling the list does not start
                // a search before any rows are loaded.
                CmbNendo.SelectedIndexChanged += new EventHandler(Common_SelectedIndexChanged);
                int.TryParse(((CommonComboBoxItem)CmbNendo.SelectedItem).Value, out Nendo);
            }, TaskScheduler.FromCurrentSynchronizationContext());

            try
            {
                await task;
                await DataTableIniAsync(token);
            }
            catch (Exception ex)
            {
                // A year list or rows that cannot be read are told, and the screen, which cannot
                // work without them, is closed (enabled first: Mono closes no disabled form); a
                // close during the load passes silently.
                if (!token.IsCancellationRequested) { MessageBox.Show(ex.Message); Enabled = true; Close(); }
                return;
            }

            // OnlyOnRanToCompletion runs this continuation only after a successful merge. The
            // column-change handlers are attached here, once loading is done, and the load's Cts
            // is disposed and cleared, so FormSerch_FormClosing no longer sees work in progress.
            await DataTableIni2Async(token).ContinueWith(t =>
            {
                //データ変更イベントハンドラの登録
                DataTable.ColumnChanged += new DataColumnChangeEventHandler(DataTable_ColumnChanged);
                DataTable.ColumnChanging += new DataColumnChangeEventHandler(DataTable_ColumnChanging);
                Cts?.Dispose();
                Cts = null;
                dataGridView1.Select();
                SetRowfilter();
                TxtSerch.Enabled = true;
                Enabled = true;
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Normalises values on their way into DataTable: the date step is explained below, and the
        /// four combo columns turn a blank string into DBNull, so an emptied combo stores no empty
        /// text.
        /// </summary>
        private void DataTable_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            // Only a date column takes the value as a date (out of the calendar's range: empty).
            if (e.Column.DataType == typeof(DateTime) && DateTime.TryParse(e.ProposedValue?.ToString(), out DateTime d))
            {
                if (d >= Common.Common.MinSupportedDateTime && d <= Common.Common.MaxSupportedDateTime) e.ProposedValue = d;
                else e.ProposedValue = DBNull.Value;
            }

            switch (e.Column.ColumnName)
            {
                case "大分類":
                case "中分類":
                case "小分類":
                case "保存期限":
                    // DBNull.ToString() is empty, so the second test keeps a value that is already
                    // DBNull from being set again.
                    if (string.IsNullOrWhiteSpace(e.ProposedValue.ToString()) && e.ProposedValue != DBNull.Value) e.ProposedValue = DBNull.Value;
                    break;
            }
        }

        private HashSet<object> _大分類Dic;

        /// <summary>
        /// IDs of 大分類, built once on first read from the static table. They include the DBNull of
        /// the 指定なし row, so DBNull counts as a valid value in DataTable_ColumnChanged.
        /// </summary>
        public IEnumerable<object> 大分類Dic
        {
            get
            {
                if (_大分類Dic is null)
                {
                    HashSet<object> Dic = new HashSet<object>();

                    foreach (DataRow dr in 大分類.Rows)
                    {
                        Dic.Add(dr["ID"]);
                    }
                    _大分類Dic = Dic;
                }
                return _大分類Dic;
            }
        }

        private HashSet<(object 大分類, object 中分類)> _中分類Dic;

        /// <summary>
        /// (ID, ID2) pairs of 中分類, placeholders included, built once on first read; they are used
        /// to check that a 中分類 fits its row's 大分類.
        /// </summary>
        public IEnumerable<(object 大分類, object 中分類)> 中分類Dic
        {
            get
            {
                if (_中分類Dic is null)
                {
                    HashSet<(object, object)> Dic = new HashSet<(object, object)>();

                    foreach (DataRow dr in 中分類.Rows)
                    {
                        Dic.Add((dr["ID"], dr["ID2"]));
                    }
                    _中分類Dic = Dic;
                }
                return _中分類Dic;
            }
        }

        private HashSet<(object 大分類, object 中分類, object 小分類)> _小分類Dic;

        /// <summary>
        /// (ID, ID2, ID3) triples of 小分類 after the additions in OnHandleCreated, so every pair with
        /// a real 中分類 also has a triple that ends in DBNull.
        /// </summary>
        public IEnumerable<(object 大分類, object 中分類, object 小分類)> 小分類Dic
        {
            get
            {
                if (_小分類Dic is null)
                {
                    HashSet<(object, object, object)> Dic = new HashSet<(object, object, object)>();

                    foreach (DataRow dr in 小分類.Rows)
                    {
                        Dic.Add((dr["ID"], dr["ID2"], dr["ID3"]));
                    }
                    _小分類Dic = Dic;
                }
                return _小分類Dic;
            }
        }

        private HashSet<object> _保存期限Dic;

        /// <summary>
        /// IDs of 保存年, built once on first read like the three sets above.
        /// </summary>
        public IEnumerable<object> 保存期限Dic
        {
            get
            {
                if (_保存期限Dic is null)
                {
                    HashSet<object> Dic = new HashSet<object>();

                    foreach (DataRow dr in 保存年.Rows)
                    {
                        Dic.Add(dr["ID"]);
                    }
                    _保存期限Dic = Dic;
                }
                return _保存期限Dic;
            }
        }

        /// <summary>
        /// When several cells are selected and one is edited, copies the new value into every other
        /// selected cell of the same bound column. Combo columns take the value only where the
        /// masters allow it for that row: 中分類 must pair with the row's 大分類, and 小分類 with both.
        /// </summary>
        private void DataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            Action a = () =>
            {
                if (dataGridView1.SelectedCells.Count > 1)
                {
                    // Keeps only the cells of the column being changed, and none at all when that
                    // DataColumn is read-only.
                    foreach (DataGridViewCell dgvc in dataGridView1.SelectedCells.OfType<DataGridViewCell>().Where(x => !(e.Column.ReadOnly || e.Column.ColumnName != dataGridView1.Columns[x.ColumnIndex].DataPropertyName)))
                    {
                        string colName = dataGridView1.Columns[dgvc.ColumnIndex].Name;
                        switch (colName)
                        {
                            case "大分類":
                                if (!大分類Dic.Contains(e.ProposedValue) || dgvc.Value.Equals(e.ProposedValue)) break;
                                dgvc.Value = e.ProposedValue;
                                break;

                            case "中分類":
                                // The 大分類 is read from the target row, not the edited one, so a
                                // 中分類 is copied only into rows whose 大分類 has it: 中分類 2 chosen
                                // under 大分類 1 skips a row with 大分類 3 unless (3, 2) exists.
                                object a大分類 = dataGridView1["大分類", dgvc.RowIndex].Value;

                                if (!中分類Dic.Contains((a大分類, e.ProposedValue)) || dgvc.Value == e.ProposedValue) break;
                                dgvc.Value = e.ProposedValue;
                                break;

                            case "小分類":
                                object b大分類 = dataGridView1["大分類", dgvc.RowIndex].Value;
                                object b中分類 = dataGridView1["中分類", dgvc.RowIndex].Value;

                                if (!小分類Dic.Contains((b大分類, b中分類, e.ProposedValue)) || dgvc.Value == e.ProposedValue) break;
                                dgvc.Value = e.ProposedValue;
                                break;

                            case "保存期限":
                                if (!保存期限Dic.Contains(e.ProposedValue) || dgvc.Value == e.ProposedValue) break;
                                dgvc.Value = e.ProposedValue;
                                break;

                            default:
                                if (dgvc.Value.Equals(e.ProposedValue)) break;
                                dgvc.Value = e.ProposedValue;
                                break;
                        }
                    }
                }


            };
            // The copy runs inside Disable_OnColumnChanged, the same wrapper the undo-all menu
            // puts around RejectChanges.
            DataTable.Disable_OnColumnChanged(a);
        }

        /// <summary>
        /// Builds a master table for the grid combos: the schema from an empty query, then the 指定なし
        /// rows, then every master row with a display name. Besides the all-DBNull row, 中分類 and 小分類
        /// get a 指定なし row per parent ID; those two tables take three queries and the others two.
        /// </summary>
        private static DataTable GetTable(TableName tableName)
        {
            // LIMIT 0 returns no rows but does give the result's columns and types, which NewRow
            // below relies on.
            DataTable dt = ExecuteQuery($"SELECT * FROM {tableName} Limit 0;");
            DataRow dr = dt.NewRow();

            switch (tableName)
            {
                case TableName.大分類:
                    dr["ID"] = DBNull.Value;
                    dr["Name"] = "指定なし";
                    dt.Rows.Add(dr);
                    break;

                case TableName.中分類:
                    dr = dt.NewRow();
                    dr["ID"] = DBNull.Value;
                    dr["ID2"] = DBNull.Value;
                    dr["Name"] = "指定なし";
                    dt.Rows.Add(dr);

                    // Each distinct 大分類 ID among the 中分類 rows becomes an (ID, null) 指定なし entry,
                    // the choice offered under that 大分類 when no 中分類 is picked.
                    DataTable td = ExecuteQuery($"SELECT * FROM {tableName} GROUP BY ID ORDER BY ID");
                    foreach (DataRow tdr in td.Rows)
                    {
                        dr = dt.NewRow();
                        dr["ID"] = tdr["ID"];
                        dr["ID2"] = DBNull.Value;
                        dr["Name"] = "指定なし";
                        dt.Rows.Add(dr);
                    }
                    break;

                case TableName.小分類:
                    dr = dt.NewRow();
                    dr["ID"] = DBNull.Value;
                    dr["ID2"] = DBNull.Value;
                    dr["ID3"] = DBNull.Value;
                    dr["Name"] = "指定なし";
                    dt.Rows.Add(dr);

                    // Only ID is copied, so several (ID, ID2) groups with the same ID give
                    // duplicate (ID, null, null) rows; OnHandleCreated removes them.
                    DataTable td2 = ExecuteQuery($"SELECT * FROM {tableName} GROUP BY ID, ID2 ORDER BY ID, ID2, ID3");
                    foreach (DataRow tdr in td2.Rows)
                    {
                        dr = dt.NewRow();
                        dr["ID"] = tdr["ID"];
                        dr["ID2"] = DBNull.Value;
                        dr["ID3"] = DBNull.Value;
                        dr["Name"] = "指定なし";
                        dt.Rows.Add(dr);
                    }
                    break;

                default:
                    dr["ID"] = DBNull.Value;
                    dr["Name"] = "指定なし";
                    dt.Rows.Add(dr);
                    break;

            }

            string Sort;
            switch (tableName)
            {
                case TableName.中分類:
                    Sort = " ORDER BY ID, ID2";
                    break;
                case TableName.小分類:
                    Sort = " ORDER BY ID, ID2, ID3";
                    break;
                default:
                    Sort = " ORDER BY ID";
                    break;
            }

            // The master rows follow the 指定なし rows in the ORDER BY chosen above.
            DataTable dt2 = ExecuteQuery($"SELECT * FROM {tableName}{Sort}");
            foreach (DataRow r in dt2.Rows)
            {
                dr = dt.NewRow();
                dr["ID"] = r["ID"];

                switch (tableName)
                {
                    case TableName.中分類:
                        dr["ID2"] = r["ID2"];
                        // Display names start with the lowest code: a 中分類 with ID2 3 and Name "A"
                        // shows as "3:A"; 小分類 uses ID3, 大分類 uses ID, and 保存年 shows the name alone.
                        dr["Name"] = r["ID2"]?.ToString() + ":" + r["Name"];
                        break;

                    case TableName.小分類:
                        dr["ID2"] = r["ID2"];
                        dr["ID3"] = r["ID3"];
                        dr["Name"] = r["ID3"]?.ToString() + ":" + r["Name"];
                        break;

                    case TableName.保存年:
                        dr["Name"] = r["Name"].ToString();
                        break;

                    default:
                        dr["Name"] = r["ID"]?.ToString() + ":" + r["Name"];
                        break;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        /// <summary>
        /// Runs DataTableIni on a pool thread so the 文書 query does not block the UI; the grid work
        /// inside it is sent back to the UI thread.
        /// </summary>
        private async Task DataTableIniAsync(CancellationToken token)
        {
            await Task.Run(() => { DataTableIni(token); }, token);
        }

        /// <summary>
        /// Loads the selected year's rows, ordered by 年度 and then 文書番号 and 枝番 descending, into
        /// DataTable and the BindingSource, then rebuilds and binds the grid columns on the UI
        /// thread.
        /// </summary>
        [SuppressMessage("Reliability", "CA2012:#.をアクティブ化", Justification = "対処不要のため")]
        private void DataTableIni(CancellationToken token)
        {
            // SELECT rowid, * puts rowid first, and Cmd_Enter_Click uses that first column as the
            // key for UPDATE and DELETE.
            DataTable = ExecuteQuery($"SELECT rowid, * FROM 文書 WHERE 年度 IN({Nendo}) ORDER BY 年度, 文書番号 DESC, 枝番 DESC");
            DataTable.TableName = "文書";
            BindingSource.DataSource = DataTable;

            Action Ini = () =>
            {
                //列(Column)をクリアしてから登録
                dataGridView1.AutoGenerateColumns = false;

                try
                {
                    dataGridView1.Columns.Clear();
                    foreach (DataGridViewColumn Column in DataGridViewColumns)
                    {
                        // Marks the F1-enabled columns; 題名, for example, becomes "題名 (*)".
                        if (F1_ColumnNames.Contains(Column.Name)) Column.HeaderText = Column.Name + " (*)";
                        dataGridView1.Columns.Add(Column);

                        Console.WriteLine("{0}", Column.HeaderText);
                    }
                }
                catch (AggregateException)
                {
                    throw;
                }

                // The grid is hidden while it is bound and DgvIni styles every column, so it is
                // not redrawn after each step.
                dataGridView1.SuspendLayout();
                dataGridView1.Visible = false;

                dataGridView1.DataSource = BindingSource;

                DgvIni(token);

                dataGridView1.Visible = true;
                dataGridView1.ResumeLayout();
            };

            // DataTableIniAsync calls this from a pool thread, so the grid work is marshalled with
            // Invoke, which waits until it has run.
            if (InvokeRequired)
                Invoke(Ini);
            else
                Ini();
        }

        /// <summary>
        /// Adds the five years before the selected one, so switching CmbNendo among them only
        /// changes the filter; the year combo is enabled only after this has finished.
        /// </summary>
        private async Task DataTableIni2Async(CancellationToken token)
        {
            // Range(start, count): for Nendo 2024 it gives 2019 to 2023, since the selected year
            // itself is already loaded.
            IEnumerable<int> NendoList = Enumerable.Range(Nendo - 5, 5);

            DataTable dt2 = await Task.Run(() => { return ExecuteQuery("SELECT rowid, * FROM 文書 WHERE 年度 IN (" + String.Join(",", NendoList) + ") ORDER BY 年度, 文書番号 DESC, 枝番 DESC"); }, token);
            // Merge appends the earlier years' rows to the bound DataTable; the 年度 filter keeps
            // them hidden until their year is picked.
            DataTable.Merge(dt2);


            //保存年がマスターにない場合の処理
            Dictionary<string, string> 保存期限DataDic = 保存年.AsEnumerable().ToDictionary(ID => ID["ID"].ToString(), Name => Name["Name"].ToString());
            foreach (DataRow r in dt2.AsEnumerable().Where(x => !保存期限DataDic.ContainsKey(x["保存期限"].ToString())))
            {
                r["保存期限"] = DBNull.Value;
            }

            DataDicIni();
            // Enabling CmbNendo touches a control, so it goes through Invoke when this method
            // continues on another thread.
            Action a = () => { CmbNendo.Enabled = true; };
            if (InvokeRequired)
                Invoke(a);
            else
                a?.Invoke();
        }

        /// <summary>年度ごとの行（画面にある行すべて：CSV取込で加えた行を含み、削除した行を除く）</summary>
        private void DataDicIni() => DataDic = DataTable.AsEnumerable().Where(x => x.RowState != DataRowState.Deleted).ToLookup(x => long.Parse(x["年度"].ToString()));

        /// <summary>
        /// Shared handler for the year combo, AND/OR, the extract options, the number range and the
        /// search text: it reads the year, colours the header (dark for the current fiscal year)
        /// and re-runs TextSerch. Switching a radio pair fires it twice, once per button, and the
        /// second search cancels the first.
        /// </summary>
        private async void Common_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (!int.TryParse(((CommonComboBoxItem)CmbNendo.SelectedItem).Value, out Nendo)) return;

            try
            {
                if (Nendo == DateTime.Today.ToSeirekiNendo())
                {
                    lbl_Title.BackColor = Color.MidnightBlue;
                    LblNendo.BackColor = Color.MidnightBlue;
                    LblCount.BackColor = Color.MidnightBlue;
                }
                else
                {
                    lbl_Title.BackColor = Color.LightSteelBlue;
                    LblNendo.BackColor = Color.LightSteelBlue;
                    LblCount.BackColor = Color.LightSteelBlue;
                }

                // A search replaced by a newer one ends with TaskCanceledException from its
                // cancelled continuation; that case is only logged, while any other error is
                // shown.
                await TextSerch();
            }
            catch (TaskCanceledException ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Splits the search text into terms, scans the selected year's rows on a worker thread and
        /// stores the 文書番号 of matches in NoList, then applies the filter on the UI thread. With no
        /// terms, or no rows for the year, it clears the hits and filters straight away.
        /// </summary>
        private async Task TextSerch()
        {
            if (!int.TryParse(((CommonComboBoxItem)CmbNendo.SelectedItem).Value, out int Nendo)) return;
            // Cancels the search still running, if any, and gives this one a fresh token; the
            // cancelled scan sees its token and leaves, which releases LockObject for this one.
            if (Cts == null) Cts = new CancellationTokenSource();
            else
            {
                Cts?.Cancel();
                Cts = new CancellationTokenSource();
            }
            CancellationToken token = Cts.Token;

            // Commas, full-width spaces, 、 and full-width commas all count as separators, so
            // "会議、東京" becomes the terms 会議 and 東京. Empty pieces from doubled separators are
            // skipped below.
            string TargetStr = TxtSerch.Text.Replace(",", " ").Replace("　", " ").Replace("、", " ").Replace("，", " ");

            lock (LockObject)
            {
                JyoukenList.Clear();

                string[] strAry = TargetStr.Split(' ');
                for (int i = 0; i < strAry.Length; i++)
                {
                    string jyouken = strAry[i];
                    if (string.IsNullOrWhiteSpace(jyouken)) continue;
                    JyoukenList.Add(jyouken);
                }
            }

            // DataDic is rebuilt first, so rows added by CSV import are searched and deleted rows
            // are not.
            DataDicIni();
            // With no terms, or a year without rows, there is nothing to match: the hits are
            // cleared under the lock and SetRowfilter shows every row of the year that passes the
            // other filters.
            if (!JyoukenList.Any() || !DataDic.Contains(Nendo))
            {
                Cts?.Dispose();
                Cts = null;
                lock (LockObject) NoList.Clear();
                SetRowfilter();
                return;
            }

            // Same number range as in SetRowfilter: a failed TryParse leaves 0, so a blank minimum
            // means 0 and a blank maximum int.MaxValue, and a range entered as 30 to 10 is swapped
            // to 10 to 30.
            int Min = 0;
            int Max = int.MaxValue;
            if (int.TryParse(TxtMin.Text, out Min) || int.TryParse(TxtMax.Text, out _))
            {
                if (!int.TryParse(TxtMax.Text, out Max)) Max = int.MaxValue;
                if (Min > Max)
                {
                    int Min2 = Min;
                    Min = Max;
                    Max = Min2;
                }
            }

            await Task.Run(() =>
            {
                // A newer search waits here until this one has seen its cancellation, so the two never
                // read the terms or write the hits at the same time.
                lock (LockObject)
                {
                    NoList.Clear();

                    if (!DataDic.Contains(Nendo)) return;
                    foreach (DataRow r in DataDic[Nendo])
                    {
                        if (token.IsCancellationRequested) return;


                        // AND starts true and needs every term to hit (flg &= flg2); OR starts
                        // false and needs one hit (flg |= flg2). With terms A and B, a row
                        // containing only A passes under OR but not under AND.
                        bool flg = RdAnd.Checked;
                        bool flg2;

                        foreach (string jyouken in JyoukenList)
                        {
                            flg2 = false;
                            foreach (string Column in SerchDataColumnList[SerchID])
                            {
                                if (token.IsCancellationRequested) return;

                                // Blank columns are skipped, and a row whose 文書番号 lies outside the
                                // range never matches, so every hit is also inside the range.
                                if (r.RowState != DataRowState.Deleted && r.RowState != DataRowState.Detached && !string.IsNullOrWhiteSpace(r[Column].ToString()))
                                {
                                    //番号範囲を指定
                                    int.TryParse(r["文書番号"].ToString(), out int No);
                                    // An unparseable 文書番号 counts as 0, which lies inside the
                                    // default range of 0 to int.MaxValue.
                                    if (No < Min || No > Max) continue;

                                    if (StringUtils.ContainsIgnoreCaseWidth(r[Column].ToString(), jyouken))
                                    {
                                        flg2 = true;
                                        break;
                                    }
                                }
                            }
                            if (RdAnd.Checked)
                                flg &= flg2;
                            else
                                flg |= flg2;
                        }

                        if (flg)
                        {
                            // The hit is stored as its 文書番号, so the filter shows every 枝番 row that
                            // shares that number.
                            NoList.Add(int.Parse(r["文書番号"].ToString()));
                        }
                    }
                }
                if (token.IsCancellationRequested) return;
            }, token).ContinueWith(task =>
            {
                // Runs on the UI thread, and only when the scan completed without being cancelled;
                // a replaced search never gets here, so it cannot apply stale hits or dispose the
                // newer Cts.
                if (!token.IsCancellationRequested)
                {
                    if (task.IsCompleted)//Task完了
                    {
                        foreach (var strTxt in JyoukenList) Console.WriteLine(string.Format("TASKID:{0} {1}", task.Id, strTxt));
                        SetRowfilter();
                        Cts?.Dispose();
                        Cts = null;
                    }
                }
            }, token, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Builds the BindingSource filter from the year, the number range, the hits and the
        /// checked extract option, then re-applies the combo lists and updates the count. Example:
        /// year 2024, range 10 to 20, hits 12 and 15, 出張 checked: 年度 = 2024 And (文書番号 &gt;= 10 And
        /// 文書番号 &lt;= 20) And 文書番号 IN(12,15) And (Not 出張日付1 Is Null Or …).
        /// </summary>
        private void SetRowfilter()
        {
            if (!int.TryParse(((CommonComboBoxItem)CmbNendo.SelectedItem).Value, out int Nendo)) return;

            FilterStr = $"年度 = {Nendo}";

            //番号範囲を指定（逆の範囲は入れ替える。TextSerch と同じ）
            if (int.TryParse(TxtMin.Text, out int Min) || int.TryParse(TxtMax.Text, out int Max))
            {
                if (!int.TryParse(TxtMax.Text, out Max)) Max = int.MaxValue;
                if (Min > Max) (Min, Max) = (Max, Min);
                FilterStr += $" And (文書番号 >= {Min} And 文書番号 <= {Max})";
            }

            lock (LockObject)
            {
                //検索語があれば該当した番号だけ（該当なしは0件）
                if (JyoukenList.Any())
                {
                    FilterStr += NoList.Count > 0 ? " And 文書番号 IN(" + string.Join(",", NoList) + ")" : " And 1 = 0";
                }
            }

            // Only the first checked button counts: RdNon adds nothing, 回答期限 keeps rows due today
            // or later, and 出張 keeps rows with any of the four 出張日付 set.
            foreach (Control c in GbFilter.Controls)
            {
                if (c is RadioButton r)
                {
                    if (r.Checked)
                    {
                        switch (r.Name)
                        {
                            case "RdNon":
                                break;
                            case "Rd回答期限":
                                FilterStr += " And 回答期限 >= '" + DateTime.Today.ToSQLiteDateString() + "'";
                                break;
                            case "Rd出張":
                                FilterStr += " And (Not 出張日付1 Is Null Or Not 出張日付2 Is Null Or Not 出張日付3 Is Null Or Not 出張日付4 Is Null)";
                                break;
                        }
                        break;
                    }
                }
            }


            // Setting the filter rebuilds the grid rows, so DataSourceIni below must give each new
            // row its combo lists again.
            BindingSource.Filter = FilterStr;

            //表示調整
            DataSourceIni();

            // The first figure counts distinct 文書番号 hits, not rows: two matching rows that share
            // number 12 show as 1 while the grid shows both. The second figure counts every row of
            // the year.
            if (DataDic.Contains(Nendo))
                LblCount.Text = $"検索件数：{NoList.Count():N0} / {DataDic[Nendo].Count():N0} 件";
            else
                LblCount.Text = $"検索件数：{0} / {0} 件";
        }

        /// <summary>
        /// Applies fonts, the highlight style and each column's width, visibility, read-only flag
        /// and alignment, then the display order and frozen columns. It runs at load and again when
        /// either of two display menu items is toggled, and stops early once the token is
        /// cancelled.
        /// </summary>
        private void DgvIni(CancellationToken token)
        {
            //列名
            Dictionary<string, (string 列名, bool 表示, int 幅, bool 編集)> ColumnName = GetDgvColumnName();

            //中央寄せで表示する列
            Dictionary<string, (int DisplayIndex, bool Frozen)> CenterAlignment = new Dictionary<string, (int DisplayIndex, bool Frozen)>()
            {
                { "文書番号", (0, false) },
                { "枝番", ( 1, false ) },
                { "受付日付", ( 2, false ) },
                { "配布先", ( 3, false ) },
                { "配布日付", ( 4, false ) },
                { "題名", ( 5, true ) }
            };

            var dgv = dataGridView1;
            dgv.Font = new Font("MS UI Gothic", 11);
            dgv.AlternatingRowsDefaultCellStyle.Font = dgv.Font;
            dgv.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

            // Copy of the default style with a pink background; dataGridView1_CellFormatting hands
            // it to cells that contain a search term.
            HighlightCellStyle = new DataGridViewCellStyle(dgv.DefaultCellStyle)
            {
                BackColor = Color.FromArgb(255, 228, 241),
                ForeColor = Color.Black,
                Font = new Font(dgv.Font.FontFamily, dgv.Font.Size, FontStyle.Regular)
            };

            foreach (DataGridViewColumn col in dgv.Columns)
            {
                if (token.IsCancellationRequested) return;

                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                if (ColumnName.ContainsKey(col.Name))
                {
                    // The fourth tuple item sets ReadOnly; GetDgvColumnName gives true only for
                    // 文書番号 and 枝番.
                    col.ReadOnly = ColumnName[col.Name].編集;
                    col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.BottomCenter;
                    col.Visible = ColumnName[col.Name].表示;
                    col.Width = Math.Max(ColumnName[col.Name].幅, col.MinimumWidth);
                }

                // Mono leaves ValueType null on bound columns added by hand; .NET takes it from the data.
                col.ValueType ??= DataTable.Columns[col.DataPropertyName]?.DataType;
                // Alignment follows the data type: numbers right, dates centred, text and anything
                // else left.
                switch (col.ValueType.Name)
                {
                    case "Int32":
                    case "Int64":
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        break;
                    case "String":
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        break;
                    case "DateTime":
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        break;
                    default:
                        col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        break;
                }
            }

            // Places 文書番号, 枝番, 受付日付, 配布先, 配布日付 and 題名 at display positions 0 to 5. Freezing 題名
            // also keeps the five columns to its left fixed, since DataGridView freezes every
            // column before a frozen one.
            foreach (KeyValuePair<string, (int DisplayIndex, bool Frozen)> Column in CenterAlignment)
            {
                if (token.IsCancellationRequested) return;
                DataGridViewEx.表示位置設定(dgv.Columns[Column.Key], Column.Value.DisplayIndex);
                if (Column.Value.Frozen)
                    dgv.Columns[Column.Key].Frozen = 題名で固定するToolStripMenuItem.Checked;
                else
                    dgv.Columns[Column.Key].Frozen = false;
            }

            // When 題名 is not frozen, 枝番 at position 1 is, which keeps 文書番号 and 枝番 on screen while
            // scrolling.
            if (!題名で固定するToolStripMenuItem.Checked)
                dgv.Columns["枝番"].Frozen = true;

            DataSourceIni();
        }

        /// <summary>
        /// Runs over the rows the grid shows and gives each its 中分類 and 小分類 list; it is needed
        /// after any filtering, rebinding or AcceptChanges that recreates grid rows.
        /// </summary>
        private void DataSourceIni()
        {
            //データグリッドビューの大分類を参照して、中分類と小分類のデータソースを変更
            foreach (DataGridViewRow dr in dataGridView1.Rows)
            {
                Set中分類DataSource(dr.Index);
                Set小分類DataSource(dr.Index);
            }
        }

        /// <summary>
        /// Per column: header text, visible flag, width, and the flag DgvIni puts into ReadOnly.
        /// The two sets differ only in visibility: the all-items set shows nearly every column, the
        /// short one only the number, 受付日付, 題名, 出会者, 配布先 and 配布日付 columns.
        /// </summary>
        private Dictionary<string, (string 列名, bool 表示, int 幅, bool 編集)> GetDgvColumnName()
        {
            if (!すべての項目を表示するToolStripMenuItem.Checked)
            {
                return new Dictionary<string, (string 列名, bool 表示, int 幅, bool 編集)>()
                {
                    { "rowid", ("rowid", false, 0, false)},
                    { "年度", ("年度", false, 0, false)},
                    { "発行番号", ("発行番号", false, 120, false) },
                    { "発行日付", ("発行\n日付", false, 90, false)},
                    { "受付日付", ("受付日付", true, 120, false) },
                    { "文書番号", ("No", true, 50, true) },
                    { "枝番", ("枝番", true, 50, true) },
                    { "発送日付", ("発送日付", false, 120, false) },
                    { "発信人", ("発信人", false, 150, false) },
                    { "受信人", ("受信人", false, 150, false) },
                    { "題名", ("題　名", true, 280, false) },
                    { "大分類", ("大分類", false, 120, false) },
                    { "中分類", ("中分類", false, 120, false) },
                    { "小分類", ("小分類", false, 120, false) },
                    { "保存期限", ("保存", false, 120, false) },
                    { "回答期限", ("回答期限", false, 120, false) },
                    { "出張日付1", ("出張日", false, 120, false) },
                    { "記号1", ("区分", false, 30, false) },
                    { "出張日付2", ("出張日", false, 120, false) },
                    { "記号2", ("区分", false, 30, false) },
                    { "出張日付3", ("出張日", false, 120, false) },
                    { "記号3", ("区分", false, 30, false) },
                    { "出張日付4", ("出張日", false, 120, false) },
                    { "開催地", ("開催地", false, 200, false) },
                    { "場所", ("場　所", false, 200, false) },
                    { "出会者1", ("出会者", true, 100, false) },
                    { "出会者2", ("出会者", true, 100, false) },
                    { "配布先", ("配布先", true, 80, false) },
                    { "その他", ("その他", false, 200, false) },
                    { "備考", ("備　考", false, 200, false) },
                    { "配布日付", ("配布日付", true, 120, false) },
                    { "発送方法", ("発送方法", false, 80, false) },
                    { "刊行物", ("刊行物", false, 80, false) },
                    { "flnm", (" ", false, 30, false)},
                    { "伺い内容", ("伺い内容", false, 300, false) },
                };
            }
            else
            {
                return new Dictionary<string, (string 列名, bool 表示, int 幅, bool 編集)>()
                {
                    { "rowid", ("rowid", false, 0, false)},
                    { "年度", ("年度", false, 0, false)},
                    { "発行番号", ("発行番号", true, 120, false) },
                    { "発行日付", ("発行\n日付", true, 90, false)},
                    { "受付日付", ("受付日付", true, 120, false) },
                    { "文書番号", ("No", true, 50, true) },
                    { "枝番", ("枝番", true, 50, true) },
                    { "発送日付", ("発送日付", true, 120, false) },
                    { "発信人", ("発信人", true, 150, false) },
                    { "受信人", ("受信人", true, 150, false) },
                    { "題名", ("題　名", true, 280, false) },
                    { "大分類", ("大分類", true, 120, false) },
                    { "中分類", ("中分類", true, 120, false) },
                    { "小分類", ("小分類", true, 120, false) },
                    { "保存期限", ("保存", true, 120, false) },
                    { "回答期限", ("回答期限", true, 120, false) },
                    { "出張日付1", ("出張日", true, 120, false) },
                    { "記号1", ("区分", true, 30, false) },
                    { "出張日付2", ("出張日", true, 120, false) },
                    { "記号2", ("区分", true, 30, false) },
                    { "出張日付3", ("出張日", true, 120, false) },
                    { "記号3", ("区分", true, 30, false) },
                    { "出張日付4", ("出張日", true, 120, false) },
                    { "開催地", ("開催地", true, 200, false) },
                    { "場所", ("場　所", true, 200, false) },
                    { "出会者1", ("出会者", true, 100, false) },
                    { "出会者2", ("出会者", true, 100, false) },
                    { "配布先", ("配布先", true, 80, false) },
                    { "その他", ("その他", true, 200, false) },
                    { "備考", ("備　考", true, 200, false) },
                    { "配布日付", ("配布日付", true, 120, false) },
                    { "発送方法", ("発送方法", true, 80, false) },
                    { "刊行物", ("刊行物", false, 80, false) },
                    { "flnm", (" ", false, 30, false)},
                    { "伺い内容", ("伺い内容", true, 300, false) },
                };
            }
        }

        /// <summary>
        /// Gives one row's 中分類 cell the view for the row's 大分類. A 大分類 that is not among the keys is
        /// first reset to DBNull, so the cell then offers the DBNull list; the source is assigned
        /// only when it differs.
        /// </summary>
        private void Set中分類DataSource(int RowIndex)
        {
            DataGridViewRow dr = dataGridView1.Rows[RowIndex];
            object 大分類ID = dr.Cells["大分類"].Value;
            DataGridViewComboBoxCellEx DGVC_中分類 = (DataGridViewComboBoxCellEx)dr.Cells["中分類"];
            中分類CellList.Add(DGVC_中分類);

            if (!中分類DataViewDic.ContainsKey(大分類ID))
            {
                dr.Cells["大分類"].Value = DBNull.Value;
                大分類ID = DBNull.Value;
            }

            if (!(中分類DataViewDic[大分類ID].Equals(DGVC_中分類.DataSource)))
            {
                DGVC_中分類.DataSource = 中分類DataViewDic[大分類ID];
            }
        }

        /// <summary>
        /// Does the same for 小分類, keyed by the (大分類, 中分類) pair. When the pair is not a key, both
        /// cells are set to DBNull: 大分類 1 with a 中分類 9 that has no entry falls back to the
        /// all-DBNull list.
        /// </summary>
        private void Set小分類DataSource(int RowIndex)
        {
            DataGridViewRow dr = dataGridView1.Rows[RowIndex];
            object 大分類ID = dr.Cells["大分類"].Value;
            object 中分類ID = dr.Cells["中分類"].Value;
            DataGridViewComboBoxCellEx DGVC_小分類 = (DataGridViewComboBoxCellEx)dr.Cells["小分類"];
            小分類CellList.Add(DGVC_小分類);

            if (!小分類DataViewDic.ContainsKey((大分類ID, 中分類ID)))
            {
                if (dr.Cells["大分類"].Value != DBNull.Value) dr.Cells["大分類"].Value = DBNull.Value;
                大分類ID = DBNull.Value;

                if (dr.Cells["中分類"].Value != DBNull.Value) dr.Cells["中分類"].Value = DBNull.Value;
                中分類ID = DBNull.Value;
            }

            if (!(小分類DataViewDic[(大分類ID, 中分類ID)].Equals(DGVC_小分類.DataSource)))
            {
                DGVC_小分類.DataSource = 小分類DataViewDic[(大分類ID, 中分類ID)];
            }
        }

        /// <summary>
        /// With highlighting on and terms present, a cell whose formatted value contains any term
        /// gets HighlightCellStyle, using the same match test as TextSerch; every other cell gets
        /// its column's inherited style.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            if (!ハイライト表示を行うToolStripMenuItem.Checked)
            {
                e.CellStyle = dgv.Columns[e.ColumnIndex].InheritedStyle;
                return;
            }

            if (!JyoukenList.Any())
            {
                e.CellStyle = dgv.Columns[e.ColumnIndex].InheritedStyle;
                return;
            }

            bool r = false;
            foreach (string jyouken in JyoukenList)
            {
                if (StringUtils.ContainsIgnoreCaseWidth(e.Value?.ToString(), jyouken))
                {
                    // HighlightCellStyle is one shared object, so its alignment is set to this
                    // column's before each use; otherwise a cell would show the alignment of the
                    // last column highlighted.
                    e.CellStyle = HighlightCellStyle;
                    e.CellStyle.Alignment = dgv.Columns[e.ColumnIndex].InheritedStyle.Alignment;
                    r = true;
                    break;
                }
            }
            if (!r) e.CellStyle = dgv.Columns[e.ColumnIndex].InheritedStyle;
        }

        private void CmdClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Applies a font chosen in a dialog to the grid and rebuilds the highlight style from it,
        /// in bold white on CadetBlue.
        /// </summary>
        private void BtnFont_Click(object sender, EventArgs e)
        {
            FontDialog fontDialog1 = new FontDialog
            {
                ShowColor = false,
                Font = dataGridView1.Font,
                AllowVerticalFonts = false
            };

            if (fontDialog1.ShowDialog() != DialogResult.Cancel)
            {
                var dgv = dataGridView1;
                dgv.Font = fontDialog1.Font;
                HighlightCellStyle = new DataGridViewCellStyle(dgv.DefaultCellStyle)
                {
                    BackColor = Color.CadetBlue,
                    ForeColor = Color.White,
                    Font = new Font(dgv.Font.FontFamily, dgv.Font.Size, FontStyle.Bold)
                };
            }
        }

        /// <summary>
        /// Entering a text box selects its text; entering TxtSerch also brings the search-item
        /// chooser to the front and shows it.
        /// </summary>
        private void Common_Enter(object sender, EventArgs e)
        {
            if (!(sender is TextBox t)) return;
            t.SelectAll();
            if (t.Equals(TxtSerch))
            {
                PanelAssist.BringToFront();
                PanelAssist.Visible = true;
            }
        }

        /// <summary>
        /// Clear button of TxtSerch: empties the hits, refilters and returns focus to the box.
        /// </summary>
        private void BtnClear_Click(object sender, EventArgs e)
        {
            NoList.Clear();
            SetRowfilter();
            TxtSerch.Select();
        }

        /// <summary>
        /// Closing is refused while a save runs; unsaved edits trigger a question, and they are
        /// rejected when the user chooses to close anyway.
        /// </summary>
        [SuppressMessage("Reliability", "CA2012:#.をアクティブ化", Justification = "対処不要のため")]
        private void FormSerch_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!(DBUpdateTask?.IsCompleted ?? true))
            {
                MessageBox.Show("データベース登録中です。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
                return;
            }

            // Validate commits the cell being edited, so its value counts in GetChanges.
            Validate();
            if ((DataTable?.GetChanges()) != null)
            {
                if (MessageBox.Show("データの変更がありますが、登録されていません。\n\n終了しますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    DataTable.RejectChanges();
                }
            }

            // A search or load still running is stopped only once the screen is to close, after
            // the question on unsaved changes.
            if (!(Cts is null))
            {
                Cts.Cancel();
                return;
            }

            foreach (DataGridViewColumn Column in dataGridView1.Columns)
            {
                dataGridView1.Columns[Column.Index].Frozen = false;
            }

            DBUpdateTask?.Dispose();
            DBUpdateTask = null;
        }

        private void FormSerch_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Marks the selected rows as Deleted in DataTable; nothing leaves the database until 登録,
        /// where MakeSQL turns them into DELETE statements.
        /// </summary>
        private void Cmd_Delete_Click(object sender, EventArgs e)
        {
            // Acts only when whole rows are selected; a selection of single cells deletes nothing.
            if (dataGridView1.SelectedRows.Count == 0) return;

            if (MessageBox.Show("データを削除します。", "質問", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

            //行のデータを削除（Mono の Rows.Remove はバインドされたデータを削除しない）
            foreach (DataRowView r in dataGridView1.SelectedRows.Cast<DataGridViewRow>().Select(x => x.DataBoundItem).ToList())
            {
                r.Delete();
            }
        }

        private void Cmd_Cancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves all pending changes: builds the SQL, runs it as DBUpdateTask, reads back the
        /// rowids of added rows, then accepts the changes and restores the grid position. On
        /// failure the changes stay pending, so the save can be repeated.
        /// </summary>
        [SuppressMessage("Reliability", "CA2012:#.をアクティブ化", Justification = "対処不要のため")]
        private async void Cmd_Enter_Click(object sender, EventArgs e)
        {
            // Validate commits the open cell edit, so it is part of the changes checked and saved.
            Validate();
            if (DataTable.GetChanges() is null)
            {
                _ = MessageBox.Show("更新されたデータがありません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (DataTable.HasErrors)
            {
                _ = MessageBox.Show("エラーデータを修正してください。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                // The table name 文書 comes from DataTableIni, and the key is the first column,
                // rowid, from its SELECT rowid, *.
                MakeSQL msql = new MakeSQL(DataTable.TableName, DataTable.Columns[0].ColumnName);
                IEnumerable<string> SQLList = await msql.GetSQL(DataTable);
                DBUpdateTask = ExecuteNonQueryAsync(SQLList);

                // DBUpdateTask is set while this await is pending, so FormSerch_FormClosing
                // refuses to close while the statements run.
                await DBUpdateTask;

                //追加した行の rowid を取得（続けて更新・削除できるように）
                using var cn = new System.Data.SQLite.SQLiteConnection(GetConnectionString());
                cn.Open();
                using var cmd = new System.Data.SQLite.SQLiteCommand("SELECT max(rowid) FROM 文書 WHERE 年度 = @年度 AND 文書番号 = @文書番号 AND 枝番 IS @枝番", cn);
                // Rows are still in the Added state here, which is why this runs before
                // AcceptChanges; IS also matches a null 枝番, so a row without 枝番 still finds its
                // rowid.
                foreach (DataRow r in DataTable.Select(null, null, DataViewRowState.Added))
                {
                    cmd.Parameters.Clear();
                    foreach (string key in new[] { "年度", "文書番号", "枝番" }) cmd.Parameters.AddWithValue("@" + key, r[key]);
                    r["rowid"] = cmd.ExecuteScalar();
                }
            }
            catch (Exception ex)
            {
                DBUpdateTask?.Dispose();
                DBUpdateTask = null;
                MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }



            // The grid may show no row (a search with no hit, every shown row deleted): no cell to return to.
            int clmIndex = CurrentCell?.ColumnIndex ?? -1;
            int rowIndex = CurrentCell?.RowIndex ?? -1;

            // The scroll position is taken before AcceptChanges, which drops deleted rows and can
            // rebuild the grid rows.
            int scrollIdx = dataGridView1.FirstDisplayedScrollingRowIndex;
            DataTable.AcceptChanges();
            DataSourceIni();
            if (rowIndex >= 0)
            {
                dataGridView1.FirstDisplayedScrollingRowIndex = scrollIdx;
                dataGridView1.CurrentCell = dataGridView1[clmIndex, rowIndex];
            }
            MessageBox.Show("登録しました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Ctrl+V pastes, Delete empties the selected cells, and F1 opens the input panel for the
        /// current column.
        /// </summary>
        [SuppressMessage("Reliability", "CA2012:#.をアクティブ化", Justification = "対処不要のため")]
        private async void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.V)
                {
                    Paste();
                    e.Handled = true;
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Delete:
                        Delete();
                        e.Handled = true;
                        break;

                    case Keys.F1:
                        await PanelOpen();
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the input panel beside the current cell for the nine F1 columns. The five named
        /// columns use their own master table (定型区分CD 0), while 題名, その他 and the two 出会者 columns use
        /// 定型文 rows with ID 1, 2 and 3; any other column does nothing.
        /// </summary>
        [SuppressMessage("Reliability", "CA2012:#.をアクティブ化", Justification = "対処不要のため")]
        private async Task PanelOpen()
        {
            string column = dataGridView1.Columns[CurrentCell.ColumnIndex].Name;
            int columnIndex = CurrentCell.ColumnIndex;
            int RowIndex = CurrentCell.RowIndex;

            int MasterList;

            switch (column)
            {
                case "配布先":
                case "発信人":
                case "受信人":
                case "開催地":
                case "場所":
                    MasterList = 0;
                    Panel.Title = column;
                    break;

                case "題名":
                    MasterList = 1;
                    Panel.Title = column;
                    break;

                case "その他":
                    MasterList = 2;
                    Panel.Title = "摘要";
                    break;

                case "出会者1":
                case "出会者2":
                    MasterList = 3;
                    Panel.Title = column;

                    break;

                default:
                    return;
            }


            Panel.Sender = dataGridView1;
            Panel.ConnectionString = GetConnectionString();
            Panel.定型区分CD = MasterList;
            Panel.Size = new Size(400, dataGridView1.Height);//パネルのサイズを変更

            if (MasterList == 0)
            {
                switch (column)
                {
                    case "配布先":
                        Panel.DataTable = new DataView(await SelectDB_WhereAsync(DBName.配布先, null, "ID")).ToTable();
                        break;
                    case "発信人":
                        Panel.DataTable = new DataView(await SelectDB_WhereAsync(DBName.発信人, null, "ID")).ToTable();
                        break;
                    case "受信人":
                        Panel.DataTable = new DataView(await SelectDB_WhereAsync(DBName.受信人, null, "ID")).ToTable();
                        break;
                    case "開催地":
                        Panel.DataTable = new DataView(await SelectDB_WhereAsync(DBName.開催地, null, "ID")).ToTable();
                        break;
                    case "場所":
                        Panel.DataTable = new DataView(await SelectDB_WhereAsync(DBName.場所, null, "ID")).ToTable();
                        break;
                }
            }
            else
            {
                // Loads the 定型文 rows of the chosen 定型区分CD, ordered by ID2.
                Panel.DataTable = new DataView(await SelectDB_WhereAsync(DBName.定型文, "ID = " + MasterList.ToString(), "ID2")).ToTable();
            }


            Rectangle cellRect = dataGridView1.GetCellDisplayRectangle(columnIndex, RowIndex, false);
            Point p = dataGridView1.Location;

            // The panel opens to the right of the cell when it fits in the client area, otherwise
            // to its left. Example: grid at x 12, cell at 500 and 100 wide, panel 400: 12 + 500 +
            // 100 + 400 = 1012 < 1284, so it opens at x 612.
            if (p.X + cellRect.Location.X + cellRect.Width + Panel.Width < ClientSize.Width)
            {
                Panel.Location = new Point(p.X + cellRect.Location.X + cellRect.Width, p.Y);
            }
            else
            {
                Panel.Location = new Point((p.X + cellRect.Location.X) - Panel.Width, p.Y);
            }

            Panel.BringToFront();
            Panel.Visible = true;
        }


        private DataGridViewCell CurrentCell => dataGridView1.CurrentCell;

        /// <summary>
        /// Writes the first clipboard field into each selected editable cell; the four combo
        /// columns take it only in the current cell's column, so a pasted code does not spread into
        /// other lookup columns.
        /// </summary>
        [SuppressMessage("Reliability", "CA2012:#.をアクティブ化", Justification = "対処不要のため")]
        private void Paste()
        {
            if (SelectedCellsCount > 0)
            {
                HashSet<string> ColumnNames = new HashSet<string>() { "大分類", "中分類", "小分類", "保存期限" };
                // Splitting on tab, CR and LF makes tsvData[0] the first field of the first line:
                // "A\tB\r\nC" gives "A", and only that value is pasted.
                string[] tsvData = Clipboard.GetText().Split('\t', '\r', '\n');
                foreach (DataGridViewCell dgvc in dataGridView1.SelectedCells.OfType<DataGridViewCell>().Where(x => !x.ReadOnly && ((CurrentCell?.ColumnIndex ?? -1) == x.ColumnIndex || !ColumnNames.Contains(dataGridView1.Columns[x.ColumnIndex].Name))))
                {
                    // A blank first field empties the cells instead of writing text.
                    if (string.IsNullOrWhiteSpace(tsvData[0]))
                    {
                        if (dgvc.Value != DBNull.Value) dgvc.Value = DBNull.Value;
                        continue;
                    }
                    dgvc.Value = tsvData[0];
                }

                BindingSource.EndEdit();
            }
        }

        private int SelectedRowsCount => dataGridView1.SelectedRows.Count;

        private int SelectedCellsCount => dataGridView1.SelectedCells.Count;

        [SuppressMessage("Reliability", "CA2012:#.をアクティブ化", Justification = "対処不要のため")]
        private void Delete()
        {
            //行選択数
            if (SelectedRowsCount > 0)
            {
                // With whole rows selected, Delete does nothing (rows are deleted by
                // Cmd_Delete_Click); otherwise every selected editable cell is set to DBNull and
                // the edit is committed.
                return;
            }

            //セル選択数
            else if (SelectedCellsCount > 0)
            {
                foreach (DataGridViewCell dgvc in dataGridView1.SelectedCells.OfType<DataGridViewCell>().Where(x => !x.ReadOnly))
                {
                    dgvc.Value = DBNull.Value;
                }

                BindingSource.EndEdit();
            }
        }

        /// <summary>
        /// Handles grid data errors by re-applying the row's 中分類 and 小分類 lists, which resets a
        /// parent value that has no entry to DBNull. Because the event is handled, the grid shows
        /// no default error dialog.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            Set中分類DataSource(e.RowIndex);
            Set小分類DataSource(e.RowIndex);
        }

        /// <summary>
        /// Clicking the form hides the input panel and logs the active control.
        /// </summary>
        private void FormSerch_Click(object sender, EventArgs e)
        {
            Panel.Visible = false;
            Console.WriteLine("ActiveControl:" + (ActiveControl?.Name ?? "Null"));
        }

        #region CSVファイル

        /// <summary>
        /// 参照先オブジェクトのDataTableを取得
        /// <para>取得できない場合は、Nothingを返す。</para>
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private object GetDataSource(object obj)
        {
            if (obj is DataTable) return obj;

            // Follows DataSource properties by reflection until a DataTable appears: a
            // BindingSource over a DataTable returns the table after one step, and an object
            // without the property gives null.
            object o = obj?.GetType()?.GetProperty("DataSource")?.GetValue(obj);
            if (o == null) return null;
            if (o is DataTable) return o;

            return GetDataSource(o);
        }

        /// <summary>
        /// Builds the export table: copies the rows into the fixed CSV layout, adds names from the
        /// masters (read from the database again), and clears codes the masters do not have.
        /// </summary>
        private DataTable GetCSVDataTable(object DataSource)
        {
            DataTable dt = ((DataTable)GetDataSource(DataSource))?.Copy();
            if (dt is null) return null;

            DataTable dtLayout = GetCSVDataTableLayout();

            // Only columns present in both tables are copied; the name columns start empty.
            foreach (DataRow r in dt.Rows)
            {
                DataRow r2 = dtLayout.NewRow();
                foreach (DataColumn c in dtLayout.Columns)
                {
                    if (dt.Columns.Contains(c.ColumnName)) r2[c.ColumnName] = r[c.ColumnName];
                }
                dtLayout.Rows.Add(r2);
            }

            Dictionary<(string ID, string ID2), string> d中 = new Dictionary<(string, string), string>();
            Dictionary<(string ID, string ID2, string ID3), string> d小 = new Dictionary<(string, string, string), string>();
            IReadOnlyDictionary<string, string> 保存期限DataDic = new DataView(SelectDB(DBName.保存年)).ToTable(true, new string[] { "ID", "Name" }).AsEnumerable().ToDictionary(x => x["ID"].ToString(), x => x["Name"].ToString());
            IReadOnlyDictionary<string, string> d大 = new DataView(SelectDB(DBName.大分類)).ToTable(true, new string[] { "ID", "Name" }).AsEnumerable().ToDictionary(x => x["ID"].ToString(), x => x["Name"].ToString());

            // For a repeated key the first row wins; all keys are compared as strings.
            foreach (DataRow r in SelectDB(DBName.中分類).Rows)
            {
                if (!d中.ContainsKey((r["ID"].ToString(), r["ID2"].ToString()))) d中[(r["ID"].ToString(), r["ID2"].ToString())] = r["Name"].ToString();
            }

            foreach (DataRow r in SelectDB(DBName.小分類).Rows)
            {
                if (!d小.ContainsKey((r["ID"].ToString(), r["ID2"].ToString(), r["ID3"].ToString()))) d小[(r["ID"].ToString(), r["ID2"].ToString(), r["ID3"].ToString())] = r["Name"].ToString();
            }

            foreach (DataRow r in dtLayout.Rows)
            {
                if (保存期限DataDic.ContainsKey(r["保存期限"].ToString())) r["保存期限名"] = 保存期限DataDic[r["保存期限"].ToString()];
                else
                {
                    r["保存期限"] = DBNull.Value;
                    r["保存期限名"] = DBNull.Value;
                }

                // Lookups run from 小分類 up to 大分類, each using the codes as they were read, because
                // a parent cleared first would break the keys of the levels below it.
                if (d小.ContainsKey((r["大分類"].ToString(), r["中分類"].ToString(), r["小分類"].ToString()))) r["小分類名"] = d小[(r["大分類"].ToString(), r["中分類"].ToString(), r["小分類"].ToString())];
                else
                {
                    r["小分類"] = DBNull.Value;
                    r["小分類名"] = DBNull.Value;
                }

                if (d中.ContainsKey((r["大分類"].ToString(), r["中分類"].ToString()))) r["中分類名"] = d中[(r["大分類"].ToString(), r["中分類"].ToString())];
                else
                {
                    r["中分類"] = DBNull.Value;
                    r["中分類名"] = DBNull.Value;
                }

                if (d大.ContainsKey(r["大分類"].ToString())) r["大分類名"] = d大[r["大分類"].ToString()];
                else
                {
                    r["大分類"] = DBNull.Value;
                    r["大分類名"] = DBNull.Value;
                }
            }

            return dtLayout;
        }

        /// <summary>
        /// Fixed CSV column order, with a name column after each code column.
        /// </summary>
        private DataTable GetCSVDataTableLayout()
        {
            IEnumerable<DataColumn> cols = new DataColumn[]
            {
                new DataColumn("年度", Type.GetType("System.Int32")),
                new DataColumn("発行番号", Type.GetType("System.String")),
                new DataColumn("発行日付", Type.GetType("System.DateTime")),
                new DataColumn("受付日付", Type.GetType("System.DateTime")),
                new DataColumn("文書番号", Type.GetType("System.Int32")),
                new DataColumn("枝番", Type.GetType("System.Int32")),
                new DataColumn("発送日付", Type.GetType("System.DateTime")),
                new DataColumn("発信人", Type.GetType("System.String")),
                new DataColumn("受信人", Type.GetType("System.String")),
                new DataColumn("題名", Type.GetType("System.String")),
                new DataColumn("大分類", Type.GetType("System.String")),
                new DataColumn("大分類名", Type.GetType("System.String")),
                new DataColumn("中分類", Type.GetType("System.String")),
                new DataColumn("中分類名", Type.GetType("System.String")),
                new DataColumn("小分類", Type.GetType("System.String")),
                new DataColumn("小分類名", Type.GetType("System.String")),
                new DataColumn("保存期限", Type.GetType("System.String")),
                new DataColumn("保存期限名", Type.GetType("System.String")),
                new DataColumn("回答期限", Type.GetType("System.DateTime")),
                new DataColumn("出張日付1", Type.GetType("System.DateTime")),
                new DataColumn("記号1", Type.GetType("System.String")),
                new DataColumn("出張日付2", Type.GetType("System.DateTime")),
                new DataColumn("記号2", Type.GetType("System.String")),
                new DataColumn("出張日付3", Type.GetType("System.DateTime")),
                new DataColumn("記号3", Type.GetType("System.String")),
                new DataColumn("出張日付4", Type.GetType("System.DateTime")),
                new DataColumn("開催地", Type.GetType("System.String")),
                new DataColumn("場所", Type.GetType("System.String")),
                new DataColumn("出会者1", Type.GetType("System.String")),
                new DataColumn("出会者2", Type.GetType("System.String")),
                new DataColumn("配布先", Type.GetType("System.String")),
                new DataColumn("その他", Type.GetType("System.String")),
                new DataColumn("備考", Type.GetType("System.String")),
                new DataColumn("配布日付", Type.GetType("System.DateTime")),
                new DataColumn("伺い内容", Type.GetType("System.String")),
            };

            DataTable dt = new DataTable();
            dt.Columns.AddRange(cols.ToArray());

            return dt;
        }

        #endregion CSVファイル

        #region 各種処理

        private void 閉じるQToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// EndEdit comes first so an open cell edit counts as a change; the reject runs inside
        /// Disable_OnColumnChanged, as in DataTable_ColumnChanged.
        /// </summary>
        private void すべての編集を元に戻すToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (BindingSource == null) return;
            //編集中を解除
            BindingSource.EndEdit();

            //テーブルに編集があるか確認
            if (DataTable.GetChanges() == null) return;

            if (MessageBox.Show("すべての変更を元に戻します。", "質問", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

            //データテーブルの編集をなかったことにする
            DataTable.Disable_OnColumnChanged(() => { DataTable.RejectChanges(); });
        }

        /// <summary>
        /// Exports the selected year's rows of the whole table, highest number first. The search
        /// filter does not apply because the DataView is built on the table itself, and its default
        /// row state leaves deleted rows out.
        /// </summary>
        private async void cSVファイル作成ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)GetDataSource(BindingSource);
            if (dt is null) return;

            await Csv_FileSave(DBName.文書CSV, GetCSVDataTable(new DataView(dt) { RowFilter = "年度 = " + Nendo.ToString(), Sort = "文書番号 DESC, " + "枝番 DESC" }.ToTable()), Nendo.ToString());
        }

        /// <summary>
        /// Saves the setting and re-runs DgvIni to switch the visible column set; DgvIni needs a
        /// token, so a short-lived source is created and disposed around the call.
        /// </summary>
        private void すべての項目を表示するToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            XML_Property.すべての項目を表示する = すべての項目を表示するToolStripMenuItem.Checked;

            Cts = new CancellationTokenSource();
            DgvIni(Cts.Token);
            Cts.Dispose();
            Cts = null;
        }

        private void ハイライト表示を行うToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            XML_Property.ハイライト表示を行う = ハイライト表示を行うToolStripMenuItem.Checked;
            dataGridView1.Invalidate();
        }

        /// <summary>
        /// Saves the setting and re-runs DgvIni, which then freezes either 題名 or 枝番.
        /// </summary>
        private void 題名で固定するToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            XML_Property.題名で固定する = 題名で固定するToolStripMenuItem.Checked;

            Cts = new CancellationTokenSource();
            DgvIni(Cts.Token);
            Cts.Dispose();
            Cts = null;
        }

        /// <summary>
        /// Ctrl+Z: commits the open edit, then rejects the changes of the current row only.
        /// </summary>
        private void 元に戻すUToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (BindingSource?.Current == null) return;

            //編集を解除
            BindingSource.EndEdit();

            //編集する前の状態に復元
            DataRow dr = ((DataRowView)BindingSource.Current).Row;
            if (dr.HasVersion(DataRowVersion.Default)) dr.RejectChanges();
        }

        /// <summary>
        /// Reads a CSV through csv_read and adds any missing key column as empty. If any row lacks
        /// 年度 or 文書番号, the whole file is refused; otherwise CsvToTable merges it.
        /// </summary>
        private async void cSVファイル取込ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataTable dt = null;

            csv_read r = new csv_read(await SelectDB_SchemaAsync(DBName.文書, false), Field_JpName[DBName.文書]);
            r.ShowDialog();
            dt = r.GetTable();
            r.Dispose();

            if (dt is null) return;
            //キーの列がないファイルは、その列を空として扱う
            foreach (string key in new[] { "年度", "文書番号", "枝番" }) if (!dt.Columns.Contains(key)) dt.Columns.Add(key);

            if (dt.AsEnumerable().Any(x => string.IsNullOrWhiteSpace(x["年度"].ToString())))
            {
                MessageBox.Show("年度が指定されていないデータは、取り込みません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (dt.AsEnumerable().Any(x => string.IsNullOrWhiteSpace(x["文書番号"].ToString())))
            {
                MessageBox.Show("文書番号が指定されていないデータは、取り込みません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            CsvToTable(dt);
        }

        /// <summary>
        /// Merges CSV rows into DataTable by 年度, 文書番号 and 枝番: a match is overwritten in every
        /// column both tables share, otherwise a new row is added, and the counts are reported. The
        /// changes stay pending until 登録.
        /// </summary>
        private void CsvToTable(DataTable dt)
        {
            Dictionary<int, int> d = new Dictionary<int, int>();//フラグ設定用
            foreach (DataRow r in dt.Rows)
            {
                bool flg = false;
                DataRow dr = null;
                string id = null;

                // A blank 枝番 matches only rows whose 枝番 is null.
                if (string.IsNullOrWhiteSpace(r["枝番"].ToString()))
                { id = string.Format("年度 = {0} AND 文書番号 = {1} AND 枝番 Is Null", r["年度"], r["文書番号"]); }
                else
                { id = string.Format("年度 = {0} AND 文書番号 = {1} AND 枝番 = {2}", r["年度"], r["文書番号"], r["枝番"]); }

                // Select sees current rows only, so a deleted row with the same key is not a
                // match; when several rows match, the first is updated.
                if (DataTable.Select(id).Length == 0)
                {
                    flg = true;
                    dr = DataTable.NewRow();

                }
                else
                {
                    flg = false;
                    dr = DataTable.Select(id)[0];
                }

                foreach (DataColumn col in DataTable.Columns)
                {
                    if (dt.Columns.Contains(col.ColumnName)) dr[col.ColumnName] = r[col.ColumnName];
                }
                if (flg)
                {
                    DataTable.Rows.Add(dr);
                    if (d.ContainsKey(0)) d[0] = d[0] + 1;
                    else d[0] = 1;
                }
                else
                {
                    if (d.ContainsKey(1)) d[1] = d[1] + 1;
                    else d[1] = 1;
                }
            }

            // d[0] counts added rows and d[1] updated ones; a missing key means none and is shown
            // as 0.
            MessageBox.Show("追加：" + (d.ContainsKey(0) ? d[0].ToString() : "0") + " 件\n\r更新：" + (d.ContainsKey(1) ? d[1].ToString() : "0") + " 件\n\rのデータが登録されました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        #endregion 各種処理

        #region 検索

        /// <summary>
        /// Leaving the search box hides the chooser.
        /// </summary>
        private void TxtSerch_Leave(object sender, EventArgs e)
        {
            if (PanelAssist.Visible) PanelAssist.Visible = false;
        }

        #endregion 検索

        /// <summary>
        /// Decorates each painted row: 編集 in red in the header of a modified row, and a line above
        /// the row when its 受付日付 differs from the previous row's.
        /// </summary>
        private void dataGridView1_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (e.RowIndex < 0) return;
            // Only Modified rows are marked; added rows, such as those from CSV import, are not.
            if (Modified(e.RowIndex))
            {
                Rectangle rowBounds = e.RowBounds;
                rowBounds.Width = ((DataGridView)sender).RowHeadersWidth - 10;
                TextRenderer.DrawText(e.Graphics, "編集", e.InheritedRowStyle.Font, rowBounds, Color.Red, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            }

            DataGridView dgv = (DataGridView)sender;
            if (GetColor(sender, e) == Color.Empty) return;
            int x1 = dgv.RowHeadersVisible ? dgv.RowHeadersWidth : 0;
            int y = e.RowBounds.Top;
            // The line runs from the header's right edge across all visible columns, shifted by
            // the horizontal scroll: header 62, columns 1500 wide, scrolled 200 gives x 62 to
            // 1362.
            int x2 = x1 + dgv.Columns.Cast<DataGridViewColumn>().Where(x => x.Visible).Sum(x => x.Width) - dgv.HorizontalScrollingOffset;

            using var pen = new Pen(GetColor(sender, e), 2);
            e.Graphics.DrawLine(pen, x1, y, x2, y);
        }

        private bool Modified(int RowIndex) => ((DataRowView)dataGridView1.Rows[RowIndex].DataBoundItem).Row.RowState == DataRowState.Modified;

        /// <summary>
        /// Red when the month of 受付日付 changes from the row above, dark blue when only the day
        /// changes, and nothing for the first row or the same day. Example: 04/30 then 05/01 gives
        /// red, 05/01 then 05/02 gives dark blue.
        /// </summary>
        private Color GetColor(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (e.RowIndex - 1 < 0) return Color.Empty;

            DataRow dr1 = ((DataRowView)dataGridView1.Rows[e.RowIndex].DataBoundItem).Row;
            DataRow dr2 = ((DataRowView)dataGridView1.Rows[e.RowIndex - 1].DataBoundItem).Row;

            // An unreadable or empty date becomes DateTime.MinValue, so two empty dates count as
            // the same day.
            DateTime.TryParse(dr1["受付日付"].ToString(), out var d1);
            DateTime.TryParse(dr2["受付日付"].ToString(), out var d2);

            if (d1.ToString("yyyy/MM") != d2.ToString("yyyy/MM")) return Color.Red;
            if (d1.ToString("yyyy/MM/dd") != d2.ToString("yyyy/MM/dd")) return Color.DarkBlue;
            else return Color.Empty;
        }

        /// <summary>
        /// Keeps the category levels consistent. Changing or clearing 大分類 clears 中分類 and 小分類 when
        /// the pair no longer fits, changing 中分類 clears 小分類 the same way, and the lists of the
        /// lower cells are then rebuilt.
        /// </summary>
        private void DataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            string a大 = dataGridView1["大分類", e.RowIndex].Value.ToString();
            string a中 = dataGridView1["中分類", e.RowIndex].Value.ToString();
            string a小 = dataGridView1["小分類", e.RowIndex].Value.ToString();
            string Column = dataGridView1.Columns[e.ColumnIndex].Name;
            switch (Column)
            {
                case "大分類":
                    // The handler is detached while the dependent cells are cleared, so those
                    // changes do not re-enter it; removing a new delegate works because delegates
                    // for the same method and target compare equal.
                    dataGridView1.CellValueChanged -= new DataGridViewCellEventHandler(DataGridView1_CellValueChanged);
                    // DBNull.ToString() is empty, so both tests catch an emptied cell.
                    if (a大 == DBNull.Value.ToString() || string.IsNullOrWhiteSpace(a大))
                    {
                        if (dataGridView1["中分類", e.RowIndex].Value != DBNull.Value)
                            dataGridView1["中分類", e.RowIndex].Value = DBNull.Value;
                        if (dataGridView1["小分類", e.RowIndex].Value != DBNull.Value)
                            dataGridView1["小分類", e.RowIndex].Value = DBNull.Value;
                    }
                    else if (!中分類Dic.Contains((a大, a中)))
                    {
                        if (dataGridView1["中分類", e.RowIndex].Value != DBNull.Value)
                            dataGridView1["中分類", e.RowIndex].Value = DBNull.Value;
                        if (dataGridView1["小分類", e.RowIndex].Value != DBNull.Value)
                            dataGridView1["小分類", e.RowIndex].Value = DBNull.Value;
                    }

                    Set中分類DataSource(e.RowIndex);
                    Set小分類DataSource(e.RowIndex);
                    dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(DataGridView1_CellValueChanged);
                    break;

                case "中分類":
                    dataGridView1.CellValueChanged -= new DataGridViewCellEventHandler(DataGridView1_CellValueChanged);
                    if (a中 == DBNull.Value.ToString() || string.IsNullOrWhiteSpace(a中))
                    {
                        if (dataGridView1["小分類", e.RowIndex].Value != DBNull.Value)
                            dataGridView1["小分類", e.RowIndex].Value = DBNull.Value;
                    }
                    else if (!小分類Dic.Contains((a大, a中, a小)))
                    {
                        if (dataGridView1["小分類", e.RowIndex].Value != DBNull.Value)
                            dataGridView1["小分類", e.RowIndex].Value = DBNull.Value;
                    }

                    Set小分類DataSource(e.RowIndex);
                    dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(DataGridView1_CellValueChanged);
                    break;

                case "保存期限":
                    break;
            }
        }

        /// <summary>
        /// Opens a view of the BindingSource in a separate form; the button is hidden in the
        /// designer.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Formデータ表示 f = new Formデータ表示() { DataSource = BindingSource };
            f.Show();
        }

        private void FormSerch_Resize(object sender, EventArgs e)
        {
            // Mono (X11, 64-bit) reads a state that the window manager maximised as Normal: there a window
            // that fills the screen's working area is stored as maximised.
            var area = Screen.FromControl(this).WorkingArea;
            XML_Property.WindowsState = WindowState == FormWindowState.Normal && Type.GetType("Mono.Runtime") != null
                && Width >= area.Width && Height >= area.Height ? FormWindowState.Maximized : WindowState;
        }

        /// <summary>
        /// Clears and releases the static master tables, then the designer components; a forced
        /// garbage collection follows, and the memory in use is logged.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            中分類?.Rows.Clear();
            小分類?.Rows.Clear();
            保存年?.Rows.Clear();
            大分類?.Rows.Clear();

            中分類?.Dispose();
            小分類?.Dispose();
            保存年?.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            GC.Collect();
            Console.WriteLine($"Memory:{GC.GetTotalMemory(false)}");
        }

        /// <summary>
        /// The form starts disabled, so nothing reacts until FormSerch_Load enables it; most search
        /// inputs share Common_SelectedIndexChanged as their change handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSerch));
            this.LblNendo = new System.Windows.Forms.Label();
            this.CmbNendo = new System.Windows.Forms.ComboBox();
            this.dataGridView1 = new ClasslLibrary.DataGridViewEx();
            this.LblCount = new System.Windows.Forms.Label();
            this.Jyouken = new System.Windows.Forms.GroupBox();
            this.RdOr = new System.Windows.Forms.RadioButton();
            this.RdAnd = new System.Windows.Forms.RadioButton();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.GbFilter = new System.Windows.Forms.GroupBox();
            this.Rd出張 = new System.Windows.Forms.RadioButton();
            this.Rd回答期限 = new System.Windows.Forms.RadioButton();
            this.RdNon = new System.Windows.Forms.RadioButton();
            this.TxtMax = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtMin = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TxtSerch = new PrjDoc.Ctr.TextBoxEx();
            this.lblSerchText2 = new PrjDoc.Ctr.ColorLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.閉じるQToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.表示VToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.すべての項目を表示するToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ハイライト表示を行うToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.題名で固定するToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.レコードToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.元に戻すUToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.すべての編集を元に戻すToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVファイル取込ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVファイル作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new ClasslLibrary.Controls.ButtonEx();
            this.Cmd_Delete = new ClasslLibrary.Controls.ButtonEx();
            this.Cmd_Enter = new ClasslLibrary.Controls.ButtonEx();
            this.CmdClose = new ClasslLibrary.Controls.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.Jyouken.SuspendLayout();
            this.GbFilter.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LblNendo
            // 
            this.LblNendo.AutoSize = true;
            this.LblNendo.BackColor = System.Drawing.Color.MidnightBlue;
            this.LblNendo.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblNendo.ForeColor = System.Drawing.Color.White;
            this.LblNendo.Location = new System.Drawing.Point(13, 36);
            this.LblNendo.Name = "LblNendo";
            this.LblNendo.Padding = new System.Windows.Forms.Padding(3);
            this.LblNendo.Size = new System.Drawing.Size(80, 25);
            this.LblNendo.TabIndex = 2;
            this.LblNendo.Text = "年度　：";
            // 
            // CmbNendo
            // 
            this.CmbNendo.BackColor = System.Drawing.SystemColors.Window;
            this.CmbNendo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbNendo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmbNendo.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.CmbNendo.ForeColor = System.Drawing.Color.Black;
            this.CmbNendo.FormattingEnabled = true;
            this.CmbNendo.Location = new System.Drawing.Point(94, 35);
            this.CmbNendo.Name = "CmbNendo";
            this.CmbNendo.Size = new System.Drawing.Size(199, 27);
            this.CmbNendo.TabIndex = 3;
            this.CmbNendo.TabStop = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(12, 149);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 62;
            this.dataGridView1.RowTemplate.Height = 50;
            this.dataGridView1.Size = new System.Drawing.Size(1260, 468);
            this.dataGridView1.TabIndex = 9;
            this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1_CellValueChanged);
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            this.dataGridView1.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridView1_RowPostPaint);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            // 
            // LblCount
            // 
            this.LblCount.BackColor = System.Drawing.Color.MidnightBlue;
            this.LblCount.Font = new System.Drawing.Font("游ゴシック", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblCount.ForeColor = System.Drawing.Color.White;
            this.LblCount.Location = new System.Drawing.Point(299, 30);
            this.LblCount.Name = "LblCount";
            this.LblCount.Size = new System.Drawing.Size(282, 35);
            this.LblCount.TabIndex = 4;
            this.LblCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Jyouken
            // 
            this.Jyouken.Controls.Add(this.RdOr);
            this.Jyouken.Controls.Add(this.RdAnd);
            this.Jyouken.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Jyouken.Location = new System.Drawing.Point(1104, 74);
            this.Jyouken.Name = "Jyouken";
            this.Jyouken.Size = new System.Drawing.Size(164, 59);
            this.Jyouken.TabIndex = 8;
            this.Jyouken.TabStop = false;
            this.Jyouken.Text = "検索区分";
            // 
            // RdOr
            // 
            this.RdOr.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RdOr.Location = new System.Drawing.Point(89, 29);
            this.RdOr.Name = "RdOr";
            this.RdOr.Size = new System.Drawing.Size(63, 23);
            this.RdOr.TabIndex = 1;
            this.RdOr.Text = "OR";
            this.RdOr.UseVisualStyleBackColor = true;
            this.RdOr.CheckedChanged += new System.EventHandler(this.Common_SelectedIndexChanged);
            // 
            // RdAnd
            // 
            this.RdAnd.Checked = true;
            this.RdAnd.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RdAnd.Location = new System.Drawing.Point(12, 29);
            this.RdAnd.Name = "RdAnd";
            this.RdAnd.Size = new System.Drawing.Size(63, 23);
            this.RdAnd.TabIndex = 0;
            this.RdAnd.TabStop = true;
            this.RdAnd.Text = "AND";
            this.RdAnd.UseVisualStyleBackColor = true;
            this.RdAnd.CheckedChanged += new System.EventHandler(this.Common_SelectedIndexChanged);
            // 
            // lbl_Title
            // 
            this.lbl_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Title.BackColor = System.Drawing.Color.MidnightBlue;
            this.lbl_Title.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_Title.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_Title.Location = new System.Drawing.Point(8, 30);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(1264, 36);
            this.lbl_Title.TabIndex = 1;
            this.lbl_Title.Text = "文書検索";
            this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // GbFilter
            // 
            this.GbFilter.Controls.Add(this.Rd出張);
            this.GbFilter.Controls.Add(this.Rd回答期限);
            this.GbFilter.Controls.Add(this.RdNon);
            this.GbFilter.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.GbFilter.Location = new System.Drawing.Point(12, 74);
            this.GbFilter.Name = "GbFilter";
            this.GbFilter.Size = new System.Drawing.Size(333, 59);
            this.GbFilter.TabIndex = 5;
            this.GbFilter.TabStop = false;
            this.GbFilter.Text = "文書の抽出";
            // 
            // Rd出張
            // 
            this.Rd出張.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Rd出張.Location = new System.Drawing.Point(224, 22);
            this.Rd出張.Name = "Rd出張";
            this.Rd出張.Size = new System.Drawing.Size(96, 24);
            this.Rd出張.TabIndex = 2;
            this.Rd出張.TabStop = true;
            this.Rd出張.Text = "出　張";
            this.Rd出張.UseVisualStyleBackColor = true;
            this.Rd出張.CheckedChanged += new System.EventHandler(this.Common_SelectedIndexChanged);
            // 
            // Rd回答期限
            // 
            this.Rd回答期限.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Rd回答期限.Location = new System.Drawing.Point(113, 22);
            this.Rd回答期限.Name = "Rd回答期限";
            this.Rd回答期限.Size = new System.Drawing.Size(96, 24);
            this.Rd回答期限.TabIndex = 1;
            this.Rd回答期限.TabStop = true;
            this.Rd回答期限.Text = "回答期限";
            this.Rd回答期限.UseVisualStyleBackColor = true;
            this.Rd回答期限.CheckedChanged += new System.EventHandler(this.Common_SelectedIndexChanged);
            // 
            // RdNon
            // 
            this.RdNon.Checked = true;
            this.RdNon.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.RdNon.Location = new System.Drawing.Point(13, 22);
            this.RdNon.Name = "RdNon";
            this.RdNon.Size = new System.Drawing.Size(96, 24);
            this.RdNon.TabIndex = 0;
            this.RdNon.TabStop = true;
            this.RdNon.Text = "指定なし";
            this.RdNon.UseVisualStyleBackColor = true;
            this.RdNon.CheckedChanged += new System.EventHandler(this.Common_SelectedIndexChanged);
            // 
            // TxtMax
            // 
            this.TxtMax.Dock = System.Windows.Forms.DockStyle.Right;
            this.TxtMax.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtMax.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.TxtMax.Location = new System.Drawing.Point(95, 27);
            this.TxtMax.Name = "TxtMax";
            this.TxtMax.Size = new System.Drawing.Size(97, 22);
            this.TxtMax.TabIndex = 2;
            this.TxtMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TxtMax.TextChanged += new System.EventHandler(this.Common_SelectedIndexChanged);
            this.TxtMax.Enter += new System.EventHandler(this.Common_Enter);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(192, 27);
            this.label3.TabIndex = 0;
            this.label3.Text = "文書番号";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TxtMin
            // 
            this.TxtMin.Dock = System.Windows.Forms.DockStyle.Left;
            this.TxtMin.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtMin.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.TxtMin.Location = new System.Drawing.Point(0, 27);
            this.TxtMin.Name = "TxtMin";
            this.TxtMin.Size = new System.Drawing.Size(97, 22);
            this.TxtMin.TabIndex = 1;
            this.TxtMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TxtMin.TextChanged += new System.EventHandler(this.Common_SelectedIndexChanged);
            this.TxtMin.Enter += new System.EventHandler(this.Common_Enter);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TxtSerch);
            this.panel1.Controls.Add(this.lblSerchText2);
            this.panel1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.panel1.Location = new System.Drawing.Point(552, 79);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(546, 51);
            this.panel1.TabIndex = 7;
            // 
            // TxtSerch
            // 
            this.TxtSerch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TxtSerch.DisplayClearButton = true;
            this.TxtSerch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TxtSerch.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.TxtSerch.ImeMode = System.Windows.Forms.ImeMode.Hiragana;
            this.TxtSerch.Location = new System.Drawing.Point(0, 27);
            this.TxtSerch.Name = "TxtSerch";
            this.TxtSerch.Size = new System.Drawing.Size(546, 22);
            this.TxtSerch.TabIndex = 1;
            this.TxtSerch.TabStop = false;
            this.TxtSerch.WaterMarkText = "検索文字列を入力して下さい。";
            this.TxtSerch.ClearButton_Click += new System.EventHandler(this.BtnClear_Click);
            this.TxtSerch.TextChanged += new System.EventHandler(this.Common_SelectedIndexChanged);
            this.TxtSerch.Enter += new System.EventHandler(this.Common_Enter);
            this.TxtSerch.Leave += new System.EventHandler(this.TxtSerch_Leave);
            // 
            // lblSerchText2
            // 
            this.lblSerchText2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblSerchText2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblSerchText2.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSerchText2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSerchText2.IsAutoFontSize = false;
            this.lblSerchText2.Location = new System.Drawing.Point(0, 0);
            this.lblSerchText2.Name = "lblSerchText2";
            this.lblSerchText2.Size = new System.Drawing.Size(546, 27);
            this.lblSerchText2.TabIndex = 0;
            this.lblSerchText2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSerchText2.TextList.Add(((PrjDoc.Ctr.TextColor)(resources.GetObject("lblSerchText2.TextList"))));
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.TxtMax);
            this.panel2.Controls.Add(this.TxtMin);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Location = new System.Drawing.Point(351, 79);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(192, 54);
            this.panel2.TabIndex = 6;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Yu Gothic UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.表示VToolStripMenuItem,
            this.レコードToolStripMenuItem,
            this.cSVToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1284, 29);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // ファイルFToolStripMenuItem
            // 
            this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.閉じるQToolStripMenuItem});
            this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
            this.ファイルFToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0);
            this.ファイルFToolStripMenuItem.Size = new System.Drawing.Size(77, 25);
            this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
            // 
            // 閉じるQToolStripMenuItem
            // 
            this.閉じるQToolStripMenuItem.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.閉じるQToolStripMenuItem.Name = "閉じるQToolStripMenuItem";
            this.閉じるQToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 1, 0, 5);
            this.閉じるQToolStripMenuItem.Size = new System.Drawing.Size(141, 30);
            this.閉じるQToolStripMenuItem.Text = "閉じる(&Q)";
            this.閉じるQToolStripMenuItem.Click += new System.EventHandler(this.閉じるQToolStripMenuItem_Click);
            // 
            // 表示VToolStripMenuItem
            // 
            this.表示VToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.すべての項目を表示するToolStripMenuItem,
            this.ハイライト表示を行うToolStripMenuItem,
            this.題名で固定するToolStripMenuItem});
            this.表示VToolStripMenuItem.Name = "表示VToolStripMenuItem";
            this.表示VToolStripMenuItem.Size = new System.Drawing.Size(74, 25);
            this.表示VToolStripMenuItem.Text = "表示(&V)";
            // 
            // すべての項目を表示するToolStripMenuItem
            // 
            this.すべての項目を表示するToolStripMenuItem.CheckOnClick = true;
            this.すべての項目を表示するToolStripMenuItem.Name = "すべての項目を表示するToolStripMenuItem";
            this.すべての項目を表示するToolStripMenuItem.Size = new System.Drawing.Size(232, 26);
            this.すべての項目を表示するToolStripMenuItem.Text = "すべての項目を表示する";
            // 
            // ハイライト表示を行うToolStripMenuItem
            // 
            this.ハイライト表示を行うToolStripMenuItem.Checked = true;
            this.ハイライト表示を行うToolStripMenuItem.CheckOnClick = true;
            this.ハイライト表示を行うToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ハイライト表示を行うToolStripMenuItem.Name = "ハイライト表示を行うToolStripMenuItem";
            this.ハイライト表示を行うToolStripMenuItem.Size = new System.Drawing.Size(232, 26);
            this.ハイライト表示を行うToolStripMenuItem.Text = "ハイライト表示を行う";
            // 
            // 題名で固定するToolStripMenuItem
            // 
            this.題名で固定するToolStripMenuItem.Checked = true;
            this.題名で固定するToolStripMenuItem.CheckOnClick = true;
            this.題名で固定するToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.題名で固定するToolStripMenuItem.Name = "題名で固定するToolStripMenuItem";
            this.題名で固定するToolStripMenuItem.Size = new System.Drawing.Size(232, 26);
            this.題名で固定するToolStripMenuItem.Text = "題名で固定する";
            // 
            // レコードToolStripMenuItem
            // 
            this.レコードToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.元に戻すUToolStripMenuItem,
            this.すべての編集を元に戻すToolStripMenuItem});
            this.レコードToolStripMenuItem.Name = "レコードToolStripMenuItem";
            this.レコードToolStripMenuItem.Size = new System.Drawing.Size(65, 25);
            this.レコードToolStripMenuItem.Text = "レコード";
            // 
            // 元に戻すUToolStripMenuItem
            // 
            this.元に戻すUToolStripMenuItem.Name = "元に戻すUToolStripMenuItem";
            this.元に戻すUToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 1, 0, 5);
            this.元に戻すUToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.元に戻すUToolStripMenuItem.Size = new System.Drawing.Size(232, 30);
            this.元に戻すUToolStripMenuItem.Text = "元に戻す(&U)";
            this.元に戻すUToolStripMenuItem.Click += new System.EventHandler(this.元に戻すUToolStripMenuItem_Click);
            // 
            // すべての編集を元に戻すToolStripMenuItem
            // 
            this.すべての編集を元に戻すToolStripMenuItem.Name = "すべての編集を元に戻すToolStripMenuItem";
            this.すべての編集を元に戻すToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0, 1, 0, 5);
            this.すべての編集を元に戻すToolStripMenuItem.Size = new System.Drawing.Size(232, 30);
            this.すべての編集を元に戻すToolStripMenuItem.Text = "すべての編集を元に戻す";
            this.すべての編集を元に戻すToolStripMenuItem.ToolTipText = "編集・追加・削除を行った文書を一括でもとに戻します。";
            this.すべての編集を元に戻すToolStripMenuItem.Click += new System.EventHandler(this.すべての編集を元に戻すToolStripMenuItem_Click);
            // 
            // cSVToolStripMenuItem
            // 
            this.cSVToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cSVファイル取込ToolStripMenuItem,
            this.cSVファイル作成ToolStripMenuItem});
            this.cSVToolStripMenuItem.Name = "cSVToolStripMenuItem";
            this.cSVToolStripMenuItem.Size = new System.Drawing.Size(51, 25);
            this.cSVToolStripMenuItem.Text = "CSV";
            // 
            // cSVファイル取込ToolStripMenuItem
            // 
            this.cSVファイル取込ToolStripMenuItem.Name = "cSVファイル取込ToolStripMenuItem";
            this.cSVファイル取込ToolStripMenuItem.Size = new System.Drawing.Size(186, 26);
            this.cSVファイル取込ToolStripMenuItem.Text = "CSVファイル取込";
            this.cSVファイル取込ToolStripMenuItem.Click += new System.EventHandler(this.cSVファイル取込ToolStripMenuItem_Click);
            // 
            // cSVファイル作成ToolStripMenuItem
            // 
            this.cSVファイル作成ToolStripMenuItem.Name = "cSVファイル作成ToolStripMenuItem";
            this.cSVファイル作成ToolStripMenuItem.Size = new System.Drawing.Size(186, 26);
            this.cSVファイル作成ToolStripMenuItem.Text = "CSVファイル作成";
            this.cSVファイル作成ToolStripMenuItem.Click += new System.EventHandler(this.cSVファイル作成ToolStripMenuItem_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(1193, 36);
            this.button1.Name = "button1";
            this.button1.Selectable = false;
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 13;
            this.button1.Text = "データ表示";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Cmd_Delete
            // 
            this.Cmd_Delete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Delete.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Delete.Location = new System.Drawing.Point(962, 627);
            this.Cmd_Delete.Name = "Cmd_Delete";
            this.Cmd_Delete.Selectable = false;
            this.Cmd_Delete.Size = new System.Drawing.Size(99, 31);
            this.Cmd_Delete.TabIndex = 10;
            this.Cmd_Delete.TabStop = false;
            this.Cmd_Delete.Text = "削除";
            this.Cmd_Delete.UseVisualStyleBackColor = true;
            this.Cmd_Delete.Click += new System.EventHandler(this.Cmd_Delete_Click);
            // 
            // Cmd_Enter
            // 
            this.Cmd_Enter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Cmd_Enter.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Cmd_Enter.Location = new System.Drawing.Point(1067, 627);
            this.Cmd_Enter.Name = "Cmd_Enter";
            this.Cmd_Enter.Selectable = false;
            this.Cmd_Enter.Size = new System.Drawing.Size(99, 31);
            this.Cmd_Enter.TabIndex = 11;
            this.Cmd_Enter.TabStop = false;
            this.Cmd_Enter.Text = "登録 (F5)";
            this.Cmd_Enter.UseVisualStyleBackColor = true;
            this.Cmd_Enter.Click += new System.EventHandler(this.Cmd_Enter_Click);
            // 
            // CmdClose
            // 
            this.CmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdClose.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.CmdClose.Location = new System.Drawing.Point(1172, 627);
            this.CmdClose.Name = "CmdClose";
            this.CmdClose.Selectable = false;
            this.CmdClose.Size = new System.Drawing.Size(99, 31);
            this.CmdClose.TabIndex = 12;
            this.CmdClose.TabStop = false;
            this.CmdClose.Text = "閉じる (F10)";
            this.CmdClose.UseVisualStyleBackColor = true;
            this.CmdClose.Click += new System.EventHandler(this.CmdClose_Click);
            // 
            // FormSerch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1284, 670);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.GbFilter);
            this.Controls.Add(this.Jyouken);
            this.Controls.Add(this.Cmd_Delete);
            this.Controls.Add(this.Cmd_Enter);
            this.Controls.Add(this.CmdClose);
            this.Controls.Add(this.LblCount);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.LblNendo);
            this.Controls.Add(this.CmbNendo);
            this.Controls.Add(this.lbl_Title);
            this.Enabled = false;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(1278, 600);
            this.Name = "FormSerch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "文書検索";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSerch_FormClosing);
            this.Load += new System.EventHandler(this.FormSerch_Load);
            this.Click += new System.EventHandler(this.FormSerch_Click);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSerch_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.Jyouken.ResumeLayout(false);
            this.GbFilter.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
