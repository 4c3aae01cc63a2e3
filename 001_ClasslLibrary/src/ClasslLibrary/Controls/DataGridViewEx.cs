using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ClasslLibrary
{
	/// <summary>
	/// A DataGridView whose new row (*) also works under Mono. Mono adds the data row as soon as the
	/// new row is entered and removes the new row while the current cell is still in it (an
	/// ArgumentOutOfRangeException that ends the program), then ends the added row after its first
	/// cell. Under Mono the row is added and ended at once here and the current cell put on it; a
	/// row left unchanged is removed again, as .NET adds none. Mono also keeps the keys that the
	/// editing control takes from the form's KeyPreview (F5 登録, F10 閉じる); they are handed to
	/// it here. Styles that Mono hands to formatting and painting events without a font get the
	/// grid's, and Ctrl+letter reaches KeyDown before Mono starts editing the cell. Rows show their
	/// item's error, a child list of another parent row, a removed row and a cell only entered are
	/// taken as .NET takes them. On .NET nothing changes.
	/// </summary>
	public class DataGridViewEx : DataGridView
	{
		private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;
		private static readonly object KeyDownEventKey = typeof(Control).GetField("KeyDownEvent", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) ?? new object();
		private static readonly MethodInfo ProcessKeyPreviewMethod = typeof(Control).GetMethod(nameof(ProcessKeyPreview), BindingFlags.NonPublic | BindingFlags.Instance);

		private DataRowView 追加行;
		private object[] 追加時の値;

		protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
		{
			if(!IsMono || DataSource is not BindingSource bindingSource || CurrentCell == null)
			{
				base.OnUserAddedRow(e);
				return;
			}
			int column = CurrentCell.ColumnIndex;
			var editMode = EditMode;
			CancelEdit();
			EditMode = DataGridViewEditMode.EditProgrammatically;
			CurrentCell = null;
			base.OnUserAddedRow(e);
			var manager = (CurrencyManager)BindingContext[DataSource, DataMember];
			int row = manager.Position;
			manager.EndCurrentEdit();
			typeof(DataGridView).GetField("new_row_editing", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, false);
			// Rebuild the rows without the new row, which Mono would keep, then add the new row again.
			CurrentCell = null;
			AllowUserToAddRows = false;
			bindingSource.ResetBindings(false);
			AllowUserToAddRows = true;
			EditMode = editMode;
			CurrentCell = Rows[row].Cells[column];
			追加行 = Rows[row].DataBoundItem as DataRowView;
			追加時の値 = 追加行?.Row.ItemArray;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Mono's ContainerControl.Validate does nothing, so the cell and its row are committed
			// before a function key such as F5 reaches the form. The editing control that the key
			// was sent to leaves the grid with its edit, so the key is handed to the form's
			// KeyPreview here.
			var key = keyData & Keys.KeyCode;
			if(key >= Keys.F1 && key <= Keys.F24 && 編集確定() && Parent != null
				&& (bool)ProcessKeyPreviewMethod.Invoke(Parent, new object[] { msg })) return true;
			// Mono starts editing the current cell on Ctrl+letter, which .NET does not, so the grid's
			// KeyDown (Ctrl+V on the selected cells) would come too late: it is raised here first.
			if(IsMono && !IsCurrentCellInEditMode && (keyData & Keys.Control) != 0 && key >= Keys.A && key <= Keys.Z
				&& Events[KeyDownEventKey] is KeyEventHandler keyDown)
			{
				var args = new KeyEventArgs(keyData);
				keyDown(this, args);
				if(args.Handled) return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Under Mono, ends the cell's edit and the row's, and drops a new row left unchanged, as
		/// .NET's Validate does before 登録 (function keys, and ButtonEx, which takes no focus).
		/// Returns whether a cell was in edit.
		/// </summary>
		internal bool 編集確定()
		{
			bool 編集中 = IsMono && IsCurrentCellInEditMode;
			if(!IsMono || (編集中 && !EndEdit())) return false;
			var row = 追加行;
			追加行 = null;
			if(row != null && CurrentRow?.DataBoundItem == row && 変更なし(row))
			{
				CurrentCell = null;
				row.Delete();
			}
			if(DataSource != null) BindingContext[DataSource, DataMember].EndCurrentEdit();
			return 編集中;
		}

		protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
		{
			// Mono hands a new list (the child rows of another parent row) to the grid before its
			// CurrencyManager moves the position into it, and the grid then ends the edit of an
			// item past the list's end (IndexOutOfRangeException): the position is taken off first.
			if(IsMono && DataSource != null && BindingContext[DataSource, DataMember] is CurrencyManager manager && manager.Position >= manager.Count)
			{
				manager.GetType().GetField("listposition", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(manager, -1);
			}
			return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
		}

		protected override bool ProcessKeyPreview(ref Message m)
		{
			const int WM_KEYDOWN = 0x100;
			if(IsMono && m.Msg == WM_KEYDOWN && Parent != null && EditingControl is IDataGridViewEditingControl editing
				&& editing.EditingControlWantsInputKey((Keys)m.WParam.ToInt32() | ModifierKeys, false))
			{
				return (bool)ProcessKeyPreviewMethod.Invoke(Parent, new object[] { m });
			}
			return base.ProcessKeyPreview(ref m);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// A combo cell's list opened by its button leaves the focus on the grid. Mono hands such a
			// key to the editing control and then moves the grid by it as well: a key that the editing
			// control takes (Down in the list) stays with it, as on .NET.
			if(IsMono && EditingControl is IDataGridViewEditingControl editing && editing.EditingControlWantsInputKey(e.KeyData, false)) return;
			base.OnKeyDown(e);
		}

		protected override void OnRowLeave(DataGridViewCellEventArgs e)
		{
			base.OnRowLeave(e);
			var row = 追加行;
			if(row == null || Rows[e.RowIndex].DataBoundItem != row) return;
			追加行 = null;
			// Deleted once the current cell has moved on.
			if(変更なし(row)) BeginInvoke(new Action(row.Delete));
		}

		/// <summary>
		/// .NET's Validate ends the row's edit as well (登録 by a button); Mono's does nothing, so the
		/// row is ended with its cell. Mono also writes back a cell left unchanged: a row with no
		/// other value is not counted as changed, whether it was in edit or written at once.
		/// </summary>
		protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
		{
			base.OnCellEndEdit(e);
			if(!IsMono || DataSource == null || e.RowIndex < 0 || e.RowIndex >= Rows.Count
				|| Rows[e.RowIndex].DataBoundItem is not DataRowView view || !view.Row.HasVersion(DataRowVersion.Current)) return;
			var row = view.Row;
			if(!view.IsEdit)
			{
				if(row.RowState == DataRowState.Modified && 同値(row, DataRowVersion.Original)) row.AcceptChanges();
			}
			else if(同値(row, DataRowVersion.Proposed)) view.CancelEdit();
			else BeginInvoke(new Action(() => BindingContext[DataSource, DataMember].EndCurrentEdit()));
		}

		private static bool 同値(DataRow row, DataRowVersion version) => row.Table.Columns.Cast<DataColumn>().All(c => Equals(row[c, version], row[c, DataRowVersion.Current]));

		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			base.OnCellBeginEdit(e);
			// While Mono removes a row, it moves the current cell onto the next row and starts its
			// edit with the list already shorter: the rows' items are then taken by a shifted index,
			// and that edit would write another row's value into this one. No edit starts then.
			if(IsMono && DataSource != null && Rows.Count - (AllowUserToAddRows ? 1 : 0) > BindingContext[DataSource, DataMember].Count) e.Cancel = true;
		}

		protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
		{
			base.OnDataBindingComplete(e);
			// Mono's rows show no error of their item, which .NET takes from IDataErrorInfo: it is
			// handed to the rows whenever the list changes.
			if(IsMono && BindingContext[DataSource, DataMember] is CurrencyManager manager)
			{
				manager.ListChanged -= 行エラー表示;
				manager.ListChanged += 行エラー表示;
				行エラー表示(manager, null);
			}
		}

		private void 行エラー表示(object sender, ListChangedEventArgs e)
		{
			foreach(DataGridViewRow row in Rows)
			{
				if(row.DataBoundItem is IDataErrorInfo item && row.ErrorText != item.Error) row.ErrorText = item.Error;
			}
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
			// Mono's Column.InheritedStyle is the column's own style alone, without the grid's font
			// and colours that .NET merges in; a handler that hands it on would paint with no font.
			if(IsMono && e.CellStyle.Font == null)
			{
				var style = new DataGridViewCellStyle(DefaultCellStyle) { Font = Font };
				style.ApplyStyle(e.CellStyle);
				e.CellStyle = style;
			}
		}

		protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
		{
			// Mono's row InheritedStyle (a copy) has no font and no colour either.
			if(IsMono && e.RowIndex >= 0)
			{
				e.InheritedRowStyle.Font ??= DefaultCellStyle.Font ?? Font;
				if(e.InheritedRowStyle.ForeColor.IsEmpty) e.InheritedRowStyle.ForeColor = DefaultCellStyle.ForeColor;
			}
			base.OnRowPostPaint(e);
		}

		private bool 変更なし(DataRowView row) => row.Row.RowState == DataRowState.Added && row.Row.ItemArray.SequenceEqual(追加時の値);
	}
}
