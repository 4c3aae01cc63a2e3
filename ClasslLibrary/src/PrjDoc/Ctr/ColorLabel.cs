/*
 * Draws a label whose text is made of separately coloured segments. The segments come from the
 * editable TextList of TextColor items. On each paint, every segment is joined into one string,
 * which is used to fit the font (optional) and to place the whole block by TextAlign and Padding.
 * Each segment is then drawn left to right from that origin. A segment that is exactly "\n\r"
 * starts a new line. Changing TextList or IsAutoFontSize repaints the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrjDoc.Ctr
{
    /// <summary>
    /// 文章内に色を含んだラベル。
    /// </summary>
    public class ColorLabel : System.Windows.Forms.Label
    {
        /// <summary>
        /// When true, OnPaint asks GetFont for the largest size, in half-point steps, at which the
        /// joined text fits the control.
        /// </summary>
        private bool _IsAutoFontSize;
        /// <summary>
        /// Segments are drawn in list order. Replacing the list through the setter repaints, but
        /// adding or editing items in the existing list does not call Invalidate.
        /// </summary>
        private List<TextColor> _TextList = new List<TextColor>();

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public ColorLabel()
        {
            InitializeComponent();
            this.Invalidate();
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The control's own Size is the area used for alignment and font fitting, so it must
            // not resize itself to the text.
            this.AutoSize = false;
        }

        /// <summary>
        /// コントロール内のテキストと表示色。
        /// </summary>
        [Category("表示")]
        [Description("コントロール内のテキストと表示色とともに指定します。")]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<TextColor> TextList
        {
            get
            {
                return _TextList;
            }
            set
            {
                // The reference is stored as given. Segments added to the list later are only
                // shown after some other repaint.
                _TextList = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 自動でフォントサイズを調整するかどうか。
        /// </summary>
        [Category("表示")]
        [Description("すべての文字が表示されるよう、フォントサイズを自動的に縮小します。")]
        public bool IsAutoFontSize
        {
            get
            {
                return _IsAutoFontSize;
            }
            set
            {
                _IsAutoFontSize = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// ペイントイベント。
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Point point = new Point();

            TextFormatFlags flags = TextFormatFlags.NoPadding;

            string AllText = null;
            // The joined text is only measured, never drawn. It includes any "\n\r" segments.
            foreach (var item in this.TextList)
            {
                AllText += item.Text;
            }
            // Only a clone or a newly created font may be disposed at the end of the method.
            // Disposing this.Font itself would break the control's font.
            using var usefont = IsAutoFontSize ? GetFont(pe.Graphics, AllText, this.Font) : (Font)this.Font.Clone();
            // This gives the block size used to align all segments as one unit.
            var datasize = TextRenderer.MeasureText(pe.Graphics, AllText, usefont, new Size(Int32.MaxValue, Int32.MaxValue), flags);

            switch (this.TextAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    point.X = this.Padding.Left;
                    break;
                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    // Padding is not used when centring. Example: width 200 and text width 120
                    // give X = (200 - 120) / 2 = 40.
                    point.X = (this.Size.Width - datasize.Width) / 2;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    // Example: width 200, text width 120 and Padding.Right 5 give X = 75.
                    point.X = this.Size.Width - datasize.Width - this.Padding.Right;
                    break;
            }

            switch (this.TextAlign)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    point.Y = this.Padding.Top;
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    // Example: height 30 and text height 16 give Y = 7.
                    point.Y = (this.Size.Height - datasize.Height) / 2;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    point.Y = this.Size.Height - datasize.Height - this.Padding.Bottom;
                    break;
            }

            // Each line break resets X to this starting column.
            var iniPoint = point;

            foreach (var item in this.TextList)
            {
                // Only a segment equal to "\n\r" acts as a line break. It moves down by one font
                // height and back to the first column, and nothing is drawn for it.
                if (item.Text == "\n\r")
                {
                    point.Y += usefont.Height;
                    point.X = iniPoint.X;
                    continue;
                }
                // Measuring uses NoPadding, the same flag used for the block size, so the segment
                // widths add up the same way.
                var tmsize = TextRenderer.MeasureText(pe.Graphics, item.Text, usefont, new Size(Int32.MaxValue, Int32.MaxValue), flags);
                TextRenderer.DrawText(pe.Graphics, item.Text, usefont, point, item.Color);
                // The next segment starts where this one's measured width ends.
                point.X += tmsize.Width;
            }
        }

        /// <summary>
        /// フォントを取得します。
        /// </summary>
        /// <param name="graphics">グラフィック情報。</param>
        /// <param name="str">表示文字列。</param>
        /// <param name="font">表示フォント。</param>
        /// <returns>収まるフォント。</returns>
        private Font GetFont(Graphics graphics, string str, Font font)
        {
            TextFormatFlags flags = TextFormatFlags.NoPadding;
            // Font sizes are tried from the current size down to 5 in 0.5 steps. Example: 9pt
            // tries 9, 8.5, 8 … 5, which is up to 9 tries.
            for (float ivar = font.Size; ivar >= 5; ivar -= 0.5f)
            {
                // Each trial font is disposed at the end of its iteration. For that reason the
                // fitting size is returned as a new Font and not as stepFont.
                using var stepFont = new Font(font.FontFamily, ivar);
                var tex = TextRenderer.MeasureText(graphics, str, stepFont, new Size(Int32.MaxValue, Int32.MaxValue), flags);
                if (tex.Width <= this.Width && tex.Height <= this.Height)
                {
                    // Only the family and size are carried over, so the result has the default
                    // style. The caller owns and disposes it.
                    return new Font(font.FontFamily, ivar);
                }
            }
            // If nothing fits, even at 5 points, the smallest size is returned anyway, so the text
            // may be clipped.
            return new Font(font.FontFamily, 5);
        }
        #region The Component Designer generated code

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
