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
        private static string[] Saved(DBName name)
            => ClsDB.SelectDB(name, null, "ID").AsEnumerable().Select(x => x["ID"] + ":" + x["Name"]).ToArray();

        [Fact]
        public void マスター_行を追加変更削除して登録する()
        {
            NewDatabase();
            Sql("INSERT INTO 発信人 VALUES (2, '総務課')", "INSERT INTO 発信人 VALUES (1, '教務課')", "INSERT INTO 発信人 VALUES (5, '事務室')");
            using var form = Open(new FormMaster(DBName.発信人));
            var grid = Field<DataGridView>(form, "dataGridViewEx1");
            Assert.Equal("発信人登録編集", form.Text);
            Assert.Equal(new[] { "コード", "発信人" }, grid.Columns.Cast<DataGridViewColumn>().Where(x => x.Visible).Select(x => x.HeaderText));
            Assert.Equal("教務課", grid.Rows[0].Cells["Name"].Value);

            grid.CancelEdit();
            grid.EditMode = DataGridViewEditMode.EditProgrammatically;   // no open edit of Mono's grid in the way
            var table = Field<DataTable>(form, "dataTable");
            var row = table.NewRow();          // a new row gets the next ID
            row["Name"] = "財務課";
            table.Rows.Add(row);
            Assert.Equal(6L, row["ID"]);
            table.Rows[1]["Name"] = "  総務部 ";
            Field<BindingSource>(form, "bindingSource").Position = 2;
            using (var answers = new MessageBoxAnswers(DialogResult.Yes))
            {
                Call(form, "Cmd_Delete_Click", null, null);
                Call(form, "Cmd_Enter_Click", null, null);
                Pump(() => answers.Texts.Count == 2);
                Assert.Equal(new[] { "削除します。よろしいですか？", "登録しました。" }, answers.Texts);
            }
            Assert.Equal(new[] { "1:教務課", "2:総務部", "6:財務課" }, Saved(DBName.発信人));
        }

        [Fact]
        public void マスター_新規行に入力して行を追加する()
        {
            NewDatabase();
            Sql("INSERT INTO 発信人 VALUES (1, '教務課')");
            using var form = Open(new FormMaster(DBName.発信人));
            var grid = Field<DataGridView>(form, "dataGridViewEx1");
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["Name"];   // the user enters the * line and types
            Settle();
            grid.EditingControl.Text = "財務課";
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells["Name"];   // the next * line is left as it is
            Settle();
            grid.CurrentCell = grid.Rows[0].Cells["Name"];
            Settle();
            using var answers = new MessageBoxAnswers(DialogResult.Yes);
            Call(form, "Cmd_Enter_Click", null, null);
            Pump(() => answers.Texts.Count == 1);
            Assert.Equal(new[] { "1:教務課", "2:財務課" }, Saved(DBName.発信人));
        }

        [Fact]
        public void マスター_空欄や重複したIDは登録しない()
        {
            NewDatabase();
            Sql("INSERT INTO 保存年 VALUES ('1', '1年')", "INSERT INTO 保存年 VALUES ('3', '3年')");
            using var form = Open(new FormMaster(DBName.保存年));
            var table = Field<DataTable>(form, "dataTable");
            table.Rows[1]["ID"] = "1";
            using (var answers = new MessageBoxAnswers())
            {
                Call(form, "Cmd_Enter_Click", null, null);
                Assert.Equal("Noが重複しています。", table.Rows[1].RowError);
                table.Rows[1]["ID"] = " ";
                Call(form, "Cmd_Enter_Click", null, null);
                Assert.Equal("入力必須項目が未入力です。", table.Rows[1].RowError);
                Assert.Equal(new[] { "エラーデータを修正してください。", "エラーデータを修正してください。" }, answers.Texts);
            }
            Assert.Equal(new[] { "1:1年", "3:3年" }, Saved(DBName.保存年));

            // キャンセル restores the saved state, and closing then asks nothing
            using (var answers = new MessageBoxAnswers(DialogResult.Yes))
            {
                Call(form, "Cmd_Cancel_Click", null, null);
                Assert.Equal("3", table.Rows[1]["ID"]);
                Call(form, "Cmd_Close_Click", null, null);
                Assert.Equal(new[] { "1件の変更があります。\n\nすべての変更を、登録前の状態に戻します。" }, answers.Texts);
            }
        }
    }
}
