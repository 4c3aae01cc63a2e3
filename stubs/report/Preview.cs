// Stand-in for the report library's GDI renderer (not the real library, and no renderer): the
// preview window lists what would print, page by page, as a table of the layout's columns.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace jp.co.systembase.report.renderer.gdi
{
    public class Printer
    {
        public Printer(ReportPages pages) => Pages = pages;

        public ReportPages Pages { get; }
    }

    public class FmPrintPreview : Form
    {
        private readonly Printer printer;
        private readonly Label lbl_Title = new Label { Dock = DockStyle.Top, Height = 36, BackColor = Color.MidnightBlue, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleCenter };
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        private readonly Label lblPage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private int page;

        public FmPrintPreview(Printer printer)
        {
            this.printer = printer;
            Text = "印刷プレビュー";
            Size = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;
            var bar = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 40, ColumnCount = 4 };
            bar.Controls.Add(Button("前のページ", (s, e) => Show(page - 1)));
            bar.Controls.Add(lblPage);
            bar.Controls.Add(Button("次のページ", (s, e) => Show(page + 1)));
            bar.Controls.Add(Button("閉じる", (s, e) => Close()));
            Controls.Add(grid);
            Controls.Add(lbl_Title);
            Controls.Add(bar);
            lbl_Title.Text = printer.Pages.Title;
            Show(0);
        }

        /// <summary>Shares the window's width among the columns (each keeps a readable width).</summary>
        public bool StartUpZoomFit { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Show(page);
        }

        private static Button Button(string text, EventHandler click)
        {
            var button = new Button { Text = text, Dock = DockStyle.Fill };
            button.Click += click;
            return button;
        }

        private void Show(int index)
        {
            if (index < 0 || index >= printer.Pages.Count) return;
            page = index;
            grid.DataSource = printer.Pages[index];
            if (StartUpZoomFit && grid.Columns.Count > 0)
            {
                int width = Math.Max(90, (grid.ClientSize.Width - grid.RowHeadersWidth - 20) / grid.Columns.Count);
                foreach (DataGridViewColumn column in grid.Columns) column.Width = width;
            }
            lblPage.Text = $"{index + 1} / {printer.Pages.Count} ページ";
        }
    }
}
