/*
 * Sets the starting state of an axis and draws a vertical one. The constructor turns on visibility
 * and tick strings, uses 8-point Arial in black, and sets autoscale with a saved copy, 4 ticks,
 * small tick 5 and a 0 to 100 range. DrawVAxis places the axis line on the side away from the
 * label and sets the tick x ends for the crossing mode. It draws the line, hands the points to
 * RenderNumericVertical when tick values exist, then draws the label turned upright.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CalteBex
{
	/// <summary>
	/// The constructor of the axis and the drawing of a vertical axis.
	/// </summary>
	public partial class CAxis
	{
		/// <summary>
		/// Marks the axis dirty from the start and keeps the autoscale flag in m_bAutoScaleSave as
		/// well.
		/// </summary>
		public CAxis()
		{
			m_bVisible = true;
			m_bTickString = true;
			m_nFont = new Font("Arial", 8);
			m_nColor = Color.Black;
			m_nFontColor = Color.Black;
			Format = "";
			m_bAutoScale = true;
			m_bAutoScaleSave = m_bAutoScale;
			m_nTicks = 4;
			SmallTick = 5;
			Minimum = 0;
			Maximum = 100;
			m_bDirty = true;
		}

		//Draw the vertical axis, ticks and values on the side of its label
		private void DrawVAxis(CRenderSetting dataSet)
		{
			// Indexes 0 and 1 are the big tick ends, 2 and 3 the small tick ends, and 4 is the x
			// beside the values; only the X values and p[1].Y are set here.
			Point[] p = new Point[5];
			Int32 length;
			Int32 bigTickLength = 10;
			Int32 smallTickLength = 5;

			Graphics graphics = dataSet.Graphics;
			SolidBrush brush = new SolidBrush(m_nFontColor);
			Pen pen = new Pen(m_nColor);

			//Axis on the right of its rect when the label is on the left
			if(m_bLabelOnRight == false)
				length = m_nLocation.Right;
			else
				length = m_nLocation.X;

			// With length 100, left gives big 90..100 and small 95..100, and cross gives big
			// 90..110 and small 95..105; an unmatched mode leaves all X at 0.
			switch(m_nTickCrossing)
			{
				case BYTickFlags.BYTickLeft:
					p[0].X = length - bigTickLength;
					p[1].X = length;
					p[2].X = length;
					p[3].X = length - smallTickLength;
					break;

				case BYTickFlags.BYTickRight:
					p[1].X = length + bigTickLength;
					p[0].X = length;
					p[3].X = length + smallTickLength;
					p[2].X = length;
					break;

				case BYTickFlags.BYTickCross:
					p[1].X = length + bigTickLength;
					p[0].X = length - bigTickLength;
					p[3].X = length + smallTickLength;
					p[2].X = length - smallTickLength;
					break;
			}
			// Takes the big tick end on the label's side, so left ticks with the label on the left
			// give 90.
			p[4].X = m_bLabelOnRight ? p[1].X : p[0].X;
			p[1].Y = m_nLocation.Y;

			graphics.DrawLine(pen, length, m_nLocation.Y, length, m_nLocation.Bottom);

			if(m_nTickValues != null && m_nTickValues.GetLength(0) > 0)
				RenderNumericVertical(dataSet, p, pen);

			if(m_strLabel != null && m_strLabel != "")
			{
				SizeF size = graphics.MeasureString(m_strLabel, m_nFont);
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				// Once turned by -90 degrees the text spreads rightward by its height, so
				// subtracting it keeps a right-hand label inside the rect.
				float x = m_bLabelOnRight ? m_nLocation.Right - size.Height : m_nLocation.X;

				// Save and Restore keep the move and turn off the shared Graphics of dataSet for
				// later drawing.
				GraphicsState state = graphics.Save();
				graphics.TranslateTransform(x, m_nLocation.Y + m_nLocation.Height / 2);
				graphics.RotateTransform(-90);
				graphics.DrawString(m_strLabel, m_nFont, brush, 0, 0, format);
				graphics.Restore(state);
				format.Dispose();
			}
			brush.Dispose();
			pen.Dispose();
		}
	}
}
