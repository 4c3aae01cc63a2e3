using ClasslLibrary;

namespace PrjDoc.Ctr
{
    partial class SerchAssist
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.LblExplanation = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Lbl1 = new LabelEx();
            this.Lbl2 = new LabelEx();
            this.Lbl9 = new LabelEx();
            this.Lbl3 = new LabelEx();
            this.Lbl8 = new LabelEx();
            this.Lbl4 = new LabelEx();
            this.Lbl7 = new LabelEx();
            this.Lbl5 = new LabelEx();
            this.Lbl6 = new LabelEx();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LblExplanation
            // 
            this.LblExplanation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LblExplanation.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.LblExplanation.Location = new System.Drawing.Point(3, 68);
            this.LblExplanation.Name = "LblExplanation";
            this.LblExplanation.Size = new System.Drawing.Size(588, 23);
            this.LblExplanation.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Lbl1);
            this.panel1.Controls.Add(this.LblExplanation);
            this.panel1.Controls.Add(this.Lbl2);
            this.panel1.Controls.Add(this.Lbl9);
            this.panel1.Controls.Add(this.Lbl3);
            this.panel1.Controls.Add(this.Lbl8);
            this.panel1.Controls.Add(this.Lbl4);
            this.panel1.Controls.Add(this.Lbl7);
            this.panel1.Controls.Add(this.Lbl5);
            this.panel1.Controls.Add(this.Lbl6);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(594, 93);
            this.panel1.TabIndex = 10;
            // 
            // Lbl1
            // 
            this.Lbl1.Checked = true;
            this.Lbl1.Location = new System.Drawing.Point(8, 9);
            this.Lbl1.MouseHoverBackColor = System.Drawing.Color.White;
            this.Lbl1.Name = "Lbl1";
            this.Lbl1.NormalBackColor = System.Drawing.Color.White;
            this.Lbl1.Size = new System.Drawing.Size(80, 27);
            this.Lbl1.TabIndex = 0;
            this.Lbl1.Text = "すべて";
            this.Lbl1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Lbl1.CheckedChanged += new System.EventHandler(this.Common_CheckedChanged);
            this.Lbl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Common_MouseMove);
            // 
            // Lbl2
            // 
            this.Lbl2.Checked = false;
            this.Lbl2.Location = new System.Drawing.Point(88, 9);
            this.Lbl2.MouseHoverBackColor = System.Drawing.Color.White;
            this.Lbl2.Name = "Lbl2";
            this.Lbl2.NormalBackColor = System.Drawing.Color.White;
            this.Lbl2.Size = new System.Drawing.Size(80, 27);
            this.Lbl2.TabIndex = 1;
            this.Lbl2.Text = "通　常";
            this.Lbl2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Lbl2.CheckedChanged += new System.EventHandler(this.Common_CheckedChanged);
            this.Lbl2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Common_MouseMove);
            // 
            // Lbl9
            // 
            this.Lbl9.Checked = false;
            this.Lbl9.Location = new System.Drawing.Point(168, 36);
            this.Lbl9.MouseHoverBackColor = System.Drawing.Color.White;
            this.Lbl9.Name = "Lbl9";
            this.Lbl9.NormalBackColor = System.Drawing.Color.White;
            this.Lbl9.Size = new System.Drawing.Size(80, 27);
            this.Lbl9.TabIndex = 8;
            this.Lbl9.Text = "内　容";
            this.Lbl9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Lbl9.CheckedChanged += new System.EventHandler(this.Common_CheckedChanged);
            this.Lbl9.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Common_MouseMove);
            // 
            // Lbl3
            // 
            this.Lbl3.Checked = false;
            this.Lbl3.Location = new System.Drawing.Point(168, 9);
            this.Lbl3.MouseHoverBackColor = System.Drawing.Color.White;
            this.Lbl3.Name = "Lbl3";
            this.Lbl3.NormalBackColor = System.Drawing.Color.White;
            this.Lbl3.Size = new System.Drawing.Size(80, 27);
            this.Lbl3.TabIndex = 2;
            this.Lbl3.Text = "発行日付";
            this.Lbl3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Lbl3.CheckedChanged += new System.EventHandler(this.Common_CheckedChanged);
            this.Lbl3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Common_MouseMove);
            // 
            // Lbl8
            // 
            this.Lbl8.Checked = false;
            this.Lbl8.Location = new System.Drawing.Point(88, 36);
            this.Lbl8.MouseHoverBackColor = System.Drawing.Color.White;
            this.Lbl8.Name = "Lbl8";
            this.Lbl8.NormalBackColor = System.Drawing.Color.White;
            this.Lbl8.Size = new System.Drawing.Size(80, 27);
            this.Lbl8.TabIndex = 7;
            this.Lbl8.Text = "人　物";
            this.Lbl8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Lbl8.CheckedChanged += new System.EventHandler(this.Common_CheckedChanged);
            this.Lbl8.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Common_MouseMove);
            // 
            // Lbl4
            // 
            this.Lbl4.Checked = false;
            this.Lbl4.Location = new System.Drawing.Point(248, 9);
            this.Lbl4.MouseHoverBackColor = System.Drawing.Color.White;
            this.Lbl4.Name = "Lbl4";
            this.Lbl4.NormalBackColor = System.Drawing.Color.White;
            this.Lbl4.Size = new System.Drawing.Size(80, 27);
            this.Lbl4.TabIndex = 3;
            this.Lbl4.Text = "日　付";
            this.Lbl4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Lbl4.CheckedChanged += new System.EventHandler(this.Common_CheckedChanged);
            this.Lbl4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Common_MouseMove);
            // 
            // Lbl7
            // 
            this.Lbl7.Checked = false;
            this.Lbl7.Location = new System.Drawing.Point(8, 36);
            this.Lbl7.MouseHoverBackColor = System.Drawing.Color.White;
            this.Lbl7.Name = "Lbl7";
            this.Lbl7.NormalBackColor = System.Drawing.Color.White;
            this.Lbl7.Size = new System.Drawing.Size(80, 27);
            this.Lbl7.TabIndex = 6;
            this.Lbl7.Text = "配布先";
            this.Lbl7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Lbl7.CheckedChanged += new System.EventHandler(this.Common_CheckedChanged);
            this.Lbl7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Common_MouseMove);
            // 
            // Lbl5
            // 
            this.Lbl5.Checked = false;
            this.Lbl5.Location = new System.Drawing.Point(328, 9);
            this.Lbl5.MouseHoverBackColor = System.Drawing.Color.White;
            this.Lbl5.Name = "Lbl5";
            this.Lbl5.NormalBackColor = System.Drawing.Color.White;
            this.Lbl5.Size = new System.Drawing.Size(80, 27);
            this.Lbl5.TabIndex = 4;
            this.Lbl5.Text = "番　号";
            this.Lbl5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Lbl5.CheckedChanged += new System.EventHandler(this.Common_CheckedChanged);
            this.Lbl5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Common_MouseMove);
            // 
            // Lbl6
            // 
            this.Lbl6.Checked = false;
            this.Lbl6.Location = new System.Drawing.Point(408, 9);
            this.Lbl6.MouseHoverBackColor = System.Drawing.Color.White;
            this.Lbl6.Name = "Lbl6";
            this.Lbl6.NormalBackColor = System.Drawing.Color.White;
            this.Lbl6.Size = new System.Drawing.Size(80, 27);
            this.Lbl6.TabIndex = 5;
            this.Lbl6.Text = "場　所";
            this.Lbl6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Lbl6.CheckedChanged += new System.EventHandler(this.Common_CheckedChanged);
            this.Lbl6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Common_MouseMove);
            // 
            // SerchAssist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Name = "SerchAssist";
            this.Size = new System.Drawing.Size(594, 93);
            this.VisibleChanged += new System.EventHandler(this.SerchAssist_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private LabelEx Lbl1;
        private LabelEx Lbl2;
        private LabelEx Lbl4;
        private LabelEx Lbl3;
        private LabelEx Lbl6;
        private LabelEx Lbl5;
        private LabelEx Lbl9;
        private LabelEx Lbl8;
        private LabelEx Lbl7;
        private System.Windows.Forms.Label LblExplanation;
        private System.Windows.Forms.Panel panel1;
    }
}
