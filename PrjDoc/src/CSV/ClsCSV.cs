/*
 * Writes a DataTable to a Shift_JIS CSV file at a path the user picks. Csv_FileSave builds a
 * header line from ClsDB.Field_JpName. On a worker task it then turns each row into a line that
 * holds only the columns found in the schema from ClsDB.SelectDB_SchemaAsync, quoting values as
 * needed. All lines are built before the save dialog opens, and the file is written only if the
 * user confirms.
 */
using ClasslLibrary;
using PrjDoc.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using static System.Windows.Forms.MessageBoxButtons;
using static System.Windows.Forms.MessageBoxIcon;
using static System.Windows.Forms.MessageBox;

namespace PrjDoc.CSV
{
    internal static class ClsCSV
    {
        ///<summary>DataTableをCSVファイルに出力する機能</summary>
        public static async Task Csv_FileSave(DBName dBName, DataTable dataTable, string? Nendo = null)
        {
            // A table with row errors is refused before any dialog or query runs.
            if (dataTable.HasErrors)
            {
                Show("エラーを修正してください。", "情報", OK, Asterisk);
                return;
            }

            // The suggested name adds " (Nendo)" only when Nendo is given, so 文書 with Nendo "R5"
            // gives "文書 (R5).csv".
            SaveFileDialog sfd = new()
            {
                FileName = dBName.ToString() + (Nendo == null ? null : " (" + Nendo + ")") + ".csv",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                Filter = "CSVファイル(*.csv)|*.csv",
                Title = "保存先のファイルを選択してください。",
                RestoreDirectory = true,
                OverwritePrompt = true,
                CheckPathExists = true
            };

            var items = new List<string>();
            items.Add(string.Join(",", ClsDB.Field_JpName[dBName].ToArray()));
            // The schema table's column names decide which data columns are exported.
            DataTable fields = await ClsDB.SelectDB_SchemaAsync(dBName, false);
            await Task.Run(() =>
            {
                foreach (DataRow r in dataTable.Rows)
                {
                    var s = new List<string>();
                    foreach (DataColumn x in dataTable.Columns)
                    {
                        // Columns absent from the schema are skipped, and kept ones stay in the
                        // table's column order.
                        if (fields.Columns.Contains(x.ColumnName))
                        {
                            s.Add(EncloseDoubleQuotesIfNeed(r[x].ToString()));
                        }
                    }
                    items.Add(string.Join(",", s));
                }
            });

            // Cancelling the dialog discards the built lines without writing anything.
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    File.WriteAllLines(sfd.FileName, items, Encoding.GetEncoding("shift_jis"));
                    Show("保存しました。", "情報", OK, Asterisk);
                }
                catch (Exception e)
                {
                    // Any write failure is shown to the user instead of propagating.
                    Show(e.Message, "情報", OK, Asterisk);
                }
            }
        }

        private static string EncloseDoubleQuotesIfNeed(string field)
        {
            if (NeedEncloseDoubleQuotes(field)) { return EncloseDoubleQuotes(field); }
            return field;
        }

        private static string EncloseDoubleQuotes(string field)
        {
            if (field.IndexOf('"') > -1)
            {
                // Embedded quotes are doubled, so a"b becomes "a""b".
                field = field.Replace("\"", "\"\"");
            }
            return "\"" + field + "\"";
        }

        private static bool NeedEncloseDoubleQuotes(string field)
        {
            // Quotes, commas, line breaks, leading or trailing spaces and tabs, and a leading zero
            // all force quoting, so 0123 is written as "0123".
            return field.IndexOf('"') > -1
                || field.IndexOf(',') > -1
                || field.IndexOf('\r') > -1
                || field.IndexOf('\n') > -1
                || field.StartsWith(" ")
                || field.StartsWith("0")
                || field.StartsWith("\t")
                || field.EndsWith(" ")
                || field.EndsWith("\t");
        }
    }
}
