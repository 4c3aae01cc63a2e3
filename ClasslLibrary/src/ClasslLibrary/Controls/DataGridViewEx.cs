using System;
using System.Collections.Generic;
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
	/// taken as .NET takes them, the screen is not told of the added row as its current one until a
	/// value is typed (as of .NET's placeholder), the selection follows the row made current when the last
	/// row is removed, Tab, Left, Right and End skip hidden columns, the current cell is scrolled into view
	/// (not where the shown columns fit), HorizontalScrollingOffset is the width scrolled out when the rows are painted,
	/// a current cell whose column is hidden moves to a shown one of its row
	/// and 表示位置設定 sets a DisplayIndex as .NET does. On .NET nothing changes.
	/// </summary>
	public class DataGridViewEx : DataGridView
	{
		private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;
		private static readonly object KeyDownEventKey = typeof(Control).GetField("KeyDownEvent", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) ?? new object();
		private static readonly FieldInfo FirstColumnField = typeof(DataGridView).GetField("first_col_index", BindingFlags.NonPublic | BindingFlags.Instance);
		private static readonly MethodInfo MoveCurrentCellMethod = typeof(DataGridView).GetMethod("MoveCurrentCell", BindingFlags.NonPublic | BindingFlags.Instance);
		private static readonly MethodInfo ProcessKeyPreviewMethod = typeof(Control).GetMethod(nameof(ProcessKeyPreview), BindingFlags.NonPublic | BindingFlags.Instance);
		private static readonly PropertyInfo EventsProperty = typeof(Component).GetProperty(nameof(Events), BindingFlags.NonPublic | BindingFlags.Instance);
		private static readonly object CurrentChangedEventKey = typeof(BindingSource).GetField("CurrentChangedEvent", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null) ?? new object();

		private DataRowView 追加行;
		private object[] 追加時の値;
		/// <summary>An untouched new row was dropped while the screen still held it as its current one.</summary>
		private bool 新規行を告げたまま;
		/// <summary>The last row is being removed: Mono selects the new row (*), not the row above that is made current.</summary>
		private bool 選択を現在セルに戻す;
		/// <summary>The current cell is being moved off a column that was hidden.</summary>
		private bool 隠れた列から移す;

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
			// The screen has seen the new row's placeholder (Detached) become current, and keeps it until a
			// value is entered, as on .NET (削除 stays disabled): the row ended here is not announced again.
			現在行を告げずに(() =>
			{
				manager.EndCurrentEdit();
				typeof(DataGridView).GetField("new_row_editing", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(this, false);
				// Rebuild the rows without the new row, which Mono would keep, then add the new row again.
				CurrentCell = null;
				AllowUserToAddRows = false;
				bindingSource.ResetBindings(false);
				AllowUserToAddRows = true;
				EditMode = editMode;
				CurrentCell = Rows[row].Cells[column];
			});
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
			未変更の新規行を書き戻さない();
			if(!IsMono || (編集中 && !EndEdit())) return false;
			var row = 追加行;
			追加行 = null;
			if(row != null && CurrentRow?.DataBoundItem == row && 変更なし(row, 追加時の値))
			{
				// The screen keeps the new row as its current one, as on .NET (削除 disabled): the row that
				// takes its place is announced once the user enters it.
				CurrentCell = null;
				現在行を告げずに(row.Delete);
				新規行を告げたまま = true;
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
			未変更の新規行を書き戻さない();
			// Mono moves the current cell off a row whose item has already left the list (RejectChanges,
			// a deleted row) and would write the cell's edit into it: the edit is dropped instead. The
			// last row's cell goes to the row above, not to the new row (*), where Mono would add a row.
			if(行が一覧より多い)
			{
				if(IsCurrentCellInEditMode) CancelEdit();
				if(rowIndex == NewRowIndex && columnIndex >= 0) (columnIndex, rowIndex, 選択を現在セルに戻す) = rowIndex < 2 ? (-1, -1, false) : (columnIndex, rowIndex - 2, true);
			}
			bool 告げる = 新規行を告げたまま && rowIndex >= 0 && rowIndex == BindingContext[DataSource, DataMember].Position;
			if(rowIndex >= 0) 新規行を告げたまま = false;
			bool result = base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
			if(告げる) 画面に現在行を告げる();
			if(IsMono && result && columnIndex >= 0 && !throughMouseClick && !列が収まる) 列を表示(Columns[columnIndex].DisplayIndex);
			return result;
		}

		/// <summary>
		/// Scrolls the columns so that the one at the display index is shown in full, as .NET does for the current cell.
		/// Mono's own scrolling maps the scroll bar to columns by Index, not by display order, and counts hidden columns,
		/// so the cell that a key reaches may stay out of view; with the column shown here, Mono finds nothing to scroll.
		/// </summary>
		private void 列を表示(int displayIndex)
		{
			int 元 = (int)FirstColumnField.GetValue(this), first = Math.Min(元, displayIndex);
			FirstColumnField.SetValue(this, first);
			while(first < displayIndex && displayIndex >= first + DisplayedColumnCount(false)) FirstColumnField.SetValue(this, ++first);
			if(first == 元) return;
			HorizontalScrollBar.Value = Math.Min(左に送った幅, HorizontalScrollBar.Maximum);
			Invalidate();
		}

		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			base.OnInvalidated(e);
			if(!IsMono) return;
			// Mono's column Visible setter only repaints the grid. A current cell in a column hidden moves to the next
			// shown cell of its row (the one before it at the end), as on .NET, so that what is typed goes there.
			// The move ends the cell's edit, which repaints the grid again.
			if(!隠れた列から移す && CurrentCell is { OwningColumn: { Visible: false } } cell)
			{
				var columns = 表示列;
				var column = columns.FirstOrDefault(x => x.DisplayIndex > cell.OwningColumn.DisplayIndex) ?? columns.LastOrDefault();
				隠れた列から移す = true;
				try { CurrentCell = column == null ? null : this[column.Index, cell.RowIndex]; }
				finally { 隠れた列から移す = false; }
			}
			// Where the shown columns fit, the grid shows them from the first, as on .NET: Mono scrolls by the widths of
			// hidden columns too, and keeps the scrolling when columns are hidden.
			if((int)FirstColumnField.GetValue(this) != 0 && 列が収まる)
			{
				FirstColumnField.SetValue(this, 0);
				HorizontalScrollBar.Value = 0;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The offset that the rows are painted with (文書's lines) is the width scrolled out, as on .NET: Mono sets it to
			// its scroll bar's value, though it shows whole columns from its first one.
			if(IsMono) HorizontalScrollingOffset = 左に送った幅;
			base.OnPaint(e);
		}

		/// <summary>The width of the shown columns before Mono's first shown one.</summary>
		private int 左に送った幅 => 表示列.TakeWhile(x => x.DisplayIndex < (int)FirstColumnField.GetValue(this)).Sum(x => x.Width);

		/// <summary>The shown columns fit in the grid: Mono shows no horizontal scroll bar, also before it next paints the grid.</summary>
		private bool 列が収まる => 表示列.Sum(x => x.Width) + (RowHeadersVisible ? RowHeadersWidth : 0) <= Width - (VerticalScrollBar.Visible ? VerticalScrollBar.Width : 0);

		/// <summary>The visible columns in display order.</summary>
		private List<DataGridViewColumn> 表示列 => Columns.Cast<DataGridViewColumn>().Where(x => x.Visible).OrderBy(x => x.DisplayIndex).ToList();

		protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
		{
			base.OnRowsRemoved(e);
			// The selection follows the current cell, as on .NET, so 削除 asks about the row shown selected: Mono's
			// CurrentCell setter selects the cell it is given, also when it is the current one.
			if(選択を現在セルに戻す && CurrentCell != null) CurrentCell = CurrentCell;
			選択を現在セルに戻す = false;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Mono ends the cell's edit before the click moves the current cell.
			未変更の新規行を書き戻さない();
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Mono writes a cell left unchanged back into its row: in the untouched new row that counts as an
		/// entry (FormMaster enables 削除 on it), so the edit is dropped instead, as .NET writes nothing.
		/// </summary>
		private void 未変更の新規行を書き戻さない()
		{
			if(IsMono && IsCurrentCellInEditMode && 追加行 != null && CurrentRow?.DataBoundItem == 追加行
				&& Equals(CurrentCell.EditedFormattedValue, CurrentCell.FormattedValue)) CancelEdit();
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

		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			// Mono's Tab, Left, Right and End take the next or the last column by display index even when it is
			// hidden (End, Ctrl+Right and Ctrl+End then leave no current cell), and Tab from there the first
			// visible one by Index: the visible columns are taken in display order, as .NET takes them. Left,
			// Right and End (Shift extending the selection) stay within the row, Ctrl+End goes to the last row.
			var key = e.KeyCode;
			if(IsMono && !e.Alt && (key is Keys.Left or Keys.Right or Keys.End || (key == Keys.Tab && !e.Control)) && CurrentCell != null)
			{
				var columns = 表示列;
				bool 左へ = key == Keys.Left || (key == Keys.Tab && e.Shift);
				int i = key == Keys.End || (e.Control && key != Keys.Tab) ? (左へ ? 0 : columns.Count - 1) : columns.IndexOf(CurrentCell.OwningColumn) + (左へ ? -1 : 1);
				if(key != Keys.Tab)
				{
					if(i >= 0 && i < columns.Count) MoveCurrentCellMethod.Invoke(this,
						new object[] { columns[i].Index, key == Keys.End && e.Control ? Rows.Count - 1 : CurrentCell.RowIndex, true, e.Control, e.Shift, true });
					return true;
				}
				int row = CurrentCell.RowIndex + (i < 0 ? -1 : i >= columns.Count ? 1 : 0);
				if(row < 0 || row >= Rows.Count) return false;
				CurrentCell = this[columns[(i + columns.Count) % columns.Count].Index, row];
				return true;
			}
			return base.ProcessDataGridViewKey(e);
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
			var (row, values) = (追加行, 追加時の値);
			if(row == null || Rows[e.RowIndex].DataBoundItem != row) return;
			// Mono leaves the row at each of its cells: deleted once the current cell has moved to another row.
			BeginInvoke(new Action(() =>
			{
				if(CurrentRow?.DataBoundItem != row) 追加行を外す(row, values);
			}));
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

		protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
		{
			base.OnEditingControlShowing(e);
			if(!IsMono) return;
			e.Control.TextChanged -= 新規行に入力;
			e.Control.TextChanged += 新規行に入力;
		}

		/// <summary>
		/// A value typed into the new row: the screen is told of the row as its current one (削除 enabled for
		/// it), and the row is the user's from then on, kept even if the value is erased again, as on .NET.
		/// </summary>
		private void 新規行に入力(object sender, EventArgs e)
		{
			if(追加行 == null || CurrentRow?.DataBoundItem != 追加行 || Equals(((Control)sender).Text, CurrentCell.FormattedValue)) return;
			追加行 = null;
			画面に現在行を告げる();
		}

		private void 画面に現在行を告げる() => (画面への通知[CurrentChangedEventKey] as EventHandler)?.Invoke(DataSource, EventArgs.Empty);

		private static bool 同値(DataRow row, DataRowVersion version) => row.Table.Columns.Cast<DataColumn>().All(c => Equals(row[c, version], row[c, DataRowVersion.Current]));

		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			base.OnCellBeginEdit(e);
			// While Mono removes a row, it moves the current cell onto the next row and starts its
			// edit with the list already shorter: the rows' items are then taken by a shifted index,
			// and that edit would write another row's value into this one. No edit starts then.
			if(行が一覧より多い) e.Cancel = true;
		}

		/// <summary>
		/// Sets the column's DisplayIndex as .NET does: the column moves there, the others keep their order.
		/// Mono only stores the index and sorts again, so of the two columns that hold it either may come
		/// first: there the columns are moved to the end one by one, past the last index (Mono takes it).
		/// </summary>
		public static void 表示位置設定(DataGridViewColumn column, int displayIndex)
		{
			if(!IsMono || column.DataGridView == null)
			{
				column.DisplayIndex = displayIndex;
				return;
			}
			var columns = column.DataGridView.Columns;
			var order = columns.Cast<DataGridViewColumn>().Where(x => x != column).OrderBy(x => x.DisplayIndex).ToList();
			order.Insert(displayIndex, column);
			foreach(var x in order) x.DisplayIndex = columns.Count;
		}

		private bool 行が一覧より多い => IsMono && DataSource != null && Rows.Count - (AllowUserToAddRows ? 1 : 0) > BindingContext[DataSource, DataMember].Count;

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
			// A new row left unchanged in a list no longer shown (the child list of another parent row) is dropped, as .NET drops it.
			if(追加行 != null && ((CurrencyManager)sender).List.IndexOf(追加行) < 0) 追加行を外す(追加行, 追加時の値);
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

		/// <summary>The added row is no longer followed; deleted if it was left unchanged.</summary>
		private void 追加行を外す(DataRowView row, object[] values)
		{
			if(追加行 == row) 追加行 = null;
			// The current row, which the screen has been told of, stays: only its index may shift.
			if(変更なし(row, values)) 現在行を告げずに(row.Delete);
		}

		/// <summary>The handlers of the BindingSource's events (the screen's CurrentChanged among them).</summary>
		private EventHandlerList 画面への通知 => DataSource is BindingSource source ? (EventHandlerList)EventsProperty.GetValue(source) : new EventHandlerList();

		/// <summary>Runs the action with the BindingSource's CurrentChanged kept from the screen's handlers.</summary>
		private void 現在行を告げずに(Action action)
		{
			var events = 画面への通知;
			var handlers = events[CurrentChangedEventKey];
			events[CurrentChangedEventKey] = null;
			try { action(); }
			finally { events[CurrentChangedEventKey] = handlers; }
		}

		private static bool 変更なし(DataRowView row, object[] values) => row.Row.RowState == DataRowState.Added && row.Row.ItemArray.SequenceEqual(values);
	}
}
