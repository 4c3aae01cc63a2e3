/*
 * Draws a radio button whose text colour follows its state (mouse over, checked or neither), and
 * in button appearance its background and border colours do as well. OnMouseEnter and OnMouseLeave
 * set IsMouseEnter. The ForeColor and BackColor getters pick from the six colour properties using
 * that flag and Checked. Each colour property stores Color.Empty to mean unset and then answers
 * with the control's default fore or back colour. In button appearance OnPaint draws the control
 * itself from these getters; otherwise the stock radio button drawing is used.
 */
namespace ClasslLibrary.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class RadioButtonEx : RadioButton
    {
        /// <summary>
        /// Color.Empty here means no colour was set, and the matching getter then returns
        /// DefaultForeColor or DefaultBackColor.
        /// </summary>
        private Color _NormalForeColor = Color.Empty;
        private Color _CheckedForeColor = Color.Empty;
        /// <summary>
        /// Unlike the other five, the mouse-over text colour starts set, to the same value that
        /// ResetMouseEnterForeColor restores.
        /// </summary>
        private Color _MouseEnterForeColor = Color.FromArgb(0, 102, 204);

        private Color _NormalBackColor = Color.Empty;
        private Color _CheckedBackColor = Color.Empty;
        private Color _MouseEnterBackColor = Color.Empty;

        /// <summary>
        /// フォーカス取得を許可するか
        /// </summary>
        [DefaultValue(true)]
        public bool Selectable
        {
            // Clearing ControlStyles.Selectable keeps the control from taking focus.
            get => this.GetStyle(ControlStyles.Selectable);
            set => this.SetStyle(ControlStyles.Selectable, value);
        }

        /// <summary>
        /// Set on mouse enter and cleared on mouse leave. ForeColor, BackColor and OnPaint all read
        /// it.
        /// </summary>
        bool IsMouseEnter;
        public override Color ForeColor
        {
            get
            {
                // Mouse-over wins over checked here, so a checked button under the cursor shows
                // MouseEnterForeColor. BackColor uses the opposite order.
                if (IsMouseEnter)
                    return this.MouseEnterForeColor;
                else if (Checked)
                    return CheckedForeColor;
                else
                    return this.NormalForeColor;
            }
            set
            {
                // Setting stores the value in the base control only. The getter above derives the
                // colour from state rather than reading it back.
                if (base.ForeColor == value)
                    return;

                base.ForeColor = value;
            }
        }

        #region Color
        public Color NormalForeColor
        {
            get
            {
                // Empty falls back to the control default, so assigning Color.Empty later brings
                // that fallback back.
                if (_NormalForeColor == Color.Empty)
                    return DefaultForeColor;
                else
                    return _NormalForeColor;
            }
            set
            {
                if (_NormalForeColor == value)
                    return;

                _NormalForeColor = value;
            }
        }
        public Color CheckedForeColor
        {
            get
            {
                if (_CheckedForeColor == Color.Empty)
                    return DefaultForeColor;
                else
                    return _CheckedForeColor;
            }
            set
            {
                if (_CheckedForeColor == value)
                    return;

                _CheckedForeColor = value;
            }
        }
        /// <summary>
        /// マウスがボタン上に入った時の文字色
        /// </summary>
        [Category("表示")]
        [Description("マウスカーソルエンター時の文字色を設定します。")]
        public Color MouseEnterForeColor
        {
            get
            {
                if (_MouseEnterForeColor == Color.Empty)
                    return DefaultForeColor;
                else
                    return _MouseEnterForeColor;
            }
            set
            {
                if (_MouseEnterForeColor == value)
                    return;

                _MouseEnterForeColor = value;
            }
        }
        /// <summary>
        /// The designer finds Reset and ShouldSerialize methods named after the property. It writes
        /// MouseEnterForeColor to code only when it differs from the start value, and Reset puts
        /// that value back.
        /// </summary>
        void ResetMouseEnterForeColor() => this.MouseEnterForeColor = Color.FromArgb(0, 102, 204);
        bool ShouldSerializeMouseEnterForeColor() => !this.MouseEnterForeColor.Equals(Color.FromArgb(0, 102, 204));

        public override Color BackColor
        {
            get
            {
                // Outside button appearance the background is always the default, whatever the
                // colour properties hold.
                if (this.Appearance != Appearance.Button)
                    return DefaultBackColor;

                // Checked wins over mouse-over for the background, the reverse of ForeColor's
                // order.
                if (Checked)
                    return this.CheckedBackColor;
                else if (IsMouseEnter)
                    return this.MouseEnterBackColor;
                else
                    return this.NormalBackColor;
            }
            set { base.BackColor = value; }
        }

        public Color NormalBackColor
        {
            get
            {
                if (_NormalBackColor == Color.Empty)
                    return DefaultBackColor;
                else
                    return _NormalBackColor;
            }
            set
            {
                if (_NormalBackColor == value)
                    return;

                _NormalBackColor = value;
            }
        }
        public Color CheckedBackColor
        {
            get
            {
                if (_CheckedBackColor == Color.Empty)
                    return DefaultBackColor;
                else
                    return _CheckedBackColor;
            }
            set
            {
                if (_CheckedBackColor == value)
                    return;

                _CheckedBackColor = value;
            }
        }
        /// <summary>
        /// マウスがボタン上に入った時の背景色
        /// </summary>
        public Color MouseEnterBackColor
        {
            get
            {
                if (_MouseEnterBackColor == Color.Empty)
                    return DefaultBackColor;
                else
                    return _MouseEnterBackColor;
            }
            set
            {
                if (_MouseEnterBackColor == value)
                    return;

                _MouseEnterBackColor = value;
            }
        }
        #endregion

        //================================================================================
        // コンストラクター＆デストラクター
        //================================================================================
        public RadioButtonEx()
        {
            this.InitializeComponent();
        }

        //================================================================================
        // オーバーライド メソッド
        //================================================================================
        protected override void OnPaint(PaintEventArgs pe)
        {
            // Only button appearance is drawn here; the other appearances keep the base drawing.
            if (this.Appearance != Appearance.Button)
            {
                base.OnPaint(pe);
                return;
            }

            pe.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // Hover changes the border colour too, on top of the fill and text colours taken from
            // the getters.
            var borderColor = IsMouseEnter ? Color.FromArgb(0, 120, 212) : Color.FromArgb(201, 201, 201);

            // The fill is inset 2 px and the border 1 px, each then shrunk 1 px more. For a 100×30
            // button the fill is 95×25 at (2,2) and the border 97×27 at (1,1), whatever part of it
            // is being repainted.
            var backRec = Rectangle.Inflate(this.ClientRectangle, -2, -2); backRec.Width -= 1; backRec.Height -= 1;
            var foreRec = Rectangle.Inflate(this.ClientRectangle, -1, -1); foreRec.Width -= 1; foreRec.Height -= 1;

            // Filling the whole client area with the parent's back colour first leaves everything
            // outside the fill and the border line showing the parent's background.
            using var parentBrush = new SolidBrush(this.Parent.BackColor);
            using var backBrush = new SolidBrush(this.BackColor);
            using var pen = new Pen(borderColor, 1);
            pe.Graphics.FillRectangle(parentBrush, this.ClientRectangle);
            pe.Graphics.FillRectangle(backBrush, backRec);
            pe.Graphics.DrawRectangle(pen, foreRec);

            // Text is drawn across the whole client rectangle in the state-dependent ForeColor,
            // with TextRenderer's default format flags.
            TextRenderer.DrawText(pe.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor);
        }
        // Mouse Action

        protected override void OnMouseEnter(EventArgs eventargs)
        {
            base.OnMouseEnter(eventargs);
            // The flag is set after the base handler runs. Nothing here calls Invalidate, so the
            // new colours appear on the control's next paint.
            IsMouseEnter = true;
        }
            
        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);
            // Clearing it returns ForeColor and BackColor to the checked or normal colours.
            IsMouseEnter = false;
        }


        //================================================================================
        // フォーム デザイナー
        //================================================================================
        #region デザイナー

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The designer container is disposed only on an explicit dispose and only when it exists;
        /// then the base releases the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called from the constructor to create the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
