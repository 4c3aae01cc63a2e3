/*
 * Provides a label that acts like one tab in a group of sibling LabelEx controls. Clicking one
 * clears Checked on every LabelEx under the same parent and then checks itself. A checked label
 * draws a coloured underline under its text, placed by TextAlign. Hovering swaps the label to the
 * hover fore and back colours, and leaving restores the normal colours. Each colour property
 * repaints only when its value actually changes. Colours that default to system colours use
 * ShouldSerialize and Reset methods, while the fixed RGB defaults use DefaultValue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrjDoc.Ctr
{
    /// <summary>
    /// テキストクラスの拡張ラベル。
    /// </summary>
    public class LabelEx : System.Windows.Forms.Label
    {
        /// <summary>
        /// Changing this through Checked raises CheckedChanged and draws or removes the underline.
        /// </summary>
        private bool _Checked;
        private System.Drawing.Color _CheckedUnderbarColor = System.Drawing.Color.FromArgb(115, 148, 220);
        /// <summary>
        /// The constructor replaces this default with the label's ForeColor at that moment.
        /// </summary>
        private System.Drawing.Color _NormalForeColor = System.Drawing.SystemColors.ControlText;
        private System.Drawing.Color _NormalBackColor = System.Drawing.SystemColors.Control;
        private System.Drawing.Color _MouseHoverForeColor = System.Drawing.Color.FromArgb(115, 148, 220);
        private System.Drawing.Color _MouseHoverBackColor = System.Drawing.SystemColors.Control;

        /// <summary>
        /// チェック状態になっているかどうかを示す値を取得または設定します。
        /// </summary>
        [Category("表示")]
        [Description("チェック状態になっているかどうかを示します。")]
        public bool Checked
        {
            get
            {
                return _Checked;
            }
            set
            {
                // Setting the same value returns early, so CheckedChanged fires only on a real
                // change.
                if (_Checked == value)
                {
                    return;
                }

                _Checked = value;
                // The event is raised before the repaint is requested, so handlers see the new
                // value.
                OnCheckedChanged(EventArgs.Empty);
                this.Invalidate();
            }
        }

        /// <summary>
        /// 'Checked' プロパティの値が変更されたときに発生します。
        /// </summary>
        [Description(@"'checked'プロパティの値が変わったときに発生します。")]
        public event EventHandler CheckedChanged;

        /// <summary>
        /// チェック状態のアンダーバー色。
        /// </summary>
        [Category("表示")]
        [Description("チェック時のアンダーバー色を示します。")]
        [DefaultValue(typeof(System.Drawing.Color), "115, 148, 220")]
        public System.Drawing.Color CheckedUnderbarColor
        {
            get
            {
                return _CheckedUnderbarColor;
            }
            set
            {
                if (_CheckedUnderbarColor == value)
                {
                    return;
                }

                _CheckedUnderbarColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// マウスが方向にない場合のフォアカラー。
        /// </summary>
        [Category("表示")]
        [Description("通常時の前景色を示します。")]
        public System.Drawing.Color NormalForeColor
        {
            get
            {
                return _NormalForeColor;
            }
            set
            {
                if (_NormalForeColor == value)
                {
                    return;
                }

                _NormalForeColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// プロパティのシリアルタイプがデフォルトタイプと同一かどうか、判定する
        /// 手法。
        /// </summary>
        /// <returns>初期タイプとは異なる場合はtrue</returns>
        private bool ShouldSerializeNormalForeColor()
        {
            // The designer finds this method by its name pattern. It writes NormalForeColor into
            // designer code only when the value differs from the system control-text colour.
            return this.NormalForeColor != SystemColors.ControlText;
        }

        /// <summary>
        /// プロパティをデフォルト状態に戻す手法。
        /// </summary>
        private void ResetNormalForeColor()
        {
            // Matched by name with NormalForeColor, this lets the designer's Reset command restore
            // the system colour.
            this.NormalForeColor = SystemColors.ControlText;
        }

        /// <summary>
        /// マウスが方向にない場合のバックカラー。
        /// </summary>
        [Category("表示")]
        [Description("通常時の背景色を示します。")]
        public System.Drawing.Color NormalBackColor
        {
            get
            {
                return _NormalBackColor;
            }
            set
            {
                if (_NormalBackColor == value)
                {
                    return;
                }

                _NormalBackColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// プロパティのシリアルタイプがデフォルトタイプと同一かどうか、判定する
        /// 手法。
        /// </summary>
        /// <returns>初期タイプとは異なる場合はtrue</returns>
        private bool ShouldSerializeNormalBackColor()
        {
            // A system colour cannot serve as a constant default, so this method takes the place
            // of a DefaultValue attribute.
            return NormalBackColor != SystemColors.Control;
        }

        /// <summary>
        /// プロパティをデフォルト状態に戻す手法。
        /// </summary>
        private void ResetNormalBackColor()
        {
            this.NormalBackColor = SystemColors.Control;
        }

        /// <summary>
        /// マウスが方向にあるときのフォアカラー。
        /// </summary>
        [Category("表示")]
        [Description("マウスホバー時の前景色を示します。")]
        [DefaultValue(typeof(System.Drawing.Color), "115, 148, 220")]
        public System.Drawing.Color MouseHoverForeColor
        {
            get
            {
                return _MouseHoverForeColor;
            }
            set
            {
                if (_MouseHoverForeColor == value)
                {
                    return;
                }

                _MouseHoverForeColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// マウスが方向にあるときのバックカラー。
        /// </summary>
        [Category("表示")]
        [Description("マウスホバー時の背景色を示します。")]
        public System.Drawing.Color MouseHoverBackColor
        {
            get
            {
                return _MouseHoverBackColor;
            }
            set
            {
                if (_MouseHoverBackColor == value)
                {
                    return;
                }

                _MouseHoverBackColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// プロパティのシリアルタイプがデフォルトタイプと同一かどうか、判定する
        /// 手法。
        /// </summary>
        /// <returns>初期タイプとは異なる場合はtrue</returns>
        private bool ShouldSerializeMouseHoverBackColor()
        {
            // This follows the same pattern as NormalBackColor, with SystemColors.Control as the
            // default.
            return MouseHoverBackColor != SystemColors.Control;
        }

        /// <summary>
        /// プロパティをデフォルト状態に戻す手法。
        /// </summary>
        private void ResetMouseHoverBackColor()
        {
            MouseHoverBackColor = SystemColors.Control;
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public LabelEx()
        {
            InitializeComponent();
            // The normal colour is set from the current ForeColor, so leaving the mouse restores
            // the colour the label had at construction unless NormalForeColor is set later.
            this.NormalForeColor = this.ForeColor;
        }
        /// <summary>
        /// ペイント。
        /// </summary>
        /// <param name="pe">ペイント引数。</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // Only a checked label draws anything beyond the base label.
            if (Checked)
            {
                TextFormatFlags flags = TextFormatFlags.Default;
                // The text is measured at the label's font so that the underline spans the text
                // width, not the whole control.
                Size TextSize = TextRenderer.MeasureText(pe.Graphics, this.Text, this.Font, new System.Drawing.Size(Int32.MaxValue, Int32.MaxValue), flags);
                int XPoint = 0;
                switch (this.TextAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        XPoint = 0;
                        break;
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        // Padding is not used here. Example: width 100 and text width 40 give an
                        // underline from X 30 to X 70.
                        XPoint = (this.Width - TextSize.Width) / 2;
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        XPoint = this.Width - TextSize.Width;
                        break;
                }
                // The pen is disposed when the checked branch ends.
                using var pen = new Pen(this.CheckedUnderbarColor, 2);
                // The line runs at the bottom pixel row with width 2, so it sits at the lower edge
                // whatever the vertical alignment is.
                pe.Graphics.DrawLine(pen, new Point(XPoint, this.Height - 1), new Point(XPoint + TextSize.Width, this.Height - 1));
            }
        }

        /// <summary>
        /// マウスムーブイベント。
        /// </summary>
        /// <param name="e">マウスムーブイベント。</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Hover colours are applied on every mouse move over the label. They stay until
            // OnMouseLeave.
            this.ForeColor = this.MouseHoverForeColor;
            this.BackColor = this.MouseHoverBackColor;
            base.OnMouseMove(e);
        }

        /// <summary>
        /// マウスリーブイベント。
        /// </summary>
        /// <param name="e">マウスリーブイベント。</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Setting the Normal colours while the mouse is over the label does not show until the
            // mouse leaves.
            this.ForeColor = this.NormalForeColor;
            this.BackColor = this.NormalBackColor;
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// マウスクリックイベント。
        /// </summary>
        /// <param name="e">マウスクリップイベント。</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            // Every LabelEx sibling, including this one, is unchecked first. Each one that was
            // checked raises CheckedChanged with false.
            foreach (var item in this.Parent.Controls)
            {
                LabelEx ctr = item as LabelEx;
                if (ctr != null)
                {
                    ctr.Checked = false;
                }
            }
            // The clicked label is checked last. If it was already checked, it raises
            // CheckedChanged twice, first for false and then for true.
            Checked = true;
        }

        /// <summary>
        /// チェック状態が変化したときに発生するチェック済み変更イベントを発生させます。
        /// </summary>
        /// <param name="e">イベント ハンドラーに渡すデータ。</param>
        protected virtual void OnCheckedChanged(EventArgs e)
        {
            // The event is raised only when there are subscribers.
            this.CheckedChanged?.Invoke(this, e);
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
