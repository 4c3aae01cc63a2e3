/*
 * Main menu window. It copies the database paths from the settings into StaticDB, shows in the
 * status bar whether a database is in use, and opens the document, print, category, template and
 * master-editing screens. Screens are opened through ShowDBForm, which refuses while
 * StaticDB.DBPathName is null. Initialize sets that path to null when ClsDB.DB_Check fails. The
 * static Form property points to the most recently constructed menu.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using PrjDoc.DataMaster;
using PrjDoc.DB;
using PrjDoc.DBIni;

namespace PrjDoc.Forms
{
	/// <summary>
	/// メインメニュー
	/// </summary>
	public class MainMenu : Form
	{
		private System.ComponentModel.IContainer components;

		private Label lbl_Title;

		private ClasslLibrary.Controls.ButtonEx Cmd文書;

		private ClasslLibrary.Controls.ButtonEx Cmd印刷;

		private ClasslLibrary.Controls.ButtonEx CmdDBSelect;

		private ClasslLibrary.Controls.ButtonEx Cmd分類;

		private ClasslLibrary.Controls.ButtonEx Cmd定型文;

		private ClasslLibrary.Controls.ButtonEx Cmd発信人;

		private ClasslLibrary.Controls.ButtonEx Cmd受信人;

		private ClasslLibrary.Controls.ButtonEx Cmd開催地;

		private ClasslLibrary.Controls.ButtonEx Cmd場所;

		private ClasslLibrary.Controls.ButtonEx Cmd配布先;

		private ClasslLibrary.Controls.ButtonEx Cmd保存年;

		private ClasslLibrary.Controls.ButtonEx CmdClose;

		private StatusStrip statusStrip1;

		private ToolStripStatusLabel toolStripStatusLabel1;

		/// <summary>
		/// 開いているメインメニュー
		/// </summary>
		public static MainMenu Form { get; private set; }

		public MainMenu()
		{
			InitializeComponent();
			// The designed size becomes the minimum, so the window can grow but not shrink below
			// its layout.
			MinimumSize = base.Size;
			Form = this;
		}

		/// <summary>
		/// 設定ファイルからデータベースを読み込み、使用中のデータベースを表示する
		/// FormDBSelect を閉じた後はスレッドプールから呼ばれる
		/// </summary>
		public async Task Initialize()
		{
			// All four paths are copied into StaticDB before DB_Check runs.
			StaticDB.DBFolderPath = ClsXmlSettings.DBFolderName;
			StaticDB.DBPathName = ClsXmlSettings.DBFileName;
			StaticDB.KihonDBFolderPath = ClsXmlSettings.KihonDBFolderName;
			StaticDB.KihonDBPathName = ClsXmlSettings.KihonDBFileName;
			var text = "データベースが選択されていません。";
			if (ClsDB.DB_Check())
			{
				// 保存年のIDが文字列でないテーブルを作り直す
				await ClsDB.DataTableRemake();
				text = "データベース：" + StaticDB.DBPathName;
			}
			else
			{
				// Clearing the path on a failed check is what makes ShowDBForm refuse to open
				// database screens.
				StaticDB.DBPathName = null;
			}
			// Invoke puts the label change on the UI thread, which is needed when Initialize runs
			// from the thread pool.
			Invoke(new Action(() => toolStripStatusLabel1.Text = text));
		}

		/// <summary>
		/// データベースを使う画面を開く（データベースが未選択の場合は開かない）
		/// modeless：読込が終わるまで Enabled = false の画面（ShowDialog できない）は Show で開く
		/// </summary>
		private void ShowDBForm(Func<Form> create, bool modeless = false)
		{
			if (StaticDB.DBPathName == null)
			{
				_ = MessageBox.Show("データベースを選択してください。");
				return;
			}
			if (modeless)
			{
				// WinForms disposes a form shown with Show when it closes, so no using block is
				// needed here.
				create().Show();
				return;
			}
			// Forms shown with ShowDialog are not disposed on close, so using disposes this one
			// once the dialog returns.
			using (var form = create())
			{
				form.ShowDialog();
			}
		}

		private async void MainMenu_Load(object sender, EventArgs e)
		{
			ClsFormCommon.Make_Shadows(this);
			await Initialize();
		}

		private void CmdDBSelect_Click(object sender, EventArgs e)
		{
			using (FormDBSelect formDBSelect = new FormDBSelect())
			{
				formDBSelect.ShowDialog();
			}
		}

		/// <summary>
		/// マスターの登録編集（ボタンの Tag にテーブルの DBName）
		/// </summary>
		private void CmdMaster_Click(object sender, EventArgs e)
		{
			// Casts the clicked button's Tag to DBName, so every button wired to this handler must
			// carry a DBName Tag or the cast throws.
			ShowDBForm(() => new FormMaster((DBName)((Control)sender).Tag));
		}

		private void Cmd文書_Click(object sender, EventArgs e)
		{
			ShowDBForm(() => new FormSerch(), true);
		}

		private void Cmd印刷_Click(object sender, EventArgs e)
		{
			ShowDBForm(() => new FormPrintMenu());
		}

		private void Cmd分類_Click(object sender, EventArgs e)
		{
			ShowDBForm(() => new Form分類());
		}

		private void Cmd定型文_Click(object sender, EventArgs e)
		{
			ShowDBForm(() => new Form定型文());
		}

		private void CmdClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void MainMenu_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is on, so F10 reaches this handler whichever control has focus.
			if (e.KeyCode == Keys.F10)
			{
				CmdClose_Click(sender, e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			lbl_Title = new System.Windows.Forms.Label();
			Cmd文書 = new ClasslLibrary.Controls.ButtonEx();
			Cmd印刷 = new ClasslLibrary.Controls.ButtonEx();
			CmdDBSelect = new ClasslLibrary.Controls.ButtonEx();
			Cmd分類 = new ClasslLibrary.Controls.ButtonEx();
			Cmd定型文 = new ClasslLibrary.Controls.ButtonEx();
			Cmd発信人 = new ClasslLibrary.Controls.ButtonEx();
			Cmd受信人 = new ClasslLibrary.Controls.ButtonEx();
			Cmd開催地 = new ClasslLibrary.Controls.ButtonEx();
			Cmd場所 = new ClasslLibrary.Controls.ButtonEx();
			Cmd配布先 = new ClasslLibrary.Controls.ButtonEx();
			Cmd保存年 = new ClasslLibrary.Controls.ButtonEx();
			CmdClose = new ClasslLibrary.Controls.ButtonEx();
			statusStrip1 = new System.Windows.Forms.StatusStrip();
			toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			statusStrip1.SuspendLayout();
			SuspendLayout();
			lbl_Title.BackColor = System.Drawing.Color.MidnightBlue;
			lbl_Title.Dock = System.Windows.Forms.DockStyle.Top;
			lbl_Title.Font = new System.Drawing.Font("MS UI Gothic", 15.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
			lbl_Title.ForeColor = System.Drawing.SystemColors.Window;
			lbl_Title.Location = new System.Drawing.Point(0, 0);
			lbl_Title.Name = "lbl_Title";
			lbl_Title.Size = new System.Drawing.Size(622, 36);
			lbl_Title.TabIndex = 0;
			lbl_Title.Text = "文書管理 メインメニュー";
			lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			Cmd文書.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd文書.Location = new System.Drawing.Point(60, 84);
			Cmd文書.Name = "Cmd文書";
			Cmd文書.Selectable = false;
			Cmd文書.Size = new System.Drawing.Size(231, 42);
			Cmd文書.TabIndex = 1;
			Cmd文書.Text = "文書検索・登録";
			Cmd文書.UseVisualStyleBackColor = true;
			Cmd文書.Click += new System.EventHandler(Cmd文書_Click);
			Cmd印刷.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd印刷.Location = new System.Drawing.Point(60, 132);
			Cmd印刷.Name = "Cmd印刷";
			Cmd印刷.Selectable = false;
			Cmd印刷.Size = new System.Drawing.Size(231, 42);
			Cmd印刷.TabIndex = 2;
			Cmd印刷.Text = "印刷メニュー";
			Cmd印刷.UseVisualStyleBackColor = true;
			Cmd印刷.Click += new System.EventHandler(Cmd印刷_Click);
			CmdDBSelect.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			CmdDBSelect.Location = new System.Drawing.Point(60, 228);
			CmdDBSelect.Name = "CmdDBSelect";
			CmdDBSelect.Selectable = false;
			CmdDBSelect.Size = new System.Drawing.Size(231, 42);
			CmdDBSelect.TabIndex = 3;
			CmdDBSelect.Text = "データベースの選択";
			CmdDBSelect.UseVisualStyleBackColor = true;
			CmdDBSelect.Click += new System.EventHandler(CmdDBSelect_Click);
			Cmd分類.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd分類.Location = new System.Drawing.Point(60, 276);
			Cmd分類.Name = "Cmd分類";
			Cmd分類.Selectable = false;
			Cmd分類.Size = new System.Drawing.Size(231, 42);
			Cmd分類.TabIndex = 4;
			Cmd分類.Text = "分類登録編集";
			Cmd分類.UseVisualStyleBackColor = true;
			Cmd分類.Click += new System.EventHandler(Cmd分類_Click);
			Cmd定型文.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd定型文.Location = new System.Drawing.Point(60, 324);
			Cmd定型文.Name = "Cmd定型文";
			Cmd定型文.Selectable = false;
			Cmd定型文.Size = new System.Drawing.Size(231, 42);
			Cmd定型文.TabIndex = 5;
			Cmd定型文.Text = "定型文登録編集";
			Cmd定型文.UseVisualStyleBackColor = true;
			Cmd定型文.Click += new System.EventHandler(Cmd定型文_Click);
			Cmd発信人.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd発信人.Location = new System.Drawing.Point(331, 84);
			Cmd発信人.Name = "Cmd発信人";
			Cmd発信人.Selectable = false;
			Cmd発信人.Size = new System.Drawing.Size(231, 42);
			Cmd発信人.TabIndex = 6;
			Cmd発信人.Tag = PrjDoc.DBName.発信人;
			Cmd発信人.Text = "発信人登録編集";
			Cmd発信人.UseVisualStyleBackColor = true;
			Cmd発信人.Click += new System.EventHandler(CmdMaster_Click);
			Cmd受信人.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd受信人.Location = new System.Drawing.Point(331, 132);
			Cmd受信人.Name = "Cmd受信人";
			Cmd受信人.Selectable = false;
			Cmd受信人.Size = new System.Drawing.Size(231, 42);
			Cmd受信人.TabIndex = 7;
			Cmd受信人.Tag = PrjDoc.DBName.受信人;
			Cmd受信人.Text = "受信人登録編集";
			Cmd受信人.UseVisualStyleBackColor = true;
			Cmd受信人.Click += new System.EventHandler(CmdMaster_Click);
			Cmd開催地.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd開催地.Location = new System.Drawing.Point(331, 180);
			Cmd開催地.Name = "Cmd開催地";
			Cmd開催地.Selectable = false;
			Cmd開催地.Size = new System.Drawing.Size(231, 42);
			Cmd開催地.TabIndex = 8;
			Cmd開催地.Tag = PrjDoc.DBName.開催地;
			Cmd開催地.Text = "開催地登録編集";
			Cmd開催地.UseVisualStyleBackColor = true;
			Cmd開催地.Click += new System.EventHandler(CmdMaster_Click);
			Cmd場所.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd場所.Location = new System.Drawing.Point(331, 228);
			Cmd場所.Name = "Cmd場所";
			Cmd場所.Selectable = false;
			Cmd場所.Size = new System.Drawing.Size(231, 42);
			Cmd場所.TabIndex = 9;
			Cmd場所.Tag = PrjDoc.DBName.場所;
			Cmd場所.Text = "場所登録編集";
			Cmd場所.UseVisualStyleBackColor = true;
			Cmd場所.Click += new System.EventHandler(CmdMaster_Click);
			Cmd配布先.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd配布先.Location = new System.Drawing.Point(331, 276);
			Cmd配布先.Name = "Cmd配布先";
			Cmd配布先.Selectable = false;
			Cmd配布先.Size = new System.Drawing.Size(231, 42);
			Cmd配布先.TabIndex = 10;
			Cmd配布先.Tag = PrjDoc.DBName.配布先;
			Cmd配布先.Text = "配布先登録編集";
			Cmd配布先.UseVisualStyleBackColor = true;
			Cmd配布先.Click += new System.EventHandler(CmdMaster_Click);
			Cmd保存年.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd保存年.Location = new System.Drawing.Point(331, 324);
			Cmd保存年.Name = "Cmd保存年";
			Cmd保存年.Selectable = false;
			Cmd保存年.Size = new System.Drawing.Size(231, 42);
			Cmd保存年.TabIndex = 11;
			Cmd保存年.Tag = PrjDoc.DBName.保存年;
			Cmd保存年.Text = "保存年登録編集";
			Cmd保存年.UseVisualStyleBackColor = true;
			Cmd保存年.Click += new System.EventHandler(CmdMaster_Click);
			CmdClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			CmdClose.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			CmdClose.Location = new System.Drawing.Point(510, 393);
			CmdClose.Name = "CmdClose";
			CmdClose.Selectable = false;
			CmdClose.Size = new System.Drawing.Size(100, 32);
			CmdClose.TabIndex = 45;
			CmdClose.Text = "閉じる (F10)";
			CmdClose.UseVisualStyleBackColor = true;
			CmdClose.Click += new System.EventHandler(CmdClose_Click);
			statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripStatusLabel1 });
			statusStrip1.Location = new System.Drawing.Point(0, 428);
			statusStrip1.Name = "statusStrip1";
			statusStrip1.Size = new System.Drawing.Size(622, 22);
			statusStrip1.TabIndex = 44;
			statusStrip1.Text = "statusStrip1";
			toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			base.ClientSize = new System.Drawing.Size(622, 450);
			base.Controls.Add(CmdClose);
			base.Controls.Add(statusStrip1);
			base.Controls.Add(Cmd文書);
			base.Controls.Add(Cmd印刷);
			base.Controls.Add(CmdDBSelect);
			base.Controls.Add(Cmd分類);
			base.Controls.Add(Cmd定型文);
			base.Controls.Add(Cmd発信人);
			base.Controls.Add(Cmd受信人);
			base.Controls.Add(Cmd開催地);
			base.Controls.Add(Cmd場所);
			base.Controls.Add(Cmd配布先);
			base.Controls.Add(Cmd保存年);
			base.Controls.Add(lbl_Title);
			base.KeyPreview = true;
			base.Name = "MainMenu";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "文書管理";
			base.Load += new System.EventHandler(MainMenu_Load);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(MainMenu_KeyDown);
			statusStrip1.ResumeLayout(false);
			statusStrip1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
