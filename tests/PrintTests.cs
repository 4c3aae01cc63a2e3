/*
 * Tests the print screens reached from MainMenu and FormPrintMenu on a database seeded by Data.
 * The data to print is read either from a form's 印刷データ table or from the pages of the Printer
 * inside an FmPrintPreview caught by ModalForms, and Rows flattens either into comma-joined
 * strings for comparison. The menu test also asks the X server which window lies under the close
 * button's centre, through the libX11 bindings used by WindowAt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ClasslLibrary.Controls;
using jp.co.systembase.report.renderer.gdi;
using PrjDoc.Forms;
using Xunit;
using static PrjDoc.Tests.TestHelper;
using MainMenu = PrjDoc.Forms.MainMenu;

namespace PrjDoc.Tests
{
    public class PrintTests
    {
        /// <summary>文書 rows of this fiscal year with dates, 配布先, 出張日付 and 回答期限, and 分類 rows.</summary>
        private static void Data()
        {
            NewDatabase();
            // The 小分類 rows go in as 002 then 001, so the ascending order asserted later comes from
            // the screen's query; the third 文書 row has no dates, 分類 or 枝番 and shows as empty
            // fields.
            Sql("INSERT INTO 大分類 VALUES ('A', '総務')", "INSERT INTO 中分類 VALUES ('A', '01', '庶務')",
                "INSERT INTO 小分類 (ID, ID2, ID3, 大分類, 中分類, 簿番, Name, 簿冊名, 保存期間, 保管庫番号, 備考) VALUES ('A', '01', '002', '総務', '庶務', 2, '会議', '会議録', '10年', 'K1', NULL)",
                "INSERT INTO 小分類 (ID, ID2, ID3, 大分類, 中分類, 簿番, Name, 簿冊名, 保存期間, 保管庫番号, 備考) VALUES ('A', '01', '001', '総務', '庶務', 1, '文書管理', '文書管理簿', '5年', 'K1', '棚1')",
                $"INSERT INTO 文書 (年度, 発行番号, 発行日付, 文書番号, 枝番, 発信人, 題名, 大分類, 中分類, 回答期限, 出張日付1, 記号1, 場所, 配布先, 配布日付) VALUES ({今年度}, '総第3号', '{今年度}-06-01', 3, 1, 'suzuki', '研修の案内', 'A', '01', '{今年度}-07-01', NULL, NULL, NULL, '総務課', NULL)",
                $"INSERT INTO 文書 (年度, 発行番号, 発行日付, 文書番号, 枝番, 発信人, 題名, 大分類, 中分類, 回答期限, 出張日付1, 記号1, 場所, 配布先, 配布日付) VALUES ({今年度}, '総第1号', '{今年度}-04-10', 1, NULL, 'yamada', '会議の開催', 'A', '01', '{今年度}-05-20', '{今年度}-05-01', 'A', '市役所', '総務課', '{今年度}-04-12')",
                $"INSERT INTO 文書 (年度, 文書番号, 発信人, 題名, 配布先) VALUES ({今年度}, 2, 'tanaka', '予算', '経理課')",
                "INSERT INTO 配布先 VALUES (1, '総務課')", "INSERT INTO 配布先 VALUES (2, '経理課')");
        }

        /// <summary>
        /// The form counts as loaded once its grid has a DataSource; the same instance is returned
        /// so callers can dispose it with using.
        /// </summary>
        private static T OpenPrint<T>(T form) where T : Form
        {
            Open(form);
            Pump(() => Field<DataGridView>(form, "dataGridView1").DataSource != null);
            return form;
        }

        /// <summary>
        /// DateTime values are written as MM/dd and everything else with ToString, so a DBNull
        /// gives an empty field, as in '3,研修の案内,,総務課'.
        /// </summary>
        private static string[] Rows(DataTable table, params string[] columns)
            => table.AsEnumerable().Select(r => string.Join(",", columns.Select(c => r[c] is DateTime d ? d.ToString("MM/dd") : r[c].ToString()))).ToArray();

        [Fact]
        public void 印刷_メニューから各画面を開き閉じる()
        {
            Data();
            using var menu = Open(new MainMenu());
            // The menu handler is expected to open exactly one caught form, FormPrintMenu; a
            // separate FormPrintMenu is then opened so its buttons can be driven.
            using (var opened = new ModalForms(x => x is FormPrintMenu))
            {
                Call(menu, "Cmd印刷_Click", null, null);
                Assert.Equal(new[] { "FormPrintMenu" }, opened.Names);
            }
            using var printMenu = Open(new FormPrintMenu());
            var close = Field<Button>(printMenu, "CmdClose");
            Assert.Equal(close.Handle, WindowAt(close));   // 閉じる lies above its shadow, so a click reaches it
            // Every form but the two already open is caught, so each handler below must open
            // exactly one screen, in the order listed.
            using var screens = new ModalForms(x => x != printMenu && x != menu);
            foreach (var button in new[] { "Cmd受付文書_Click", "Cmd配布先別_Click", "Cmd出張予定_Click", "Cmd回答期限_Click", "Cmd回答文書かがみ_Click", "Cmdファイル管理_Click" })
            {
                Call(printMenu, button, null, null);
            }
            Assert.Equal(new[] { "FormSerchPrint", "FormHaihusaki", "FormSyutyoYotei", "FormKigen", "FormKaitou", "FormBunruiPrint" }, screens.Names);
            Click(printMenu, "CmdClose");
            Assert.False(printMenu.Visible);
        }

        /// <summary>
        /// Loaded from libX11, so this test needs an X server reachable through the default
        /// display.
        /// </summary>
        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] private static extern bool XTranslateCoordinates(IntPtr display, IntPtr source, IntPtr target, int x, int y, out int targetX, out int targetY, out IntPtr child);
        [DllImport("libX11")] private static extern int XCloseDisplay(IntPtr display);

        /// <summary>The window that a mouse click at the control's middle reaches: the deepest X window there, as the X server stacks them.</summary>
        private static IntPtr WindowAt(Control control)
        {
            // The centre in screen coordinates; a 75 by 23 button gives the local point (37, 11)
            // before conversion.
            var point = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
            var display = XOpenDisplay(IntPtr.Zero);
            try
            {
                // Each pass translates the point from the root into the current window and
                // descends into the child under it, stopping at a window with no child there or
                // when translation fails.
                IntPtr root = XDefaultRootWindow(display), window = root;
                while (XTranslateCoordinates(display, root, window, point.X, point.Y, out _, out _, out var child) && child != IntPtr.Zero) window = child;
                return window;
            }
            finally { XCloseDisplay(display); }
        }

        [Fact]
        public void 印刷_文書件名簿と受付文書は選んだ文書を番号順に渡す()
        {
            Data();
            using var form = OpenPrint(new FormSerchPrint());
            var pages = new List<DataTable>();
            // The callback collects the page tables held by each caught preview's private printer
            // field.
            using (var preview = new ModalForms(x => x is FmPrintPreview, x => pages.AddRange(Field<Printer>(x, "printer").Pages)))
            {
                Call(form, "Cmd_Print_Click", null, null);
                // With nothing selected all three documents go out by number; 分類 columns read code
                // and the first character of the name, so 'A' with 総務 gives 'A:総'.
                Assert.Equal(new[] { $"1,,yamada,会議の開催,A:総,01:庶,{今年度}/04/12", "2,,tanaka,予算,,,", "3,1,suzuki,研修の案内,A:総,01:庶," },
                    Rows(pages.Single(), "番号", "枝番", "発信人", "題名", "大分類", "中分類", "配布日付"));

                var grid = Field<DataGridView>(form, "dataGridView1");
                grid.ClearSelection();
                // 文書番号 is compared with long values, matching the boxed column type, to select
                // documents 1 and 3.
                grid.Rows.Cast<DataGridViewRow>().Where(x => x.Cells["文書番号"].Value.Equals(1L) || x.Cells["文書番号"].Value.Equals(3L)).ToList().ForEach(x => x.Selected = true);
                pages.Clear();
                Call(form, "CmdPrint2_Click", null, null);   // 受付文書印刷 of the two selected
                Assert.Equal(new[] { "1,総務課", "3,総務課" }, Rows(pages.Single(), "番号", "配布先"));
            }

            var count = Field<Label>(form, "LblCount");
            Field<TextBox>(form, "TxtMin").Text = Field<TextBox>(form, "TxtMax").Text = "3";   // equal ends
            Settle();
            Assert.Equal("検索件数：1 / 3 件", count.Text);
            Field<TextBox>(form, "TxtMin").Text = "2";                                        // reversed ends
            Field<TextBox>(form, "TxtMax").Text = "1";
            Settle();
            // The reversed ends 2 and 1 are expected to count like the range 1 to 2: two hits.
            Assert.Equal("検索件数：2 / 3 件", count.Text);
            Field<TextBox>(form, "TxtMin").Text = Field<TextBox>(form, "TxtMax").Text = "";
            Field<TextBox>(form, "TxtSerch").Text = "zzz";     // a keyword that matches nothing
            Settle();
            Assert.Equal("検索件数：0 / 3 件", count.Text);
            using var answers = new MessageBoxAnswers();
            Call(form, "Cmd_Print_Click", null, null);
            Assert.Equal(new[] { "印刷データがありません。" }, answers.Texts);
        }

        [Fact]
        public void 印刷_選択とすべてのボタンは一部を描き直しても外周に枠を描く()
        {
            Data();
            using var form = OpenPrint(new FormSerchPrint());
            var button = Field<RadioButtonEx>(form, "Cmd_All");
            using var bitmap = new Bitmap(button.Width, button.Height);
            using (var graphics = Graphics.FromImage(bitmap))   // the right half only, as when a window is dragged off it
                Call(button, "OnPaint", new PaintEventArgs(graphics, new Rectangle(button.Width / 2, 0, button.Width - button.Width / 2, button.Height)));
            // A frame drawn around the clip rectangle would put its left edge at the middle; the
            // pixel just right of it, three rows down, must still be the back colour, so the frame
            // follows the button's own outline.
            Assert.Equal(button.BackColor.ToArgb(), bitmap.GetPixel(button.Width / 2 + 1, 3).ToArgb());
        }

        [Fact]
        public void 印刷_出張予定は出張日付のある文書()
        {
            Data();
            using var form = OpenPrint(new FormSyutyoYotei());
            Assert.Equal(new[] { "1,会議の開催,05/01,A,市役所" }, Rows(form.印刷データ(), "bango", "title", "kaigiyymmdd1", "kaigiKigo1", "basho1"));
        }

        [Fact]
        public void 印刷_回答期限は回答期限のある文書を期限順に()
        {
            Data();
            using var form = OpenPrint(new FormKigen());
            // Documents 1 and 3 have a 回答期限 and are listed by it, earliest first; document 2 has
            // none.
            Assert.Equal(new[] { "05/20,1,,yamada", "07/01,3,1,suzuki" }, Rows(form.印刷データ(), "ansyymmdd", "bango", "edaban", "hsn"));
        }

        [Fact]
        public void 印刷_配布先別は選んだ配布先の文書で無ければ知らせる()
        {
            Data();
            using var form = OpenPrint(new FormHaihusaki());
            // Before any choice the 総務課 documents are listed; index 1 switches the list to 経理課 and
            // document 2.
            Assert.Equal(new[] { "1,会議の開催,04/12,総務課", "3,研修の案内,,総務課" }, Rows(form.印刷データ(), "bango", "title", "haifuyymmdd", "haifusaki"));
            Field<ComboBox>(form, "Cmb配布先").SelectedIndex = 1;
            Assert.Equal(new[] { "2,経理課" }, Rows(form.印刷データ(), "bango", "haifusaki"));

            Field<ComboBox>(form, "CmbNendo").SelectedIndex = -1;   // no year: nothing listed
            using var answers = new MessageBoxAnswers();
            Call(form, "Cmd_Print_Click", null, null);
            Assert.Equal(new[] { "印刷データがありません。" }, answers.Texts);
        }

        [Fact]
        public void 印刷_回答文書は選んだ文書だけ()
        {
            Data();
            using var form = OpenPrint(new FormKaitou(true));
            var grid = Field<DataGridView>(form, "dataGridView1");
            grid.ClearSelection();
            grid.Rows.Cast<DataGridViewRow>().Where(x => !x.Cells["文書番号"].Value.Equals(2L)).ToList().ForEach(x => x.Selected = true);
            // rsbango and rsyymmdd carry the seeded 発行番号 and 発行日付 of the selected documents.
            Assert.Equal(new[] { "1,,総第1号,04/10", "3,1,総第3号,06/01" }, Rows(form.印刷データ(), "bango", "edaban", "rsbango", "rsyymmdd"));
        }

        [Fact]
        public void 印刷_ファイル管理は小分類ごとの基準表とラベル()
        {
            Data();
            using var form = OpenPrint(new FormBunruiPrint());
            // One row per 小分類 in code order; the NULL 備考 of 002 gives the trailing empty field.
            Assert.Equal(new[] { "A,総務,01,庶務,001,文書管理,1,文書管理簿,5年,K1,棚1", "A,総務,01,庶務,002,会議,2,会議録,10年,K1," },
                Rows(form.印刷データ(), "daicd", "dainame", "chucd", "chuname", "shocd", "shoname", "boban", "bosatuna", "hozon", "hokanko", "biko"));
            var pages = new List<DataTable>();
            using var preview = new ModalForms(x => x is FmPrintPreview, x => pages.AddRange(Field<Printer>(x, "printer").Pages));
            // The print handler is called with the label button as sender, and the page expected
            // holds 簿冊名 values only.
            Call(form, "Cmd_Print_Click", Field<Control>(form, "Cmdラベル"), EventArgs.Empty);
            Assert.Equal(new[] { "文書管理簿", "会議録" }, Rows(pages.Single(), "簿冊名"));
            pages.Clear();
            Key(Field<DataGridView>(form, "dataGridView1"), Keys.F4);   // F4: 基準表, as its button
            // F4 goes through the grid's key handling, so the test waits until pages arrive.
            Pump(() => pages.Any());
            Assert.Equal(new[] { "001,5年", "002,10年" }, Rows(pages.Single(), "小分類", "保存期間"));
        }
    }
}
