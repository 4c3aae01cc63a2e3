namespace PrjDoc.Forms
{
    partial class FormConverter
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConverter));
            this.tbBaseFile = new System.Windows.Forms.TextBox();
            this.tbNewFile = new System.Windows.Forms.TextBox();
            this.CmdBaseFile = new ClasslLibrary.Controls.ButtonEx();
            this.CmdNewFile = new ClasslLibrary.Controls.ButtonEx();
            this.CmdCopy = new ClasslLibrary.Controls.ButtonEx();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.CmdClose = new ClasslLibrary.Controls.ButtonEx();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.LblCount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tbBaseFile
            // 
            this.tbBaseFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBaseFile.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tbBaseFile.Location = new System.Drawing.Point(85, 148);
            this.tbBaseFile.Name = "tbBaseFile";
            this.tbBaseFile.Size = new System.Drawing.Size(536, 23);
            this.tbBaseFile.TabIndex = 1;
            // 
            // tbNewFile
            // 
            this.tbNewFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNewFile.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tbNewFile.Location = new System.Drawing.Point(85, 198);
            this.tbNewFile.Name = "tbNewFile";
            this.tbNewFile.Size = new System.Drawing.Size(536, 23);
            this.tbNewFile.TabIndex = 3;
            // 
            // CmdBaseFile
            // 
            this.CmdBaseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdBaseFile.Location = new System.Drawing.Point(625, 148);
            this.CmdBaseFile.Name = "CmdBaseFile";
            this.CmdBaseFile.Selectable = false;
            this.CmdBaseFile.Size = new System.Drawing.Size(90, 22);
            this.CmdBaseFile.TabIndex = 2;
            this.CmdBaseFile.Text = "元のファイル";
            this.CmdBaseFile.UseVisualStyleBackColor = true;
            this.CmdBaseFile.Click += new System.EventHandler(this.CmdBaseFile_Click);
            // 
            // CmdNewFile
            // 
            this.CmdNewFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdNewFile.Location = new System.Drawing.Point(625, 200);
            this.CmdNewFile.Name = "CmdNewFile";
            this.CmdNewFile.Selectable = false;
            this.CmdNewFile.Size = new System.Drawing.Size(90, 22);
            this.CmdNewFile.TabIndex = 4;
            this.CmdNewFile.Text = "コピー先ファイル";
            this.CmdNewFile.UseVisualStyleBackColor = true;
            this.CmdNewFile.Click += new System.EventHandler(this.CmdNewFile_Click);
            // 
            // CmdCopy
            // 
            this.CmdCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdCopy.Location = new System.Drawing.Point(516, 363);
            this.CmdCopy.Name = "CmdCopy";
            this.CmdCopy.Selectable = false;
            this.CmdCopy.Size = new System.Drawing.Size(131, 38);
            this.CmdCopy.TabIndex = 6;
            this.CmdCopy.Text = "コピー開始 (F5)";
            this.CmdCopy.UseVisualStyleBackColor = true;
            this.CmdCopy.Click += new System.EventHandler(this.CmdCopy_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(85, 249);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(536, 21);
            this.progressBar1.TabIndex = 5;
            // 
            // CmdClose
            // 
            this.CmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdClose.Location = new System.Drawing.Point(653, 363);
            this.CmdClose.Name = "CmdClose";
            this.CmdClose.Selectable = false;
            this.CmdClose.Size = new System.Drawing.Size(131, 38);
            this.CmdClose.TabIndex = 7;
            this.CmdClose.Text = "閉じる (F10)";
            this.CmdClose.UseVisualStyleBackColor = true;
            this.CmdClose.Click += new System.EventHandler(this.CmdClose_Click);
            // 
            // lbl_Title
            // 
            this.lbl_Title.BackColor = System.Drawing.Color.MidnightBlue;
            this.lbl_Title.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Title.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_Title.ForeColor = System.Drawing.SystemColors.Window;
            this.lbl_Title.Location = new System.Drawing.Point(0, 0);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(800, 39);
            this.lbl_Title.TabIndex = 0;
            this.lbl_Title.Text = "旧形式のデータベースを新形式にコピーします。";
            this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LblCount
            // 
            this.LblCount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LblCount.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblCount.Location = new System.Drawing.Point(85, 273);
            this.LblCount.Name = "LblCount";
            this.LblCount.Size = new System.Drawing.Size(536, 29);
            this.LblCount.TabIndex = 8;
            this.LblCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormConverter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 419);
            this.Controls.Add(this.LblCount);
            this.Controls.Add(this.lbl_Title);
            this.Controls.Add(this.CmdClose);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.CmdCopy);
            this.Controls.Add(this.CmdNewFile);
            this.Controls.Add(this.CmdBaseFile);
            this.Controls.Add(this.tbNewFile);
            this.Controls.Add(this.tbBaseFile);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormConverter";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "データ移行";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormConverter_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormConverter_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox tbBaseFile;
        private System.Windows.Forms.TextBox tbNewFile;
        private ClasslLibrary.Controls.ButtonEx CmdBaseFile;
        private ClasslLibrary.Controls.ButtonEx CmdNewFile;
        private ClasslLibrary.Controls.ButtonEx CmdCopy;
        private System.Windows.Forms.ProgressBar progressBar1;
        private ClasslLibrary.Controls.ButtonEx CmdClose;
        private System.Windows.Forms.Label lbl_Title;
        private System.Windows.Forms.Label LblCount;
    }
}
