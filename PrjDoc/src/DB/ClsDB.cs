/*
 * Wraps System.Data.SQLite for the document database: it builds connection strings, runs raw SQL
 * into DataTable_Base tables, reads column layouts with LIMIT 0 queries, and writes edited
 * DataTables back as generated SQL. Reads name each result table through the TableName map so that
 * DB_ProcAsync can later address the right physical table. DB_ProcAsync turns deleted, modified
 * and added rows into DELETE, UPDATE and INSERT statements with inline literals and runs them in
 * one transaction. Table creation uses TableMakeSQL, and TableCheckAsync rebuilds a table whose
 * live columns differ from FieldName by copying its rows into a freshly created one. Most methods
 * open their own short-lived connection, defaulting to the DBPathName file; the overloads that
 * take an SQLiteConnection reuse the caller's.
 */
using ClasslLibrary;
using ClasslLibrary.Controls;
using PrjDoc.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using static PrjDoc.Common.ClsCommon;
using static PrjDoc.DBIni.StaticDB;

namespace PrjDoc.DB
{
    static class ClsDB
    {
        /// <summary>
        /// Picks the DataRowVersion to read a row's values with. Deleted rows only keep their
        /// Original values, so reading Default on them would throw. Detached rows are read through
        /// Proposed. Unchanged, Added and any other state use Default.
        /// </summary>
        public static DataRowVersion GetDataRowVersion(DataRow row)
            => row.RowState switch
            {
                DataRowState.Unchanged => DataRowVersion.Default,
                DataRowState.Added => DataRowVersion.Default,
                DataRowState.Deleted => DataRowVersion.Original,
                DataRowState.Detached => DataRowVersion.Proposed,
                _ => DataRowVersion.Default,
            };
        #region DBTableの見直し
        /// <summary>
        /// Brings one table's live columns into line with FieldName[dBName], keeping its data.
        /// FieldName must hold an entry for dBName, or the dictionary indexer throws
        /// KeyNotFoundException. The check is by position: the live columns must match the list in
        /// both count and order, so a reordered but otherwise equal table still counts as
        /// different.
        /// </summary>
        public static async Task TableCheckAsync(DBName dBName)
        {   // 変更前後のデータテーブルを繋げて差異チェックをかける
            var ContainsFlag = true;
            // Read without rowid, so its columns compare directly against the FieldName list.
            var OldSchemaDataTable = await SelectDB_SchemaAsync(dBName);
            var i = 0;           
            // Example: a live 中分類 table with columns ID, Name has two columns against three listed
            // (ID, ID2, Name), so it is rebuilt without comparing names.
            if (OldSchemaDataTable.Columns.Count != FieldName[dBName].Count)
            {  //カラムの数が違う
                ContainsFlag = false;
            }
            else
            {
                foreach (var item in FieldName[dBName])
                {  //テーブル名が違う場所があったら抜ける
                    // i advances together with the foreach, so the list item and the live column
                    // at the same position are compared.
                    if (OldSchemaDataTable.Columns[i++].ColumnName != item)
                    {
                        ContainsFlag = false;
                        break;
                    }
                }
            }
            if (ContainsFlag) { return; }    //　スキーマが同一の場合は 返る

            // DataNameのテーブルを削除
            var OldDataTable = await SelectDBAsync(dBName);   //　全データを取り出しておく：削除前にやっておくこと
            // The result of the DROP is not checked here; a failure is only logged inside
            // Execute_SQLAsync.
            await Execute_SQLAsync(dBName, $"DROP TABLE [{TableName[dBName]}]");
            // Recreates the table from TableMakeSQL in the default database file.
            AddTable(DBPathName, dBName);
            // With rowid, as DB_ProcAsync's INSERT names it; the old rows have none, so it is left
            // to SQLite.
            var NewSchemaDataTable = await SelectDB_SchemaAsync(dBName, true);
            // Each old row is copied into a new row in the Added state, so DB_ProcAsync emits only
            // INSERTs. A column the old table lacks is set to DBNull, and an old column the new
            // layout lacks is dropped.
            foreach (DataRow row in OldDataTable.Rows)
            {
                DataRow rerow = NewSchemaDataTable.NewRow();
                foreach (DataColumn item in NewSchemaDataTable.Columns)
                {
                  if (OldDataTable.Columns.Contains(item.ColumnName))
                    {
                        rerow[item.ColumnName] = row[item.ColumnName];
                    }
                    else { rerow[item.ColumnName] = DBNull.Value; }
                }
                NewSchemaDataTable.Rows.Add(rerow);
            }
            // The insert path reads the column list again with rowid, so the new rowid column is
            // part of each INSERT.
            await DB_ProcAsync(dBName, NewSchemaDataTable);
        }
        #endregion
        #region 共通処理
        /// <summary>
        /// 指定したDBファイル（デフォルトはDBパス名）の接続文字列
        /// </summary>
        /// <param name="DBFilePath"></param>
        /// <returns></returns>
        public static string GetConnectionString(string DBFilePath = null)
            => @$"Data Source={NetworkPathConvert(DBFilePath ?? DBPathName)};";
        /// <summary>
        /// Execute_NonQuery
        /// </summary>
        /// <param name="query"></param>
        public static void ExecuteNonQuery(string query, string FileName = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Disposing the connection at the end of the method also releases the file.
            using var cn = new SQLiteConnection(GetConnectionString(FileName));
            cn.Open();
            using var cmd = new SQLiteCommand(cn);
            try
            {
                cmd.CommandText = query;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The caller-info parameters are filled in by the compiler at the call site, so
                // the log line names the method, file and line that issued the failing query.
                string file = System.IO.Path.GetFileName(sourceFilePath);
                Console.WriteLine($"{ex.Message}：{memberName}, {file}, {sourceLineNumber}");
                // The exception is logged and then rethrown with its original stack.
                throw;
            }
            return;
        }
        /// <summary>
        /// Execute_NonQueryのタスク
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static async Task ExecuteNonQueryAsync(string query, string FileName = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
            => await Task.Run(() => { ExecuteNonQuery(query, FileName, memberName, sourceFilePath, sourceLineNumber); }).ConfigureAwait(false);
        /// <summary>
        /// Execute_NonQuery Trun
        /// </summary>
        /// <param name="querys"></param>
        public static void ExecuteNonQuery(IEnumerable<string> querys, string FileName = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Runs every statement in one transaction, so either all of them apply or, after the
            // first failure, none do.
            using var cn = new SQLiteConnection(GetConnectionString(FileName));
            cn.Open();
            using var tr = cn.BeginTransaction();
            using var cmd = new SQLiteCommand(cn);
            try
            {
                // Statements run in enumeration order, one at a time through the same command.
                foreach (string item in querys)
                {
                    cmd.CommandText = item;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Rolls back everything already executed in this call before rethrowing.
                tr.Rollback();
                string file = System.IO.Path.GetFileName(sourceFilePath);
                Console.WriteLine($"{ex.Message}：{memberName}, {file}, {sourceLineNumber}");
                throw;
            }
            // Commit is reached only when every statement succeeded.
            tr.Commit();
            return;
        }
        /// <summary>
        /// Execute_NonQuery Tran Task
        /// </summary>
        /// <param name="querys"></param>
        public static async Task ExecuteNonQueryAsync(IEnumerable<string> querys, string FileName = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
            => await Task.Run(() => { ExecuteNonQuery(querys, FileName, memberName, sourceFilePath, sourceLineNumber); }).ConfigureAwait(false);
        /// <summary>
        /// Query
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DataTable_Base ExecuteQuery(string query, string FileName = null)
        {
            // The result table is left unnamed here, unlike the Get_Table results.
            DataTable_Base dt = new DataTable_Base();
            // The connection is not opened by hand; Fill opens a closed connection itself and
            // closes it again afterwards.
            using (var cn = new SQLiteConnection(GetConnectionString(FileName)))
            using (var da = new SQLiteDataAdapter(query, cn))
            {
                try
                { da.Fill(dt); }
                catch (Exception)
                {
                    throw;
                }
            }
            return dt;
        }
        /// <summary>
        /// QueryTask
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static async Task<DataTable_Base> ExecuteQueryAsync(string query, string FileName = null)
            => await Task.Run(() => ExecuteQuery(query, FileName)).ConfigureAwait(false);
        /// <summary>
        /// Query Slip    queryとテーブル名
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static IEnumerable<DataTable_Base> ExecuteQuery(IEnumerable<(string query, string tablename)> querys, string FileName = null)
        {
            // Runs several queries over one connection, command and adapter, each filling a new
            // table named by its paired tablename.
            List<DataTable_Base> dts = new List<DataTable_Base>();
            using (var cn = new SQLiteConnection(GetConnectionString(FileName)))
            using (var cmd = new SQLiteCommand(cn))
            using (var da = new SQLiteDataAdapter((string)null, cn))
            {
                // Results come back in the same order as the query pairs. An exception in any
                // query propagates, and tables already filled are discarded.
                foreach (var item in querys)
                {
                    try
                    {
                        var dt = new DataTable_Base(item.tablename);
                        cmd.CommandText = item.query;
                        da.SelectCommand = cmd;
                        da.Fill(dt);
                        dts.Add(dt);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            return dts;
        }
        /// <summary>
        /// QuerySlipTask
        /// </summary>
        /// <param name="querys"></param>
        /// <returns></returns>
        public static async Task<IEnumerable<DataTable_Base>> ExecuteQueryAsync(IEnumerable<(string query, string tablename)> querys, string FileName = null)
            => await Task.Run(() => ExecuteQuery(querys, FileName)).ConfigureAwait(false);
        #endregion

        #region データベースのスキーマ取出し
        /// <summary>
        /// スキーマのみ取り出し
        /// </summary>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static DataTable_Base SelectDB_Schema(DBName dBName, bool rowid_Flag = false)
        {
            // Reads the column layout of the mapped table from the default database file.
            string select_all;
            DataTable_Base dataTable = new DataTable_Base();
            using (var cn = new SQLiteConnection(GetConnectionString()))
            {
                using var cmd = new SQLiteCommand();
                // With rowid_Flag the rowid column comes first. Example for 場所: "SELECT rowid, *
                // FROM 場所 Limit 0;" returns no rows but still gives rowid, ID, Name as columns.
                select_all = $"SELECT {(rowid_Flag ? "rowid, *" : "*")} FROM {TableName[dBName]} Limit 0;";// LIMITはWHEREの後. Limit0はスキーマの取出し 
                cmd.CommandText = select_all;
                using SQLiteDataAdapter da = new SQLiteDataAdapter(cmd.CommandText, cn);
                da.Fill(dataTable);
            }
            // 文書CSV maps to the same 文書 table but also needs four name columns. They are appended
            // after the table's own columns and exist only in this DataTable, not in the database.
            if (dBName == DBName.文書CSV)
            {
                DataColumn column = new DataColumn("大分類名", typeof(string));
                dataTable.Columns.Add(column);
                column = new DataColumn("中分類名", typeof(string));
                dataTable.Columns.Add(column);
                column = new DataColumn("小分類名", typeof(string));
                dataTable.Columns.Add(column);
                column = new DataColumn("保存期限名", typeof(string));
                dataTable.Columns.Add(column);
            }
            // The physical table name is set so that SQL built from this table addresses the right
            // table.
            dataTable.TableName = TableName[dBName];
            return dataTable;
        }
        /// <summary>
        /// スキーマのみ取り出し Task
        /// </summary>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static async Task<DataTable_Base> SelectDB_SchemaAsync(DBName dBName, bool rowid_Flag = false) => await Task.Run(() => SelectDB_Schema(dBName, rowid_Flag));
        /// <summary>
        /// スキーマのみ取り出し DB指定：コネクション
        /// </summary>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static DataTable_Base SelectDB_Schema(SQLiteConnection cn, string TableName, bool rowid_Flag = false)
        {
            string select_all;
            DataTable_Base dataTable = new DataTable_Base();
            using (var cmd = new SQLiteCommand())
            {
                select_all = $"SELECT {(rowid_Flag ? "rowid, *" : "*")} FROM {TableName} Limit 0;";// LIMITはWHEREの後. Limit0はスキーマの取出し 
                cmd.CommandText = select_all;
                using SQLiteDataAdapter da = new SQLiteDataAdapter(cmd.CommandText, cn);
                da.Fill(dataTable);
            }
            dataTable.TableName = TableName;
            return dataTable;
        }
        /// <summary>
        /// スキーマのみ取り出し DB指定：コネクション Task
        /// </summary>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static async Task<DataTable_Base> SelectDB_SchemaAsync(SQLiteConnection cn, string TableName, bool rowid_Flag = false) => await Task.Run(() => SelectDB_Schema(cn, TableName, rowid_Flag)).ConfigureAwait(false);
        /// <summary>
        /// スキーマのみ取り出し FileNameを指定する場合
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static DataTable_Base SelectDB_Schema(string FileName, DBName dBName, bool rowid_Flag = false)
        {
            string select_all;
            DataTable_Base dataTable = new DataTable_Base();
            using (var cn = new SQLiteConnection(GetConnectionString(FileName)))
            {
                using var cmd = new SQLiteCommand();
                select_all = $"SELECT {(rowid_Flag ? "rowid, *" : "*")} FROM {TableName[dBName]} Limit 0;";// LIMITはWHEREの後. Limit0はスキーマの取出し 
                cmd.CommandText = select_all;
                using SQLiteDataAdapter da = new SQLiteDataAdapter(cmd.CommandText, cn);
                da.Fill(dataTable);
            }
            dataTable.TableName = TableName[dBName];
            return dataTable;
        }
        /// <summary>
        /// スキーマのみ取り出し
        /// </summary>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static async Task<DataTable_Base> SelectDB_SchemaAsync(string FileName, DBName dBName, bool rowid_Flag = false) => await Task.Run(() => SelectDB_Schema(FileName, dBName, rowid_Flag)).ConfigureAwait(false);
        #endregion

        #region データベースを直接指定し　テーブルを取り出す
        /// <summary>
        /// DBNameを指定して テーブルを取り出す：データベースから根気が取り出す
        /// </summary>
        /// <param name="dBName"></param>
        /// <param name="WHERE"></param>
        /// <returns></returns>
        public static async Task<DataTable_Base> SelectDB_RowIDAsync(DBName dBName, string WHERE = null, string ORDERBY = null)
        {
            // WHERE and ORDERBY are pasted in as raw SQL, and a blank or whitespace-only value
            // leaves its clause out. Example: WHERE "ID = 3" and ORDERBY "ID" for 場所 give "SELECT
            // rowid, * FROM 場所 WHERE ID = 3 ORDER BY ID". Including rowid lets DB_ProcAsync key
            // deletes and updates on it.
            string select_Str = $"SELECT rowid, * FROM {TableName[dBName]}" + (string.IsNullOrWhiteSpace(WHERE) ? "" : (" WHERE " + WHERE)) + (string.IsNullOrWhiteSpace(ORDERBY) ? "" : (" ORDER BY " + ORDERBY));
            return await Get_TableAsync(dBName, select_Str);
        }

        /// <summary>
        /// DBNameを指定して テーブルを取り出す：データベースから根気が取り出す
        /// </summary>
        /// <param name="dBName"></param>
        /// <param name="WHERE"></param>
        /// <returns></returns>
        public static DataTable SelectDB(DBName dBName, string WHERE = null, string ORDERBY = null)
        {
            // The initial null is always overwritten on the next statement.
            string select_Str = null;
            // selectのパターンで出し分け
            select_Str = $"SELECT * FROM {TableName[dBName]}" + (string.IsNullOrWhiteSpace(WHERE) ? "" : (" WHERE " + WHERE)) + (string.IsNullOrWhiteSpace(ORDERBY) ? "" : (" ORDER BY " + ORDERBY));
            // Returns null when no database path is set, as Get_Table does.
            return Get_Table(dBName, select_Str);
        }
        /// <summary>
        /// DBNameを指定して テーブルを取り出す：データベースから根気が取り出す Task
        /// </summary>
        /// <param name="dBName"></param>
        /// <param name="WHERE"></param>
        /// <returns></returns>
        public static async Task<DataTable_Base> SelectDBAsync(DBName dBName, string WHERE = null, string ORDERBY = null)
        {
            string select_Str = null;
            // selectのパターンで出し分け
            select_Str = $"SELECT * FROM {TableName[dBName]}" + (string.IsNullOrWhiteSpace(WHERE) ? "" : (" WHERE " + WHERE)) + (string.IsNullOrWhiteSpace(ORDERBY) ? "" : (" ORDER BY " + ORDERBY));
            return await Get_TableAsync(dBName, select_Str);
        }
        /// <summary>
        /// DBNameを指定して テーブルを取り出す：データベースから根気が取り出す Task
        /// </summary>
        /// <param name="dBName"></param>
        /// <param name="WHERE"></param>
        /// <returns></returns>
        public static async Task<DataTable_Base> SelectDB_WhereAsync(DBName dBName, string WHERE, string ORDERBY = null)
        {
            string select_Str = null;
            // selectのパターンで出し分け
            select_Str = $"SELECT * FROM {TableName[dBName]}" + (string.IsNullOrWhiteSpace(WHERE) ? "" : (" WHERE " + WHERE)) + (string.IsNullOrWhiteSpace(ORDERBY) ? "" : (" ORDER BY " + ORDERBY));
            // Logs the final SQL before running it; otherwise this does the same as SelectDBAsync.
            Console.WriteLine(select_Str);
            return await Get_TableAsync(dBName, select_Str);
        }
        /// <summary>
        /// Shared reader for the SelectDB family. It returns null instead of querying when
        /// DBPathName is unset, and it names the result after the physical table so that writes
        /// built from it can address that table.
        /// </summary>
        private static DataTable_Base Get_Table(DBName dBName, string SQL)
        {
            if (DBPathName == null) { return null; }
            DataTable_Base result_dt = new DataTable_Base();
            using (var cn = new SQLiteConnection(GetConnectionString()))
            {
                // Opened explicitly, although Fill would open a closed connection itself.
                cn.Open();
                using var cmd = new SQLiteCommand() { CommandText = SQL };
                using SQLiteDataAdapter da = new SQLiteDataAdapter(cmd.CommandText, cn);
                da.Fill(result_dt);
            }
            result_dt.TableName = TableName[dBName];
            return result_dt;
        }
        private static async Task<DataTable_Base> Get_TableAsync(DBName dBName, string SQL) => await Task.Run(() => Get_Table(dBName, SQL)).ConfigureAwait(false);
        #endregion

        #region データベースからテーブルを取り出す
        /// <summary>
        /// SQLから返すDataTableを取得
        /// </summary>
        /// <param name="dBName"></param>
        /// <param name="outNumbers"></param>
        /// <returns></returns>
        public static DataTable_Base SelectDB_SQL(DBName dBName, string sql_str)
        {
            // A null, empty or whitespace-only query yields null rather than an empty table.
            if (string.IsNullOrWhiteSpace(sql_str))
            {
                return null;
            }
            DataTable_Base result_dt = new DataTable_Base();
            using (var cn = new SQLiteConnection(GetConnectionString()))
            {
                cn.Open();
                using var cmd = new SQLiteCommand() { CommandText = sql_str };
                using SQLiteDataAdapter da = new SQLiteDataAdapter(cmd.CommandText, cn);
                da.Fill(result_dt);
            }
            // The physical table name is attached whatever the SQL actually selected, so dBName
            // must match the table the query reads.
            result_dt.TableName = TableName[dBName];
            return result_dt;
        }
        /// <summary>
        /// SQL実行 DataTableは帰らない returnで成功失敗判定
        /// </summary>
        /// <param name="dBName"></param>
        /// <param name="outNumbers"></param>
        /// <returns></returns>
        public static async Task<bool> Execute_SQLAsync(DBName dBName, string sql_str)
        {
            // A TaskCompletionSource carries the result. TrySetResult only takes effect the first
            // time, so the first outcome set wins and later calls are ignored.
            var notify = new TaskCompletionSource<bool>();
            // Blank SQL returns false without opening a connection.
            if (string.IsNullOrWhiteSpace(sql_str))
            {
                notify.TrySetResult(false);
                return await notify.Task;
            }
            // The values returned inside the lambda are not used; the outcome travels only through
            // notify.
            await Task.Run(() =>
            {
                using (var cn = new SQLiteConnection(GetConnectionString()))
                {
                    cn.Open();
                    using var cmd = new SQLiteCommand(cn) { CommandText = sql_str };
                    try
                    {
                        Console.WriteLine(cmd.CommandText);
                        cmd.ExecuteNonQuery();
                        notify.TrySetResult(true);
                        return notify.Task; ;
                    }
                    catch (SQLiteException ex)
                    {
                        Console.WriteLine(ex.ToString());
                        notify.TrySetResult(false);
                        return notify.Task;
                    }
                }
            });
            // This takes effect only if the lambda left notify unset; after a success or a caught
            // SQLite error it changes nothing.
            notify.TrySetResult(true);
            return await notify.Task;
        }
        #endregion
        /// <summary>
        /// フィールド名を取り出す
        /// </summary>
        /// <param name="dBName"></param>
        /// <param name="rowid_Flag"></param>
        /// <returns></returns>
        public static IEnumerable<string> Get_DB_Fields(DBName dBName, bool rowid_Flag = false) => SelectDB_Schema(dBName, rowid_Flag)?.Columns.OfType<DataColumn>().Select(x => x.ColumnName).ToList() ?? new List<string>();
        /// <summary>
        /// フィールド名を取り出す　Task
        /// </summary>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static async Task<IEnumerable<string>> Get_DB_FieldsAsync(DBName dBName, bool rowid_Flag = false) => await Task.Run(() => Get_DB_Fields(dBName, rowid_Flag));

        /// <summary>
        /// フィールド名を取り出す
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="TableName"></param>
        /// <param name="rowid_Flag"></param>
        /// <returns></returns>
        public static async Task<IEnumerable<string>> Get_DB_FieldsAsync(SQLiteConnection cn, string TableName, bool rowid_Flag = false) => await Task.Run(() => Get_DB_Fields(cn, TableName, rowid_Flag));

        /// <summary>
        /// フィールド名を取り出す
        /// </summary>
        /// <param name="dBName"></param>
        /// <param name="rowid_Flag"></param>
        /// <returns></returns>
        public static IEnumerable<string> Get_DB_Fields(SQLiteConnection cn, string TableName, bool rowid_Flag = false) => SelectDB_Schema(cn, TableName, rowid_Flag)?.Columns.OfType<DataColumn>().Select(x => x.ColumnName).ToList() ?? new List<string>();

        /// <summary>
        /// Maps each DBName to its physical table. 文書 and 文書CSV share the 文書 table, so both read
        /// and write the same data.
        /// </summary>
        private static readonly IReadOnlyDictionary<DBName, string> TableName = new Dictionary<DBName, string>()
        {
            { DBName.文書, "文書" },
            { DBName.文書CSV, "文書" },
            { DBName.定型文, "定型文" },
            { DBName.発信人, "発信人" },
            { DBName.受信人, "受信人" },
            { DBName.開催地, "開催地" },
            { DBName.場所, "場所" },
            { DBName.配布先, "配布先" },
            { DBName.保存年, "保存年" },
            { DBName.大分類, "大分類" },
            { DBName.中分類, "中分類" },
            { DBName.小分類, "小分類" },
        };
        /// <summary>
        /// DBNamesの名前をSELECTで取り出せるリスト形式に変換
        /// </summary>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static readonly IReadOnlyDictionary<DBName, IList<string>> Field_JpName = new Dictionary<DBName, IList<string>>
        {
            { DBName.発信人, new List<string> { "コード", "発信人" } },
            { DBName.受信人, new List<string> { "コード", "受信人" } },
            { DBName.場所, new List<string> { "コード", "場所" } },
            { DBName.開催地, new List<string> { "コード", "開催地" } },
            { DBName.配布先, new List<string> { "コード", "配布先" } },
            { DBName.大分類, new List<string> { "コード","大分類名"} },
            { DBName.中分類, new List<string> { "大分類コード", "コード","中分類名"} },
            { DBName.小分類, new List<string> { "大分類コード", "中分類コード","小分類コード", "分類名", "簿番", "簿冊名", "保管期間", "保管庫番号", "備　考", "係　名" } },
            { DBName.保存年, new List<string> { "コード", "保存年" } },
            { DBName.定型文, new List<string> { "定型区分コード", "コード","定型文" } },
            { DBName.文書,new List<string> { "年度", "発行番号", "発行日付", "受付日付", "文書番号", "枝番", "発送日付", "発信人", "受信人", "題名", "大分類", "中分類", "小分類", "保存期限", "回答期限", "出張日付1", "記号1", "出張日付2", "記号2", "出張日付3", "記号3", "出張日付4", "開催地", "場所", "出会者1", "出会者2", "配布先", "その他", "備考", "配布日付", "発送方法", "刊行物", "flnm", "伺い内容" } },
            { DBName.文書CSV,new List<string> { "年度", "発行番号", "発行日付", "受付日付","文書番号","枝番", "発送日付", "発信人", "受信人", "題名", "大分類", "大分類名", "中分類", "中分類名", "小分類", "小分類名", "保存期限", "保存期限名", "回答期限", "出張日付1", "記号1", "出張日付2", "記号2", "出張日付3", "記号3", "出張日付4", "開催地", "場所", "出会者1", "出会者2", "配布先", "その他", "備考", "配布日付", "伺い内容" } },
            { DBName.文書CSV取込, new List<string> { "年度", "発行番号", "発行日付", "受付日付", "発送日付", "発信人", "受信人", "題名", "大分類", "中分類", "小分類", "保存期限", "回答期限", "出張日付1", "記号1", "出張日付2", "記号2", "出張日付3", "記号3", "出張日付4", "開催地", "場所", "出会者1", "出会者2", "配布先", "その他", "備考", "配布日付", "発送方法", "伺い内容" } }
            };
        /// <summary>
        /// DBNamesの名前をSELECTで取り出せるリスト形式に変換　読み込む場合（TableMakeSQL の列名）
        /// </summary>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static readonly IReadOnlyDictionary<DBName, IList<string>> FieldName = new Dictionary<DBName, IList<string>>
        {
            { DBName.発信人, new List<string> { "ID", "Name" } },
            { DBName.受信人, new List<string> { "ID", "Name" } },
            { DBName.場所, new List<string> { "ID", "Name" } },
            { DBName.開催地, new List<string> { "ID", "Name" } },
            { DBName.配布先, new List<string> { "ID", "Name" } },
            { DBName.大分類, new List<string> { "ID","Name"} },
            { DBName.中分類, new List<string> { "ID","ID2", "Name"} },
            { DBName.小分類, new List<string> { "ID", "ID2","ID3", "大分類", "中分類", "簿番", "Name", "簿冊名", "保存期間", "保管庫番号", "備考", "係名" } },
            { DBName.保存年, new List<string> { "ID", "Name" } },
            { DBName.定型文, new List<string> { "ID","ID2", "定型文" } }
        };
        /// <summary>
        /// 各テーブルの生成SQL
        /// </summary>
        private static readonly IReadOnlyDictionary<DBName, string> TableMakeSQL = new Dictionary<DBName, string>
        {
            { DBName.場所, "CREATE TABLE [場所] (\r\n                        [ID] INTEGER,\r\n                        [Name] TEXT\r\n                        );" },
            { DBName.開催地, "CREATE TABLE [開催地] (\r\n                    [ID] INTEGER,\r\n                    [Name] TEXT\r\n                    );" },
            { DBName.受信人, "CREATE TABLE [受信人] (\r\n                    [ID] INTEGER,\r\n                    [Name] TEXT\r\n                    );" },
            { DBName.大分類, "CREATE TABLE [大分類] (\r\n                    [ID] TEXT,\r\n                    [Name] TEXT\r\n                    );" },
            { DBName.中分類, "CREATE TABLE [中分類] (\r\n                    [ID] TEXT,\r\n                    [ID2] TEXT,\r\n                    [Name] TEXT\r\n                    );" },
            { DBName.小分類, "CREATE TABLE [小分類] (\r\n                    [ID] TEXT,\r\n                    [ID2] TEXT,\r\n                    [ID3] TEXT,\r\n                    [大分類] TEXT,\r\n                    [中分類] TEXT,\r\n                    [簿番] INTEGER,\r\n                    [Name] TEXT,\r\n                    [簿冊名] TEXT,\r\n                    [保存期間] TEXT,\r\n                    [保管庫番号] TEXT,\r\n                    [備考] TEXT,\r\n                    [係名] TEXT\r\n                    );" },
            { DBName.定型文, "CREATE TABLE [定型文] (\r\n                    [ID] INTEGER,\r\n                    [ID2] INTEGER,\r\n                    [定型文] TEXT\r\n                    );" },
            { DBName.配布先, "CREATE TABLE [配布先] (\r\n                    [ID] INTEGER,\r\n                    [Name] TEXT\r\n                    );" },
            { DBName.発信人, "CREATE TABLE [発信人] (\r\n                    [ID] INTEGER,\r\n                    [Name] TEXT\r\n                    );" },
            { DBName.文書, "CREATE TABLE [文書] (\r\n                    [年度] INTEGER NOT NULL,\r\n                    [発行番号] VARCHAR(12),\r\n                    [発行日付] DATETIME,\r\n                    [受付日付] DATETIME,\r\n                    [文書番号] INTEGER NOT NULL,\r\n                    [枝番] INTEGER,\r\n                    [発送日付] DATETIME,\r\n                    [発信人] VARCHAR(40),\r\n                    [受信人] VARCHAR(40),\r\n                    [題名] VARCHAR(200),\r\n                    [大分類] VARCHAR(40),\r\n                    [中分類] VARCHAR(40),\r\n                    [小分類] VARCHAR(40),\r\n                    [保存期限] VARCHAR(2),\r\n                    [回答期限] DATETIME,\r\n                    [出張日付1] DATETIME,\r\n                    [記号1] VARCHAR(2),\r\n                    [出張日付2] DATETIME,\r\n                    [記号2] VARCHAR(2),\r\n                    [出張日付3] DATETIME,\r\n                    [記号3] VARCHAR(2),\r\n                    [出張日付4] DATETIME,\r\n                    [開催地] VARCHAR(40),\r\n                    [場所] VARCHAR(40),\r\n                    [出会者1] VARCHAR(40),\r\n                    [出会者2] VARCHAR(40),\r\n                    [配布先] VARCHAR(40),\r\n                    [その他] VARCHAR(40),\r\n                    [備考] VARCHAR(60),\r\n                    [配布日付] DATETIME,\r\n                    [発送方法] VARCHAR(40),\r\n                    [刊行物] VARCHAR(40),\r\n                    [flnm] VARCHAR(200),\r\n                    [伺い内容] VARCHAR(256)\r\n                    );" },
            { DBName.保存年, "CREATE TABLE [保存年] (\r\n                    [ID] TEXT,\r\n                    [Name] TEXT\r\n                    );" }
        };
        /// <summary>
        /// Holds one column's name, current value and .NET type while Get_Values formats it.
        /// </summary>
        private class rowdata
        {
            public string RowName { get; set; }
            public object data { get; set; }
            public Type datatype { get; set; }
        };
        /// <summary>
        /// DBの見直し用　ＲＯＷをOLDの項目で出し入れ用の文字に変換する
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static string Get_Values(DataRow row, bool Name_Flag, IEnumerable<string> Field_List)
        {
            // Deleted rows cannot be read with the default version, so they yield null instead of
            // a value list.
            if (row == null || row.RowState == DataRowState.Deleted)
            { return null; }
            List<rowdata> dt = new List<rowdata>();
            // Values follow the DataTable's column order, filtered by Field_List, not the order of
            // Field_List itself. The INSERT column list built from Field_List therefore lines up
            // only when both orders agree, as with tables read through SELECT rowid, *.
            foreach (DataColumn col in row.Table.Columns)
            {
                if (Field_List.Contains(col.ColumnName))
                {
                    dt.Add(new rowdata { RowName = col.ColumnName, data = row[col], datatype = col.DataType });
                }
            }
            List<string> cl = new List<string>();
            foreach (var item in dt)
            {
                // DBNull.ToString() is empty, so DBNull, empty and whitespace-only values all
                // become SQL null.
                if (string.IsNullOrWhiteSpace(item.data.ToString()))
                { item.data = null; }
                // Each supported type becomes an SQL literal; with Name_Flag it is prefixed by
                // "column = " for an UPDATE SET list. Example: ID 3 (Int64) and Name "it's" give
                // "3,'it''s'" without the flag and "ID = 3,Name = 'it''s'" with it.
                switch (item.datatype.Name)
                {
                    case "DateTime":
                        cl.Add((Name_Flag ? item.RowName + " = " : "") + (item.data == null ? "null" : "'" + ((DateTime)item.data).ToSQLiteDateString() + "'"));
                        break;
                    case "String":
                        cl.Add((Name_Flag ? item.RowName + " = " : "") + (item.data == null ? "null" : "'" + item.data.ToString().Replace("'", "''") + "'"));
                        break;
                    case "Int32":
                    case "Int64":
                        cl.Add((Name_Flag ? item.RowName + " = " : "") + (item.data == null ? "null" : item.data.ToString()));
                        break;
                    case "Double":
                        cl.Add((Name_Flag ? item.RowName + " = " : "") + (item.data == null ? "null" : item.data.ToString()));
                        break;
                    case "Boolean":
                        // Boolean values are written as 1 or 0.
                        cl.Add((Name_Flag ? item.RowName + " = " : "") + (item.data == null ? "null" : (bool.Parse(item.data.ToString())) ? "1" : "0"));
                        break;
                    default:
                        // An unhandled type shows a message box and adds nothing for that column.
                        MessageBox.Show("処理が記述されていないデータ型です。");
                        break;
                }
            }
            return string.Join(",", cl);
        }
        /// <summary>
        /// データベースに送り込む列の取りだしテスト用
        /// </summary>
        /// <param name="dBName"></param>
        /// <param name="dataTable"></param>
        /// <param name="InvokeException"></param>
        /// <returns></returns>
        public static async Task<bool> DB_ProcAsync(DBName dBName, DataTable dataTable, bool InvokeException = false)
        {
            // Test switch that throws before any database work.
            if (InvokeException)
            { throw new Exception("テストエラー"); }
            List<string> SQLs = new List<string>();
            bool result = false;
            // A null table returns false without touching the database.
            if (dataTable == null)
            { return false; }
            // The method contains no await, so everything below runs synchronously on the caller's
            // thread before the task completes.
            using (var cn = new SQLiteConnection(GetConnectionString()))
            {
                cn.Open();
                using (var tr = cn.BeginTransaction())
                {
                    try
                    {
                        // Statements are ordered deletes, then updates, then inserts, and all run
                        // in this single transaction. A table with no changed rows yields an empty
                        // list, which SQLProc reports as success, and the empty transaction is
                        // committed.
                        SQLs.AddRange(DB_Delete_SQL(dBName, dataTable));
                        SQLs.AddRange(DB_Update_SQL(dBName, dataTable));
                        SQLs.AddRange(DB_Insert_SQL(dBName, dataTable));
                        result = SQLProc(cn, SQLs);
                    }
                    catch (Exception)
                    {
                        // Any failure while building or running the SQL rolls back the whole batch
                        // before rethrowing.
                        tr.Rollback();
                        throw;
                    }
                    // SQLProc only returns true or throws, so in practice the commit branch is the
                    // one reached.
                    if (result) { tr.Commit(); } else { tr.Rollback(); }
                }
                cn.Close();
                return result;
            }
        }

        /// <summary>
        /// sql実行をトランザクションする
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="SQL"></param>
        /// <returns></returns>
        private static bool SQLProc(SQLiteConnection cn, IEnumerable<string> SQL)
        {
            // A null or empty batch counts as success without running a command.
            if (SQL == null || !SQL.Any())
            {
                return true;
            }
            using SQLiteCommand cmd = new SQLiteCommand(cn)
            {
                CommandText = string.Join(";", SQL)
            };
            try
            {
                Console.WriteLine(cmd.CommandText);
                cmd.ExecuteNonQuery();
            }
            catch (SQLiteException)
            { throw; }
            return true;
        }
        /// <summary>
        /// 削除グループのSQL実行 Task
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        private static async Task<bool> DB_DeleteAsync(DBName dBName, SQLiteConnection cn, DataTable dataTable) => await Task.Run(() =>
                                                                                {
                                                                                    return DB_Delete(dBName, cn, dataTable);
                                                                                });
        /// <summary>
        /// 削除グループのSQL実行 
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="trans"></param>
        /// <returns></returns>
        private static bool DB_Delete(DBName dBName, SQLiteConnection cn, DataTable dataTable)
        {
            var sql = DB_Delete_SQL(dBName, dataTable);
            if (!sql.Any()) { return true; }
            return SQLProc(cn, sql);
        }
        /// <summary>
        /// 削除グループのSQL返す
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        private static IEnumerable<string> DB_Delete_SQL(DBName dBName, DataTable dataTable)
        {
            // Only rows marked Deleted are taken; rows in any other state are ignored.
            var delete_Rows = dataTable?.AsEnumerable().Where(x => x.RowState == DataRowState.Deleted).ToArray();
            if (delete_Rows == null || !delete_Rows.Any()) { return new List<string>(); }
            var DB_Fields = Get_DB_Fields(dBName);
            // The key is the DataTable's first column, read from the Original version because a
            // deleted row has no current values. Example: 場所 read with rowid and row rowid 5 gives
            // "DELETE FROM 場所 WHERE rowid = 5"; without rowid the first column would be ID.
            // TableName must already be set on the DataTable.
            return delete_Rows.Select(x => $"DELETE FROM {dataTable.TableName} WHERE {dataTable.Columns[0].ColumnName} = {ToSQLiteLiteral(x[0, DataRowVersion.Original])}");
        }
        /// <summary>
        /// 値をSQLのリテラル表記に変換する
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToSQLiteLiteral(object value)
            => value switch
            {
                null => "null",
                DBNull _ => "null",
                string s => "'" + s.Replace("'", "''") + "'",
                DateTime d => "'" + d.ToSQLiteDateString() + "'",
                bool b => b ? "1" : "0",
                ValueType _ => value.ToString(),
                _ => "'" + value.ToString().Replace("'", "''") + "'",
            };
        /// <summary>
        /// 挿入グループのSQL実行
        /// </summary>
        /// <param name="data"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private static async Task<bool> DB_InsertAsync(DBName dBName, SQLiteConnection cn, DataTable dataTable) => await Task.Run(() =>
                                                                                {
                                                                                    return DB_Insert(dBName, cn, dataTable);
                                                                                });
        /// <summary>
        /// 挿入グループのSQL実行
        /// </summary>
        /// <param name="data"></param>
        /// <param name="cmd"></param>
        /// <returns></returns>
        private static bool DB_Insert(DBName dBName, SQLiteConnection cn, DataTable dataTable)
        {
            var sql = DB_Insert_SQL(dBName, dataTable);
            if (!sql.Any()) { return true; }
            return SQLProc(cn, sql);
        }
        /// <summary>
        /// 挿入グループのSQLを帰す
        /// </summary>
        /// <param name="dataTable"></param>
        /// <returns></returns>
        private static IEnumerable<string> DB_Insert_SQL(DBName dBName, DataTable dataTable)
        {
            // Only rows marked Added are inserted.
            DataRow[] insert_Rows = dataTable?.AsEnumerable().Where(x => x.RowState == DataRowState.Added).ToArray();
            if (insert_Rows == null || !insert_Rows.Any()) { return new List<string>(); }
            // The field list includes rowid, so a row whose rowid is DBNull inserts null and
            // SQLite assigns the rowid. Example: "INSERT INTO 場所 (rowid,ID,Name) VALUES
            // (null,3,'X')". Each row must have a column for every field, or Get_Values omits that
            // value.
            var DB_Fields = Get_DB_Fields(dBName, rowid_Flag: true);
            return insert_Rows.Select(x => "INSERT INTO " + dataTable.TableName + " (" + string.Join(",", DB_Fields) + ") VALUES (" + Get_Values(x, false, DB_Fields) + ")");
        }
        /// <summary>
        /// アップデートグループのSQL実行
        /// </summary>
        /// <returns></returns>
        private static async Task<bool> DB_UpdateAsync(DBName dBName, SQLiteConnection cn, DataTable dataTable) => await Task.Run(() =>
                                                                                {
                                                                                    return DB_Update(dBName, cn, dataTable);
                                                                                });
        /// <summary>
        /// アップデートグループのSQL実行
        /// </summary>
        /// <returns></returns>
        private static bool DB_Update(DBName dBName, SQLiteConnection cn, DataTable dataTable)
        {
            var sql = DB_Update_SQL(dBName, dataTable);
            if (!sql.Any()) { return true; }
            return SQLProc(cn, sql);
        }
        /// <summary>
        /// アップデートグループのSQL
        /// </summary>
        /// <returns></returns>
        private static IEnumerable<string> DB_Update_SQL(DBName dBName, DataTable dataTable)
        {
            // Only rows marked Modified are updated.
            var update_Rows = dataTable?.AsEnumerable().Where(x => x.RowState == DataRowState.Modified).ToArray();
            if (update_Rows == null || !update_Rows.Any()) { return new List<string>(); }
            // The field list has no rowid, so rowid is never written in SET.
            var DB_Fields = Get_DB_Fields(dBName);
            // The WHERE uses the current value of the first column, so changing that column in the
            // DataTable changes which database row is matched. Example: "UPDATE 場所 SET ID = 3,Name
            // = 'X' WHERE rowid = 5".
            return update_Rows.Select(x => $"UPDATE {dataTable.TableName} SET {Get_Values(x, true, DB_Fields)} WHERE {dataTable.Columns[0].ColumnName} = {ToSQLiteLiteral(x[0])}");
        }
        #region データベースの再構築
        /// <summary>
        /// DBにテーブルを追加する処理　
        /// ファイル名、存在しない場合は生成して接続。
        /// </summary>
        /// <param name="_FileName"></param>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static bool AddTable(string _FileName, DBName dBName)
        {
            var result = false;
            using (var cn = new SQLiteConnection(GetConnectionString(_FileName)))
            {
                cn.Open();
                try
                {
                    // Returns false when dBName has no CREATE statement. A SQLite error such as an
                    // already existing table propagates to the caller.
                    result = CreateTable(cn, dBName);
                }
                catch (SQLiteException)
                {
                    throw;
                }
                cn.Close();
            }
            return result;
        }
        /// <summary>
        /// 新しいデータベースファイル名を指定し生成
        /// </summary>
        /// <param name="_FileName"></param>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static async Task<bool> CreateNewDBAsync(string _FileName, DBName dBName)
        {
            // result is assigned inside the task and read only after the await, so the caller sees
            // the CreateTable outcome.
            bool result = false;
            await Task.Run(() =>
            {
                // Creates an empty database file at the path before the table is added.
                SQLiteConnection.CreateFile(_FileName);
                using var cn = new SQLiteConnection(GetConnectionString(_FileName));
                cn.Open();
                try { result = CreateTable(cn, dBName); }
                catch { throw; }
                cn.Close();
            });
            return result;
        }

        /// <summary>
        /// 新しいデータベースファイル名を指定しDB再作成
        /// </summary>
        /// <param name="_FileName"></param>
        /// <param name="dBName"></param>
        /// <returns></returns>
        public static async Task<bool> CreateNewDBAsync(string _FileName)
        {
            // The file is created on the caller's thread; only the table creation runs on a pool
            // thread.
            try { SQLiteConnection.CreateFile(_FileName); }
            catch { throw; }

            return await Task.Run(() =>
            {
                using var cn = new SQLiteConnection(GetConnectionString(_FileName));
                cn.Open();
                // Tries every DBName value. Values without a CREATE statement are skipped because
                // CreateTable returns false for them, and the first SQLite error stops the loop
                // and propagates.
                foreach (DBName item in Enum.GetValues(typeof(DBName)))
                {
                    try
                    {
                        CreateTable(cn, item);
                    }
                    catch (SQLiteException)
                    { throw; }
                }
                cn.Close();
                // Returns true whenever no exception occurred, whatever CreateTable returned for
                // each value.
                return true;
            });
        }
        /// <summary>
        /// 各テーブル生成 データベース生成時
        /// </summary>
        /// <param name="cn"></param>
        /// <param name="dBName"></param>
        /// <returns></returns>
        private static bool CreateTable(SQLiteConnection cn, DBName dBName)
        {
            // A missing key means there is no statement to run, so nothing is executed.
            if (!TableMakeSQL.ContainsKey(dBName))
            {
                return false;
            };
            using SQLiteCommand cmd = new SQLiteCommand(cn)
            {
                CommandText = TableMakeSQL[dBName]
            };
            try
            {
                Console.WriteLine(cmd.CommandText.ToString());
                // Logs the statement and the count that ExecuteNonQuery returns.
                Console.WriteLine(cmd.ExecuteNonQuery().ToString());
                return true;
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }
        /// <summary>
        /// 各テーブルの確認
        /// </summary>
        /// <param name="dBName"></param>
        /// <returns></returns>
        private static readonly HashSet<string> Items = new HashSet<string>
            {"'開催地'","'受信人'","'小分類'","'場所'","'開催地'","'大分類'","'中分類'","'定型文'","'配布先'","'発信人'","'文書'","'保存年'"};
        /// <summary>
        /// Reports whether the database file exists and holds every table named in Items. Extra
        /// tables do not affect the result.
        /// </summary>
        public static bool DB_Check(string File_Name = null)
        {
            File_Name = File_Name ?? DBPathName;
            if (System.IO.File.Exists(File_Name) == false)
            {
                return false;
            }
            try
            {
                // Builds a DataTable.Select filter such as "name IN ('開催地','受信人',...)" over the
                // sqlite_master names.
                var s = "name IN (" + string.Join(",", Items) + ")";
                // GetDBTables returns null on a missing file or a SQLite error; the
                // null-conditional then yields null, which is unequal to the count, so the check
                // fails.
                if (GetDBTables(File_Name)?.Select(s).Count() != Items.Count)
                { return false; }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// 　保存年のデータ型確認
        /// </summary>
        /// <returns></returns>
        public static async Task DataTableRemake()
        {
            // Returns early when no database path is set, because SelectDBAsync then yields null.
            var dtdatas = await SelectDBAsync(DBName.保存年);
            if (dtdatas == null) { return; }
            // The first column is ID. If its type read back is not string, the table still has the
            // older INTEGER ID layout and is rebuilt with the TEXT ID from TableMakeSQL.
            if (dtdatas?.Columns[0].DataType != typeof(string))
            {
                var SQL = new List<string> { "DROP TABLE '保存年'", TableMakeSQL[DBName.保存年] };
                foreach (DataRow row in dtdatas?.Rows)
                {
                    // Each row is reinserted with both values quoted as text. Example: ID 1 and
                    // Name "a'b" give INSERT INTO 保存年 VALUES('1', 'a''b').
                    SQL.Add($"INSERT INTO 保存年 VALUES('{row["ID"].ToString().Replace("'", "''")}', '{row["Name"].ToString().Replace("'", "''")}')");
                }
                // The drop, the create and all inserts run in one transaction, so a failure leaves
                // the old table intact.
                await ExecuteNonQueryAsync(SQL);
            }
        }
        #endregion
        /// <summary>
        /// データベース再構築処理で得たテーブルファイルの一覧情報
        /// </summary>
        /// <param name="File_Name"></param>
        /// <returns></returns>
        public static DataTable GetDBTables(string File_Name = null)
        {
            // A null file name falls back to the default database path.
            File_Name = File_Name ?? DBPathName;
            if (System.IO.File.Exists(File_Name) == false)
            { return null; }
            try
            {
                var dt = new DataTable();
                using (var cn = new SQLiteConnection(GetConnectionString(File_Name)))
                {
                    // Lists user tables from sqlite_master as a single name column, one row per
                    // table.
                    using var cmd = new SQLiteCommand() { CommandText = $"select name from sqlite_master where type='table';" };
                    using SQLiteDataAdapter da = new SQLiteDataAdapter(cmd.CommandText, cn);
                    da.Fill(dt);
                }
                return dt;
            }
            catch (SQLiteException ex)
            {
                // Missing files and SQLite errors both yield null, so callers must handle null.
                Console.WriteLine(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// アドレス帳VerUp用のデータベース読み込み処理 Item :'命'　　'命'or'担当'
        /// </summary>
        /// <param name="File_Name"></param>
        /// <param name="Item"></param>
        /// <returns></returns>
        public static string DB_ItemExtraction(string File_Name, string Item)
        {
            // Item is placed into the SELECT as raw SQL, so it can be a column name or an
            // expression.
            if (Item == null) { return null; }
            if (System.IO.File.Exists(File_Name) == false)
            { return null; }
            try
            {
                var dt = new DataTable();
                using (var cn = new SQLiteConnection(GetConnectionString(File_Name)))
                {
                    // Reads from the 環境 table of the given file; a file without that table raises
                    // a SQLite error, which yields null.
                    using var cmd = new SQLiteCommand() { CommandText = $"select " + Item + $" from 環境;" };
                    using SQLiteDataAdapter da = new SQLiteDataAdapter(cmd.CommandText, cn);
                    da.Fill(dt);
                }
                if (dt.Rows.Count == 0) { return null; }
                // Only the first row's first column is returned; a DBNull value comes back as an
                // empty string.
                return dt.Rows[0][0].ToString();
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
                return null;
            }
        }
    }
}
