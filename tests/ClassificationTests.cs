/*
 * xUnit tests that drive the 分類 and 定型文 screens as a user would, each on a fresh database from
 * NewDatabase seeded with SQL. TestHelper's Field and Call reach the forms' private fields and
 * handlers, and Click, Key and Type act through the controls. MessageBoxAnswers collects the texts
 * of the message boxes shown meanwhile. Saved reads a table back as strings, so whole rows are
 * compared at once. Pump processes messages until its condition holds, which lets saves that run
 * in the background finish, and Locked holds the database as another user's write would.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PrjDoc.DB;
using PrjDoc.Forms;
using Xunit;
using static PrjDoc.Tests.TestHelper;

namespace PrjDoc.Tests
{
    public class ClassificationTests
    {
        /// <summary>
        /// Each row, in the given SQL order and with no filter, becomes its values joined by
        /// colons; a 中分類 row with 2, 1 and 職員 gives "2:1:職員".
        /// </summary>
        private static string[] Saved(DBName name, string order)
            => ClsDB.SelectDB(name, null, order).AsEnumerable().Select(x => string.Join(":", x.ItemArray)).ToArray();

        /// <summary>A click on the category's row in the left grid.</summary>
        private static void 区分を選ぶ(DataGridView categories, int row)
        {
            // Focusing the grid first makes the current-cell change happen in a focused grid, as
            // after a real click; Settle then lets the form's selection handlers run before the
            // phrase grid is read.
            categories.Select();
            categories.CurrentCell = categories.Rows[row].Cells["Name"];
            Settle();
        }

        /// <summary>The 定型文 screen with its category grid (left) and phrase grid (right).</summary>
        private static (Form定型文 form, DataGridView categories, DataGridView grid) Open定型文()
        {
            // Both grids are private fields fetched by name; the caller owns and disposes the
            // returned form.
            var form = Open(new Form定型文());
            return (form, Field<DataGridView>(form, "dataGridView1"), Field<DataGridView>(form, "dataGridView2"));
        }

        [Fact]
        public void 分類_小分類を登録し大分類と中分類を作り直す()
        {
            NewDatabase();
            // The extra 大分類 9 is used by no 小分類, and after the save only 1 and 2 remain, so the
            // upper tables are rebuilt from the 小分類 rows.
            Sql("INSERT INTO 大分類 VALUES ('1', '総務')", "INSERT INTO 中分類 VALUES ('1', '1', '文書')",
                "INSERT INTO 大分類 VALUES ('9', '使われない')",
                "INSERT INTO 小分類 VALUES ('1', '1', '1', '', '', 1, '往復文書', '往復文書綴', '5', 'A', NULL, NULL)");
            using var form = Open(new Form分類());
            var table = Field<DataTable>(form, "DataTable");
            var grid = Field<DataGridView>(form, "dataGridView1");   // columns in the order the screen sets, Tab past the hidden rowid
            Assert.Equal(new[] { "ID", "大分類", "ID2", "中分類", "ID3", "Name", "簿番" }, grid.Columns.Cast<DataGridViewColumn>().Where(x => x.Visible).OrderBy(x => x.DisplayIndex).Take(7).Select(x => x.Name));
            grid.CurrentCell = grid.Rows[0].Cells["Name"];
            Key(grid, Keys.Tab);
            Assert.Equal("簿番", grid.CurrentCell.OwningColumn.Name);
            Assert.Equal("総務", table.Rows[0]["大分類"]);          // names shown from their tables
            Assert.Equal("文書", table.Rows[0]["中分類"]);

            // Values follow the DataTable's column order, not the grid's: a null rowid, IDs 2, 1
            // and 1, the names 人事 and 職員, then 簿番, Name, 簿冊名 and the last field. From this row the
            // save creates 大分類 2 and 中分類 2:1.
            table.Rows.Add(null, "2", "1", "1", "人事", "職員", 1, "任免", "任免綴", "10");
            using (var answers = new MessageBoxAnswers())
            {
                Call(form, "Cmd_Enter_Click", null, null);
                Call(form, "Cmd_Enter_Click", null, null);   // F5 again while the save runs: nothing sent
                Pump(() => answers.Texts.Count == 1);
                // Settle gives a second save's message time to show before the check that there
                // was exactly one.
                Settle();
                Assert.Equal(new[] { "登録しました。" }, answers.Texts);
            }
            Assert.Equal(new[] { "1:総務", "2:人事" }, Saved(DBName.大分類, "ID"));
            Assert.Equal(new[] { "1:1:文書", "2:1:職員" }, Saved(DBName.中分類, "ID"));
            Assert.Equal(2, ClsDB.SelectDB(DBName.小分類).Rows.Count);

            // a blank required column is refused
            table.Rows.Add(null, "3", "1", "1", "財務", "予算", 1, "予算", null, "5");
            // The error is on the row straight after Add, so validation runs as rows change, not
            // only on save.
            Assert.Equal("必須入力項目です。", table.Rows[2].GetColumnError("簿冊名"));
            using (var answers = new MessageBoxAnswers(DialogResult.Yes))
            {
                Call(form, "Cmd_Enter_Click", null, null);
                // One row with an error blocks the whole save: only the correction message
                // appears, and 小分類 keeps its two rows.
                Assert.Equal(new[] { "エラーデータを修正してください。" }, answers.Texts);
            }
            Assert.Equal(2, ClsDB.SelectDB(DBName.小分類).Rows.Count);
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["Name"];   // the * line alone: nothing to delete
            // The wait lets the form update the delete button after the current cell moves.
            Settle(100);
            Assert.False(Field<Button>(form, "Cmd_Delete").Enabled);

            // 登録して終了 while another user writes: the failure is told and closing asks again
            table.Rows[2].Delete();
            // Removing the invalid row and editing row 0 leaves a valid pending change, which
            // closing tries to register.
            table.Rows[0]["簿冊名"] = "往復綴";
            using (var answers = new MessageBoxAnswers(DialogResult.Yes))
            using (Locked())
            {
                Click(form, "Cmd_Close");
                // The third message asks again whether to close with unsaved changes; the Yes
                // answer lets the form close, as the Visible check shows. The longer wait gives
                // the locked save time to fail.
                Pump(() => answers.Texts.Count == 3, 30000);
                Assert.Equal("データの変更がありますが、登録されていません。\n\n終了しますか？", answers.Texts[2]);
            }
            Assert.False(form.Visible);
        }

        [Fact]
        public void 定型文_選んだ区分に次の表示順で登録する()
        {
            NewDatabase();
            Sql("INSERT INTO 定型文 VALUES (2, 1, '異動について')");
            using var form = Open(new Form定型文());
            var categories = Field<BindingSource>(form, "BindingSource");
            var phrases = Field<BindingSource>(form, "Child_bindingSource");
            Assert.Equal(new[] { "題名", "摘要", "出会者", "伺い内容" }, categories.List.Cast<DataRowView>().Select(x => x["Name"]));
            // Position 1 is 摘要, and the phrase seeded with ID 2 shows there, so the category IDs
            // count from 1 in list order.
            categories.Position = 1;
            Assert.Equal(1, phrases.Count);

            var added = (DataRowView)phrases.AddNew();
            // The padding is trimmed when saved, as the stored "研修について" shows.
            added["定型文"] = " 研修について ";
            added.EndEdit();
            // A new row takes the selected category as ID and the next display order as ID2; after
            // the one phrase at ID2 1, it gets 2.
            Assert.Equal(new object[] { 2L, 2L }, new[] { added["ID"], added["ID2"] });
            using (var answers = new MessageBoxAnswers())
            {
                Call(form, "Cmd_Enter_Click", null, null);
                Pump(() => answers.Texts.Count == 1);
                Assert.Equal(new[] { "登録しました。" }, answers.Texts);
            }
            Assert.Equal(new[] { "2:1:異動について", "2:2:研修について" }, Saved(DBName.定型文, "ID, ID2"));

            // a blank phrase is refused
            added["定型文"] = "  ";
            using (var answers = new MessageBoxAnswers(DialogResult.Yes))
            {
                Call(form, "Cmd_Enter_Click", null, null);
                Assert.Equal(new[] { "エラーデータを修正してください。" }, answers.Texts);
            }
            // The refused edit leaves the stored text as it was.
            Assert.Equal("研修について", ClsDB.SelectDB(DBName.定型文, "ID2 = 2").Rows[0]["定型文"]);
        }

        [Fact]
        public void 定型文_区分を選んで追加し別の行を編集してから削除する()
        {
            NewDatabase();
            Sql("INSERT INTO 定型文 VALUES (1, 1, '題名一')", "INSERT INTO 定型文 VALUES (1, 2, '題名二')");
            var (form, categories, grid) = Open定型文();
            using var _ = form;
            using var answers = new MessageBoxAnswers(DialogResult.Yes);
            区分を選ぶ(categories, 2);                                      // 出会者, which has none
            Type(grid, grid.Rows[grid.NewRowIndex].Cells["定型文"], "山田");
            Click(form, "Cmd_Enter");
            Click(form, "Cmd_Enter");                                      // again while the save runs: nothing sent
            Pump(() => answers.Texts.Count == 1);
            Settle();
            // Category 3 had no phrases, so the new one gets ID2 1.
            Assert.Equal(new[] { "1:1:題名一", "1:2:題名二", "3:1:山田" }, Saved(DBName.定型文, "ID, ID2"));

            区分を選ぶ(categories, 0);
            // Row 1 is edited and row 0 deleted before a single save, which both updates 1:2 and
            // removes 1:1; the remaining ID2 is not renumbered.
            Type(grid, grid.Rows[1].Cells["定型文"], "題名二改");
            grid.CurrentCell = grid.Rows[0].Cells["定型文"];
            Click(form, "Cmd_Delete");
            Click(form, "Cmd_Enter");
            // The delete and the save add two messages to the one from the first save.
            Pump(() => answers.Texts.Count == 3);
            Assert.Equal(new[] { "1:2:題名二改", "3:1:山田" }, Saved(DBName.定型文, "ID, ID2"));

            // After the delete, row 0 is 題名二改; this edit stays unsaved because the close runs
            // under the lock.
            Type(grid, grid.Rows[0].Cells["定型文"], "題名二再");
            using (Locked())                                               // 登録して終了 while another user writes
            {
                Click(form, "Cmd_Close");
                // Six messages in all, so this close adds three, the last one asking about the
                // unsaved change.
                Pump(() => answers.Texts.Count == 6, 30000);
            }
            Assert.Equal("データの変更がありますが、登録されていません。\n\n終了しますか？", answers.Texts[5]);
            Assert.False(form.Visible);
        }

        [Fact]
        public void 定型文_何も入れない新規行は区分を替えると消える()
        {
            NewDatabase();
            Sql("INSERT INTO 定型文 VALUES (1, 1, '題名一')", "INSERT INTO 定型文 VALUES (2, 1, '異動について')");
            var (form, categories, grid) = Open定型文();
            using var _ = form;
            using var answers = new MessageBoxAnswers(DialogResult.Yes);
            区分を選ぶ(categories, 1);                                      // 摘要, the phrase cell of its * line, then 題名
            grid.Select();
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["定型文"];
            Settle();
            // Leaving the category with an untouched * line must discard it; otherwise the save
            // would meet an empty phrase and show the correction message instead.
            区分を選ぶ(categories, 0);
            Type(grid, grid.Rows[0].Cells["定型文"], "題名改");
            Click(form, "Cmd_Enter");
            Pump(() => answers.Texts.Count == 1);
            // After a successful save, closing asks nothing more, so the list still holds only the
            // save notice.
            Click(form, "Cmd_Close");
            Assert.Equal(new[] { "登録しました。" }, answers.Texts);
            Assert.Equal(new[] { "1:1:題名改", "2:1:異動について" }, Saved(DBName.定型文, "ID, ID2"));
            Assert.False(form.Visible);
        }
    }
}
