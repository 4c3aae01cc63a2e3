using System;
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
	/// grid's, and Ctrl+letter reaches KeyDown before Mono starts editing the cell. On .NET nothing
	/// changes.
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
			// before a function key such as F5 reaches the form.
			var key = keyData & Keys.KeyCode;
			if(IsMono && IsCurrentCellInEditMode && key >= Keys.F1 && key <= Keys.F24 && EndEdit() && DataSource != null)
			{
				var row = 追加行;
				追加行 = null;
				if(row != null && CurrentRow?.DataBoundItem == row && 変更なし(row))
				{
					CurrentCell = null;
					row.Delete();
				}
				BindingContext[DataSource, DataMember].EndCurrentEdit();
			}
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
		/// other value is not counted as changed.
		/// </summary>
		protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
		{
			base.OnCellEndEdit(e);
			if(!IsMono || DataSource == null || e.RowIndex < 0 || e.RowIndex >= Rows.Count
				|| Rows[e.RowIndex].DataBoundItem is not DataRowView view || !view.IsEdit || !view.Row.HasVersion(DataRowVersion.Current)) return;
			var row = view.Row;
			if(row.Table.Columns.Cast<DataColumn>().All(c => Equals(row[c, DataRowVersion.Proposed], row[c, DataRowVersion.Current]))) view.CancelEdit();
			else BeginInvoke(new Action(() => BindingContext[DataSource, DataMember].EndCurrentEdit()));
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
			// Mono's row InheritedStyle (a copy) has no font either.
			if(IsMono && e.RowIndex >= 0 && e.InheritedRowStyle.Font == null) e.InheritedRowStyle.Font = Font;
			base.OnRowPostPaint(e);
		}

		private bool 変更なし(DataRowView row) => row.Row.RowState == DataRowState.Added && row.Row.ItemArray.SequenceEqual(追加時の値);
	}
}
