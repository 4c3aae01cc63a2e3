/*
 * Adds flat shadow labels behind visible buttons and turns on double buffering for controls.
 * Make_Shadows walks a container's direct children, and the buttons directly inside panels that
 * are not table layouts, and hands each visible button to Make_Shadow. Make_Shadow builds a label
 * of the same size in the button's own parent, slightly offset, so that it shows as a shadow. The
 * EnableDoubleBuffering overloads set the protected DoubleBuffered property through reflection;
 * the collection overload steps one level into panels and buffers only their labels and text
 * boxes.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

namespace PrjDoc
{
    /// <summary>
    /// フォーム共通クラス
    /// </summary>
    static class ClsFormCommon
    {
        public static void Make_Shadows(Control Parentcontrol)
        {
            // The counter starts at the current child count and rises once per top-level child,
            // giving each shadow label name a numeric suffix; buttons inside the same panel all
            // use that panel's number.
            int i = Parentcontrol.Controls.Count;

            // Layout is suspended while labels are added; ResumeLayout(false) resumes it without
            // forcing an immediate layout pass.
            Parentcontrol.SuspendLayout();

            foreach (Control control in Parentcontrol.Controls)
            {
                if (control is Button b)
                {
                    if (b.Visible)
                    {
                        Make_Shadow(Parentcontrol, b, i);
                    }
                }
                else if (control is Panel panel && !(control is TableLayoutPanel))
                {
                    // TableLayoutPanel derives from Panel, so it is excluded explicitly; only
                    // buttons directly inside other panels get shadows, and the panel becomes
                    // their parent rather than the outer container.
                    foreach (Control Cc in panel.Controls)
                    {
                        if (Cc is Button button)
                        {
                            if (button.Visible)
                            {
                                Make_Shadow(panel, button, i);
                            }
                        }
                    }
                }

                i++;
            }

            Parentcontrol.ResumeLayout(false);
        }

        public static void Make_Shadow(Control Parentcontrol, System.Windows.Forms.Control control, int cCount)
        {
            System.Drawing.Point Location = control.Location;
            System.Drawing.Size Size = control.Size;

            // 影の作成
            System.Windows.Forms.Label Label = new System.Windows.Forms.Label();
            Label.Name = "Label" + cCount.ToString();
            Label.BackColor = System.Drawing.Color.CornflowerBlue;
            // The shadow is shifted 3 pixels right and 2 pixels up, so a button at (10, 20) gets
            // its label at (13, 18).
            Label.Location = new System.Drawing.Point(Location.X + 3, Location.Y - 2);
            Label.Size = Size;
            // Copying the anchor keeps the label tracking the button when the parent is resized.
            Label.Anchor = control.Anchor;

            // Controls.Add appends to the end of the collection, which WinForms treats as the back
            // of the z-order, so the label is painted behind the button; when called off the UI
            // thread, the Add is marshalled through Invoke.
            if (Parentcontrol.InvokeRequired)
            {
                Parentcontrol.Invoke(new Action(() =>
                {
                    Parentcontrol.Controls.Add(Label);
                }));
            }
            else
            {
                Parentcontrol.Controls.Add(Label);
            }
        }

        /// <summary>
        /// 指定したコントロールでダブルバッファを有効にします
        /// </summary>
        /// <param name="control"></param>
        public static void EnableDoubleBuffering(Control control)
        {
            // DoubleBuffered is a protected property of Control, so from outside it can only be
            // set through reflection with NonPublic binding.
            control.GetType().InvokeMember("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty, null, control, new object[] { true });
        }

        /// <summary>
        /// 指定したコントロールでダブルバッファを有効にします
        /// </summary>
        /// <param name="controls"></param>
        public static void EnableDoubleBuffering(params Control[] controls)
        {
            foreach (var control in controls)
            {
                control.GetType().InvokeMember("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty, null, control, new object[] { true });
            }
        }

        /// <summary>
        /// 指定したコントロールでダブルバッファを有効にします
        /// </summary>
        /// <param name="controls"></param>
        public static void EnableDoubleBuffering(ICollection<Control> controls)
        {
            // Panels themselves are not buffered; only their direct Label and TextBox children
            // are, and other child types are skipped. Controls that are not panels, labels
            // included, are buffered directly.
            foreach (var control in controls)
            {
                if (control is Panel p)
                {
                    foreach (Control control1 in p.Controls)
                    {
                        if (control1 is Label l)
                        {
                            EnableDoubleBuffering(l);
                        }
                        else if (control1 is TextBox t)
                        {
                            EnableDoubleBuffering(t);
                        }
                    }
                }
                else if (control is Label l)
                {
                    EnableDoubleBuffering(l);
                }
                else
                {
                    EnableDoubleBuffering(control);
                }
            }
        }
    }
}
