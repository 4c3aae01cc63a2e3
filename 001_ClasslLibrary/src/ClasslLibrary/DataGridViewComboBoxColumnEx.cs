using System;
using System.Collections.ObjectModel;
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
		public override object Clone() => (DataGridViewComboBoxColumnEx)base.Clone();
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
	}
}
