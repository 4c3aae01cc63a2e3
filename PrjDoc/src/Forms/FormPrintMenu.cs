/*
 * Shows a print menu whose six buttons each open one print dialog modally and dispose it once it
 * closes, so only one dialog runs over the menu at a time. The close button, F10 and Escape all
 * close the menu. InitializeComponent builds the layout first, the constructor then fixes the
 * minimum size, and Load applies Make_Shadows to the finished form.
 */
using System;
using System.Windows.Forms;
using ClasslLibrary;
using PrjDoc.Forms.Print;

namespace PrjDoc.Forms
{
	public class FormPrintMenu : Form
	{
		private System.ComponentModel.IContainer components;

		private Label lbl_Title;

		private ClasslLibrary.Controls.ButtonEx Cmdファイル管理;

		private ClasslLibrary.Controls.ButtonEx Cmd回答文書かがみ;

		private ClasslLibrary.Controls.ButtonEx Cmd出張予定;

		private ClasslLibrary.Controls.ButtonEx Cmd回答期限;

		private ClasslLibrary.Controls.ButtonEx Cmd受付文書;

		private ClasslLibrary.Controls.ButtonEx Cmd配布先別;

		private ClasslLibrary.Controls.ButtonEx CmdClose;

		private StatusStrip statusStrip1;

		public FormPrintMenu()
		{
			InitializeComponent();
			// Must run after InitializeComponent so that the designed window size, not the default
			// size, becomes the smallest size the user can resize to.
			MinimumSize = base.Size;
		}

		private void CmdClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void Cmdファイル管理_Click(object sender, EventArgs e)
		{
			// A form shown with ShowDialog is not disposed when it closes, so the using block
			// releases each dialog.
			using (FormBunruiPrint formBunruiPrint = new FormBunruiPrint())
			{
				formBunruiPrint.ShowDialog();
			}
		}

		private void Cmd受付文書_Click(object sender, EventArgs e)
		{
			using (FormSerchPrint formSerchPrint = new FormSerchPrint())
			{
				formSerchPrint.ShowDialog();
			}
		}

		private void FormPrintMenu_Load(object sender, EventArgs e)
		{
			// Runs at Load, after InitializeComponent has added every control to the form.
			ClsFormCommon.Make_Shadows(this);
		}

		private void Cmd出張予定_Click(object sender, EventArgs e)
		{
			using (FormSyutyoYotei formSyutyoYotei = new FormSyutyoYotei())
			{
				formSyutyoYotei.ShowDialog();
			}
		}

		private void Cmd回答期限_Click(object sender, EventArgs e)
		{
			using (FormKigen formKigen = new FormKigen())
			{
				formKigen.ShowDialog();
			}
		}

		private void Cmd配布先別_Click(object sender, EventArgs e)
		{
			using (FormHaihusaki formHaihusaki = new FormHaihusaki())
			{
				formHaihusaki.ShowDialog();
			}
		}

		/// <summary>
		/// KeyPreview is set, so F10 reaches this handler even while a button has focus. Escape
		/// closes the menu through CancelButton instead.
		/// </summary>
		private void FormPrintMenu_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F10)
			{
				// Reuses the button's handler, so F10 and a click on 閉じる close the menu the same
				// way.
				CmdClose_Click(sender, e);
			}
		}

		private void Cmd回答文書かがみ_Click(object sender, EventArgs e)
		{
			using (FormKaitou formKaitou = new FormKaitou(true))
			{
				formKaitou.ShowDialog();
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

		/// <summary>
		/// The buttons stand 48 pixels apart from y=84 (42 high plus a 6 gap), and TabIndex 1 to 6
		/// follows that top-to-bottom order, not the order in which the fields are declared.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrintMenu));
			lbl_Title = new System.Windows.Forms.Label();
			Cmdファイル管理 = new ClasslLibrary.Controls.ButtonEx();
			Cmd回答文書かがみ = new ClasslLibrary.Controls.ButtonEx();
			Cmd出張予定 = new ClasslLibrary.Controls.ButtonEx();
			Cmd回答期限 = new ClasslLibrary.Controls.ButtonEx();
			Cmd受付文書 = new ClasslLibrary.Controls.ButtonEx();
			Cmd配布先別 = new ClasslLibrary.Controls.ButtonEx();
			CmdClose = new ClasslLibrary.Controls.ButtonEx();
			statusStrip1 = new System.Windows.Forms.StatusStrip();
			SuspendLayout();
			lbl_Title.BackColor = System.Drawing.Color.MidnightBlue;
			lbl_Title.Dock = System.Windows.Forms.DockStyle.Top;
			lbl_Title.Font = new System.Drawing.Font("MS UI Gothic", 15.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
			lbl_Title.ForeColor = System.Drawing.SystemColors.Window;
			lbl_Title.Location = new System.Drawing.Point(0, 0);
			lbl_Title.Name = "lbl_Title";
			lbl_Title.Size = new System.Drawing.Size(622, 36);
			lbl_Title.TabIndex = 0;
			lbl_Title.Text = "印刷メニュー";
			lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			Cmdファイル管理.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmdファイル管理.Location = new System.Drawing.Point(196, 324);
			Cmdファイル管理.Name = "Cmdファイル管理";
			Cmdファイル管理.Selectable = false;
			Cmdファイル管理.Size = new System.Drawing.Size(231, 42);
			Cmdファイル管理.TabIndex = 6;
			Cmdファイル管理.Text = "ファイル管理";
			Cmdファイル管理.UseVisualStyleBackColor = true;
			Cmdファイル管理.Click += new System.EventHandler(Cmdファイル管理_Click);
			Cmd回答文書かがみ.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd回答文書かがみ.Location = new System.Drawing.Point(196, 276);
			Cmd回答文書かがみ.Name = "Cmd回答文書かがみ";
			Cmd回答文書かがみ.Selectable = false;
			Cmd回答文書かがみ.Size = new System.Drawing.Size(231, 42);
			Cmd回答文書かがみ.TabIndex = 5;
			Cmd回答文書かがみ.Text = "回答文書";
			Cmd回答文書かがみ.UseVisualStyleBackColor = true;
			Cmd回答文書かがみ.Click += new System.EventHandler(Cmd回答文書かがみ_Click);
			Cmd出張予定.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd出張予定.Location = new System.Drawing.Point(196, 180);
			Cmd出張予定.Name = "Cmd出張予定";
			Cmd出張予定.Selectable = false;
			Cmd出張予定.Size = new System.Drawing.Size(231, 42);
			Cmd出張予定.TabIndex = 3;
			Cmd出張予定.Text = "出張予定";
			Cmd出張予定.UseVisualStyleBackColor = true;
			Cmd出張予定.Click += new System.EventHandler(Cmd出張予定_Click);
			Cmd回答期限.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd回答期限.Location = new System.Drawing.Point(196, 228);
			Cmd回答期限.Name = "Cmd回答期限";
			Cmd回答期限.Selectable = false;
			Cmd回答期限.Size = new System.Drawing.Size(231, 42);
			Cmd回答期限.TabIndex = 4;
			Cmd回答期限.Text = "回答期限";
			Cmd回答期限.UseVisualStyleBackColor = true;
			Cmd回答期限.Click += new System.EventHandler(Cmd回答期限_Click);
			Cmd受付文書.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd受付文書.Location = new System.Drawing.Point(196, 84);
			Cmd受付文書.Name = "Cmd受付文書";
			Cmd受付文書.Selectable = false;
			Cmd受付文書.Size = new System.Drawing.Size(231, 42);
			Cmd受付文書.TabIndex = 1;
			Cmd受付文書.Text = "文書件名簿・受付文書";
			Cmd受付文書.UseVisualStyleBackColor = true;
			Cmd受付文書.Click += new System.EventHandler(Cmd受付文書_Click);
			Cmd配布先別.Font = new System.Drawing.Font("MS UI Gothic", 14.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			Cmd配布先別.Location = new System.Drawing.Point(196, 132);
			Cmd配布先別.Name = "Cmd配布先別";
			Cmd配布先別.Selectable = false;
			Cmd配布先別.Size = new System.Drawing.Size(231, 42);
			Cmd配布先別.TabIndex = 2;
			Cmd配布先別.Text = "配布先別";
			Cmd配布先別.UseVisualStyleBackColor = true;
			Cmd配布先別.Click += new System.EventHandler(Cmd配布先別_Click);
			CmdClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			CmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			CmdClose.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
			CmdClose.Location = new System.Drawing.Point(510, 393);
			CmdClose.Name = "CmdClose";
			CmdClose.Selectable = false;
			CmdClose.Size = new System.Drawing.Size(100, 32);
			CmdClose.TabIndex = 45;
			CmdClose.Text = "閉じる (F10)";
			CmdClose.UseVisualStyleBackColor = true;
			CmdClose.Click += new System.EventHandler(CmdClose_Click);
			// Keeps the designed height under Mono too, where an empty strip sizes itself to 0: its window
			// is then unmapped, Mono leaves it out of the children's stacking, and 閉じる before it stays
			// below the buttons' shadows.
			statusStrip1.AutoSize = false;
			statusStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			statusStrip1.Location = new System.Drawing.Point(0, 428);
			statusStrip1.Name = "statusStrip1";
			statusStrip1.Size = new System.Drawing.Size(622, 22);
			statusStrip1.TabIndex = 44;
			statusStrip1.Text = "statusStrip1";
			AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			CancelButton = CmdClose;
			base.ClientSize = new System.Drawing.Size(622, 450);
			base.Controls.Add(CmdClose);
			base.Controls.Add(statusStrip1);
			base.Controls.Add(Cmd受付文書);
			base.Controls.Add(Cmd配布先別);
			base.Controls.Add(Cmd出張予定);
			base.Controls.Add(Cmd回答期限);
			base.Controls.Add(Cmd回答文書かがみ);
			base.Controls.Add(Cmdファイル管理);
			base.Controls.Add(lbl_Title);
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.KeyPreview = true;
			base.Name = "FormPrintMenu";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "印刷メニュー";
			base.Load += new System.EventHandler(FormPrintMenu_Load);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(FormPrintMenu_KeyDown);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
