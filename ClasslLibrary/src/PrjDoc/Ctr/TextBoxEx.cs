/*
 * Shows a hint label over the box while it is empty and an optional clear button at its right
 * edge. OnTextChanged hides the label once any text is present. The clear button empties Text,
 * which runs that handler and brings the hint back, and only then raises ClearButton_Click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrjDoc.Ctr
{
    /// <summary>
    /// 透かし文字とクリアボタンを持つテキストボックス。
    /// 透かし文字は Text に入れず、空欄の間だけ重ねたラベルで表示する（TextChanged が検索を始めるため）。
    /// </summary>
    public class TextBoxEx : System.Windows.Forms.TextBox
    {
        private readonly Label waterMark = new Label() { Dock = DockStyle.Fill, ForeColor = SystemColors.GrayText, BackColor = Color.Transparent, Cursor = Cursors.IBeam };
        private readonly ClasslLibrary.ClearButton clearButton = new ClasslLibrary.ClearButton() { Dock = DockStyle.Right, Cursor = Cursors.Hand, Visible = false };

        /// <summary>
        /// クリアボタンがクリックされ、テキストが空になった後に発生します。
        /// </summary>
        [Category("アクション")]
        [Description("クリアボタンがクリックされたときに発生します。")]
        public event EventHandler ClearButton_Click;

        public TextBoxEx()
        {
            // The label covers the text area, so a click on it would not reach the box; it passes
            // the focus on instead.
            waterMark.Click += (s, e) => Focus();
            clearButton.Click += (s, e) =>
            {
                Text = string.Empty;
                ClearButton_Click?.Invoke(this, e);
            };
            Controls.Add(clearButton);
            Controls.Add(waterMark);
        }

        /// <summary>
        /// 空欄のときに表示する文字列を取得または設定します。
        /// </summary>
        [Category("表示")]
        [Description("空欄のときに表示する文字列です。")]
        [DefaultValue("")]
        public string WaterMarkText
        {
            get => waterMark.Text;
            set => waterMark.Text = value;
        }

        /// <summary>
        /// クリアボタンを表示するかどうかを取得または設定します。
        /// </summary>
        [Category("表示")]
        [Description("テキストボックス内にクリアボタンを表示します。")]
        [DefaultValue(false)]
        public bool DisplayClearButton { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            // Runs on every change, including the one made by the clear button, so the hint shows
            // while the box is empty.
            waterMark.Visible = TextLength == 0;
            base.OnTextChanged(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Width follows the client height, so the button stays square when the box is resized.
            clearButton.Width = ClientSize.Height;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // DisplayClearButton is read here, once, when the control is created.
            clearButton.Visible = DisplayClearButton;
        }
    }
}
