/*
 * Drives FormMaster over the 発信人, 配布先 and 保存年 tables, each test on a new database seeded with Sql,
 * while MessageBoxAnswers answers each message box and records its text. Results are checked in
 * the grid, in the form's private DataTable and in the rows read back by Saved. Where a save
 * finishes after the key or click returns, Pump waits for the expected number of recorded messages
 * before the database is read, so each count below is the running total of messages so far.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PrjDoc.DataMaster;
using PrjDoc.DB;
using Xunit;
using static PrjDoc.Tests.TestHelper;

namespace PrjDoc.Tests
{
    public class MasterTests
    {
        /// <summary>
        /// Reads the table ordered by ID and turns each row into 'ID:Name', so one array compares
        /// keys and names together, e.g. { "1:教務課", "2:総務部" }.
        /// </summary>
        private static string[] Saved(DBName name)
            => ClsDB.SelectDB(name, null, "ID").AsEnumerable().Select(x => x["ID"] + ":" + x["Name"]).ToArray();

        /// <summary>
        /// Opens the form for one table and reaches its grid through the private field
        /// dataGridViewEx1, so a rename of that field breaks every test here.
        /// </summary>
        private static (FormMaster form, DataGridView grid) OpenMaster(DBName name)
        {
            var form = Open(new FormMaster(name));
            return (form, Field<DataGridView>(form, "dataGridViewEx1"));
        }

        [Fact]
        public void マスター_編集中のセルをF5と登録ボタンで登録する()
        {
            NewDatabase();
            // Inserted in reverse ID order; editing Rows[1] below changes ID 2, so the grid is
            // expected to list rows by ID.
            Sql("INSERT INTO 発信人 VALUES (2, '総務課')", "INSERT INTO 発信人 VALUES (1, '教務課')");
            var (form, grid) = OpenMaster(DBName.発信人);
            using var _ = form;
            Assert.Equal("発信人登録編集", form.Text);
            Assert.Equal(new[] { "コード", "発信人" }, grid.Columns.Cast<DataGridViewColumn>().Where(x => x.Visible).Select(x => x.HeaderText));
            using var answers = new MessageBoxAnswers();

            // The surrounding spaces are expected to be trimmed, as the saved name is 総務部.
            Type(grid, grid.Rows[1].Cells["Name"], "  総務部 ");
            Key(grid, Keys.F5);          // one press commits the cell and saves
            Pump(() => answers.Texts.Count == 1);
            Assert.Equal(new[] { "1:教務課", "2:総務部" }, Saved(DBName.発信人));

            Type(grid, grid.Rows[0].Cells["Name"], "教務部");
            Click(form, "Cmd_Enter");                   // the button saves the value still in edit
            Pump(() => answers.Texts.Count == 2);
            Assert.Equal(new[] { "登録しました。", "登録しました。" }, answers.Texts);
            Assert.Equal(new[] { "1:教務部", "2:総務部" }, Saved(DBName.発信人));
        }

        [Fact]
        public void マスター_追加して登録した行を変更し最後の行を削除する()
        {
            NewDatabase();
            Sql("INSERT INTO 発信人 VALUES (1, '教務課')", "INSERT INTO 発信人 VALUES (5, '事務室')");
            var (form, grid) = OpenMaster(DBName.発信人);
            using var _ = form;
            using var answers = new MessageBoxAnswers(DialogResult.Yes);

            // With IDs 1 and 5 saved, the new row is expected to get 6, one past the largest, not
            // the gap at 2.
            Type(grid, grid.Rows[grid.NewRowIndex].Cells["Name"], "財務課");   // the * line: the next ID
            Key(grid, Keys.F5);
            Pump(() => answers.Texts.Count == 1);
            // The row just added now sits at index 2 and is edited before the second F5, so ID 6
            // must end up with the newer name.
            Type(grid, grid.Rows[2].Cells["Name"], "財務部");
            Key(grid, Keys.F5);
            Pump(() => answers.Texts.Count == 2);
            Assert.Equal(new[] { "1:教務課", "5:事務室", "6:財務部" }, Saved(DBName.発信人));

            ClickCell(grid, grid.Rows[2].Cells["Name"]);       // the last row: the selection follows the row made current
            Click(form, "Cmd_Delete");
            // After the last row goes, the selection and current cell are expected on the Name
            // cell of the new last row, index 1.
            Assert.Equal(new[] { grid.Rows[1].Cells["Name"] }, grid.SelectedCells.Cast<DataGridViewCell>());
            Assert.Equal(grid.Rows[1].Cells["Name"], grid.CurrentCell);
            Click(form, "Cmd_Enter");                           // then the 登録 button
            // Four messages in all: the two saves above, the delete confirmation answered Yes and
            // the save of the delete.
            Pump(() => answers.Texts.Count == 4);
            Assert.Equal(new[] { "削除します。よろしいですか？", "登録しました。" }, answers.Texts.Skip(2));
            Assert.Equal(new[] { "1:教務課", "5:事務室" }, Saved(DBName.発信人));
        }

        [Fact]
        public void マスター_新規行を選んだだけでは削除できず入力した新規行は確認なしで消える()
        {
            NewDatabase();
            Sql("INSERT INTO 配布先 VALUES (1, 'Soumu')", "INSERT INTO 配布先 VALUES (2, 'Keiri')");
            var (form, grid) = OpenMaster(DBName.配布先);
            using var _ = form;
            var delete = Field<Button>(form, "Cmd_Delete");
            using var answers = new MessageBoxAnswers(DialogResult.Yes);
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["Name"];   // the * line: as .NET's placeholder, nothing to delete
            Settle(100);
            Assert.False(delete.Enabled);
            Key(grid, Keys.Left);                                           // its ID cell, then its name cell clicked: still nothing entered
            ClickCell(grid, grid.Rows[2].Cells["Name"]);
            Assert.False(delete.Enabled);
            Click(form, "Cmd_Enter");                                       // 登録 saves nothing and leaves nothing to delete
            Pump(() => answers.Texts.Count == 1);
            Assert.False(delete.Enabled);
            ClickCell(grid, grid.Rows[1].Cells["Name"]);                    // until a saved row is clicked
            Assert.True(delete.Enabled);
            // The value typed and then blanked still leaves a pending new row, so delete is
            // enabled, and deleting it is expected to raise no confirmation; that is why only two
            // messages follow.
            Type(grid, grid.Rows[grid.NewRowIndex].Cells["Name"], "Jinji"); // a value typed, even if erased: the new row goes without a prompt
            Assert.True(delete.Enabled);
            grid.EditingControl.Text = "";
            Click(form, "Cmd_Delete");
            Click(form, "Cmd_Enter");
            Pump(() => answers.Texts.Count == 2);
            Assert.Equal(new[] { "更新されたデータがありません。", "更新されたデータがありません。" }, answers.Texts);
            Assert.Equal(new[] { "1:Soumu", "2:Keiri" }, Saved(DBName.配布先));
        }

        [Fact]
        public void マスター_別の行を編集してから削除する()
        {
            NewDatabase();
            // ID is text, so the grid reads '1', '10', '2' in string order: Rows[1] is '10' and
            // Rows[2] is '2', whose name is edited below.
            Sql("INSERT INTO 保存年 VALUES ('1', '1年')", "INSERT INTO 保存年 VALUES ('10', '10年')", "INSERT INTO 保存年 VALUES ('2', '3年')");
            var (form, grid) = OpenMaster(DBName.保存年);
            using var _ = form;
            using var answers = new MessageBoxAnswers(DialogResult.Yes);
            Type(grid, grid.Rows[2].Cells["Name"], "3年間");
            grid.CurrentCell = grid.Rows[1].Cells["Name"];    // row '10'
            Click(form, "Cmd_Delete");
            Key(grid, Keys.F5);
            // Two messages: the delete confirmation and the result of the single save, which
            // carries both the edit and the delete.
            Pump(() => answers.Texts.Count == 2);
            Assert.Equal(new[] { "1:1年", "2:3年間" }, Saved(DBName.保存年));
        }

        [Fact]
        public void マスター_空欄や重複したIDは登録しない()
        {
            NewDatabase();
            Sql("INSERT INTO 保存年 VALUES ('1', '1年')", "INSERT INTO 保存年 VALUES ('3', '3年')");
            var (form, grid) = OpenMaster(DBName.保存年);
            using var _ = form;
            var table = Field<DataTable>(form, "dataTable");
            using (var answers = new MessageBoxAnswers())
            {
                grid.CurrentCell = grid.Rows[1].Cells["Name"];   // cells only clicked: no change
                grid.CurrentCell = grid.Rows[0].Cells["ID"];
                Click(form, "Cmd_Cancel");
                Type(grid, grid.Rows[1].Cells["ID"], "1");
                Click(form, "Cmd_Enter");
                Assert.Equal("Noが重複しています。", grid.Rows[1].ErrorText);   // marked, the first selected
                Assert.Equal(grid.Rows[0].Cells["ID"], grid.CurrentCell);
                Type(grid, grid.Rows[1].Cells["ID"], " ");
                Click(form, "Cmd_Enter");
                Assert.Equal("入力必須項目が未入力です。", table.Rows[1].RowError);
                Assert.Equal(new[] { "エラーデータを修正してください。", "エラーデータを修正してください。" }, answers.Texts);
            }
            Assert.Equal(new[] { "1:1年", "3:3年" }, Saved(DBName.保存年));

            // キャンセル restores the saved state; after a save, closing asks nothing
            using (var answers = new MessageBoxAnswers(DialogResult.Yes))
            {
                // Cancel, confirmed with Yes, is expected to undo the pending ID change counted in
                // the first message, so row 1 reads '3' again.
                Click(form, "Cmd_Cancel");
                Assert.Equal("3", table.Rows[1]["ID"]);
                Type(grid, grid.Rows[1].Cells["Name"], "3年間");
                Key(grid, Keys.F5);
                Pump(() => answers.Texts.Count == 2);
                Click(form, "Cmd_Close");
                Assert.Equal(new[] { "1件の変更があります。\n\nすべての変更を、登録前の状態に戻します。", "登録しました。" }, answers.Texts);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void マスター_何も入れずに新規行を離れエラーの行は一度の確認で破棄して閉じる()
        {
            NewDatabase();
            Sql("INSERT INTO 保存年 VALUES ('1', '1年')");
            var (form, grid) = OpenMaster(DBName.保存年);
            using var _ = form;
            var table = Field<DataTable>(form, "dataTable");
            using var answers = new MessageBoxAnswers(DialogResult.Yes);
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["ID"];   // the * line: the row gets ID 2
            Settle(100);
            // Moving through the new row and away without typing must neither prompt nor add a row
            // to the table.
            Key(grid, Keys.End);                                          // on to its name cell
            grid.CurrentCell = grid.Rows[0].Cells["Name"];                // then a click on row 1
            Settle();
            Assert.Empty(answers.Texts);
            Assert.Equal(1, table.Rows.Count);

            // Clearing the ID leaves an error row; Tab moves off the cell so the row is pending
            // when close is clicked.
            Type(grid, grid.Rows[grid.NewRowIndex].Cells["ID"], "");      // a new row with its ID cleared
            Key(grid, Keys.Tab);
            Click(form, "Cmd_Close");
            // Exactly one message: the single discard question, whose Yes closes the form.
            Assert.Equal(new[] { "データの変更がありますが、データエラーのため登録できません。\n\nデータを破棄して終了しますか？" }, answers.Texts);
            Assert.False(form.Visible);
        }

        [Fact]
        public void マスター_登録中の二度目の登録は送らず閉じる時の登録の失敗は知らせて確認する()
        {
            NewDatabase();
            Sql("INSERT INTO 発信人 VALUES (1, '教務課')");
            var (form, grid) = OpenMaster(DBName.発信人);
            using var _ = form;
            using var answers = new MessageBoxAnswers(DialogResult.Yes);
            // Moving to row 0 afterwards ends the new row's edit, so it is pending when the two 登録
            // calls run.
            Type(grid, grid.Rows[grid.NewRowIndex].Cells["Name"], "財務課");
            grid.CurrentCell = grid.Rows[0].Cells["Name"];                // a click on row 1
            Call(form, "Cmd_Enter_Click", null, null);   // F5 twice, the second while the save runs
            Call(form, "Cmd_Enter_Click", null, null);
            // Only one result message despite two calls, and ID 2 is saved once.
            Pump(() => answers.Texts.Count == 1);
            Settle();
            Assert.Equal(new[] { "登録しました。" }, answers.Texts);
            Assert.Equal(new[] { "1:教務課", "2:財務課" }, Saved(DBName.発信人));

            Type(grid, grid.Rows[0].Cells["Name"], "教務部");
            // Inside Locked the save made on close is expected to fail; the long timeout covers
            // that failed write.
            using (Locked())
            {
                Click(form, "Cmd_Close");   // 登録して終了: Yes; the save fails; 終了しますか: Yes
                // Four messages counting the earlier save: the save-and-close question, the
                // failure notice and the final confirmation at index 3.
                Pump(() => answers.Texts.Count == 4, 30000);
            }
            Assert.Equal("データの変更がありますが、登録されていません。\n\n終了しますか？", answers.Texts[3]);
            Assert.False(form.Visible);
        }
    }
}
