/*
 * xUnit test of the data-migration screen. It builds an old SQLite file with the tables
 * FormConverter reads, points the form at it and runs the copy. It then reads each new table back
 * to check how old rows are mapped and that what was there before is replaced. A second run, with
 * an old document lacking a year, checks that the failure is reported and that F5 during a copy
 * starts no second one.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrjDoc.DB;
using PrjDoc.Forms;
using Xunit;
using static PrjDoc.Tests.TestHelper;

namespace PrjDoc.Tests
{
    public class ConverterTests
    {
        /// <summary>An old database in the layout that DataCopy and DataCopy2 read.</summary>
        private static string OldDatabase(string folder)
        {
            var file = Path.Combine(folder, "old.db");
            // CreateFile makes an empty SQLite file next to the new database, so both live in the
            // test's folder.
            System.Data.SQLite.SQLiteConnection.CreateFile(file);
            // With a file path given, the statements run on that file rather than on the database
            // in use.
            ClsDB.ExecuteNonQuery(new[]
            {
                "CREATE TABLE DbunshoD (nendo INTEGER, rsbango TEXT, rsyymmdd TEXT, sjyymmdd TEXT, bango INTEGER, edaban INTEGER, hsn TEXT, title TEXT, daicd TEXT, hozon TEXT, ansyymmdd TEXT, haifusaki TEXT)",
                "INSERT INTO DbunshoD VALUES (2024, 'R6-12', '2024-05-01', '2024-04-29', 7, 1, '県教委', '研修の案内', '1', '5', 'x', '全職員')",
                "INSERT INTO DbunshoD VALUES (2024, NULL, NULL, '2024-04-02', 3, NULL, '市役所', '調査', '2', '1', '2024-06-30', NULL)",
                "CREATE TABLE Haifusaki (code INTEGER, name TEXT)", "INSERT INTO Haifusaki VALUES (1, '全職員')", "INSERT INTO Haifusaki VALUES (2, '')",
                "CREATE TABLE Hozonnen (code TEXT, name TEXT)", "INSERT INTO Hozonnen VALUES ('5', '5年')",
                "CREATE TABLE Mhsn100 (code INTEGER, name TEXT)", "INSERT INTO Mhsn100 VALUES (1, '県教委')",
                "CREATE TABLE Mjsn100 (code INTEGER, name TEXT)", "INSERT INTO Mjsn100 VALUES (1, '校長')",
                "CREATE TABLE Myyb100 (code INTEGER, name TEXT)", "INSERT INTO Myyb100 VALUES (1, '会議室')",
                "CREATE TABLE Myyt100 (code INTEGER, name TEXT)", "INSERT INTO Myyt100 VALUES (1, '県庁')",
                "CREATE TABLE MbnruiA (daicd TEXT, dainame TEXT, chucd TEXT, chuname TEXT, shocd TEXT, shoname TEXT, boban INTEGER, bosatuna TEXT, hozon TEXT, hokanko TEXT, biko TEXT, kakari TEXT)",
                "INSERT INTO MbnruiA VALUES ('1', '総務', '1', '文書', '1', '往復', 1, '往復文書綴', '5', 'A', NULL, '庶務')",
                "INSERT INTO MbnruiA VALUES ('1', '総務', '2', '人事', '1', '任免', 2, '任免綴', '10', 'B', NULL, '庶務')",
            }, file);
            return file;
        }

        [Fact]
        public void データ移行_旧データベースの各テーブルを新しいデータベースへコピーする()
        {
            var file = NewDatabase();
            // This 発信人 row is gone after the copy, so target tables are replaced, not merged.
            Sql("INSERT INTO 発信人 VALUES (9, '消える')");
            var old = OldDatabase(Path.GetDirectoryName(file));
            using var form = Open(new FormConverter());
            Assert.Equal(file, Field<TextBox>(form, "tbNewFile").Text);   // the database in use
            Field<TextBox>(form, "tbBaseFile").Text = old;
            using (var answers = new MessageBoxAnswers())
            {
                Call(form, "CmdCopy_Click", null, null);
                Pump(() => answers.Texts.Count == 1, 30000);
                Assert.Equal(new[] { "完了しました。" }, answers.Texts);
            }
            // The old file has eight tables, and the counter reaches 8 / 8.
            Assert.Equal("8 / 8 完了", Field<Label>(form, "LblCount").Text);

            // Ordered by 文書番号, docs[0] is old bango 3 and docs[1] is bango 7.
            var docs = ClsDB.SelectDB(DBName.文書, null, "文書番号").Rows;
            Assert.Equal(2, docs.Count);
            // For bango 3, the NULL rsyymmdd stays DBNull, while the texts of sjyymmdd and
            // ansyymmdd become DateTime values; integers come back as long.
            Assert.Equal(new object[] { 2024L, 3L, DBNull.Value, new DateTime(2024, 4, 2), new DateTime(2024, 6, 30) },
                new[] { docs[0]["年度"], docs[0]["文書番号"], docs[0]["発行日付"], docs[0]["受付日付"], docs[0]["回答期限"] });
            // For bango 7, rsbango and rsyymmdd map to 発行番号 and 発行日付, and the ansyymmdd text "x",
            // not a date, leaves 回答期限 DBNull.
            Assert.Equal(new object[] { "R6-12", new DateTime(2024, 5, 1), 1L, "研修の案内", DBNull.Value, "全職員" },
                new[] { docs[1]["発行番号"], docs[1]["発行日付"], docs[1]["枝番"], docs[1]["題名"], docs[1]["回答期限"], docs[1]["配布先"] });
            // Gives a table's rows in rowid order, each joined by ':' and separated by '/'.
            string Rows(DBName name) => string.Join("/", ClsDB.SelectDB(name, null, "rowid").AsEnumerable().Select(x => string.Join(":", x.ItemArray)));
            Assert.Equal("1:全職員", Rows(DBName.配布先));     // a row without a name is left out
            Assert.Equal("5:5年", Rows(DBName.保存年));
            Assert.Equal("1:県教委", Rows(DBName.発信人));
            Assert.Equal("1:校長", Rows(DBName.受信人));
            Assert.Equal("1:会議室", Rows(DBName.場所));
            Assert.Equal("1:県庁", Rows(DBName.開催地));
            // MbnruiA is split three ways: one 大分類 for the shared daicd 1, one 中分類 per chucd, and
            // every row whole into 小分類, its NULL biko as an empty field.
            Assert.Equal("1:総務", Rows(DBName.大分類));
            Assert.Equal("1:1:文書/1:2:人事", Rows(DBName.中分類));
            Assert.Equal("1:1:1:総務:文書:1:往復:往復文書綴:5:A::庶務/1:2:1:総務:人事:2:任免:任免綴:10:B::庶務", Rows(DBName.小分類));

            // an old document without a year, which the new table refuses, is told; F5 meanwhile starts no second copy
            ClsDB.ExecuteNonQuery(new[] { "INSERT INTO DbunshoD (nendo, bango, title) VALUES (NULL, 9, '年度なし')" }, old);
            using (var answers = new MessageBoxAnswers())
            {
                Call(form, "CmdCopy_Click", null, null);
                Key(form, Keys.F5);
                Pump(() => answers.Texts.Count == 1, 30000);
                // Settle lets a message from a second copy show before the check that there was
                // exactly one.
                Settle();
                Assert.Equal(new[] { "文書の登録に失敗しました。" }, answers.Texts);
            }
        }
    }
}
