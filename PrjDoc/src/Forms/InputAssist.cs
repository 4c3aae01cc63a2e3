/*
 * A pick-list panel that the caller fills and shows. The caller sets 定型区分CD, then DataTable,
 * Sender and Title, and the list then holds one string per row. Double-click or Enter writes the
 * chosen string into Sender's current cell after ending any edit in progress. Escape, or a pick,
 * hides the panel and returns focus to the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PrjDoc.Forms
{
    /// <summary>
    /// 入力補助（F1）
    /// マスターまたは定型文の一覧から選んだ文字列を、グリッドのカレントセルに入れて閉じる
    /// </summary>
    public class InputAssist : UserControl
    {
        private Label lbl_Title;
        private ListBox listBox1;
        private DataTable _DataTable;

        public InputAssist()
        {
            InitializeComponent();
        }

        /// <summary>見出し</summary>
        public string Title
        {
            get => lbl_Title.Text;
            set => lbl_Title.Text = value;
        }

        /// <summary>選んだ文字列を入れるグリッド</summary>
        public DataGridView Sender { get; set; }

        /// <summary>データベースの接続文字列</summary>
        public string ConnectionString { get; set; }

        /// <summary>0 = マスター（Name 列）、1 = 題名、2 = 摘要、3 = 出会者（定型文 列）</summary>
        public int 定型区分CD { get; set; }

        /// <summary>一覧にする行（定型区分CD を先に設定する）</summary>
        public DataTable DataTable
        {
            get => _DataTable;
            set
            {
                _DataTable = value;
                // The column is chosen only at this point, so changing 定型区分CD later does not
                // rebuild the list. Any code other than 0 picks 定型文.
                string column = 定型区分CD == 0 ? "Name" : "定型文";
                // A null table clears the list. Each value goes through ToString, so a DBNull cell
                // shows as an empty entry.
                listBox1.DataSource = value?.AsEnumerable().Select(r => r[column].ToString()).ToList();
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Focusing the list when the panel is shown lets arrow keys, Enter and Escape act on
            // it at once.
            if (Visible) listBox1.Select();
        }

        /// <summary>
        /// 選んだ文字列をカレントセルに入れる
        /// </summary>
        private void 選択()
        {
            // Nothing is written when no item is selected or the grid has no current cell, but the
            // panel still closes.
            if (listBox1.SelectedItem is string text && Sender?.CurrentCell != null)
            {
                // Ends any edit in progress first, so the value is set on the cell rather than
                // competing with text still held in the editing control.
                Sender.EndEdit();
                Sender.CurrentCell.Value = text;
            }
            閉じる();
        }

        private void 閉じる()
        {
            // Hides rather than disposes the panel, so it can be shown again. Focus goes back to
            // the grid only if Sender is set.
            Visible = false;
            Sender?.Select();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Enter picks the entry here, before the form's ProcessDialogKey moves on as with Tab.
            if (keyData == Keys.Return && listBox1.Focused)
            {
                選択();
                return true;
            }
            // Every other key, including Enter when the list is not focused, gets the normal
            // dialog-key handling.
            return base.ProcessDialogKey(keyData);
        }

        private void listBox1_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Escape closes without writing anything to the grid.
                case Keys.Escape:
                    閉じる();
                    e.Handled = true;
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.lbl_Title = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            //
            // lbl_Title
            //
            this.lbl_Title.BackColor = System.Drawing.Color.MidnightBlue;
            this.lbl_Title.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_Title.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbl_Title.ForeColor = System.Drawing.Color.White;
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(400, 28);
            this.lbl_Title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // listBox1
            //
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listBox1.IntegralHeight = false;
            this.listBox1.Name = "listBox1";
            this.listBox1.DoubleClick += new System.EventHandler((s, e) => 選択());
            this.listBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox1_KeyDown);
            //
            // InputAssist
            //
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.lbl_Title);
            this.Name = "InputAssist";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }
    }
}
