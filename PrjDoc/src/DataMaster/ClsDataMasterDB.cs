/*
 * Writes the pending changes of an ADO.NET DataTable back to a SQLite database in one transaction.
 * DB_Proc opens a connection to the path from StaticDB and runs deletes, then updates, then
 * inserts. It commits only when all three report success and rolls back otherwise. Each helper
 * picks rows by their row state through a DataView and sends one command per row, with the table's
 * first column used as the key. A SQLiteException is caught per command, written to the console,
 * and reported as false.
 */
using PrjDoc.DataMaster;
using PrjDoc.DB;
using PrjDoc.DBIni;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrjDoc.DataMaster {
	/// <summary>
	/// DataMaster画面用ＤＢクラス
	/// </summary>
	static class ClsDataMasterDB {
		#region 共通ローカル関数

		/// <summary>
		/// DB接続文字列を作成
		/// </summary>
		/// <returns>DB接続文字列</returns>
		static private string sb_Ini() {
			// Only DataSource is set, so the connection string is just the database path held in
			// StaticDB.
			var sb = new System.Data.SQLite.SQLiteConnectionStringBuilder { DataSource = PrjDoc.DBIni.StaticDB.DBPathName };
			return sb.ToString();
		}

		/// <summary>
		/// データベースを更新
		/// </summary>
		/// <param name="dBName">DB名</param>
		/// <param name="dataTable">データテーブル</param>
		/// <returns>更新有無</returns>
		static public async Task<bool> DB_Proc
		(DBName dBName, System.Data.DataTable dataTable) {
			// A null table returns false before any connection is opened.
			if (dataTable == null) { return false; }

			// ＤＢにアクセス
			using (System.Data.SQLite.SQLiteConnection cn =
				new System.Data.SQLite.SQLiteConnection(sb_Ini())) {
				cn.Open();
				//トランザクションを開始する
				bool result_delete;
				bool result_update;
				bool result_insert;
				using (System.Data.SQLite.SQLiteTransaction tran = cn.BeginTransaction()) {
					// All three steps always run, even after an earlier one fails, because their
					// results are checked together only after the inserts.
					result_delete =
						DB_Delete(dBName, cn, dataTable);
					result_update =
						await DB_Update(dBName, cn, dataTable);
					result_insert =
						await DB_Insert(dBName, cn, dataTable);

					// A failure in any step undoes the rows already written by the other steps, so
					// the database changes all together or not at all.
					if (result_delete && result_insert && result_update) {
						tran.Commit();
					}
					else {
						tran.Rollback();
					}
				}
				cn.Close();
				// The return value matches the commit decision: true means the transaction was
				// committed.
				return (result_delete && result_update && result_insert);
			}

		}

		/// <summary>
		/// データベースを更新(レコード削除)
		/// </summary>
		/// <param name="dBName">DB名</param>
		/// <param name="cn">ＤＢ接続</param>
		/// <param name="dataTable">データテーブル</param>
		/// <returns>更新有無</returns>
		static private bool DB_Delete
		(DBName dBName, System.Data.SQLite.SQLiteConnection cn, System.Data.DataTable dataTable) {
			if (dataTable == null) { return false; }

			// The first column is taken as the key for the WHERE clause, whatever its name.
			string keyField = dataTable.Columns[0].ColumnName;
			// 削除レコードの取得
			System.Data.DataView view = new System.Data.DataView(dataTable);
			view.RowStateFilter = System.Data.DataViewRowState.Deleted;
			foreach (System.Data.DataRowView dr in view) {
				using (System.Data.SQLite.SQLiteCommand cm =
					new System.Data.SQLite.SQLiteCommand(cn)) {
					cm.CommandText =
						"DELETE FROM " + dataTable.TableName +
							" WHERE " + keyField + " = @key";
					// With the Deleted filter, the view exposes the row's original values, so
					// dr[0] still reads the key of the removed row.
					cm.Parameters.AddWithValue("@key", dr[0]);
					try {
						System.Console.WriteLine(cm.CommandText.ToString());
						System.Console.WriteLine(cm.ExecuteNonQuery().ToString());
					}
					catch (System.Data.SQLite.SQLiteException ex) {
						System.Console.WriteLine(ex.ToString());
						// Returning at the first failure leaves the remaining deleted rows unsent,
						// and DB_Proc then rolls back.
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// データベースを更新(レコード挿入)
		/// </summary>
		/// <param name="dBName">DB名</param>
		/// <param name="cn">ＤＢ接続</param>
		/// <param name="dataTable">データテーブル</param>
		/// <returns>更新有無</returns>
		static private async Task<bool> DB_Insert
		(DBName dBName, System.Data.SQLite.SQLiteConnection cn,
			System.Data.DataTable dataTable) {
			if (dataTable == null) { return false; }

			// The database field list is fetched once per call and reused by Get_Values for every
			// added row.
			IEnumerable<string> dBfields = await ClsDB.Get_DB_FieldsAsync(dBName, false);

			// 追加レコードの取得
			System.Data.DataView view = new System.Data.DataView(dataTable);
			view.RowStateFilter = System.Data.DataViewRowState.Added;
			foreach (System.Data.DataRowView dr in view) {
				using (System.Data.SQLite.SQLiteCommand cm =
					new System.Data.SQLite.SQLiteCommand(cn)) {
					// The values from Get_Values are placed directly into the SQL text rather than
					// bound as parameters.
					cm.CommandText =
						"INSERT INTO " + dataTable.TableName +
							" VALUES (" +
							ClsDB.Get_Values(dr.Row, false, dBfields) + ");";
					try {
						System.Console.WriteLine(cm.CommandText);
						cm.ExecuteNonQuery();
						// 追加した行の rowid（続けて修正・削除できるように）
						if (dataTable.Columns[0].ColumnName == "rowid") { dr.Row[0] = cn.LastInsertRowId; }
					}
					catch (System.Data.SQLite.SQLiteException ex) {
						System.Console.WriteLine(ex.ToString());
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// データベースを更新(レコード修正)
		/// </summary>
		/// <param name="dBName">ＤＢ名</param>
		/// <param name="cn">ＤＢ接続</param>
		/// <param name="dataTable">データテーブル</param>
		/// <returns>更新有無</returns>
		static private async Task<bool> DB_Update
		(DBName dBName, System.Data.SQLite.SQLiteConnection cn,
		   System.Data.DataTable dataTable) {
			if (dataTable == null) { return false; }

			IEnumerable<string> dBfields = await ClsDB.Get_DB_FieldsAsync(dBName, false);

			string keyField = dataTable.Columns[0].ColumnName;
			// 修正レコードの取得
			System.Data.DataView view = new System.Data.DataView(dataTable);
			// ModifiedCurrent yields the edited values, so the SET list is built from each row's
			// current data.
			view.RowStateFilter = System.Data.DataViewRowState.ModifiedCurrent;
			foreach (System.Data.DataRowView dr in view) {
				using (System.Data.SQLite.SQLiteCommand cm =
					new System.Data.SQLite.SQLiteCommand(cn)) {
					cm.CommandText =
						"UPDATE " + dataTable.TableName + " SET " +
							ClsDB.Get_Values(dr.Row, true, dBfields) +
						" WHERE " + keyField + " = @key";
					// Only the key value is bound as a parameter; the table and column names are
					// joined into the text.
					cm.Parameters.AddWithValue("@key", dr[0]);
					try {
						System.Console.WriteLine(cm.CommandText);
						cm.ExecuteNonQuery();
					}
					catch (System.Data.SQLite.SQLiteException ex) {
						System.Console.WriteLine(ex.ToString());
						return false;
					}
				}
			}
			return true;
		}
		#endregion

	}
}
