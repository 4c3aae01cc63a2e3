/*
 * Tests FormSerch, the list of 文書 rows: keyword, number range, date and year searches, key moves
 * across shown and hidden columns, lines drawn where 受付日付 changes, edits and deletes saved with
 * 登録, CSV import, view settings kept between openings, and messages on closing or when the
 * database cannot be read. Each test seeds Data, opens the form and waits until it is enabled,
 * then drives private controls by field name and checks the grid, LblCount and rows read back with
 * Saved or direct queries.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PrjDoc.Csv;
using PrjDoc.DB;
using PrjDoc.Forms;
using Xunit;
using static PrjDoc.Tests.TestHelper;
using MainMenu = PrjDoc.Forms.MainMenu;

namespace PrjDoc.Tests
{
    public class SerchTests
    {
        /// <summary>文書 rows of this and last fiscal year, with 分類 and 保存年.</summary>
        private static void Data()
        {
            NewDatabase();
            // Three documents are in the current fiscal year and one in the last; only document 1
            // has 分類, 保存期限 and a 回答期限 two years ahead, so date and 回答期限 searches find it alone.
            Sql("INSERT INTO 大分類 VALUES ('A', '総務')", "INSERT INTO 大分類 VALUES ('B', '経理')",
                "INSERT INTO 中分類 VALUES ('A', '01', '庶務')", "INSERT INTO 中分類 VALUES ('B', '01', '予算')",
                "INSERT INTO 小分類 (ID, ID2, ID3, Name) VALUES ('A', '01', '001', '文書管理')",
                "INSERT INTO 保存年 VALUES ('5', '5年')", "INSERT INTO 配布先 VALUES (1, '総務課')", "INSERT INTO 配布先 VALUES (2, '経理課')",
                $"INSERT INTO 文書 (年度, 文書番号, 発信人, 題名, 大分類, 中分類, 小分類, 保存期限, 回答期限) VALUES ({今年度}, 1, 'yamada', '会議の開催', 'A', '01', '001', '5', '{今年度 + 2}-01-01')",
                $"INSERT INTO 文書 (年度, 文書番号, 発信人, 題名) VALUES ({今年度}, 2, 'ＡＢＣ商事', 'abc研修の案内')",
                $"INSERT INTO 文書 (年度, 文書番号, 発信人, 題名) VALUES ({今年度}, 3, 'suzuki', '予算')",
                $"INSERT INTO 文書 (年度, 文書番号, 発信人, 題名) VALUES ({今年度 - 1}, 1, 'tanaka', '昨年度の会議')");
        }

        private static FormSerch OpenSerch()
        {
            var form = Open(new FormSerch());
            Pump(() => form.Enabled);
            return form;
        }

        /// <summary>
        /// The 文書番号 of every grid row, sorted so asserts do not depend on grid order.
        /// </summary>
        private static int[] Shown(FormSerch form)
            => Field<DataGridView>(form, "dataGridView1").Rows.Cast<DataGridViewRow>().Select(x => Convert.ToInt32(x.Cells["文書番号"].Value)).OrderBy(x => x).ToArray();

        /// <summary>
        /// The caller reads results only after Settle, so the filter set off by the new text has
        /// run.
        /// </summary>
        private static void Search(FormSerch form, string text)
        {
            Field<TextBox>(form, "TxtSerch").Text = text;
            Settle();
        }

        /// <summary>
        /// Ordered by 年度 then number, so last year's document comes first, e.g. '1:昨年度の会議'.
        /// </summary>
        private static string[] Saved() => ClsDB.ExecuteQuery("SELECT 文書番号, 題名 FROM 文書 ORDER BY 年度, 文書番号").AsEnumerable().Select(x => x[0] + ":" + x[1]).ToArray();

        [Fact]
        public void 文書_年度を選び語句と番号で検索する()
        {
            Data();
            using var menu = Open(new MainMenu());
            // The menu handler opens FormSerch, which is then found among the open forms and must
            // be the only one.
            Call(menu, "Cmd文書_Click", null, null);
            var form = Application.OpenForms.OfType<FormSerch>().Single();
            Pump(() => form.Enabled);
            var nendo = Field<ComboBox>(form, "CmbNendo");
            var grid = Field<DataGridView>(form, "dataGridView1");
            Assert.Equal(new[] { "文書番号", "枝番", "受付日付", "配布先", "配布日付", "題名" },   // the order DgvIni sets
                grid.Columns.Cast<DataGridViewColumn>().Where(x => x.Visible).OrderBy(x => x.DisplayIndex).Take(6).Select(x => x.Name));
            // Right, Left and End past the hidden columns, within the row; Ctrl+End to the last row
            Field<ToolStripMenuItem>(form, "すべての項目を表示するToolStripMenuItem").Checked = false;
            grid.CurrentCell = grid.Rows[0].Cells["題名"];
            // Traced from 題名: two Rights reach 出会者2 and a third stays there, as the last shown
            // column; Home and End jump to the first and last shown columns, Shift moves like the
            // plain key, and Ctrl+Right acts as End.
            Assert.Equal(new[] { "出会者1", "出会者2", "出会者2", "出会者1", "題名", "出会者1", "題名", "文書番号", "出会者2", "文書番号", "出会者2", "出会者2" },
                new[] { Keys.Right, Keys.Right, Keys.Right, Keys.Left, Keys.Left, Keys.Shift | Keys.Right, Keys.Shift | Keys.Left, Keys.Home, Keys.End, Keys.Home, Keys.Control | Keys.Right, Keys.Control | Keys.End }
                .Select(x => { Key(grid, x); return grid.CurrentCell.OwningColumn.Name; }));
            Assert.Equal(2, grid.CurrentCell.RowIndex);
            // all 31 columns, wider than the grid: the cell that End and each Left reach is scrolled into view
            Field<ToolStripMenuItem>(form, "すべての項目を表示するToolStripMenuItem").Checked = true;
            // From 文書番号, End then thirty Lefts walk from the last of the 31 columns back to the
            // first; a step's column is recorded only if its cell is not fully visible left of any
            // vertical scroll bar, so the list must stay empty and the walk must end on 文書番号.
            grid.CurrentCell = grid.Rows[0].Cells["文書番号"];
            Assert.Empty(new[] { Keys.End }.Concat(Enumerable.Repeat(Keys.Left, 30)).Select(x =>
            {
                Key(grid, x);
                var cell = grid.GetCellDisplayRectangle(grid.CurrentCell.ColumnIndex, 0, false);
                return cell.Width > 0 && cell.Right <= grid.ClientSize.Width - grid.Controls.OfType<VScrollBar>().Where(y => y.Visible).Sum(y => y.Width) ? null : grid.CurrentCell.OwningColumn.Name;
            }).Where(x => x != null).ToList());
            Assert.Equal("文書番号", grid.CurrentCell.OwningColumn.Name);
            // The year combo starts at the current fiscal year, which holds documents 1 to 3.
            Assert.Equal($"{今年度}年度", nendo.Text);
            Assert.Equal(new[] { 1, 2, 3 }, Shown(form));

            Search(form, "ABC");                          // case and width ignored
            Assert.Equal(new[] { 2 }, Shown(form));
            Assert.Equal("検索件数：1 / 3 件", Field<Label>(form, "LblCount").Text);
            Search(form, "abc,yamada");                   // AND: no row has both, none shown
            Assert.Empty(Shown(form));
            Assert.Equal("検索件数：0 / 3 件", Field<Label>(form, "LblCount").Text);
            // With OR the same two words show document 2 by abc and document 1 by its 発信人.
            Field<RadioButton>(form, "RdOr").Checked = true;
            Settle();
            Assert.Equal(new[] { 1, 2 }, Shown(form));
            Field<TextBox>(form, "TxtMin").Text = "2";    // 文書番号 range
            Settle();
            Assert.Equal(new[] { 2 }, Shown(form));
            Field<TextBox>(form, "TxtMin").Text = "";
            form.SerchID = 5;                             // 番号 only: the words match no number
            Settle();
            Assert.Equal("検索件数：0 / 3 件", Field<Label>(form, "LblCount").Text);
            form.SerchID = 1;
            Search(form, $"{今年度 + 2}/01/01");          // a date as the Japanese culture writes it
            Assert.Equal(new[] { 1 }, Shown(form));
            Search(form, "");
            Field<TextBox>(form, "TxtMin").Text = "3";    // a range alone, with equal and reversed ends
            Field<TextBox>(form, "TxtMax").Text = "3";
            Settle();
            Assert.Equal(new[] { 3 }, Shown(form));
            // Min 3 with max 1 lists all three, as the swapped range 1 to 3 would.
            Field<TextBox>(form, "TxtMax").Text = "1";
            Settle();
            Assert.Equal(new[] { 1, 2, 3 }, Shown(form));
            Field<TextBox>(form, "TxtMin").Text = Field<TextBox>(form, "TxtMax").Text = "";
            Field<RadioButton>(form, "Rd回答期限").Checked = true;
            Settle();
            Assert.Equal(new[] { 1 }, Shown(form));

            // With RdNon checked, index 1 of the year list is the previous fiscal year and its
            // single document.
            Field<RadioButton>(form, "RdNon").Checked = true;
            nendo.SelectedIndex = 1;
            Settle();
            Assert.Equal(new[] { 1 }, Shown(form));
            Assert.Equal("昨年度の会議", grid.Rows[0].Cells["題名"].Value);
            form.Close();
        }

        [Fact]
        public void 文書_すべての項目の表示を外すと現在セルは表示の列に移る()
        {
            Data();
            using var form = OpenSerch();
            var grid = Field<DataGridView>(form, "dataGridView1");
            var 全項目 = Field<ToolStripMenuItem>(form, "すべての項目を表示するToolStripMenuItem");
            全項目.Checked = true;
            ClickCell(grid, grid.Rows[0].Cells["文書番号"]);
            // Ctrl+End with all columns shown lands on 伺い内容 in the last row.
            Key(grid, Keys.Control | Keys.End);
            Assert.Equal("伺い内容", grid.CurrentCell.OwningColumn.Name);
            全項目.PerformClick();                        // 伺い内容 is hidden: what is typed goes to a shown cell of the row
            // Hiding the extra columns must move the current cell to a shown column of the same
            // last row, index 2, and keep it selected.
            Assert.Equal((true, 2, true), (grid.CurrentCell.OwningColumn.Visible, grid.CurrentCell.RowIndex, grid.CurrentCell.Selected));
            form.Close();
        }

        [Fact]
        public void 文書_表示の列が収まる時は横に送らない()
        {
            Data();
            using var form = OpenSerch();
            var grid = Field<DataGridView>(form, "dataGridView1");
            var 全項目 = Field<ToolStripMenuItem>(form, "すべての項目を表示するToolStripMenuItem");
            全項目.Checked = false;
            // Names the shown columns whose display rectangle has no width, that is, those
            // scrolled out of view.
            Func<string[]> 見えない列 = () => grid.Columns.Cast<DataGridViewColumn>().Where(x => x.Visible && grid.GetColumnDisplayRectangle(x.Index, false).Width == 0).Select(x => x.Name).ToArray();
            ClickCell(grid, grid.Rows[0].Cells["文書番号"]);
            Key(grid, Keys.End);                          // the 8 columns fit: no scroll bar, nothing scrolled
            Assert.Empty(見えない列());
            全項目.PerformClick();                        // all columns, scrolled to the last one, then the 8 again
            Key(grid, Keys.End);
            全項目.PerformClick();
            // Back on the short set, the horizontal offset left by the wide view must be cleared,
            // so no shown column is off screen.
            Assert.Empty(見えない列());
            form.Close();
        }

        [Fact]
        public void 文書_受付日付の月と日の変わり目に線を引く()
        {
            Data();
            // 受付日付 set so that documents 3 and 2 fall in one month on different days and document
            // 1 in an earlier month.
            Sql("UPDATE 文書 SET 受付日付 = '2026-05-15' WHERE 文書番号 = 3", "UPDATE 文書 SET 受付日付 = '2026-05-20' WHERE 文書番号 = 2",
                "UPDATE 文書 SET 受付日付 = '2026-04-10' WHERE 文書番号 = 1");
            using var form = OpenSerch();
            var grid = Field<DataGridView>(form, "dataGridView1");
            // the colour at the top edge of rows 2 and 1, at the right end of the current cell as shown, or in the row headers
            Func<bool, string> 線 = 行見出し =>
            {
                using var bitmap = new System.Drawing.Bitmap(grid.Width, grid.Height);
                grid.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, grid.Width, grid.Height));
                var cell = grid.GetCellDisplayRectangle(grid.CurrentCell.ColumnIndex, 0, false);
                // x is five pixels left of the current cell's right end, clamped to the client
                // width, or the middle of the row headers.
                int x = 行見出し ? grid.RowHeadersWidth / 2 : Math.Min(cell.Right, grid.ClientSize.Width) - 5;
                // Reads the colour at the top pixel of grid rows 1 and 2; pixels from a bitmap are
                // unnamed colours, so Name gives their ARGB in hex, e.g. ffff0000.
                return string.Join(",", Enumerable.Range(1, 2).Select(i => bitmap.GetPixel(x, grid.GetRowDisplayRectangle(i, false).Top).Name));
            };
            Field<ToolStripMenuItem>(form, "すべての項目を表示するToolStripMenuItem").Checked = false;
            ClickCell(grid, grid.Rows[0].Cells["題名"]);
            // The grid lists 3, 2, 1, so grid row 1 is document 2 and grid row 2 is document 1.
            Assert.Equal(new[] { 3, 2, 1 }, grid.Rows.Cast<DataGridViewRow>().Select(x => Convert.ToInt32(x.Cells["文書番号"].Value)));
            Assert.Equal("ff00008b,ffff0000", 線(false));  // dark blue above 2, another day; red above 1, another month
            Field<ToolStripMenuItem>(form, "すべての項目を表示するToolStripMenuItem").PerformClick();
            Key(grid, Keys.End);                          // scrolled sideways: across the cells, not into the row headers
            Assert.Equal("ff00008b,ffff0000", 線(false));
            // The row headers must not carry the red line for the month change.
            Assert.DoesNotContain("ffff0000", 線(true));
            var bar = grid.Controls.OfType<HScrollBar>().Single();  // and with the scroll bar's right arrow, by less than a column
            // A press near the right end of the bar, on its arrow, is sent straight to the bar's
            // protected handlers.
            var arrow = new MouseEventArgs(MouseButtons.Left, 1, bar.Width - 5, bar.Height / 2, 0);
            Call(bar, "OnMouseDown", arrow);
            Call(bar, "OnMouseUp", arrow);
            Assert.Equal("ff00008b,ffff0000", 線(false));
            form.Close();
        }

        [Fact]
        public void 文書_編集と削除を登録し削除後も検索できる()
        {
            Data();
            using var form = OpenSerch();
            var grid = Field<DataGridView>(form, "dataGridView1");
            // Document 2's title is edited, document 1's 大分類 cleared and document 3 selected, so
            // one 登録 below saves an edit, a cleared 分類 and a delete together.
            var row = grid.Rows.Cast<DataGridViewRow>().Single(x => x.Cells["文書番号"].Value.Equals(2L));
            row.Cells["題名"].Value = "研修の案内（変更）";
            grid.Rows.Cast<DataGridViewRow>().Single(x => x.Cells["文書番号"].Value.Equals(1L)).Cells["大分類"].Value = DBNull.Value;
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().Single(x => x.Cells["文書番号"].Value.Equals(3L)).Selected = true;
            using (var answers = new MessageBoxAnswers(DialogResult.Yes))
            {
                // Two messages: the delete confirmation answered Yes, then the save result at
                // index 1.
                Call(form, "Cmd_Delete_Click", null, null);
                Call(form, "Cmd_Enter_Click", null, null);
                Pump(() => answers.Texts.Count == 2);
                Assert.Equal("登録しました。", answers.Texts[1]);
            }
            Assert.Equal(new[] { "1:昨年度の会議", "1:会議の開催", "2:研修の案内（変更）" }, Saved());
            // Clearing 大分類 is expected to clear 中分類 and 小分類 as well; each DBNull joins as an empty
            // field, giving ',,'.
            Assert.Equal(",,", string.Join(",", ClsDB.ExecuteQuery($"SELECT 大分類, 中分類, 小分類 FROM 文書 WHERE 年度 = {今年度} AND 文書番号 = 1").Rows[0].ItemArray));

            Search(form, "研修");
            Assert.Equal(new[] { 2 }, Shown(form));
            grid.Rows[0].Selected = true;                 // the only row shown, deleted: 登録 with no row left
            using (var answers = new MessageBoxAnswers(DialogResult.Yes))
            {
                Click(form, "Cmd_Delete");
                Click(form, "Cmd_Enter");
                Pump(() => answers.Texts.Count == 2);
                form.Close();
                Assert.Equal(new[] { "データを削除します。", "登録しました。" }, answers.Texts);
            }
            Assert.Equal(new[] { "1:昨年度の会議", "1:会議の開催" }, Saved());
        }

        [Fact]
        public void 文書_一覧から分類を選び入力支援で入力する()
        {
            Data();
            using var form = OpenSerch();
            Field<ToolStripMenuItem>(form, "すべての項目を表示するToolStripMenuItem").Checked = true;   // 表示: the 分類 columns
            // Checking the item is expected to write the settings file at once, before the form
            // closes.
            Assert.Contains("<すべての項目を表示する>True</すべての項目を表示する>", File.ReadAllText(ClsIni.GetXmlPath("文書_Setting", "xml")));
            form.Size = Screen.FromControl(form).WorkingArea.Size;   // maximised by the window manager
            Assert.Contains("<WindowsState>Maximized</WindowsState>", File.ReadAllText(ClsIni.GetXmlPath("文書_Setting", "xml")));
            var grid = Field<DataGridView>(form, "dataGridView1");
            var row = grid.Rows.Cast<DataGridViewRow>().Single(x => x.Cells["文書番号"].Value.Equals(2L));
            Assert.True(grid.Columns["大分類"].Visible);

            grid.CurrentCell = row.Cells["大分類"];      // the user picks 経理 from the list
            grid.BeginEdit(true);
            ((ComboBox)grid.EditingControl).Text = "B:経理";
            grid.EndEdit();
            // The cell is expected to show the picked entry as code and name, 'B:経理'.
            Assert.Equal("B:経理", row.Cells["大分類"].FormattedValue);
            grid.CurrentCell = row.Cells["中分類"];
            grid.BeginEdit(true);
            // With 大分類 now B, the 中分類 list offers only B's entry after a leading 指定なし.
            Assert.Equal(new[] { "指定なし", "01:予算" }, ((ComboBox)grid.EditingControl).Items.Cast<DataRowView>().Select(x => x["Name"]));
            grid.CancelEdit();
            grid.EndEdit();

            grid.CurrentCell = row.Cells["配布先"];      // F1: the 配布先 master list
            // PanelOpen returns a Task, which is waited on before the panel is checked.
            Wait((System.Threading.Tasks.Task)Call(form, "PanelOpen"));
            Assert.True(form.Panel.Visible);
            // Index 1 of the panel's list is picked, and the row's 配布先 is expected to become 経理課,
            // the second seeded 配布先.
            Field<ListBox>(form.Panel, "listBox1").SelectedIndex = 1;
            Call(form.Panel, "選択");
            Settle();
            var data = ((DataRowView)row.DataBoundItem).Row;
            // Both the combo pick and the panel pick are read from the bound DataRow, not the
            // cells.
            Assert.Equal(new object[] { "B", "経理課" }, new[] { data["大分類"], data["配布先"] });
            // Created so that a message raised while closing with these unsaved edits is answered.
            using var answers = new MessageBoxAnswers();
            form.Close();
        }

        [Fact]
        public void 文書_表示の設定を次に開いた時に読む()
        {
            Data();
            using (var form = OpenSerch())
            {
                // Changing three view options and closing the form stores them for the next
                // opening.
                Field<ToolStripMenuItem>(form, "すべての項目を表示するToolStripMenuItem").Checked = true;
                Field<ToolStripMenuItem>(form, "ハイライト表示を行うToolStripMenuItem").Checked = false;
                Field<ToolStripMenuItem>(form, "題名で固定するToolStripMenuItem").Checked = false;
                form.Close();
            }
            using (var form = OpenSerch())
            {
                // A new instance reads them back; 大分類 being shown checks that the all-columns
                // option took effect, not only the menu check.
                Assert.Equal(new[] { true, false, false }, new[] { "すべての項目を表示する", "ハイライト表示を行う", "題名で固定する" }
                    .Select(x => Field<ToolStripMenuItem>(form, x + "ToolStripMenuItem").Checked));
                Assert.True(Field<DataGridView>(form, "dataGridView1").Columns["大分類"].Visible);
                form.Close();
            }
        }

        [Fact]
        public void 文書_コンボのセルは選んだ項目だけを入れ一覧の下キーで行を移らない()
        {
            Data();
            using var form = OpenSerch();
            Field<ToolStripMenuItem>(form, "すべての項目を表示するToolStripMenuItem").Checked = true;
            var grid = Field<DataGridView>(form, "dataGridView1");
            grid.CurrentCell = grid.Rows[0].Cells["保存期限"];
            grid.BeginEdit(true);
            ((ComboBox)grid.EditingControl).SelectedIndex = 1;     // 5年 picked in one row
            grid.CurrentCell = grid.Rows[1].Cells["保存期限"];     // F2 on the empty cell of another, then Tab
            grid.BeginEdit(true);
            Key(grid, Keys.Tab);
            // Row 0 holds the picked 保存年 code '5', not its name, while the other row's empty cell
            // stays DBNull after F2 and Tab.
            Assert.Equal(new object[] { "5", DBNull.Value }, new[] { grid.Rows[0].Cells["保存期限"].Value, grid.Rows[1].Cells["保存期限"].Value });

            grid.CurrentCell = grid.Rows[0].Cells["大分類"];
            grid.BeginEdit(true);
            var down = Message.Create(grid.Handle, 0x100, (IntPtr)Keys.Down, IntPtr.Zero);   // the list opened by its button: the grid keeps the focus
            // The message is offered to PreProcessMessage first and reaches WndProc only if not
            // handled there, as the message loop routes it.
            if(!grid.PreProcessMessage(ref down)) Call(grid, "WndProc", down);
            Settle();
            Assert.Equal(grid.Rows[0].Cells["大分類"], grid.CurrentCell);   // Down moved within the list only
            Assert.Equal("指定なし", grid.EditingControl.Text);
            Assert.Equal(DBNull.Value, grid.Rows[1].Cells["大分類"].Value);
            using var answers = new MessageBoxAnswers(DialogResult.Yes);
            form.Close();
        }

        [Fact]
        public void 文書_CSVを取り込み登録し続けて変更と削除を登録する()
        {
            Data();
            // 発送方法 is set on document 3 so the import can be checked to keep a column the file
            // lacks.
            Sql($"UPDATE 文書 SET 発送方法 = '郵送' WHERE 年度 = {今年度} AND 文書番号 = 3");
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            // Header from Field_JpName for 文書CSV; the first data row adds document 4 with a comma
            // inside a quoted title and quoted codes, the second changes document 3's title, with
            // new string(',', 25) padding the empty fields.
            File.WriteAllLines(file, new[]
            {
                string.Join(",", ClsDB.Field_JpName[DBName.文書CSV]),    // as CSV作成 writes it: no 発送方法
                $"{今年度},,,,4,,,sato,,\"新規,取込\",A,総務,\"01\",庶務,\"001\",文書管理,5,5年,,,,,,,,,,,,,,,,,",
                $"{今年度},,,,3,,,suzuki,,予算（改）" + new string(',', 25),
            }, Encoding.GetEncoding("shift_jis"));
            using var form = OpenSerch();
            var grid = Field<DataGridView>(form, "dataGridView1");
            using var answers = new MessageBoxAnswers(DialogResult.Yes);
            // When csv_read opens, the callback loads the file with its ReadFile method and
            // presses F5 in its grid to import.
            using (new ModalForms(x => x is csv_read, read =>
            {
                Call(read, "ReadFile", file);
                Key(Field<DataGridView>(read, "dataGridView1"), Keys.F5);   // 取込
            }))
            {
                Call(form, "cSVファイル取込ToolStripMenuItem_Click", null, null);
                Pump(() => answers.Texts.Count == 1);
            }
            // One row added and one updated; lines in this message are separated by a newline
            // followed by a carriage return.
            Assert.Equal("追加：1 件\n\r更新：1 件\n\rのデータが登録されました。", answers.Texts[0]);
            Search(form, "取込");                          // the added row is found
            Assert.Equal(new[] { 4 }, Shown(form));
            Click(form, "Cmd_Enter");
            Pump(() => answers.Texts.Count == 2);
            Assert.Contains("4:新規,取込", Saved());
            Assert.Contains("3:予算（改）", Saved());
            var saved = ClsDB.ExecuteQuery($"SELECT 文書番号, 小分類, 発送方法 FROM 文書 WHERE 年度 = {今年度} AND 文書番号 IN (3, 4) ORDER BY 文書番号");
            Assert.Equal("郵送", saved.Rows[0]["発送方法"]);  // not in the file: kept
            // The 小分類 keeps its leading zeros, read from the quoted field.
            Assert.Equal("001", saved.Rows[1]["小分類"]);

            // An imported row is edited and saved again, then deleted, to show it behaves like any
            // other row.
            grid.Rows.Cast<DataGridViewRow>().Single(x => x.Cells["文書番号"].Value.Equals(4L)).Cells["題名"].Value = "取込後の変更";
            Click(form, "Cmd_Enter");
            Pump(() => answers.Texts.Count == 3);
            Assert.Contains("4:取込後の変更", Saved());
            Search(form, "");
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().Single(x => x.Cells["文書番号"].Value.Equals(4L)).Selected = true;
            Click(form, "Cmd_Delete");
            Click(form, "Cmd_Enter");
            Pump(() => answers.Texts.Count == 5);
            Search(form, "予算");                          // the total counts the rows left
            // Documents 1 to 3 remain, so the total is 3 and only document 3 matches 予算.
            Assert.Equal("検索件数：1 / 3 件", Field<Label>(form, "LblCount").Text);
            form.Close();
        }

        [Fact]
        public void 文書_未登録の変更は閉じる時に確認し元に戻せる()
        {
            Data();
            using var form = OpenSerch();
            var grid = Field<DataGridView>(form, "dataGridView1");
            grid.Rows[0].Cells["題名"].Value = "変更";
            grid.CurrentCell = grid.Rows[1].Cells["題名"];   // the user moves on to another row
            Field<TextBox>(form, "TxtSerch").Text = "予算";    // and closes while that search still runs
            using (var answers = new MessageBoxAnswers(DialogResult.Cancel))
            {
                form.Close();
                Assert.Equal(new[] { "データの変更がありますが、登録されていません。\n\n終了しますか？" }, answers.Texts);
            }
            Assert.True(form.Visible);
            using (var answers = new MessageBoxAnswers(DialogResult.Yes))
            {
                // The revert command, confirmed with Yes, leaves the DataTable with no changes, so
                // the next close asks nothing.
                Call(form, "すべての編集を元に戻すToolStripMenuItem_Click", null, null);
            }
            Assert.Null(Field<DataTable>(form, "_DataTable").GetChanges());
            form.Close();
            Assert.False(form.Visible);
        }

        [Fact]
        public void 文書_読めない時は知らせて画面を閉じる()
        {
            Data();
            using var answers = new MessageBoxAnswers();
            using (Locked())                               // another user writing the database
            {
                using var form = Open(new FormSerch());
                // The long timeout covers the failed read; after the single message the form is
                // expected to be closed.
                Pump(() => answers.Texts.Count == 1, 30000);
                Assert.False(form.Visible);
            }
        }
    }
}
