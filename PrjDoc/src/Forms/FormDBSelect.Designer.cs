using ClasslLibrary.Controls;

namespace PrjDoc.Forms
{
	partial class FormDBSelect
	{
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.Label lbl_Title;
		private ButtonEx CmdSelect;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private ButtonEx CmdFolder;
		private ButtonEx Cmd_Close;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem ファイルFToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 文書データベース作成ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 基本データベースの選択ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 閉じるQToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem コンバートToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 旧データベースから新データベースにコピーToolStripMenuItem;

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDBSelect));
			this.listView1 = new System.Windows.Forms.ListView();
			this.lbl_Title = new System.Windows.Forms.Label();
			this.CmdSelect = new ClasslLibrary.Controls.ButtonEx();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.CmdFolder = new ClasslLibrary.Controls.ButtonEx();
			this.Cmd_Close = new ClasslLibrary.Controls.ButtonEx();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.ファイルFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.文書データベース作成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.基本データベースの選択ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.閉じるQToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.コンバートToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.旧データベースから新データベースにコピーToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip1.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(12, 80);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(483, 325);
			this.listView1.TabIndex = 2;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// lbl_Title
			// 
			this.lbl_Title.BackColor = System.Drawing.Color.MidnightBlue;
			this.lbl_Title.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbl_Title.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.lbl_Title.ForeColor = System.Drawing.SystemColors.Window;
			this.lbl_Title.Location = new System.Drawing.Point(0, 29);
			this.lbl_Title.Margin = new System.Windows.Forms.Padding(0);
			this.lbl_Title.Name = "lbl_Title";
			this.lbl_Title.Size = new System.Drawing.Size(510, 37);
			this.lbl_Title.TabIndex = 1;
			this.lbl_Title.Text = "データベースの選択";
			this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CmdSelect
			// 
			this.CmdSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CmdSelect.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.CmdSelect.Location = new System.Drawing.Point(286, 418);
			this.CmdSelect.Name = "CmdSelect";
			this.CmdSelect.Selectable = false;
			this.CmdSelect.Size = new System.Drawing.Size(104, 31);
			this.CmdSelect.TabIndex = 4;
			this.CmdSelect.Text = "データベース選択";
			this.CmdSelect.UseVisualStyleBackColor = true;
			this.CmdSelect.Click += new System.EventHandler(this.CmdSelect_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
			this.statusStrip1.Location = new System.Drawing.Point(0, 452);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(510, 22);
			this.statusStrip1.TabIndex = 6;
			this.statusStrip1.Text = "statusStrip1";
			this.statusStrip1.DoubleClick += new System.EventHandler(this.statusStrip1_DoubleClick);
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(118, 17);
			this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
			// 
			// CmdFolder
			// 
			this.CmdFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CmdFolder.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.CmdFolder.Location = new System.Drawing.Point(176, 418);
			this.CmdFolder.Name = "CmdFolder";
			this.CmdFolder.Selectable = false;
			this.CmdFolder.Size = new System.Drawing.Size(104, 31);
			this.CmdFolder.TabIndex = 3;
			this.CmdFolder.Text = "フォルダー選択";
			this.CmdFolder.UseVisualStyleBackColor = true;
			this.CmdFolder.Click += new System.EventHandler(this.CmdFolder_Click);
			// 
			// Cmd_Close
			// 
			this.Cmd_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Cmd_Close.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.Cmd_Close.Location = new System.Drawing.Point(396, 418);
			this.Cmd_Close.Name = "Cmd_Close";
			this.Cmd_Close.Selectable = false;
			this.Cmd_Close.Size = new System.Drawing.Size(99, 31);
			this.Cmd_Close.TabIndex = 5;
			this.Cmd_Close.TabStop = false;
			this.Cmd_Close.Text = "閉じる (F10)";
			this.Cmd_Close.UseVisualStyleBackColor = true;
			this.Cmd_Close.Click += new System.EventHandler(this.Cmd_Close_Click);
			// 
			// menuStrip1
			// 
			this.menuStrip1.Font = new System.Drawing.Font("Yu Gothic UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ファイルFToolStripMenuItem,
            this.コンバートToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(510, 29);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// ファイルFToolStripMenuItem
			// 
			this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文書データベース作成ToolStripMenuItem,
            this.基本データベースの選択ToolStripMenuItem,
            this.閉じるQToolStripMenuItem});
			this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
			this.ファイルFToolStripMenuItem.Size = new System.Drawing.Size(85, 25);
			this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
			// 
			// 文書データベース作成ToolStripMenuItem
			// 
			this.文書データベース作成ToolStripMenuItem.Name = "文書データベース作成ToolStripMenuItem";
			this.文書データベース作成ToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
			this.文書データベース作成ToolStripMenuItem.Text = "文書データベース作成";
			this.文書データベース作成ToolStripMenuItem.Click += new System.EventHandler(this.文書データベース作成ToolStripMenuItem_Click);
			// 
			// 基本データベースの選択ToolStripMenuItem
			// 
			this.基本データベースの選択ToolStripMenuItem.Name = "基本データベースの選択ToolStripMenuItem";
			this.基本データベースの選択ToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
			this.基本データベースの選択ToolStripMenuItem.Text = "基本データベースの選択";
			this.基本データベースの選択ToolStripMenuItem.Click += new System.EventHandler(this.基本データベースの選択ToolStripMenuItem_Click);
			// 
			// 閉じるQToolStripMenuItem
			// 
			this.閉じるQToolStripMenuItem.Name = "閉じるQToolStripMenuItem";
			this.閉じるQToolStripMenuItem.Size = new System.Drawing.Size(227, 26);
			this.閉じるQToolStripMenuItem.Text = "閉じる(&Q)";
			this.閉じるQToolStripMenuItem.Click += new System.EventHandler(this.閉じるQToolStripMenuItem_Click);
			// 
			// コンバートToolStripMenuItem
			// 
			this.コンバートToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.旧データベースから新データベースにコピーToolStripMenuItem});
			this.コンバートToolStripMenuItem.Name = "コンバートToolStripMenuItem";
			this.コンバートToolStripMenuItem.Size = new System.Drawing.Size(79, 25);
			this.コンバートToolStripMenuItem.Text = "コンバート";
			// 
			// 旧データベースから新データベースにコピーToolStripMenuItem
			// 
			this.旧データベースから新データベースにコピーToolStripMenuItem.Name = "旧データベースから新データベースにコピーToolStripMenuItem";
			this.旧データベースから新データベースにコピーToolStripMenuItem.Size = new System.Drawing.Size(329, 26);
			this.旧データベースから新データベースにコピーToolStripMenuItem.Text = "旧データベースから新データベースにコピー...";
			this.旧データベースから新データベースにコピーToolStripMenuItem.Click += new System.EventHandler(this.旧データベースから新データベースにコピーToolStripMenuItem_Click);
			// 
			// FormDBSelect
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(510, 474);
			this.Controls.Add(this.Cmd_Close);
			this.Controls.Add(this.CmdFolder);
			this.Controls.Add(this.lbl_Title);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.CmdSelect);
			this.Controls.Add(this.listView1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "FormDBSelect";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "データベースの選択";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDBSelect_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDBSelect_KeyDown);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
