/*
 * Tests of start-up and of choosing the document database. Each test first calls NewDatabase,
 * which makes a fresh 文書.db in a new temp folder and points ClsXmlSettings and StaticDB at it. The
 * test then opens screens with Open and drives their private handlers and controls through Call
 * and Field. The tests share those static settings, so each one sets them before it opens
 * MainMenu. Async screen work is waited for with Wait or Pump, so continuations posted to the UI
 * thread get to run, and MessageBoxAnswers answers and records modal message boxes.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MainMenu = PrjDoc.Forms.MainMenu;
using PrjDoc.DB;
using PrjDoc.DBIni;
using PrjDoc.Forms;
using Xunit;
using static PrjDoc.Tests.TestHelper;

namespace PrjDoc.Tests
{
    public class StartTests
    {
        [Fact]
        public void 起動_保存された設定のデータベースを表示する()
        {
            var file = NewDatabase();
            // DBPathName is cleared so that the check below shows MainMenu restored the path from
            // the saved settings itself.
            StaticDB.DBPathName = null;
            using var menu = Open(new MainMenu());
            Assert.Equal(file, StaticDB.DBPathName);
            var status = Field<StatusStrip>(menu, "statusStrip1").Items[0].Text;
            Assert.Contains(file, status);

            // 保存年 with a number ID is rebuilt as text when the database is taken into use
            Sql("DROP TABLE 保存年", "CREATE TABLE 保存年 (ID INTEGER, Name TEXT)", "INSERT INTO 保存年 VALUES (3, '3年')");
            // Initialize is async, so Wait pumps the message loop until it finishes.
            Wait(menu.Initialize());
            var row = ClsDB.SelectDB(DBName.保存年).Rows[0];
            // The stored number 3 comes back as the string "3", which shows the ID column is now
            // text.
            Assert.Equal("3", row["ID"]);
        }

        [Fact]
        public void 起動_基本データベースの設定を読み込む()
        {
            var file = NewDatabase();
            ClsXmlSettings.xmlKihonDBPath = Path.GetDirectoryName(file);
            ClsXmlSettings.xmlKihonDBName = "Kihon.db";
            using var menu = Open(new MainMenu());
            Assert.Equal(Path.GetDirectoryName(file), StaticDB.KihonDBFolderPath);
            Assert.Equal(Path.Combine(Path.GetDirectoryName(file), "Kihon.db"), StaticDB.KihonDBPathName);
        }

        [Fact]
        public void データベースの選択_有効なファイルだけを一覧にし選択を保存する()
        {
            var first = NewDatabase();
            var folder = Path.GetDirectoryName(first);
            // This file has a .db name but is not a database, so it must be left out of the list
            // below.
            File.WriteAllText(Path.Combine(folder, "壊れた.db"), "not a database");
            Wait(ClsDB.CreateNewDBAsync(Path.Combine(folder, "二つ目.db")));
            using var menu = Open(new MainMenu());
            var form = Open(new FormDBSelect());
            var list = Field<ListView>(form, "listView1");
            // The list fills asynchronously: Pump waits for the first item, then Settle lets the
            // rest arrive.
            Pump(() => list.Items.Count > 0);
            Settle();
            Assert.Equal(new[] { "二つ目.db", "文書.db" }, list.Items.Cast<ListViewItem>().Select(x => x.Text).OrderBy(x => x));
            // The database that is already chosen, 文書.db, starts out selected.
            Assert.True(list.Items.Cast<ListViewItem>().Single(x => x.Text == "文書.db").Selected);

            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().Single(x => x.Text == "二つ目.db").Selected = true;
            // Without the answers, the confirmation box would be modal and would block this
            // thread.
            using (var answers = new MessageBoxAnswers())
            {
                Call(form, "CmdSelect_Click", null, null);
                Assert.Equal(new[] { "データベースを変更しました。" }, answers.Texts);
            }
            var second = Path.Combine(folder, "二つ目.db");
            Assert.Equal(second, StaticDB.DBPathName);
            Assert.Equal("二つ目.db", ClsXmlSettings.xmlDBName);
            // closing the screen reloads the settings into the main menu
            Pump(() => Field<StatusStrip>(menu, "statusStrip1").Items[0].Text.Contains(second));
            Assert.Equal(second, StaticDB.DBPathName);
        }

        [Fact]
        public void 文書データベース作成_すべてのテーブルを作り上書きする()
        {
            var file = NewDatabase();
            Sql("INSERT INTO 発信人 VALUES (1, '総務課')");
            Wait(ClsDB.CreateNewDBAsync(file));
            Assert.True(ClsDB.DB_Check(file));
            Assert.Equal(11, ClsDB.GetDBTables(file).Rows.Count);
            // Making the database again over the existing file empties 発信人, so the row inserted
            // above is gone.
            Assert.Equal(0, ClsDB.SelectDB(DBName.発信人).Rows.Count);

            // a file that lacks one of the tables is not a document database
            Sql("DROP TABLE 定型文");
            Assert.False(ClsDB.DB_Check(file));
        }

        [Fact]
        public void データベース_表の列が変わった時だけ作り直し行を残す()
        {
            NewDatabase();
            // The explicit rowid 9 lets the test see whether 配布先 kept its rows untouched. 保存年 gets
            // an extra column 旧.
            Sql("INSERT INTO 配布先 (rowid, ID, Name) VALUES (9, 1, '総務課')",
                "DROP TABLE 保存年", "CREATE TABLE 保存年 (ID TEXT, Name TEXT, 旧 TEXT)", "INSERT INTO 保存年 VALUES ('5', '5年', 'x')");
            Wait(ClsDB.TableCheckAsync(DBName.配布先));   // the columns it is made with: left as it is
            Wait(ClsDB.TableCheckAsync(DBName.保存年));   // an older layout: made anew, with its rows
            var tables = ClsDB.ExecuteQuery(new[] { ("SELECT rowid, * FROM 配布先", "配布先"), ("SELECT * FROM 保存年", "保存年") }).ToList();
            Assert.Equal("9:1:総務課", string.Join(":", tables[0].Rows[0].ItemArray));
            // After the rebuild only ID and Name remain, so the row reads "5:5年" without 'x'.
            Assert.Equal("5:5年", string.Join(":", tables[1].Rows.Cast<System.Data.DataRow>().Single().ItemArray));
        }

        [Fact]
        public void 起動_データベースが無い場合は未選択と表示し画面を開かない()
        {
            NewDatabase();
            // This name points to a file that does not exist in the chosen folder.
            ClsXmlSettings.xmlDBName = "none.db";
            using var menu = Open(new MainMenu());
            Assert.Null(StaticDB.DBPathName);
            Assert.Equal("データベースが選択されていません。", Field<StatusStrip>(menu, "statusStrip1").Items[0].Text);
            using var answers = new MessageBoxAnswers();
            // With no database chosen, the handler only shows a prompt and opens no screen.
            Call(menu, "Cmd分類_Click", null, null);
            Assert.Equal(new[] { "データベースを選択してください。" }, answers.Texts);
        }
    }
}
