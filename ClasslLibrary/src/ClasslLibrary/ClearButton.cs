/*
 * Makes a Panel into a round clear button with an X on it, sized only by Height. OnResize rebuilds
 * the ellipse path that OnPaint fills and outlines, and it clips the control to a slightly larger
 * ellipse through RegionUpdate. OnPaint covers the client area with the parent's colour, then
 * draws the disc, its border and the two diagonals.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace ClasslLibrary
{
	public class ClearButton : Panel
	{
		private GraphicsPath path;
		private System.ComponentModel.IContainer components;

		public ClearButton()
		{
			this.InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);

			pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			// 親コンテナの範囲を塗りつぶし
			using(var parentBrush = new SolidBrush(Parent.BackColor))
				pe.Graphics.FillRectangle(parentBrush, Rectangle.Inflate(ClientRectangle, -1, -1));

			// 背景を塗りつぶし
			using(var backBrush = new SolidBrush(BackColor))
				pe.Graphics.FillPath(backBrush, path);
			using(var borderPen = new Pen(Color.DarkGray, 1))
				pe.Graphics.DrawPath(borderPen, path);

			// CrossRectangle上に×描く
			// The X is inset by Height/1.5 on each side, e.g. Height 30 gives an inset of 20.
			Rectangle CrossRectangle = Rectangle.Inflate
				(
				new Rectangle(0, 0, Height, Height),
				-(int)(Height / 1.5),
				-(int)(Height / 1.5)
				);

			using (var pen = new Pen(ForeColor, 2))
			{
				// The two diagonals of CrossRectangle form the X.
				pe.Graphics.DrawLine(pen, new Point(CrossRectangle.X, CrossRectangle.Y), new Point(CrossRectangle.Right, CrossRectangle.Bottom));
				pe.Graphics.DrawLine(pen, new Point(CrossRectangle.Right, CrossRectangle.Top), new Point(CrossRectangle.Left, CrossRectangle.Bottom));
			}
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			// The previous path is disposed before it is replaced, so repeated resizes do not pile
			// up GDI objects.
			path?.Dispose();
			path = new GraphicsPath();
			path.StartFigure();
			// An inset of 3 keeps the 1-pixel border just inside the region's inset of 2. With
			// Height 30, the path spans 3..27 and the region spans 2..28.
			path.AddEllipse(Rectangle.Inflate(new Rectangle(0, 0, Height, Height), -3, -3));
			RegionUpdate();
		}

		private void RegionUpdate()
		{
			using GraphicsPath path = new GraphicsPath();
			path.StartFigure();
			path.AddEllipse(Rectangle.Inflate(new Rectangle(0, 0, Height, Height), -2, -2));
			// Outside this ellipse the control is clipped, so any width beyond Height is not
			// drawn.
			Region = new Region(path);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
