using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace ClasslLibrary
{
	/// <summary>
	/// A combo column that only accepts DataGridViewComboBoxCellEx as its template, so every cell
	/// can reach Column and Row as the Ex types.
	/// </summary>
	public class DataGridViewComboBoxColumnEx : DataGridViewComboBoxColumn
	{
		public Collection<string> ID { get; set; }
		// Mono's base constructor assigns a plain cell through the setter below before this body
		// runs; it is let through then and replaced here.
		private readonly bool constructed;
		public DataGridViewComboBoxColumnEx()
		{
			constructed = true;
			this.CellTemplate = new DataGridViewComboBoxCellEx();
		}
		public override object Clone()
		{
			var column = (DataGridViewComboBoxColumnEx)base.Clone();
			column.ID = ID;
			return column;
		}
		public override DataGridViewCell CellTemplate
		{
			get => base.CellTemplate;
			set
			{
				// Any other cell type throws here, including null.
				if(constructed && value is not DataGridViewComboBoxCellEx)
					throw new InvalidCastException("DataGridViewComboBoxCellExオブジェクトを指定してください。");

				base.CellTemplate = value;
			}
		}
	}

	/// <summary>
	/// DataGridCombox 部品を2つに分けると もはやサンプルコードをマネできなくなった。ので作った。
	/// </summary>
	public class DataGridViewComboBoxCellEx : DataGridViewComboBoxCell
	{
		public DataGridViewComboBoxColumnEx Column => (DataGridViewComboBoxColumnEx)this.OwningColumn;
		/// <summary>
		/// Assumes the row is bound to a DataRowView; for an unbound or other data source this cast
		/// throws.
		/// </summary>
		public System.Data.DataRow Row => ((System.Data.DataRowView)this.OwningRow.DataBoundItem).Row;

		public override object DataSource
		{
			get => base.DataSource;
			set
			{
				// A null DataSource is ignored, so the previous list stays in place rather than
				// being cleared.
				if(value == null)
				{
					return;
				}

				base.DataSource = value;
			}
		}

		public DataGridViewComboBoxCellEx() : base() { }

		private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

		// Mono shows and commits the value itself; .NET maps it to and from the DisplayMember text
		// of the DataSource row with that ValueMember, as these two do under Mono.
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			if(IsMono && value != null && value != DBNull.Value && 対応(value, ValueMember, DisplayMember, out object text)) return text?.ToString();
			return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
		}

		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			if(IsMono && 対応(formattedValue, DisplayMember, ValueMember, out object value)) return value;
			return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			// Mono leaves the first entry selected, which the commit would then store; for an empty
			// value it keeps the box's previous selection, where .NET selects no entry.
			if(IsMono && DataGridView.EditingControl is ComboBox comboBox)
			{
				comboBox.Text = initialFormattedValue?.ToString();
				if(string.IsNullOrEmpty(initialFormattedValue?.ToString())) comboBox.SelectedIndex = -1;
			}
		}

		private bool 対応(object key, string from, string to, out object result)
		{
			result = null;
			if(DataSource == null || string.IsNullOrEmpty(ValueMember) || string.IsNullOrEmpty(DisplayMember)) return false;
			foreach(object item in ListBindingHelper.GetList(DataSource) as IList ?? new object[0])
			{
				var properties = TypeDescriptor.GetProperties(item);
				if(Equals(properties[from]?.GetValue(item)?.ToString(), key?.ToString()))
				{
					result = properties[to]?.GetValue(item);
					return true;
				}
			}
			return false;
		}
	}
}
