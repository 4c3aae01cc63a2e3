using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ClasslLibrary.Controls
{
	/// <summary>
	/// A button whose focusability can be switched through the Selectable control style.
	/// </summary>
	public class ButtonEx : Button
	{
		public ButtonEx()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// The attribute only affects the designer; the actual start value comes from the base
		/// Button style.
		/// </summary>
		[DefaultValue(true)]
		public bool Selectable
		{
			get => GetStyle(ControlStyles.Selectable);
			set => SetStyle(ControlStyles.Selectable, value);
		}

		/// <summary>
		/// A button that takes no focus leaves the grid's cell in edit. The click handlers call
		/// Validate, which ends that edit on .NET and does nothing under Mono: the grid that has
		/// the focus ends it here first.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			Control active = Selectable ? null : FindForm();
			while(active is ContainerControl container && container.ActiveControl != null) active = container.ActiveControl;
			while(active != null && active is not DataGridViewEx) active = active.Parent;
			(active as DataGridViewEx)?.編集確定();
			base.OnClick(e);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}

		#region IContainer

		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() => this.components = new System.ComponentModel.Container();
		#endregion
	}
}
