/*
 * Lets the user pick a document database from a folder, create a new one, choose the base
 * database, or open a converter form. When the window handle is created, after a folder change and
 * after a new database is created, DBInfoItemsSourceIniAsync rebuilds DBFileItemsSource on a
 * worker thread from the *.db files that pass ClsDB.DB_Check. ListViewUpdate then copies that list
 * into listView1 and selects the row matching ClsXmlSettings.xmlDBName. Confirming a selection
 * writes the name and folder into ClsXmlSettings and StaticDB, and every close starts
 * MainMenu.Form.Initialize on a worker task.
 */
using ClasslLibrary.Controls;
using PrjDoc.DB;
using PrjDoc.DBIni;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PrjDoc.Forms
{
	public partial class FormDBSelect : Form
	{
		#region データーソース
		/// <summary>
		/// One display row whose values are already formatted as strings: file name only (no
		/// folder), size text and last-write time text.
		/// </summary>
		private class DBInformationItem
		{
			public string DBFileName { get; set; }
			public string FileSize { get; set; }
			public string UpdateDate { get; set; }
			public DBInformationItem() { }
			public DBInformationItem(string DBFileName, string FileSize, string UpdateDate) : this()
			{
				this.DBFileName = DBFileName;
				this.FileSize = FileSize;
				this.UpdateDate = UpdateDate;
			}
		}
		/// <summary>
		/// Written by DBInfoItemsSourceIniAsync and read by ListViewUpdate; each caller awaits the
		/// rebuild before updating the view.
		/// </summary>
		private readonly List<DBInformationItem> DBFileItemsSource = new List<DBInformationItem>();
		#endregion データーソース
		#region プロパティー
		private string _FolderName;
		public string FolderName
		{
			get { return _FolderName; }
			set
			{
				// Assigning the current value returns early, so the status label is only rewritten
				// when the folder actually changes.
				if (_FolderName == value)
				{
					return;
				}
				else
				{
					_FolderName = value;
					statusStrip1.Items[0].Text = _FolderName;
				}
			}
		}
		#endregion プロパティー
		#region フォームイベント
		public FormDBSelect()
		{
			InitializeComponent();
			statusStrip1.Items[0].Text = string.Empty;
			// The designer size becomes the minimum, so the window can grow but not shrink below
			// its laid-out controls.
			MinimumSize = Size;
			ListViewIni();
			// Must follow InitializeComponent because the setter writes to statusStrip1.Items[0].
			FolderName = DBIni.StaticDB.DBFolderPath;
		}
		protected override async void
			OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// Loading waits until the handle exists; as an async void override, the list fills
			// after the constructor has returned.
			await DBInfoItemsSourceIniAsync();
			ListViewUpdate();
		}
		#endregion フォームイベント
		#region メソッド
		/// <summary>
		/// データベースフォルダーの選択
		/// </summary>
		/// <returns></returns>
		private async Task SelectFolder()
		{
			using var FBD = new FolderBrowserDialog
			{
				SelectedPath = FolderName,
				Description = "データベースフォルダーの選択",
			};
			// Cancelling leaves the folder and the list unchanged.
			if (FBD.ShowDialog() == DialogResult.OK)
			{
				FolderName = FBD.SelectedPath;
				await DBInfoItemsSourceIniAsync();
				ListViewUpdate();
			}
		}
		/// <summary>
		/// DBSourceのイニシャライズ
		/// </summary>
		/// <returns></returns>
		private async Task
			DBInfoItemsSourceIniAsync()
		{
			// A missing folder returns before the clear, so the previous list and view stay as
			// they were.
			if (Directory.Exists(FolderName) == false) { return; }

			var FilesList = new List<string>();

			// Enumeration and DB_Check run off the UI thread; listView1 is only touched after the
			// await returns.
			await Task.Run(() =>
			{
				DBFileItemsSource.Clear();
				foreach (var x in Directory.EnumerateFiles(FolderName, "*.db"))
				{
					if (ClsDB.DB_Check(x) == true)
					{
						FilesList.Add(x);
					}
				}
				foreach (var x in FilesList)
				{
					var DBF = new FileInfo(x);
					// Integer division truncates: a 2,560-byte file shows "2KB" and any file under
					// 1024 bytes shows "0KB".
					var DL = DBF.Length / 1024;
					var DS = DL.ToString("N0") + "KB";
					var DiS = string.Empty;
					// A timestamp that cannot be read leaves the date column empty instead of
					// dropping the file.
					try
					{
						DiS = DBF.LastWriteTime.ToString();
					}
					catch (Exception)
					{
					}
					DBFileItemsSource.Add(new DBInformationItem(Path.GetFileName(x), DS, DiS));
				}
			});
		}
		/// <summary>
		/// リストビューの初期化
		/// </summary>
		private void
			ListViewIni()
		{
			listView1.Columns.Clear();
			var HeaderList = new List<ColumnHeader>();
			var Header1 = new ColumnHeader() { Text = "ファイル名", Width = 180 };
			HeaderList.Add(Header1);
			var Header2 = new ColumnHeader() { Text = "サイズ", Width = 90 };
			HeaderList.Add(Header2);
			var Header3 = new ColumnHeader() { Text = "更新日付", Width = 190 };
			HeaderList.Add(Header3);
			listView1.Columns.AddRange(HeaderList.ToArray());
		}
		/// <summary>
		/// リストビューの更新
		/// </summary>
		private void
			ListViewUpdate()
		{
			listView1.Items.Clear();

			listView1.BeginUpdate();
			foreach (var x in DBFileItemsSource)
			{
				listView1.Items.Add(new ListViewItem(new[] { x.DBFileName, x.FileSize, x.UpdateDate }));
			}
			listView1.EndUpdate();
			//選択
			foreach (ListViewItem item in listView1.Items)
			{
				// Case-sensitive match on the file name column against the saved name, regardless
				// of which folder the saved name belongs to.
				if (item.Text == ClsXmlSettings.xmlDBName)
				{
					listView1.Items[listView1.Items.IndexOf(item)].Selected = true;
				}
			}
		}
		/// <summary>
		/// 新規データベースファイルを作成
		/// </summary>
		private async void
			CreateNewDB()
		{
			using var SFD = new SaveFileDialog
			{
				OverwritePrompt = false,
				FileName = "文書_" + DateTime.Today.Year.ToString() + ".db",
				InitialDirectory = StaticDB.DBFolderPath,
				Filter = "データベースファイル(*.db)| *.db|" + "すべてのファイル(*.*)|*.*",
				FilterIndex = 1,
				Title = "新規作成データベースファイルを指定してください。",
			};
			if (SFD.ShowDialog() != DialogResult.OK) { return; }

			// OverwritePrompt is off, so this Yes/No prompt, defaulting to No, is the only
			// overwrite confirmation.
			if (File.Exists(SFD.FileName))
			{
				if (MessageBox.Show(Path.GetFileName(SFD.FileName) + "は、既に存在しています。実行しますか？", "データベースの新規作成", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
				{
					return;
				}
			}
			// Every failure path sets Flag to false and keeps the exception message, which is
			// appended after the failure text.
			string Message = null;
			bool Flag;
			try
			{
				Flag = await ClsDB.CreateNewDBAsync(SFD.FileName);
			}
			catch (SQLiteException ex)
			{
				Flag = false;
				Message = ex.Message;
			}
			catch (IOException ex)
			{
				Flag = false;
				Message = ex.Message;
			}
			catch (Exception ex)
			{
				Flag = false;
				Message = ex.Message;
			}

			if (Flag == true)
			{
				Message = "作成しました。";
			}
			else
			{
				Message = "作成に失敗しました。" + "\n" + Message;
			}
			MessageBox.Show(Message, "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
			// The list is reloaded from FolderName, not from the folder the new file was saved
			// into.
			await DBInfoItemsSourceIniAsync();
			ListViewUpdate();
		}
		#endregion メソッド
		#region コントロールイベント
		private void
			CmdSelect_Click(object sender, EventArgs e)
		{
			// With nothing selected, the settings stay untouched and the form stays open.
			if (listView1.SelectedItems.Count == 0) { return; }
			ClsXmlSettings.xmlDBName = listView1.SelectedItems[0].Text;
			ClsXmlSettings.xmlDBPath = FolderName;
			// ClsXmlSettings.DBFileName is read only after xmlDBName and xmlDBPath are written, so
			// keep this order.
			StaticDB.DBPathName = ClsXmlSettings.DBFileName;
			StaticDB.DBFolderPath = FolderName;
			MessageBox.Show("データベースを変更しました。", "情報");
			Close();
		}
		private async void
			CmdFolder_Click(object sender, EventArgs e)
		{
			await SelectFolder();
		}
		private void
			Cmd_Close_Click(object sender, EventArgs e)
		{
			Close();
		}
		private void
			FormDBSelect_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F10)
			{
				Cmd_Close_Click(sender, e);
			}
		}
		private void
			statusStrip1_DoubleClick(object sender, EventArgs e)
		{
			// Opens the saved StaticDB folder, which can differ from the one shown in the status
			// strip after browsing elsewhere.
			if (Directory.Exists(StaticDB.DBFolderPath) == false) { return; }
			Process.Start(StaticDB.DBFolderPath);
		}
		private void FormDBSelect_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Fires on every close path, including after a selection; the task is started and not
			// awaited.
			Task.Run(MainMenu.Form.Initialize);
		}
		private void 文書データベース作成ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			CreateNewDB();
		}
		private void 基本データベースの選択ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using var OFD = new OpenFileDialog
			{
				FileName = "Kihon.db",
				InitialDirectory = StaticDB.KihonDBFolderPath,
				Filter = "データベースファイル(*.db)| *.db|" + "すべてのファイル(*.*)|*.*",
				FilterIndex = 1,
				Title = "基本データベースファイルを選択してください。",
			};
			// A typed file name that does not exist is rejected with a message and nothing is
			// saved.
			if (OFD.ShowDialog() == DialogResult.OK)
			{
				if (File.Exists(OFD.FileName) == false)
				{
					_ = MessageBox.Show(Path.GetFileName(OFD.FileName) + "は、存在していません", "基本データベースの設定", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			else
			{
				return;
			}
			// As in CmdSelect_Click, KihonDBFileName is read only after both xml values are
			// written.
			ClsXmlSettings.xmlKihonDBPath = Path.GetDirectoryName(OFD.FileName);
			ClsXmlSettings.xmlKihonDBName = Path.GetFileName(OFD.FileName);
			StaticDB.KihonDBFolderPath = ClsXmlSettings.xmlKihonDBPath;
			StaticDB.KihonDBPathName = ClsXmlSettings.KihonDBFileName;
			MessageBox.Show("基本データベースを変更しました。", "情報");
		}
		private void 閉じるQToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}
		private void 旧データベースから新データベースにコピーToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The converter only opens once a database path has been set.
			if (StaticDB.DBPathName == null)
			{
				_ = MessageBox.Show("データベースを選択してください。");
				return;
			}
			var converter = new FormConverter();
			converter.ShowDialog();
			converter.Dispose();
		}
		#endregion コントロールイベント
	}
}
