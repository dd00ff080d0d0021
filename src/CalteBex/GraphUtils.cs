/*
 * Turns a symbol kind and a centre point into GDI+ calls on the given Graphics, building a square
 * bounding box plus triangle and diamond point lists from one half-size before choosing which one
 * to draw.
 */
using System;
using System.Drawing;

namespace CalteBex
{
	/// <summary>
	/// Drawing helpers shared by curves and draw items.
	/// </summary>
	internal class GraphUtils
	{
		// draws the symbol centred on pt, reaching size pixels out as CPointSet.DrawSymbols does:
		// outlines with the pen, filled shapes with the brush
		public static void DrawSymbol(Graphics g, Point pt, BYSymbol symbol, Pen pen, Brush brush, int size)
		{
			int h = size;
			// The box spans 2*size each way, so size 4 at (10,10) gives left 6, top 6, width 8.
			Rectangle rc = new Rectangle(pt.X - h, pt.Y - h, 2*h, 2*h);
			// Apex up, base along the bottom of the box.
			Point[] triangle = {new Point(pt.X, pt.Y - h), new Point(pt.X + h, pt.Y + h), new Point(pt.X - h, pt.Y + h)};
			Point[] diamond = {new Point(pt.X, pt.Y - h), new Point(pt.X + h, pt.Y), new Point(pt.X, pt.Y + h), new Point(pt.X - h, pt.Y)};
			// A symbol with no matching case draws nothing.
			switch(symbol)
			{
				case BYSymbol.CIRCLE:
					g.DrawEllipse(pen, rc);
					break;
				case BYSymbol.FILLEDCIRCLE:
					g.FillEllipse(brush, rc);
					break;
				case BYSymbol.SQUARE:
					g.DrawRectangle(pen, rc);
					break;
				case BYSymbol.FILLEDSQUARE:
					g.FillRectangle(brush, rc);
					break;
				case BYSymbol.TRIANGLE:
					g.DrawPolygon(pen, triangle);
					break;
				case BYSymbol.FILLEDTRIANGLE:
					g.FillPolygon(brush, triangle);
					break;
				case BYSymbol.PLUS:
					g.DrawLine(pen, pt.X - h, pt.Y, pt.X + h, pt.Y);
					g.DrawLine(pen, pt.X, pt.Y - h, pt.X, pt.Y + h);
					break;
				case BYSymbol.CROSS:
					g.DrawLine(pen, pt.X - h, pt.Y - h, pt.X + h, pt.Y + h);
					g.DrawLine(pen, pt.X + h, pt.Y - h, pt.X - h, pt.Y + h);
					break;
				case BYSymbol.DIAMOND:
					g.DrawPolygon(pen, diamond);
					break;
				case BYSymbol.FILLEDDIAMOND:
					g.FillPolygon(brush, diamond);
					break;
				// LINE draws only the horizontal stroke of PLUS.
				case BYSymbol.LINE:
					g.DrawLine(pen, pt.X - h, pt.Y, pt.X + h, pt.Y);
					break;
			}
		}
	}
}
