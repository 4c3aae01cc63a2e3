/*
 * Shows whatever object is assigned to DataSource in a grid that fills the form and does not allow
 * rows to be added, deleted or edited.
 */
using System.Windows.Forms;

namespace PrjDoc.Forms
{
    /// <summary>
    /// データ表示：DataSource の行を一覧で表示する（読み取り専用）
    /// </summary>
    public class Formデータ表示 : Form
    {
        private DataGridView dataGridView1;

        public Formデータ表示()
        {
            InitializeComponent();
        }

        /// <summary>表示する行（BindingSource など）</summary>
        public object DataSource
        {
            // Passes straight through to the grid, so the grid's own binding rules apply to
            // whatever is assigned.
            get => dataGridView1.DataSource;
            set => dataGridView1.DataSource = value;
        }

        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            //
            // dataGridView1
            //
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            //
            // Formデータ表示
            //
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.dataGridView1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "Formデータ表示";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "データ表示";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
