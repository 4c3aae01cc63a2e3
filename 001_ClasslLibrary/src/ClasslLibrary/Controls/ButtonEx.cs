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
