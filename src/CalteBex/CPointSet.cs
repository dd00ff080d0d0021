/*
 * Holds a curve as parallel X and Y double arrays, with X either supplied or generated from
 * StartValue plus index times SampleInterval, and renders it through CRenderSetting as a label,
 * symbols, a polyline, bars or a filled polygon, depending on the mode bits of its CCurveProperty.
 * Mutators such as SetData, AddData, Move and ModifyByFunction replace or shift the arrays and set
 * the dirty flag. Readers such as Draw, GetYFromX, GetIndexFromX, PointOnCurve and IsSimpleCurve
 * first call MakeReady when dirty, which recomputes the bounding range and whether X runs in order
 * (modeSimple). Picking projects points to pixels and compares them against a small pixel margin.
 * Custom serialization writes and reads fields under fixed key names that GetObjectData and the
 * protected constructor must agree on.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System;

namespace CalteBex
{
	/// <summary>
	/// Custom ISerializable support means every persisted field must be written in GetObjectData
	/// and read back under the same key in the protected constructor.
	/// </summary>
	[Serializable]
	public class CPointSet : CRenderObj, ISerializable
	{
		/// <summary>
		/// Returns the live array, not a copy, so edits through it change the curve; assigning
		/// neither updates NumberOfPoints nor sets Dirty, so callers must keep those consistent.
		/// </summary>
		public double[] Y
		{
			get { return m_py;}
			set { m_py = value;}
		}

		public double[] X
		{
			get { return m_px;}
			set { m_px = value;}
		}

		/// <summary>
		/// Zero means X comes from the explicit array; a non-zero value makes MakeReady treat the
		/// curve as simple and sends PointOnCurve down its equal-interval path. SetData(double[])
		/// and one-column AddData read it, so set it before calling them.
		/// </summary>
		public double SampleInterval
		{
			get { return m_nSampleInterval;}
			set { m_nSampleInterval = value;}
		}

		public double StartValue
		{
			get {return m_nStartValue;}
			set {m_nStartValue = value;}
		}

		/// <summary>
		/// Changing the count discards the cached attributes that GetAttribute searches; assigning
		/// the same value keeps them. The arrays are not resized here.
		/// </summary>
		public int NumberOfPoints
		{
			get {return m_nNumberOfPoints;}
			set
			{
				int val = value;
				if (val != m_nNumberOfPoints)
				{
					m_ListAttrs.Clear();
				}
				m_nNumberOfPoints = val;
			}
		}

		/// <summary>
		/// Searched by name in GetAttribute; GetRange needs an entry named "Y" to be present.
		/// </summary>
		internal ArrayList m_ListAttrs = new ArrayList();

		/// <summary>
		/// X and Y are parallel and the loops index both up to NumberOfPoints; Z is only cleared
		/// and serialized here.
		/// </summary>
		protected double[] m_px = null; //x values
		protected double[] m_py = null;
		protected double[] m_pz = null;

		protected double m_nSampleInterval;
		protected double m_nStartValue;
		protected int m_nNumberOfPoints;

		/// <summary>
		/// Distinct powers of two, so they can be OR-ed together; Draw itself tests the
		/// CCurveProperty mode constants.
		/// </summary>
		public const uint PointModePoint = 0x0001;
		public const uint PointModeLine	 = 0x0002;
		public const uint PointModeArea = 0x0004;
		public const uint PointLabel = 0x0008;

		/// <summary>
		/// Markers drawn on top of the curve; each item's Index selects the data point it is
		/// attached to.
		/// </summary>
		protected ArrayList m_ListDrawItems = new ArrayList();
		private DataSet m_nRemovedPoints = new DataSet ();
		public const int schema2 = 1;

		/// <summary>
		/// Pixel radius used by GetMarker and PointOnCurve; HitCheck uses its own literal 4.
		/// </summary>
		protected int m_nPickingMargin = 4;

		public CPointSet() : base()
		{
			// Draw, MakeReady and the picking code cast Property to CCurveProperty, so this type
			// must stay in place.
			m_nProperty = new CCurveProperty();
			m_nSampleInterval = 0;
			m_nStartValue = 0;
		}

		/// <summary>
		/// Draws each enabled mode independently in a fixed order (label, points, lines or bars,
		/// area, then draw items), so later layers paint over earlier ones; the dirty flag is
		/// cleared only after everything is drawn.
		/// </summary>
		public override void Draw (CRenderSetting pSetting)
		{
			Graphics gs = pSetting.Graphics;
			CCurveProperty pro = (CCurveProperty)m_nProperty;
			//check whether it is ready to draw
			if (m_bDirty)
			{
				MakeReady();
			}
			if (pro.IsMode(CCurveProperty.modeLabel))
			{
				SolidBrush myBrush = new SolidBrush(pro.CurColor);
				Point p = new Point();
				// The label sits at the first data point and is centred horizontally by
				// subtracting half its measured width; a 40 px wide name moves left by 20 px.
				pSetting.World2Screen(m_px[0], m_py[0], ref p);
				SizeF s = gs.MeasureString(m_strName, pSetting.CurFont);
				p.X -= (int)(s.Width/2);
				gs.DrawString(m_strName, pSetting.CurFont, myBrush, p.X, p.Y);
				myBrush.Dispose();
			}
			//draw points
			if (pro.IsMode(CCurveProperty.modePoint))
			{
				int i;
				// The count comes from the Y array length rather than NumberOfPoints, so X must be
				// at least as long as Y.
				int n = m_py.GetLength(0);
				SolidBrush brush = new SolidBrush(pro.PointColor);
				Pen pen = new Pen(pro.PointColor);
				Point[] pSca = new Point[n];
				pSetting.World2Screen (n, m_px, m_py, pSca);
				for (i = 0; i< n; i++)
				{
					GraphUtils.DrawSymbol(gs, pSca[i], pro.Symbol, pen, brush, (int)pro.PointSize);
				}
				brush.Dispose();
				pen.Dispose();
			}
			//draw lines
			if (pro.IsMode(CCurveProperty.modeLine))
			{
				// The bar line style is a sentinel cast to DashStyle; it routes to bar drawing
				// with a null base, so bars rise from the axis baseline instead of being stacked.
				if (pro.LineStyle == (DashStyle)BYLineType.BY_LINE_BARTOZERO) //Values of the barchart
				{
					int [] pBase = null;
					DrawSampleBar(pSetting, pBase);
				}
				else
				{
					Pen pen = new Pen(pro.CurColor, pro.LineWidth);
					pen.DashStyle = pro.LineStyle;
					int n = m_py.GetLength(0);
					Point[] pSca = new Point[n];
					pSetting.World2Screen (n, m_px, m_py, pSca);
					// DrawLines joins points in array order, so X values that are not sorted draw
					// a line that doubles back.
					gs.DrawLines(pen, pSca);
					pen.Dispose();
				}
			}
			//draw Area
			if (pro.IsMode(CCurveProperty.modeClose)) //draw area
			{
				SolidBrush myBrush = new SolidBrush(pro.FillColor);
				Pen myPen = new Pen(System.Drawing.Color.BlueViolet);
				int n = m_py.GetLength(0);
				Point[] pSca = new Point[n];
				pSetting.World2Screen (n, m_px, m_py, pSca);
				// FillPolygon closes the shape from the last point back to the first.
				gs.FillPolygon(myBrush, pSca);
				myBrush.Dispose();
				myPen.Dispose();
			}

			//draw drawiItems
			if (m_ListDrawItems != null)
			{
				foreach(CDrawItem it in m_ListDrawItems)
				{
					// Positions are refreshed from the current data on every draw, so markers
					// follow Move, SetData and ModifyByFunction.
					it.m_nPosition[0] = (float)m_px[it.Index];
					it.m_nPosition[1] = (float)m_py[it.Index];
					it.Draw(pSetting);
				}
			}
			m_bDirty = false;
		}

		/// <summary>
		/// Copies both inputs, so later changes to the caller's arrays don't affect the curve. The
		/// count comes from xp, so yp must be at least as long. Writing the field directly bypasses
		/// the NumberOfPoints setter, so m_ListAttrs is kept.
		/// </summary>
		public void SetData(double[] xp, double[] yp)
		{
			m_nNumberOfPoints = xp . GetLength(0);
			m_px = new double[m_nNumberOfPoints];
			m_py = new double[m_nNumberOfPoints];
			m_pz = null;
			int i;
			for (i = 0; i < m_nNumberOfPoints; i++)
			{
				m_px[i] = xp[i];
				m_py[i] = yp[i];
			}
			Dirty = true;
		}

		/// <summary>
		/// Generates X from the current StartValue and SampleInterval; with StartValue 10, interval
		/// 0.5 and three values, X becomes 10, 10.5 and 11.
		/// </summary>
		public void SetData(double[] data)
		{
			int n = data.Rank;
			m_nNumberOfPoints = data . GetLength(0);
			m_py = new double[m_nNumberOfPoints];
			m_px = new double[m_nNumberOfPoints];
			int i;
			for (i = 0; i < m_nNumberOfPoints; i++)
			{
				m_py[i] = data[i]; 
				m_px[i] = m_nStartValue + i*m_nSampleInterval;
			}
			m_pz = null;
			Dirty = true;
		}

		/// <summary>
		/// Appends rows to existing data, so m_py must already exist. A one-column input adds Y
		/// only and regenerates every X; a two-column input adds (X, Y) pairs. Any other width
		/// changes nothing but the dirty flag.
		/// </summary>
		public void AddData (double[,] data)
		{
			int i;
			int j = 0;
			int m = data.GetLength(0);
			int n0 = m_py.GetLength(0);

			int r = data.GetLength(1);
			if (r == 1)
			{
				m_px = new double[n0+m];
				double[] py1 = new double[n0+m];
				for (i = 0; i < n0; i++)
				{
					py1[i] = m_py[i];
				}
				m_py = py1;
				for (j = 0; j < m; j++)
				{
					// After the copy loop i equals n0, so i + j writes just past the old data;
					// with n0 = 3 and m = 2, rows land at indices 3 and 4.
					m_py[i + j] = data[j,0];
				}
				m_nNumberOfPoints = n0 + m;
				// Every X is regenerated, overwriting any explicit X values loaded earlier.
				for (i = 0; i < m_nNumberOfPoints; i++)
				{
					m_px[i] = m_nStartValue + i*m_nSampleInterval;
				}
			}
			else if (r == 2)
			{
				double[] px1 = new double[n0+m];
				double[] py1 = new double[n0+m];
				for (i = 0; i < n0; i++)
				{
					px1[i] = m_px[i];
					py1[i] = m_py[i];
				}
				m_py = py1;
				m_px = px1;
				for (j = 0; j < m; j++)
				{
					m_px[i + j] = data[j,0];
					m_py[i + j] = data[j,1];
				}
				m_nNumberOfPoints = n0 + m;
			}
			Dirty = true;
		}

		/// <summary>
		/// StartValue moves with the points, so X values generated later from the interval stay
		/// aligned with the shifted data.
		/// </summary>
		public void Move(double dx, double dy)
		{
			for (int i = 0; i < m_nNumberOfPoints; i++)
			{
				m_px[i] += dx;
				m_py[i] += dy;
			}
			m_nStartValue += dx;
			Dirty = true;
		}

		/// <summary>
		/// Creates the list if needed; always returns true.
		/// </summary>
		public bool AddItem(CDrawItem item)
		{
			if (m_ListDrawItems == null)
			{
				m_ListDrawItems = new ArrayList();
			}
			m_ListDrawItems.Add(item);
			m_bDirty = true;
			return true;
		}

		/// <summary>
		/// Recomputes the range when the data is dirty or when the stored X range has zero width,
		/// for example before any range was computed. It then decides whether X runs in order,
		/// which gates GetYFromX.
		/// </summary>
		public override bool MakeReady ()
		{
			int i, j;
			CCurveProperty pro = (CCurveProperty)Property;
			//get range
			if (m_bDirty || m_nRange.Xmin == m_nRange.Xmax)
			{
				int n = m_py.GetLength(0);
				double xMin, yMin, xMax, yMax;
				xMin = m_px[0];
				yMin = m_py[0];
				xMax = m_px[0];
				yMax = m_py[0];
				// The else-if is enough because min never exceeds max, so no value can be both
				// below the minimum and above the maximum.
				for (i =1; i< n; i++)
				{
					if (m_px[i] < xMin)
						xMin = m_px[i];
					else if (m_px[i] > xMax)
						xMax = m_px[i];
					if (m_py[i] < yMin)
						yMin = m_py[i];
					else if (m_py[i] > yMax)
						yMax = m_py[i];
				}
				m_nRange.Xmin = xMin;
				m_nRange.Xmax = xMax;
				m_nRange.Ymin = yMin;
				m_nRange.Ymax = yMax;
				//check whether x is sorted
				pro.ClearMode(CCurveProperty.modeSimple);
				// Equal-interval curves count as simple without a scan. Otherwise, when the first
				// X is below the last, any decrease between neighbours clears the flag; equal
				// neighbours are allowed. X = 1, 2, 2, 5 stays simple, while 1, 3, 2, 5 does not.
				if (m_nSampleInterval != 0)
				{
					pro.AddMode(CCurveProperty.modeSimple);
				}
				else
					if (m_px[0] < m_px [m_nNumberOfPoints-1])
				{
					pro.AddMode(CCurveProperty.modeSimple);
					for (j = 1; j< m_nNumberOfPoints; j++)
					{
						if (m_px[j] < m_px[j-1])
						{
							pro.ClearMode(CCurveProperty.modeSimple);
							break;
						}
					}
				}
				else
				{
					for (j = 1; j< m_nNumberOfPoints; j++)
					{
						if (m_px[j] > m_px[j-1])
						{
							pro.ClearMode(CCurveProperty.modeSimple);
							break;
						}
					}
				}
			}

			m_bDirty = false;
			return true;
		}

		/// <summary>
		/// Returns the first point whose projection lies inside a square of 4 px either way (not a
		/// circle) and stores its index in MouseIndex.
		/// </summary>
		public override bool HitCheck(int x, int y, CRenderSetting renderSet)
		{
			int i;
			int n = m_py.GetLength(0);
			Point[] pSca = new Point[n];
			renderSet.World2Screen (n, m_px, m_py, pSca);
			for (i= 0; i < n; i++)
			{
				if (Math.Abs(pSca[i].X - x) < 4 && Math.Abs(pSca[i].Y - y) < 4)
				{
					renderSet.MouseIndex = i;
					return true;
				}
			}
			return false;
		}

		internal void GetRange(ref double min, ref double max)
		{
			// GetAttribute returns null when no "Y" attribute exists, so this needs that entry in
			// m_ListAttrs.
			CAttribute at = GetAttribute("Y");
			CParamD pa = at.Param.dbl;
			min = pa.m_nMin;
			max = pa.m_nMax;
		}

		/// <summary>
		/// Linear scan returning the first exact, case-sensitive name match, or null.
		/// </summary>
		private CAttribute GetAttribute(string strName)
		{
			CAttribute at = null;
			string name = strName;
			foreach (CAttribute at0 in m_ListAttrs)
			{
				string str = at0.Name;
				if (str == name)
				{
					at = at0;
					break;
				}
			}
			return at;
		}

		internal void GetStatistics(CSimpleStatistics param, ref string strMsg)
		{
			// Fills param first, then formats each statistic as a labelled line.
			GetStatistics(param);
			string strTemp;
			strTemp = "Number of Points: " + NumberOfPoints + "\r\n";
			strMsg = strTemp;
			strTemp = param.m_nMean.ToString();
			strTemp = "Mean:  " + strTemp + "\r\n";
			strMsg += strTemp;
			strTemp = param.m_nMedian.ToString();
			strTemp = "Median:  " + strTemp + "\r\n";
			strMsg += strTemp;			
			strTemp = param.m_nMode.ToString();
			strTemp = "Mode:  " + strTemp + "\r\n";
			strMsg += strTemp;			
			strTemp = param.m_nStdDeviation.ToString();
			strTemp = "Std Deviation:  " + strTemp + "\r\n";
			strMsg += strTemp;			
			strTemp = param.m_nMax.ToString();
			strTemp = "Max:  " + strTemp + "\r\n";
			strMsg += strTemp;			
			strTemp = param.m_nMin.ToString();
			strTemp = "Min:  " + strTemp + "\r";
			strMsg += strTemp;

		}

		/// <summary>
		/// Works on the first NumberOfPoints Y values and needs at least one, since with none
		/// para[-1] throws. The mean comes from the running sum; min, max, median and mode come
		/// from a sorted copy, so the curve data is left unsorted.
		/// </summary>
		private void GetStatistics(CSimpleStatistics param)
		{
			double nMed;

			double dSum = 0;

			int i;
			
			ArrayList para = new ArrayList();
			for (i = 0; i < m_nNumberOfPoints; i++)
			{
				dSum += m_py[i];
				para.Add(m_py[i]);
			}

			param.m_nMean = dSum/m_nNumberOfPoints;
			para.Sort();
			param.m_nMax = (double)para[m_nNumberOfPoints-1];
			param.m_nMin = (double)para[0];
			// Odd counts take the middle element (n = 5 gives index 2); even counts average the
			// two middle ones (n = 4 averages indices 1 and 2).
			if (m_nNumberOfPoints%2 != 0)
			{
				int k = m_nNumberOfPoints/2;
				nMed = (double)para[k];
				param.m_nMedian = nMed;
			}
			else
			{
				int l = m_nNumberOfPoints/2 - 1;
				int m = m_nNumberOfPoints/2;
				nMed = ((double)para[l] + (double)para[m])/2;
				param.m_nMedian = nMed;
			}

			// Scans the sorted list for the longest run of equal values. The inner loop moves j to
			// the end of each run, and only a strictly longer run replaces the mode, so ties keep
			// the smaller value. Sorted 1, 2, 2, 3, 3 gives 2, and all-distinct data gives the
			// minimum.
			int count = 1;
			param.m_nMode = (double)para[0];
			for (int j = 0; j < m_nNumberOfPoints - 1; j++)
			{
				int run = 1;
				while (j < m_nNumberOfPoints - 1 && (double)para[j] == (double)para[j+1])
				{
					run++;
					j++;
				}
				if (run > count)
				{
					count = run;
					param.m_nMode = (double)para[j];
				}
			}

			double dataTemp = 0;
			for (int i1 = 0; i1 < m_nNumberOfPoints; i1++)
			{
				double temp = ((double)para[i1] - param.m_nMean)*((double)para[i1] - param.m_nMean);
				dataTemp += temp;
			}
			// Population deviation, dividing by n: Y = 2, 4 has mean 3, squared deviations summing
			// to 2, and 2 / 2 = 1, so the result is 1.
			param.m_nStdDeviation = Math.Sqrt(dataTemp / m_nNumberOfPoints);

		}




		/// <summary>
		/// Returns the Y of the nearest sample, with no interpolation, and only for simple curves
		/// with x inside [X[0], X[last]]. With X = 0, 1, 2, Y = 5, 6, 7 and x = 1.4, the result is
		/// 6. The strict comparison keeps the earlier index on ties.
		/// </summary>
		public bool GetYFromX(double x, ref double y)
		{
			if (!IsSimpleCurve())
			{
				return false;
			}
			//check whether it is ready to draw
			if (m_bDirty)
			{
				MakeReady();
			}
			if ((x < m_px[0]) || (x > m_px[m_nNumberOfPoints -1]))
			{
				return false;
			}
			int i = 0;
			y = double.NaN;
			if (m_px != null)
			{
				double dist;
				double dMin;
				dMin = Math.Abs(m_px[0] - x);
				y = m_py[0];
				for (i = 1; i < m_nNumberOfPoints; i++)
				{
					dist = Math.Abs(m_px[i] - x);
					if (dist < dMin)
					{
						dMin = dist;
						y = m_py[i];
					}
				}
			}
			else
			{
				i = (int)((x - m_nStartValue)/m_nSampleInterval + 0.5);
				y = m_py[i];
			}
			if (!double.IsNaN(y))
			{
				return true;
			}
			else
			{
				return false;
			}

		}

		/// <summary>
		/// Out-of-range indices and an empty list return null instead of throwing.
		/// </summary>
		internal CDrawItem GetMarker(int index)
		{
			int n = m_ListDrawItems.Count;
			if ((n != 0) && (index >= 0) && (index < n))
			{
				CDrawItem it = (CDrawItem)m_ListDrawItems[index];
				return it;
			}
			return null;
		}

		/// <summary>
		/// Binary search for the index nearest xp, assuming ascending X. The range is first halved
		/// at the midpoint, then narrowed until min and max are adjacent, and the closer one wins
		/// (equal distance picks max). With X = 0, 10, 20, 30 and xp = 12, the range narrows to
		/// indices 1 and 2, and 2 &lt; 8 gives 1; values beyond either end settle on the end index.
		/// </summary>
		internal int GetIndexFromX(double xp)
		{
			int min;
			int max;
			int nMid;
			int index = -1;
			if (m_bDirty)
			{
				MakeReady();
			}
			nMid = m_nNumberOfPoints/2;
			if (xp < m_px[nMid])
			{
				min = 0;
				max = nMid;
			}
			else
			{
				min = nMid;
				max = m_nNumberOfPoints - 1;
			}

			while (min < max-1)
			{
				nMid = (min + max)/2;
				if (xp <= m_px[nMid])
				{
					max = nMid;
				}
				else
				{
					min = nMid;
				}
			} //while

			if (min != max)
			{
				if ((xp - m_px[min]) < (m_px[max] - xp))
				{
					index = min;
				}
				else
				{
					index = max;
				}
			}
			else
			{
				index = min;
			}
			return index;

		}

		/// <summary>
		/// Point markers and area annotations are tested at their data point, and arrow markers at
		/// their stored position; other types keep x = -1000, y = 0. The first item inside the
		/// square picking margin, in list order, is returned.
		/// </summary>
		internal CDrawItem GetMarker(Point point, CAxis hAxis, CAxis vAxis)
		{
			if (m_ListDrawItems.Count != 0)
			{
				foreach (CDrawItem it in m_ListDrawItems)
				{
					int x = -1000;
					int y = 0;
					switch (it.Type)
					{
						case BYDrawItemType.PointMarker :
						case BYDrawItemType.AreaAnnotation :
							x = hAxis.WorldToScreen(XValue(it.Index));
							y = vAxis.WorldToScreen(Y[it.Index]);
							break;
						case BYDrawItemType.ArrowMarker :
							x = hAxis.WorldToScreen(it.m_nPosition[0]);
							y = vAxis.WorldToScreen(it.m_nPosition[1]);
							break;
						default:
							break;
					}
					if ((Math.Abs(x-point.X) < m_nPickingMargin)&&(Math.Abs(y-point.Y) < m_nPickingMargin))
					{
						return it;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Uses the explicit X array when present, otherwise the generated value StartValue + index
		/// * SampleInterval.
		/// </summary>
		internal double XValue(long index)
		{
			if (X != null)
			{
				return X[index];
			}
			else
			{
				return StartValue + index * SampleInterval;
			}
		}

		/// <summary>
		/// Returns a data index when the mouse is within the picking margin of a sample, -1 for a
		/// hit between samples on an equal-interval curve, and -2 otherwise; pt receives the world
		/// point found. The explicit-X path searches all points by squared screen distance, while
		/// the equal-interval path only checks a window around the mouse.
		/// </summary>
		internal int PointOnCurve(CRenderSetting pSetting, System.Drawing.Point point, ref PointF pt)
		{
			int index = 0;
			double dx, dy, dMin, dis;
			int nIndex;
			if (Y == null)
			{
				return -2;
			}
			if (m_bDirty)
			{
				MakeReady();
			}

			if (m_nSampleInterval == 0)
			{
				nIndex = -2;
				dx = pSetting.WX2SX(X[index]) - point.X;
				dy = pSetting.WY2SY(Y[index]) - point.Y;
				dMin = dx*dx+dy*dy;
				for (int i = 1; i < NumberOfPoints; i ++)
				{
					dx = pSetting.WX2SX(X[i]) - point.X;
					dy = pSetting.WY2SY(Y[i]) - point.Y;
					dis = dx*dx+dy*dy;
					if (dis < dMin)
					{
						dMin = dis;
						index = i;
					}
				}

				if (Math.Sqrt(dMin) < m_nPickingMargin) //Mouse is on a data point
				{
					nIndex = index;
					pt.X = (float)X[nIndex];
					pt.Y = (float)Y[nIndex];
					return nIndex;
				}

				//calculate point according to the 3 points
				pt.X = pSetting.SX2WX(point.X);
				double y;
				// The end indices reuse their single neighbouring segment, extrapolating when the
				// mouse lies outside the data.
				if (index == 0)
				{
					y = Y[0] + (Y[1]-Y[0])/(X[1]-X[0])*(pt.X - X[0]);
				}
				else if (index == (NumberOfPoints - 1))
				{
					y = Y[index] + (Y[index-1]-Y[index])/(X[index-1]-X[index])*(pt.X - X[index]);
				}
				else
				{
					dx = pt.X - X[index];
					double dx1 = pt.X - X[index-1];
					double dx2 = pt.X - X[index+1];
					// A negative product means mouse X lies between X[index-1] and X[index], so
					// the left segment is used. With X = 0, 10, 20, nearest index 1 and mouse x =
					// 4, dx = -6 and dx1 = 4, which selects the left segment.
					if (dx1*dx < 0)
					{
						y = Y[index] + (Y[index-1]-Y[index])/(X[index-1]-X[index])*dx;
					}
					else
					{
						y = Y[index] + (Y[index+1]-Y[index])/(X[index+1]-X[index])*dx;
					}
				}
				pt.Y = (float)y;
				int py = pSetting.WY2SY(pt.Y);
				if (Math.Abs(py - point.Y) > 4)
				{
					nIndex =-2;
				}
				
			}
			else
			{
				#region equal interval
				// Points outside the sampled span are rejected. The truncated offset gives the
				// base sample and dPlus the remainder; with x0 = 0, interval 2 and xp = 5, nIndex
				// is 2 and dPlus is 1.
				nIndex = -1;
				double x0= StartValue;
				double interval;
				interval = SampleInterval;
				double xp = pSetting.SX2WX(point.X);
				if (xp < x0 || xp > (x0 + (NumberOfPoints - 1)* interval))
				{
					return -2;
				}

				nIndex = (int)((xp - x0) / interval);
				double dPlus = xp - (double)nIndex*interval - x0;
				int iStart;
				iStart = nIndex;
				int xPixel, indx;

				int iNM;
				iNM = nIndex;
				double iMin, iPD;
				iPD = 1000;
				iMin = 1000.0;
				// Only indices nIndex-7 through nIndex+7 are checked, skipping those outside the
				// array. Starting the minimum at 1000 squared pixels means samples farther than
				// about 31 px are never chosen.
				for (int k = 0; k < 15; k++)
				{
					index = nIndex + k -7;
					if ((index < 0) || (index >= NumberOfPoints))
					{
						continue;
					}
					xPixel = pSetting.WX2SX(x0 + index * interval);
					indx = pSetting.WY2SY (Y[index]);
					iPD = (xPixel - point.X)*(double)(xPixel - point.X) + (double)(indx - point.Y)*(indx - point.Y);
					if (iPD < iMin)
					{
						iNM = index;
						iMin = iPD;
					}
				}    
				nIndex = iNM;
				// If no sample is within the margin (after truncating the distance), Y is
				// interpolated linearly between iStart and iStart+1; in the example above, pt.Y =
				// Y[2] + 0.5 * (Y[3] - Y[2]). The hit then counts as on the line only within 4 px
				// vertically.
				if ((int)Math.Sqrt(iMin) > m_nPickingMargin)
				{
					pt.X = (float)xp;
					pt.Y =  (float)(Y[iStart] + dPlus/interval*(Y[iStart+1]-Y[iStart]));
					indx = pSetting.WY2SY (pt.Y);
					if (Math.Abs (indx - point.Y) > 4)
					{
						nIndex = -2;
					}
					else
					{
						nIndex = -1;
					}
				}
				#endregion
			}

			return nIndex;
		}

		//On Multi Dimensional
		internal long PointOnCurve(Point point, CAxis hAxis, CAxis vAxis, ref PointF pt)
		{
			// Same algorithm as the CRenderSetting overload, but projecting through the given axes
			// directly and returning a long.
			int index = 0;
			double dx, dy, dMin, dis;
			long nIndex;
			if (Y == null)
			{
				return -2;
			}
			if (m_bDirty)
			{
				MakeReady();
			}

			if (m_nSampleInterval == 0)
			{
				nIndex = -2;
				dx = hAxis.WorldToScreen(X[index]) - point.X;
				dy = vAxis.WorldToScreen(Y[index]) - point.Y;
				dMin = dx*dx+dy*dy;
				for (int i = 1; i < NumberOfPoints; i ++)
				{
					dx = hAxis.WorldToScreen(X[i]) - point.X;
					dy = vAxis.WorldToScreen(Y[i]) - point.Y;
					dis = dx*dx+dy*dy;
					if (dis < dMin)
					{
						dMin = dis;
						index = i;
					}
				}

				if (Math.Sqrt(dMin) < m_nPickingMargin) //Mouse is on a data point
				{
					nIndex = index;
					pt.X = (float)X[nIndex];
					pt.Y = (float)Y[nIndex];
					return nIndex;
				}

				//calculate point according to the 3 points
				pt.X = (float)hAxis.ScreenToWorld(point.X);
				double y;
				if (index == 0)
				{
					y = Y[0] + (Y[1]-Y[0])/(X[1]-X[0])*(pt.X - X[0]);
				}
				else if (index == (NumberOfPoints - 1))
				{
					y = Y[index] + (Y[index-1]-Y[index])/(X[index-1]-X[index])*(pt.X - X[index]);
				}
				else
				{
					dx = pt.X - X[index];
					double dx1 = pt.X - X[index-1];
					double dx2 = pt.X - X[index+1];
					if (dx1*dx < 0)
					{
						y = Y[index] + (Y[index-1]-Y[index])/(X[index-1]-X[index])*dx;
					}
					else
					{
						y = Y[index] + (Y[index+1]-Y[index])/(X[index+1]-X[index])*dx;
					}
				}
				pt.Y = (float)y;
				long py = vAxis.WorldToScreen(pt.Y);
				if (Math.Abs(py - point.Y) > 4)
				{
					nIndex =-2;
				}
				
			}
			else
			{
				#region equal interval
				nIndex = -1;
				double x0= StartValue;
				double interval;
				interval = SampleInterval;
				double xp = hAxis.ScreenToWorld(point.X);
				if (xp < x0 || xp > (x0 + (NumberOfPoints - 1)* interval))
				{
					return -2;
				}

				nIndex = (int)((xp - x0) / interval);
				double dPlus = xp - (double)nIndex*interval - x0;
				int iStart;
				iStart = (int)nIndex;
				long xPixel, indx;

				long iNM;
				iNM = nIndex;
				double iMin, iPD;
				iPD = 1000;
				iMin = 1000.0;
				for (int k = 0; k < 15; k++)
				{
					index = (int)nIndex + k -7;
					if ((index < 0) || (index >= NumberOfPoints))
					{
						continue;
					}
					xPixel = hAxis.WorldToScreen(x0 + index * interval);
					indx = vAxis.WorldToScreen (Y[index]);
					iPD = (xPixel - point.X)*(double)(xPixel - point.X) + (double)(indx - point.Y)*(indx - point.Y);
					if (iPD < iMin)
					{
						iNM = index;
						iMin = iPD;
					}
				}
				nIndex = iNM;
				if ((int)Math.Sqrt(iMin) > m_nPickingMargin)
				{
					pt.X = (float)xp;
					pt.Y =  (float)(Y[iStart] + dPlus/interval*(Y[iStart+1]-Y[iStart]));
					indx = vAxis.WorldToScreen (pt.Y);
					if (Math.Abs (indx - point.Y) > 4)
					{
						nIndex = -2;
					}
					else
					{
						nIndex = -1;
					}
				}
				#endregion
			}

			return nIndex;
		}

		internal bool IsSimpleCurve()
		{
			// MakeReady must run first when dirty, because it is what sets or clears modeSimple.
			CCurveProperty pro = (CCurveProperty)Property;
			if (m_bDirty)
			{
				MakeReady();	

			}
			if (!pro.IsMode(CCurveProperty.modeSimple))
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Draws one rectangle per point from a pixel baseline. For Mode 5 or 7, the width is 3/4
		/// of the gap between the first two projected points minus 2 (at least 2), offset by 1 px.
		/// Otherwise the span from the first to the last point is split per point, and 95% of each
		/// slot is shared among CurvesForBar curves. For example, 400 px over 10 points gives 40,
		/// and with two curves each bar is 19 px, shifted by CurveIndex times that width.
		/// </summary>
		protected void DrawSampleBar(CRenderSetting pSet, int[] pBase)
		{
			try
			{
				int i;
				CAxis vAxis = pSet.VAxis;
				CCurveProperty pro = (CCurveProperty)Property;
				Graphics gs = pSet.Graphics;
				SolidBrush myBrush = new SolidBrush(pro.CurColor);
				Pen myPen = new Pen(pro.CurColor, 1);
				int style = (int)pro.LineStyle;
				double vMin, vMax;
				//convert to system coordinate
				Point[] pSca = new Point[m_nNumberOfPoints];
				pSet.World2Screen(m_nNumberOfPoints, X, Y, pSca);
				float width; 
				if (pSet.Mode == 5
					|| pSet.Mode == 7)
				{
					width = (float)(pSca[m_nNumberOfPoints-1].X - pSca[0].X)
						/(m_nNumberOfPoints-1);
				}
				else
				{
					width = (float)(pSca[m_nNumberOfPoints-1].X - pSca[0].X)
						/(m_nNumberOfPoints);
				}

				int recWidth;
				int barOffset = 0;
				if (pSet.Mode == 5
					|| pSet.Mode == 7)
				{
					recWidth = (int)(pSca[1].X - pSca[0].X)*3/4;
					recWidth -= 2;
					if (recWidth < 2)
					{
						recWidth = 2;
					}
					barOffset = 1;
				}
				else
				{
					float recWidth1;
					recWidth1 = width*0.95f/pSet.CurvesForBar;
					recWidth = (int)(recWidth1);
					if (recWidth == 0)
					{
						recWidth = 1;
					}
					if (Math.Abs(recWidth) < 2)
					{
						// Negative widths come from points running right to left; this keeps the
						// sign while forcing the size to 2, so -1 becomes -2.
						recWidth = recWidth/Math.Abs(recWidth)*2;
					}
					barOffset = (int)(recWidth*pSet.CurveIndex);
				}
				Rectangle rect = new Rectangle();

				// With a base array, bars stack: each starts at pBase[i], and pBase[i] is advanced
				// by the point's height above the axis minimum for the next curve.
				if (pBase != null)  //Not at the base
				{
					int basePix = vAxis.WorldToScreen(vAxis.Minimum);
					for (i = 0; i < m_nNumberOfPoints; i++)
					{
						rect.X = pSca[0].X +(int)(i*width);
						rect.Width = recWidth;
						rect.Y = pBase[i];
						pBase[i] = pSca[i].Y - basePix + pBase[i];
						rect.Height = pBase[i] - rect.Y;
					
						gs.FillRectangle(myBrush, rect);
					}
				}
				else
				{
					int basePix = 0;
					// Style 103 puts the baseline at whichever axis limit is numerically smaller,
					// and style 104 at world zero; any other style leaves basePix at 0.
					switch (style)
					{
						case 103:
							vMin = vAxis.Minimum;
							vMax = vAxis.Maximum;
							if (vMin < vMax)
							{
								basePix = vAxis.WorldToScreen(vMin);
							}
							else
							{
								basePix = vAxis.WorldToScreen(vMax);
							}
							break;
						case 104:
							basePix = (int)vAxis.WorldToScreen(0.0);      
							break;
					}

					// Rotated layout: the rectangle is transposed, so each bar extends
					// horizontally from basePix.
					if (pSet.YasX)
					{
						Rectangle nrect = new Rectangle();
						for (i = 0; i < m_nNumberOfPoints; i++)
						{
							rect.X = pSca[i].X + barOffset;
							rect.Width = recWidth;
							rect.Y = pSca[i].Y;
							rect.Height = basePix - rect.Y;
							nrect.X = basePix;
							nrect.Y = rect.X;
							nrect.Width = rect.Height;
							nrect.Height = rect.Width;
							gs.FillRectangle(myBrush, nrect);
						}
					}
					else
					{
						for (i = 0; i < m_nNumberOfPoints; i++)
						{
							rect.X = pSca[i].X + barOffset;
							rect.Width = recWidth;
							rect.Y = pSca[i].Y;
							rect.Height = basePix - pSca[i].Y;
							gs.FillRectangle(myBrush, rect);
						}
					}
				}
			}
			catch (System.Exception )
			{
			}
		}

		/// <summary>
		/// Splits the legend row at a quarter of rect's width: the symbol is centred in that
		/// quarter, a line spans it at mid-height, and the name starts 2 px after it, vertically
		/// centred. Only that quarter width is returned; with a 200 px rect, the result is 50 px
		/// wide and 0 high.
		/// </summary>
		public override Size DrawLegend(CRenderSetting pSetting, ref Rectangle rect)
		{
			Size sz = 	new Size();
			SizeF	strSize = new SizeF();
			CRenderSetting pSet = pSetting;
			CCurveProperty pro = (CCurveProperty)base.Property;

			int iWidth = rect.Width/4;
			PointF pt0 = new PointF();
			Point [] pPt = new Point[1];
			pPt[0] = new Point();
			DashStyle dash;
			pt0.X = rect.X;
			pt0.Y = rect.Y + rect.Height/2;
			Font font =  pSet.CurFont;
			int lnWidth = (int)pro.LineWidth;
			dash = pro.LineStyle;
			int iSym = (int)(pro.Symbol);
			Color color = pro.CurColor;
			Pen myPen = new Pen(Property.CurColor, lnWidth);
			SolidBrush stringBrush = new SolidBrush(pSet.FontColor);
			SolidBrush drawBrush = new  SolidBrush(Property.CurColor);

			pPt[0].X = (int)pt0.X;
			pPt[0].Y = (int)pt0.Y;
			Graphics gs = pSet.Graphics;
			int iOfst;
			if (iSym != (int)BYSymbol.NONE)
			{
				iOfst = (int)(pro.PointSize + 0.5);
				pPt[0].X= (int)(pt0.X + iWidth/2);
				pPt[0].Y = (int)pt0.Y;
				DrawSymbols(gs, pPt, myPen, drawBrush, (BYSymbol)iSym , iOfst);
			}
			pPt[0].X = (int)pt0.X;

			pPt[0].X= (int)(pt0.X + iWidth);
			gs.DrawLine(myPen, pt0.X, pt0.Y, pPt[0].X, pPt[0].Y);
			String strLabel = m_strName;
			strSize = gs.MeasureString(strLabel, font, pPt[0], StringFormat.GenericDefault);
			pPt[0].X += 2;
			pPt[0].Y = pPt[0].Y - (int)strSize.Height/2;
			gs.DrawString (strLabel, font, stringBrush, pPt[0]);	
			myPen.Dispose();
			stringBrush.Dispose();
			drawBrush.Dispose();

			sz.Width += iWidth;

			return sz;
		}
		/// <summary>
		/// iOff is a half-size in pixels. CIRCLE fills a 2*iOff ellipse, PLUS and CROSS draw two
		/// strokes, and any other symbol draws nothing. The result is always true.
		/// </summary>
		protected bool DrawSymbols(Graphics gs, Point []ps, Pen myPen, Brush myBrush, BYSymbol iSym, int iOff)
		{
			int k;
			int n =  ps.GetLength(0);
			RectangleF rct;
			switch (iSym)
			{
				case BYSymbol.CIRCLE:
					rct = new RectangleF();
					rct.Width = iOff*2;
					rct.Height = 2*iOff;
					for (k = 0; k < n; k++)
					{
						rct.X = ps[k].X - iOff;
						rct.Y = ps[k].Y - iOff;
						gs.FillEllipse (myBrush, rct);
					}
					break;
				case BYSymbol.PLUS:
					for (k = 0; k < n; k++)
					{
						gs.DrawLine (myPen, ps[k].X-iOff,ps[k].Y,ps[k].X+iOff,ps[k].Y);
						gs.DrawLine (myPen, ps[k].X,ps[k].Y-iOff,ps[k].X, ps[k].Y+iOff);
					}
					break;
				case BYSymbol.CROSS:
					for (k = 0; k < n; k++)
					{
						gs.DrawLine (myPen, ps[k].X-iOff, ps[k].Y-iOff, ps[k].X+iOff, ps[k].Y+iOff);
						gs.DrawLine (myPen, ps[k].X+iOff, ps[k].Y-iOff, ps[k].X-iOff, ps[k].Y+iOff);
					}
					break;
			}
 
			return true;
		}
		internal void SectionFill(CRenderSetting pSetting, Color bk)
		{
			// Only curves with explicit X (zero interval) are handled; equal-interval curves are
			// left unchanged.
			if (m_nSampleInterval == 0)
			{
				XYSectionFill(pSetting, bk);
			}
		}

		protected void XYSectionFill(CRenderSetting pSetting, Color bk)
		{
			try
			{
				int i,j,n;
				CAxis hAxis = pSetting.HAxis;
				CAxis vAxis = pSetting.VAxis;
				Point[] points = new Point[NumberOfPoints + 2];
				int[] pd = new int[NumberOfPoints+2];
				int[] py = new int[NumberOfPoints+2];
				hAxis.WorldToScreen(NumberOfPoints, X, pd);
				vAxis.WorldToScreen(NumberOfPoints, Y, py);
				for (i = 0; i < NumberOfPoints; i++)
				{
					points[i].X = pd[i];
					points[i].Y = py[i];
				}
				int iCount = NumberOfPoints;

				SolidBrush brush = new SolidBrush(Property.CurColor);
				int start, end, count;
				int numSegment = 0;
				int[] segments = m_nRemovedPoints.GetSegments(ref numSegment);
				if (segments == null)
				{
					count = 	iCount/2;
				}
				else
				{
					j = 0;
					start = 0;
					end = 0;
					for (j =0 ; j < numSegment; j++)
					{
						start = segments[j*2];
						end = segments[j*2+1];
					}
				}
			}
			catch(System.Exception e)
			{
				e = null;
			}
		}

		//Double Click Modify
		internal bool ModifyByFunction(string strFunc)
		{
			MathParser pa = new MathParser();
			string msg;
			double dResult = 0;
			double[] pPara = new double[2];
			pPara[0] = 1;
			pPara[1] = 1;
			msg = pa.ParseMathExpress(strFunc, 2, pPara, ref dResult, true);
			if (msg != "")
				return false;
			msg = pa.GetVariables();
			char[] s = msg.ToLower().ToCharArray();
			long i, j, k;
			if (s.Length > 0 && s[0] == 'x')
			{
				i = 0;
				j = 1;
			}
			else
			{
				i = 1;
				j = 0;
			}
			for (k = 0; k < m_nNumberOfPoints; k++)
			{
				pPara[i] = XValue(k);
				pPara[j] = Y[k];
				Y[k] = pa.Evaluate(pPara);
			}
			Dirty = true;
			// Readying straight away refreshes the range and modeSimple for the new Y values.
			MakeReady();
			return true;
		}

		#region serialization
		/// <summary>
		/// Reads back the keys written by GetObjectData. Draw items and attributes are not
		/// serialized, so a restored curve starts with the empty lists from the field initializers.
		/// </summary>
		protected CPointSet(SerializationInfo info, StreamingContext context)
				:base(info, context)
		{
			int sch = info.GetInt32("schema2");
			m_nNumberOfPoints = info.GetInt32("NumberOfPoints");
			m_nSampleInterval = info.GetDouble("SampleInterval");
			m_nStartValue = info.GetDouble("StartValue");
			m_px = (double [])info.GetValue("X", typeof(double[]));
			m_py = (double [])info.GetValue("Y", typeof(double[]));
			m_pz = (double [])info.GetValue("Z", typeof(double[]));
			m_nRange = (CRange)info.GetValue("Range", typeof(CRange));
			m_bDirty = info.GetBoolean("Dirty");
			m_nProperty = (CRenderProperty)info.GetValue("Property", typeof(CRenderProperty));
			m_strName = (string)info.GetString("Name");
			m_strFileName = (string)info.GetString("FileName");
		}

		/// <summary>
		/// Key names here must match the deserialization constructor; the point arrays are written
		/// as they are, including a null Z.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
            base.GetObjectData(info, context);
			info.AddValue("schema2", schema2);
			info.AddValue("NumberOfPoints", m_nNumberOfPoints);
			info.AddValue("SampleInterval", m_nSampleInterval);
			info.AddValue("StartValue", m_nStartValue);
			info.AddValue("X", m_px);
			info.AddValue("Y", m_py);
			info.AddValue("Z", m_pz);
			info.AddValue("Range", Range);
			info.AddValue("Dirty", Dirty);
			info.AddValue("Property", Property);
			info.AddValue("Name", Name);
			info.AddValue("FileName", FileName);
			return;
		}
		#endregion
	}
}
