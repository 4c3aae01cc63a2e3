using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PrjDoc.DB;
using PrjDoc.DBIni;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrjDoc.Tests
{
    /// <summary>
    /// Shared steps of the tests: a fresh database chosen as the program chooses it, the message
    /// loop that the screens' async handlers need, and the answers to the modal message boxes.
    /// </summary>
    static class TestHelper
    {
        /// <summary>The current fiscal year (April start).</summary>
        public static readonly int 今年度 = DateTime.Today.Month < 4 ? DateTime.Today.Year - 1 : DateTime.Today.Year;

        /// <summary>A new folder with a new database made by ClsDB, selected in the settings and StaticDB.</summary>
        public static string NewDatabase()
        {
            Directory.CreateDirectory(ClsIni.AppDataPath);
            var folder = Path.Combine(Path.GetTempPath(), "prjdoc-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, "文書.db");
            ClsDB.CreateNewDBAsync(file).GetAwaiter().GetResult();
            ClsXmlSettings.xmlDBPath = folder;
            ClsXmlSettings.xmlDBName = "文書.db";
            StaticDB.DBFolderPath = folder;
            StaticDB.DBPathName = file;
            // the program's async handlers continue on the UI thread, as under Application.Run
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            return file;
        }

        /// <summary>Another user's write on the selected database, which holds it locked until disposed.</summary>
        public static IDisposable Locked()
        {
            var cn = new System.Data.SQLite.SQLiteConnection(ClsDB.GetConnectionString());
            cn.Open();
            using (var cmd = new System.Data.SQLite.SQLiteCommand("BEGIN EXCLUSIVE", cn)) cmd.ExecuteNonQuery();
            return cn;
        }

        /// <summary>Runs SQL on the selected database (test data).</summary>
        public static void Sql(params string[] sql) => ClsDB.ExecuteNonQuery(sql);

        /// <summary>Pumps the message loop until the condition holds.</summary>
        public static void Pump(Func<bool> until, int milliseconds = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!until())
            {
                if (DateTime.Now > end) { throw new TimeoutException("condition not met"); }
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Waits for a task of the screen's own code while the message loop runs.</summary>
        public static void Wait(Task task)
        {
            Pump(() => task.IsCompleted);
            task.GetAwaiter().GetResult();
        }

        /// <summary>Pumps the message loop for a while, so that posted continuations run.</summary>
        public static void Settle(int milliseconds = 300)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>Calls a private member of a form, as its control's event would.</summary>
        public static object Call(object target, string method, params object[] args)
            => target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, args);

        public static T Field<T>(object target, string name)
            => (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

        /// <summary>The user clicks the cell and types the text: the edit begun (EditOnEnter has begun it) and the editing control's text changed.</summary>
        public static void Type(DataGridView grid, DataGridViewCell cell, string text)
        {
            grid.CurrentCell = cell;
            Settle(100);
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
        }

        /// <summary>A mouse click on the grid's cell, as the grid takes it.</summary>
        public static void ClickCell(DataGridView grid, DataGridViewCell cell)
        {
            var bounds = grid.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            var args = new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
            Call(grid, "OnMouseDown", args);
            Call(grid, "OnMouseUp", args);
            Settle(100);
        }

        /// <summary>A key pressed on the focused control (a grid's editing control while a cell is in edit), as the message loop hands it on: its PreProcessMessage, then its window.</summary>
        public static void Key(Control control, Keys key)
        {
            if(control is DataGridView grid && grid.EditingControl != null) control = grid.EditingControl;
            var msg = Message.Create(control.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
            if(!control.PreProcessMessage(ref msg) && !control.IsDisposed) Call(control, "WndProc", msg);
            Settle(100);
        }

        /// <summary>A click on the form's button; a disabled one takes no click, as for the user.</summary>
        public static void Click(Form form, string button)
        {
            var control = Field<Button>(form, button);
            if(control.Enabled) Call(control, "OnClick", EventArgs.Empty);
        }

        /// <summary>Shows the form and pumps until its Load handlers have run.</summary>
        public static T Open<T>(T form) where T : Form
        {
            form.Show();
            Settle(500);
            return form;
        }
    }

    /// <summary>
    /// Answers each message box that opens while it lives with the given answer, and keeps its
    /// text. Mono shows a message box as a modal form on the calling thread, so a WinForms timer of
    /// that thread ticks inside its loop.
    /// </summary>
    sealed class MessageBoxAnswers : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 };
        public List<string> Texts { get; } = new List<string>();

        public MessageBoxAnswers(DialogResult answer = DialogResult.OK)
        {
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                {
                    var text = form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(form))
                        .FirstOrDefault(x => x != null && x != form.Text);
                    Texts.Add(text);
                    form.DialogResult = answer;
                }
            };
            timer.Start();
        }

        public void Dispose() => timer.Dispose();
    }

    /// <summary>
    /// Closes each form that opens while it lives and that <c>which</c> picks (the screens' modal
    /// dialogs), after handing it to <c>seen</c>.
    /// </summary>
    sealed class ModalForms : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 30 };
        public List<string> Names { get; } = new List<string>();

        public ModalForms(Func<Form, bool> which, Action<Form> seen = null)
        {
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(x => x.Visible && which(x)).ToList())
                {
                    Names.Add(form.GetType().Name);
                    seen?.Invoke(form);
                    form.Close();
                }
            };
            timer.Start();
        }

        public void Dispose() => timer.Dispose();
    }
}
