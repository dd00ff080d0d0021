/*
 * Models one chart axis. It keeps a world range, converts between world values and screen pixels,
 * works out big and minor tick positions, and paints ticks, labels and a title with GDI+. Most
 * setters only record the value and raise the dirty flag. Draw, Width, GetScale and the
 * WorldToScreen/ScreenToWorld conversions call MakeReady first, which settles the range, tick
 * interval, screen start and scale. Tick walks are stateful: GetFirstTick or GetFirstMinorTick
 * seeds shared cursor fields, and the matching Next method advances them until it returns
 * BYConstants.BYUNDEFINEDDOUBLE. SetZoom narrows the range from a pixel selection after
 * SetZoomMode saves the unzoomed settings, and ShowDialog round-trips the settings through an
 * AxisDlg.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace CalteBex
{
	/// <summary>
	/// The C equilvent of CAxis.cpp
	/// 
	/// The axis object of a chart.
	/// </summary>
	public partial class CAxis 
	{ 
		/// <summary>
		/// Set by Utilities.strQueryFormat together with m_strFormat, and passed to every tick
		/// label formatting call.
		/// </summary>
		bool m_bSignForE;
		/// <summary>
		/// True once Format is set to an empty string. While it is true, each tick rendering pass
		/// lets Utilities.strQueryFormat rewrite m_strFormat from the current tick values.
		/// </summary>
		bool m_bAutoLabelFormat;
		/// <summary>
		/// Most setters raise this flag, and Draw, Width, GetScale and both coordinate conversions
		/// call MakeReady while it is set. MakeReady clears it only when it computes a nonzero
		/// scale, and Draw clears it after painting.
		/// </summary>
		bool m_bDirty;
		/// <summary>
		/// When false, Draw paints nothing and Width reports 0.
		/// </summary>
		bool m_bVisible;			// Whether the curve is visible

		/// <summary>
		/// When true, MakeReady gives each integer value its own slot of one scale unit, with
		/// values centred in their slots.
		/// </summary>
		bool m_bDiscret;

		/// <summary>
		/// These four saved fields hold the range and scaling flags captured by SetZoomMode(true)
		/// and put back by SetZoomMode(false).
		/// </summary>
		double m_nMinSave;
		double m_nMaxSave;
		bool m_bEndOnBigTickSave;
		bool m_bAutoScaleSave;

		/// <summary>
		/// Tick count hint passed to Utilities.GetTick; the linear auto-scale path sets it to 4.
		/// </summary>
		long m_nTicks;

		/// <summary>
		/// Shared cursor of the tick iterators. A First method seeds it and the matching Next
		/// method advances it, so two tick walks must not be interleaved.
		/// </summary>
		double m_nCurTick;
		/// <summary>
		/// Minor tick bookkeeping. On a log axis it is the base value of the decade being
		/// subdivided; on a linear axis it is the next big tick position, which minor ticks skip.
		/// </summary>
		double m_nCurMin;

		bool m_bZoom;

		bool m_bLogScale;
		System.Drawing.Font m_nFont;
		/// <summary>
		/// Screen pixels per world unit (per decade of log10 on a log axis), computed in MakeReady.
		/// It is negative when the axis grows toward smaller screen coordinates, as a normal
		/// vertical axis does.
		/// </summary>
		double m_nScale;
		System.Drawing.Rectangle m_nLocation;
		/// <summary>
		/// Optional text labels; when non-empty, DrawHAxis draws them instead of numeric tick
		/// labels.
		/// </summary>
		string[] m_nAnnotation;

		/// <summary>
		/// Big tick values, rebuilt by BigTickValueWidth and by the render methods whenever they
		/// run.
		/// </summary>
		double[] m_nTickValues;

		/// <summary>
		/// Screen coordinate that corresponds to m_nMin, or to its slot centre on a discrete axis.
		/// </summary>
		int m_nScreenStart;

		CGrid m_pGrid;

		bool m_bTickString;
		System.Drawing.Color m_nColor;
		double m_nMin;		
		/// <summary>
		/// Data range recorded by the Minimum and Maximum setters. Outside zoom mode, MakeReady
		/// starts from these rather than from m_nMin/m_nMax, which zooming and clamping may have
		/// changed.
		/// </summary>
		double m_nDataMax;
		double m_nDataMin;
		double m_nMax;

		bool m_bEndOnBigTick;

		/// <summary>
		/// Distance between big ticks in world units, or in powers of ten on a log axis, where an
		/// interval of 1 places ticks at 1, 10, 100 and so on.
		/// </summary>
		double m_nLargeTickInterval;

		string m_strLabel;
		bool m_bVertical;
		bool m_bReverse;
		long m_nTickStringAngle;
		/// <summary>
		/// Number of subdivisions per big interval as stored; minor tick loops draw m_nSmallTick -
		/// 1 marks inside each interval.
		/// </summary>
		Int32 m_nSmallTick;
		UInt32 m_nMode;

		bool m_bLabelOnRight;
		string m_strFormat;

		System.Drawing.Color m_nFontColor;

		/// <summary>
		/// Bounds that MakeReady applies to m_nMin/m_nMax, but only while m_bEndOnBigTick is set.
		/// </summary>
		double m_nMinLimit;
		double m_nMaxLimit;
		bool m_bAutoScale;

		/// <summary>
		/// Which side of the axis line the tick marks extend to, or both sides; read by DrawHAxis.
		/// </summary>
		BYTickFlags m_nTickCrossing;

		/// <summary>
		/// Unlike the Minimum and Maximum setters, this leaves m_nDataMin and m_nDataMax untouched,
		/// so an unzoomed MakeReady still computes from the recorded data range.
		/// </summary>
		private void InternalSetRange(float min, float max)
		{
			m_nMin = min;
			m_nMax = max;

			Dirty = true;
		}

		public bool TickString
		{
			get {return m_bTickString;}
			set {m_bTickString = value;}
		}

		public System.Drawing.Color TickColor
		{
			get { return m_nColor; }
			set { m_nColor = value; }
		}

		public bool LogScale
		{
			get {return m_bLogScale;}
			set 
			{
				m_bLogScale = value;
				m_bDirty = true;
			}
		}

		/// <summary>
		/// Setting the minimum also records it as the data minimum that MakeReady uses outside zoom
		/// mode; Maximum does the same for the upper end.
		/// </summary>
		public double Minimum
		{
			get { return m_nMin; }
			set 
			{ 
				m_nMin = value; 
				m_nDataMin = m_nMin;
				m_bDirty = true;
			}
		}

		public double Maximum
		{
			get { return m_nMax; }
			set 
			{ 
				m_nMax = value;
				m_nDataMax = m_nMax;
				m_bDirty = true;
			}
		}

		public bool EndOnBigTic
		{
			get { return m_bEndOnBigTick; }
			set 
			{
				// Only a real change marks the axis dirty, so assigning the same value again does
				// not force a recalculation.
				if(m_bEndOnBigTick!=value)
				{
					m_bDirty = true;
					m_bEndOnBigTick = value; 
				}
			}
		}

		public double BigTickInterval
		{
			get {return m_nLargeTickInterval;}
			set 
			{
				m_nLargeTickInterval = value;
				m_bDirty = true;
			}
		}

		public string Label
		{
			get {return m_strLabel;}
			set 
			{
				m_strLabel = value; 
				m_bDirty = true;
			}
		}

		public bool Vertical
		{
			get {return m_bVertical;}
			set 
			{
				if(value!=m_bVertical)
				{
					m_bVertical = value; 
					m_bDirty = true;
				}
			}
		}

		//Reverse axis scale sequence from Max ? -> Min,
		// by default Min->Max.
		public bool Reverse
		{
			get {return m_bReverse;}
			set 
			{
				if(m_bReverse != value)
				{
					m_bReverse = value; 
					m_bDirty = true;
				}
			}
		}

		public long TickStringAngle
		{
			get {		return m_nTickStringAngle;}
			set 
			{
				if(m_nTickStringAngle!=value)
				{
					m_nTickStringAngle = value;
					m_bDirty = true;
				}
			}
		}

		public bool Visible
		{
			get {	return m_bVisible;}
			set 
			{
				m_bVisible  = value;
				m_bDirty =true;
			}
		}
    
		//Customize Large Tick smaller interval
		public int SmallTick
		{
			get {return m_nSmallTick;}
			set 
			{
				// The stored value is one more than the value assigned, and the getter returns the
				// stored value. Assigning 4 stores 5, reads back as 5, and gives 4 minor marks per
				// interval. The comparison is against the stored value, so assigning 4 again
				// passes the check again.
				if(m_nSmallTick!= value)
				{	
					//+1 to treat 1 is equal to 0, let the semantic
					//more clear.
					m_nSmallTick = value+1;
					m_bDirty=true;
				}
			}
		}

		public UInt32 Mode
		{
			get { return m_nMode; }
			set 
			{
				if(m_nMode != value)
				{
					m_nMode = value; 
					m_bDirty = true; 
				}
			}
		}

		public bool LabelOnRight
		{
			get {return m_bLabelOnRight;}
			set 
			{
				if(m_bLabelOnRight!=value)
				{
					m_bLabelOnRight = value; 
					m_bDirty = true;
				}
			}
		}
    
		public string Format
		{
			get {return m_strFormat;}
			set 
			{
				m_strFormat = value;
				// An empty format switches on automatic label formatting; any other string is used
				// as given.
				if(m_strFormat.Length == 0)
					m_bAutoLabelFormat = true;
				else
					m_bAutoLabelFormat = false;

				m_bDirty = true;
			}
		}

		public System.Drawing.Font CurFont
		{
			get { return m_nFont; }
			set
			{
				m_nFont = value; 
				m_bDirty = true; 
			}
		}
		public System.Drawing.Color FontColor
		{
			get {return m_nFontColor;}
			set
			{
				if(m_nFontColor!=value)
				{
					m_nFontColor = value; 
					m_bDirty = true; 
				}
			}
		}


		public double MinLimit 
		{
			get {return m_nMinLimit;}
			set 
			{
				m_nMinLimit = value;
				m_bDirty = true; 
			}
		}
		public double MaxLimit 
		{
			get {return m_nMaxLimit;}
			set 
			{
				m_nMaxLimit = value; 
				m_bDirty = true; 
			}
		}

		public bool Dirty
		{
			get {return m_bDirty;}
			set {m_bDirty = value;}
		}

		public bool AutoScale
		{
			set 
			{
				m_bAutoScale = value;
				m_bDirty = true;
			}
			get {return m_bAutoScale;}
		}

		public BYTickFlags TickCrossing
		{
			get {return m_nTickCrossing;}
			set 
			{
				if(m_nTickCrossing != value)
				{
					m_nTickCrossing = value;
					m_bDirty = true;
				}
			}
		}

		//Set the location of the axis. 
		public void SetLocation(System.Drawing.Rectangle rect)
		{
			// Rectangle equality compares position and size, so moving or resizing the axis forces
			// a new scale on the next MakeReady.
			if(!m_nLocation.Equals(rect))
			{
				m_nLocation = rect;
				m_bDirty = true;
			}
		}

		/// <summary>
		/// May be null; ShowDialog creates a grid when the user enables major or minor lines.
		/// </summary>
		internal CGrid Grid
		{
			set {m_pGrid = value;}
			get {return m_pGrid;}
		}

		/// <summary>
		/// Setting this does not mark the axis dirty, so the new slot layout takes effect at the
		/// next change that does.
		/// </summary>
		public bool Discret
		{
			get {return m_bDiscret;}
			set {m_bDiscret = value;}
		}

		/// <summary>
		/// Copies the axis and grid settings into an AxisDlg and, on OK, copies them back. Returns
		/// 0 when the dialog is not confirmed. Returns 2 when auto-scale is off and the typed
		/// minimum or maximum differs from the current range, and 1 for any other confirmed edit.
		/// </summary>
		internal long ShowDialog()
		{
			long ret=0;
			AxisDlg pDlg = new AxisDlg();
			// The checkbox shows the saved flag rather than the live one, because zoom mode clears
			// m_bEndOnBigTick while keeping the user's choice in the saved copy.
			pDlg.checkBoxEndOnBigTick.Checked = m_bEndOnBigTickSave;
			pDlg.checkBoxRevDir.Checked = m_bReverse;
			if(m_bLogScale == true)
			pDlg.radioBtnLog.Checked = true;
			else
			pDlg.radioBtnLinear.Checked = true;
			pDlg.checkBoxAutoScale.Checked = m_bAutoScale;

			pDlg.txtLabel.Text = m_strLabel;
			pDlg.txtSmallTick.Text = m_nSmallTick.ToString();
			pDlg.m_nTick = (Int32 )m_nTickCrossing;

			if(m_pGrid!=null)
			{
				// In the grid mode, bit 1 means major lines and bit 2 means minor lines.
				pDlg.checkBoxMajorGrid.Checked = (m_pGrid.m_nMode&1u)>0?true:false;
				pDlg.checkBoxMinorGrid.Checked = (m_pGrid.m_nMode&2u)>0?true:false;
				pDlg.comboMajorStyle.SelectedIndex = (Int32)m_pGrid.MajorGridLineStyle;
				pDlg.comboMinorStyle.SelectedIndex = (Int32)m_pGrid.MinorGridLineStyle;

				pDlg.txtMajorWidth.Text = m_pGrid.MajorGridLineWidth.ToString();
				pDlg.txtMinorWidth.Text = m_pGrid.MinorGridLineWidth.ToString();

				pDlg.m_nMajorColor = m_pGrid.MajorGridLineColor;
				pDlg.m_nMinorColor = m_pGrid.MinorGridLineColor;
			}
			else
			{
				// Without a grid, the dialog offers defaults: the first style, major width 2,
				// minor width 1, and both grids off.
				pDlg.comboMajorStyle.SelectedIndex = 0;
				pDlg.comboMinorStyle.SelectedIndex = 0;
				pDlg.txtMajorWidth.Text = "2";
				pDlg.txtMinorWidth.Text = "1";
				pDlg.checkBoxMajorGrid.Checked = false;
				pDlg.checkBoxMinorGrid.Checked = false;
			}

			pDlg.txtTickAngle.Text = m_nTickStringAngle.ToString();

			pDlg.m_nFont = m_nFont;
			pDlg.m_nFontColor = m_nFontColor;

			pDlg.txtTickInterval.Text = m_nLargeTickInterval.ToString();

			pDlg.txtMin.Text = m_nMin.ToString();
			pDlg.txtMax.Text = m_nMax.ToString();

			pDlg.checkBoxAutoScale.Checked = m_bAutoScale;
			if(pDlg.ShowDialog() == DialogResult.OK) 
			{
				// These five conversions run before any field is written, so a conversion
				// exception leaves the axis settings unchanged.
				double fMax = Convert.ToDouble(pDlg.txtMax.Text);
				double fMin= Convert.ToDouble(pDlg.txtMin.Text);
				Int32 nSmallTick = Convert.ToInt32(pDlg.txtSmallTick.Text);
				long angle = Convert.ToInt64(pDlg.txtTickAngle.Text);
				double largeTickIntv =  Convert.ToDouble(pDlg.txtTickInterval.Text);

				// Anything other than the linear button counts as logarithmic.
				m_bLogScale = pDlg.radioBtnLinear.Checked==true?false:true;
				m_bReverse = pDlg.checkBoxRevDir.Checked;

				m_strLabel = pDlg.txtLabel.Text;
				// The typed count is stored directly, without the +1 that the SmallTick setter
				// adds.
				m_nSmallTick = nSmallTick;

				m_nTickStringAngle = angle;

			 
				m_nFontColor = pDlg.m_nFontColor;
				m_nFont = pDlg.m_nFont;

				m_nTickCrossing = (BYTickFlags )pDlg.m_nTick;
				
				m_bEndOnBigTick  = pDlg.checkBoxEndOnBigTick.Checked;
				// Both copies are updated, so leaving zoom mode restores this choice rather than
				// an older one.
				m_bEndOnBigTickSave = m_bEndOnBigTick;
				if(pDlg.checkBoxAutoScale.Checked == false) 
				{
					if(m_nMin != fMin || m_nMax != fMax) 
					{
						m_nMin = fMin;
						m_nMax = fMax;

						if(!m_bZoom)
							m_bAutoScale = false;
						
						ret = 2;
					} 
					else 
					{
						ret = 1;
					}
				} 
				else 
				{
					ret = 1;
				}

				if(largeTickIntv != m_nLargeTickInterval) 
					m_nLargeTickInterval = largeTickIntv;

				if(pDlg.checkBoxMajorGrid.Checked  || pDlg.checkBoxMinorGrid.Checked )
				{
					if(m_pGrid == null)
						m_pGrid = new CGrid();
					
					m_pGrid.MajorGridLineColor = pDlg.m_nMajorColor;
					m_pGrid.MinorGridLineColor = pDlg.m_nMinorColor;

					m_pGrid.MajorGridLineStyle = (DashStyle )pDlg.comboMajorStyle.SelectedIndex;
					m_pGrid.MinorGridLineStyle = (DashStyle )pDlg.comboMinorStyle.SelectedIndex;

					m_pGrid.MajorGridLineWidth = Convert.ToSingle(pDlg.txtMajorWidth.Text);
					m_pGrid.MinorGridLineWidth = Convert.ToSingle(pDlg.txtMinorWidth.Text);

					// Encodes the two checkboxes into grid mode bits: both give 3, major only
					// gives 1, minor only gives 2.
					if(pDlg.checkBoxMajorGrid.Checked  && pDlg.checkBoxMinorGrid.Checked )
						m_pGrid.m_nMode = 3u;
					else if(pDlg.checkBoxMajorGrid.Checked )
						m_pGrid.m_nMode = 1u;
					else
						m_pGrid.m_nMode = 2u;

				}
				else if(m_pGrid != null)
				{
					// With both boxes cleared, the grid object is kept and only switched off, so
					// its colours, styles and widths remain for the next time.
					m_pGrid.m_nMode = 0u;
				}
				// The final auto-scale flag always follows the checkbox, whatever the branches
				// above did.
				m_bAutoScale = pDlg.checkBoxAutoScale.Checked;

				m_bDirty = true;
			}
			pDlg.Dispose();

			return ret;
		}

		/// <summary>
		/// Finds the first big tick at or above m_nMin and seeds the cursor for GetNextTick. The
		/// minimum is divided by the interval, passed through RoundToLong and multiplied back; if
		/// that lands below the minimum, one interval is added. For a minimum of 2.3 and interval
		/// 1, a result of 2 is below 2.3 and becomes 3. On a log axis, the same steps work on log10
		/// values and the result is raised back to a power of ten: minimum 50 gives exponent 2 and
		/// tick 100.
		/// </summary>
		internal double GetFirstTick()
		{
			//should better rounded to maximum 14 bits, otherwise
			//0.1 and 1 will not be equal.
			if(LogScale)
			{
				m_nCurTick = (Utilities.RoundToLong(System.Math.Log10(m_nMin)/m_nLargeTickInterval)) * m_nLargeTickInterval;
				m_nCurTick = m_nCurTick >= System.Math.Log10(m_nMin)?m_nCurTick:(m_nCurTick + m_nLargeTickInterval); //added because <
				m_nCurTick = System.Math.Pow(10, m_nCurTick);
			}
			else
			{
				m_nCurTick = (Utilities.RoundToLong(m_nMin/m_nLargeTickInterval)) * m_nLargeTickInterval;
				m_nCurTick = m_nCurTick >= (double)m_nMin? m_nCurTick : (m_nCurTick + m_nLargeTickInterval);//added because <
			}

			return m_nCurTick;
		}

		/// <summary>
		/// Finds the first minor tick at or above m_nMin, and seeds m_nCurTick and m_nCurMin for
		/// GetNextMinorTick.
		/// </summary>
		internal double GetFirstMinorTick()
		{
			bool bFind=false;
			if(LogScale)
			{
				m_nCurTick = (Utilities.RoundToLong(System.Math.Log10(m_nMin)/m_nLargeTickInterval))* m_nLargeTickInterval;
				m_nCurTick = m_nCurTick >= System.Math.Log10(m_nMin)?m_nCurTick:(m_nCurTick + m_nLargeTickInterval); //added because <
				// Base of the decade just below the first big tick. Candidate minor ticks are this
				// base times 1, 2 and so on, in steps of 10^interval / m_nSmallTick. With minimum
				// 30, interval 1 and 10 subdivisions, the first big tick is 100 and the base is
				// 10; the loop tries 10, 20 and 30, and stops at 30.
				m_nCurMin = System.Math.Pow(10, m_nCurTick - m_nLargeTickInterval);

				//find the nearest minortick relative to m_nMin
				for(Int32 i = 0; i < m_nSmallTick - 1; i ++)
				{
			
					m_nCurTick = m_nCurMin * ((i + 1) * System.Math.Pow(10, m_nLargeTickInterval) / m_nSmallTick);
				  
					if(m_nCurTick >= m_nMin)
					{
						bFind = true;
						break;
					}
				}
				// When every candidate in that decade is still below the minimum, the walk moves
				// to the next decade and returns its base. For example, minimum 95 with the decade
				// at 10 returns 100.
				if(!bFind)
				{
					m_nCurMin = m_nCurMin * System.Math.Pow(10, m_nLargeTickInterval);
					m_nCurTick = m_nCurMin * (System.Math.Pow(10, m_nLargeTickInterval) / m_nSmallTick);
				}
			}
			else
			{
				m_nCurTick = (Utilities.RoundToLong(m_nMin/m_nLargeTickInterval))* m_nLargeTickInterval;
				m_nCurTick = m_nCurTick >= m_nMin?m_nCurTick:(m_nCurTick + m_nLargeTickInterval);//++ <
				// Remembers the first big tick so that minor ticks landing on it can be skipped.
				m_nCurMin = m_nCurTick;

				// Steps down from the big tick by interval / m_nSmallTick until just below the
				// minimum, then one step back up, giving the smallest step position not below it.
				// With minimum 2.3, interval 1 and 5 subdivisions, the steps are 3, 2.8, 2.6, 2.4
				// and 2.2, then back to 2.4.
				while(m_nCurTick >= m_nMin)
				{
					m_nCurTick = m_nCurTick - m_nLargeTickInterval / m_nSmallTick;

				}

				m_nCurTick  += m_nLargeTickInterval / m_nSmallTick;
				
				// If that position is exactly the big tick, the big tick mark already covers it.
				// The walk then moves one step on, and the next big tick becomes the one to skip.
				if(m_nCurTick  == m_nCurMin)
				{
					m_nCurTick  = m_nCurTick + m_nLargeTickInterval/m_nSmallTick;
					m_nCurMin  = m_nCurMin + (m_nLargeTickInterval);
				}

			}

			return m_nCurTick ;
		}

		/// <summary>
		/// Advances the big tick cursor by one interval (by a factor of 10^interval on a log axis).
		/// Returns BYConstants.BYUNDEFINEDDOUBLE once past m_nMax, which callers use as the end
		/// marker.
		/// </summary>
		internal double GetNextTick()
		{
			if(LogScale)
				m_nCurTick = m_nCurTick * System.Math.Pow(10,m_nLargeTickInterval);
			else
				m_nCurTick += m_nLargeTickInterval;

			if (m_nCurTick > (double)m_nMax)
				m_nCurTick = BYConstants.BYUNDEFINEDDOUBLE;

			return m_nCurTick;
		}

		/// <summary>
		/// Advances the minor tick cursor seeded by GetFirstMinorTick, and returns
		/// BYConstants.BYUNDEFINEDDOUBLE once past m_nMax.
		/// </summary>
		internal double GetNextMinorTick()
		{
			if(LogScale)
			{
				// On a log axis, each step adds the decade base times 10^interval / m_nSmallTick.
				// With interval 1 and 10 subdivisions that is one base, so in the decade from 10
				// the ticks are 20, 30 and so on up to 90.
				m_nCurTick = m_nCurTick + m_nCurMin *
						System.Math.Pow(10, m_nLargeTickInterval) / m_nSmallTick;

				//added because of float rounding problem
				if(m_nCurTick >= m_nCurMin * System.Math.Pow(10, m_nLargeTickInterval))
				{
					m_nCurMin = m_nCurMin * System.Math.Pow(10, m_nLargeTickInterval);
					m_nCurTick = m_nCurMin * (System.Math.Pow(10, m_nLargeTickInterval) / m_nSmallTick);
					m_nCurTick = m_nCurTick + m_nCurMin * System.Math.Pow(10, m_nLargeTickInterval) / m_nSmallTick;
				}

				if (m_nCurTick > (double)m_nMax)
					m_nCurTick = BYConstants.BYUNDEFINEDDOUBLE;

			}
			else
			{
				m_nCurTick = m_nCurTick + m_nLargeTickInterval / m_nSmallTick;

				// An exact arrival at the remembered big tick skips to one step past it and moves
				// the remembered tick one interval further.
				if(m_nCurTick  == m_nCurMin)
				{
					m_nCurTick  = m_nCurMin + m_nLargeTickInterval/m_nSmallTick;
					m_nCurMin  = m_nCurMin + m_nLargeTickInterval;
				}

				if (m_nCurTick  > (double)m_nMax)
					m_nCurTick = BYConstants.BYUNDEFINEDDOUBLE;
			}

			return m_nCurTick;
		}

		/// <summary>
		/// positionLeft is expected to be SCREEN coordinates
		/// What we are zooming here is the magneficiant of the screen coordinates
		/// rather the logic coordinates.
		/// </summary>
		/// <param name="positionLeft"></param>
		/// <param name="newLength"></param>
		/// <returns></returns>
		public bool SetZoom(Int32 positionLeft, Int32 newLength)
		{
			double minTmp,maxTmp;
			double zoomRadio=1;

			minTmp = (double)m_nMin;
			maxTmp = (double)m_nMax;

			//Save current settings
			if(!m_bZoom)
				SetZoomMode(true);

			if(m_bVertical == true)
			{
				// Ratio of the full axis length to the selected length, used only by the reversed
				// branches to shift m_nScreenStart.
				zoomRadio = (double)m_nLocation.Height  / (Int32 )newLength;

				if(m_bReverse == true)        
				{                                                     
					long mostleft = m_nScreenStart + (newLength - positionLeft);                          
								
					m_nScreenStart = m_nLocation.Y + (Int32)(mostleft * zoomRadio);                          
																					
					if(LogScale)                                                  
					{                                                             
						minTmp = System.Math.Log10(minTmp);							
						maxTmp = System.Math.Log10(maxTmp);							
                                                            
						minTmp = minTmp - mostleft / m_nScale;                        
						maxTmp = minTmp + newLength / m_nScale;                       
                                                            
						minTmp =  System.Math.Pow(10, minTmp);							
						maxTmp =  System.Math.Pow(10, maxTmp);							
                                                    
					}                                                             
					else                                                
					{																
						minTmp = minTmp-mostleft/m_nScale;							
						maxTmp = minTmp+newLength/m_nScale;							
					}                                                             
				}                                                     
				else                                                  
				{                                                     
					// On a normal vertical axis the scale is negative, so the offset from the
					// bottom start is divided by a negative number. With y from 0 to 200, range 0
					// to 100 (scale -2), positionLeft 100 and length 50, this gives minimum 50 and
					// maximum 75.
					long mostleft = positionLeft - m_nScreenStart;                                
					if(LogScale)                                                  
					{                                                             
						minTmp = System.Math.Log10(minTmp);							
						maxTmp = System.Math.Log10(maxTmp);							
                                                            
						minTmp = minTmp + mostleft / m_nScale;                        
						maxTmp = minTmp - newLength / m_nScale;                       
                                                    
						minTmp =  System.Math.Pow(10, minTmp);							
						maxTmp =  System.Math.Pow(10, maxTmp);							
                                                            
					}                                                             
                                               
					else                                                
					{																
						minTmp = minTmp+mostleft/m_nScale;							
						maxTmp = minTmp-newLength/m_nScale;							
					}                                                             
				}
			}
			else	//Vertical false, horizontal
			{
				zoomRadio = (double)m_nLocation.Width / (Int32 )newLength;

				if(m_bReverse == true)        
				{                                                      
					long mostleft = m_nScreenStart - (newLength + positionLeft);                          
																						
					m_nScreenStart = m_nLocation.Right + (Int32)(mostleft * zoomRadio);                     
																					
					if(LogScale)                                                  
					{                                                             
						minTmp = System.Math.Log10(minTmp);							
						maxTmp = System.Math.Log10(maxTmp);							
                                                            
						minTmp = minTmp - mostleft / m_nScale;                        
						maxTmp = minTmp - newLength / m_nScale;                       
                        
						minTmp =  System.Math.Pow(10, minTmp);							
						maxTmp =  System.Math.Pow(10, maxTmp);							
					}                                                             
					else                                                
					{                                                             
						minTmp = minTmp - mostleft / m_nScale;                        
						maxTmp = minTmp - newLength / m_nScale;                       
					}                                                             
				}                                                     
				else                                                  
				{                                                     
					// In the horizontal case, the new minimum is the world value under
					// positionLeft and the maximum lies newLength pixels further on. With range 0
					// to 100 over 200 pixels starting at x 50 (scale 2), positionLeft 150 and
					// length 50 give 50 and 75.
					long mostleft = positionLeft - m_nScreenStart;               
								
					// Log axes do the same arithmetic on log10 values, because their scale is in
					// pixels per decade.
					if(LogScale)                                                  
					{                                                             
						minTmp = System.Math.Log10(minTmp);							
						maxTmp = System.Math.Log10(maxTmp);							

						minTmp = minTmp + mostleft / m_nScale;                        
						maxTmp = minTmp + newLength / m_nScale;                               
                                                    
						minTmp =  System.Math.Pow(10, minTmp);							
						maxTmp =  System.Math.Pow(10, maxTmp);							

					}                                                             
					else                                                
					{                                                             
						minTmp = minTmp + mostleft / m_nScale;
						maxTmp = minTmp + newLength / m_nScale;
					}                                                             
				}
			}

			// MakeReady later swaps these if the minimum ends up above the maximum.
			m_nMin = minTmp;
			m_nMax = maxTmp;
			m_bDirty = true;

			return true;
		}

		//Do not support acute angle
		private Int32 BigTickValueWidth(CRenderSetting dataSet)
		{
			string value = "";
			Int32 i = 0, k = 0;

			Int32 decimalDigits = 0, totalLength=100;
			SizeF size = new SizeF();
			SizeF maxSize = new SizeF(0,0);
     
			maxSize.Width = 0;
			maxSize.Height = 0;

			//Not always start from m_nMin
			// first tick, last tick value and number of base tick,
			// the mid tick values will be calcualted from last 3.
			double left;
			double right;
		 
		  
			Graphics graphics = dataSet.Graphics;
			StringFormat format = new StringFormat();
			if(!m_bVertical)
			{
				format.FormatFlags = StringFormatFlags.DirectionVertical;
				format.LineAlignment = StringAlignment.Center;
				format.Alignment = StringAlignment.Near;
			}

			Matrix matrix = new Matrix();
			PointF locate = new PointF(0, 0);
			matrix.Reset();
			matrix.Rotate(m_nTickStringAngle);
			if(LogScale)
			{
      
				//Not always started from left.
				left = (long)(System.Math.Log10((double)m_nMin) / m_nLargeTickInterval) *m_nLargeTickInterval;
				left = left < System.Math.Log10((double)m_nMin) ? 
					left + m_nLargeTickInterval : left;

				right = (long)(System.Math.Log10((double)m_nMax) / m_nLargeTickInterval) *m_nLargeTickInterval;
				right = right > System.Math.Log10((double)m_nMax) ? 
					right - m_nLargeTickInterval : right;

				//cacl tick count
				k = (Int32)((right - left) / m_nLargeTickInterval) + 1;

				//clear tick values in case of zoom
				m_nTickValues = new double[k];
				right  = System.Math.Pow(10, left);

				for(i = 0; i < k; i++)
				{
					m_nTickValues[i] = right;
					right = right * System.Math.Pow(10, m_nLargeTickInterval);
				}
     
				//Cal decimal digits, for a short format
				if(m_strFormat.Length == 0 || m_bAutoLabelFormat)
					Utilities.strQueryFormat(m_nTickValues, ref m_strFormat, ref decimalDigits, ref m_bSignForE);
      
				for(i = 0; i < k; i ++)
				{
					value = Utilities.strFormatForLog(m_strFormat, m_nTickValues[i], m_bSignForE);
					// Each label is measured against a layout width of totalLength pixels.
					size = graphics.MeasureString(value, m_nFont, totalLength, format);

					if(size.Width > maxSize.Width)
						maxSize.Width = size.Width;
					
					if(size.Height > maxSize.Height)
						maxSize.Height = size.Height;
				 
				}
    
			}
			else
			{
				//Not always started from left.
				left = (long)((double)m_nMin / (double)m_nLargeTickInterval) * m_nLargeTickInterval;
				// Example: minimum 0.5, maximum 9.7 and interval 2 give first tick 2, last tick 8,
				// and 4 ticks: 2, 4, 6, 8.
				left = left < (double)m_nMin ? left + m_nLargeTickInterval : left;

				right = (long)((double)m_nMax / (double)m_nLargeTickInterval) * m_nLargeTickInterval;
				right = right > (double)m_nMax ? right - m_nLargeTickInterval : right;

				//cacl tick count
				k = (Int32)((right - left) / (double)m_nLargeTickInterval) + 1;

				//clear tick values in case of zoom
				m_nTickValues = new double[k];
				right  = left;

				for(i = 0; i < k; i++)
				{
					m_nTickValues[i] = right;
					right += m_nLargeTickInterval;
				}
    
				//Cal decimal digits, for a short format
				if(m_strFormat.Length == 0 || m_bAutoLabelFormat)
					if(m_strFormat.Length == 0 || m_bAutoLabelFormat)
						Utilities.strQueryFormat(m_nTickValues, ref m_strFormat, ref decimalDigits, ref m_bSignForE);
      
				// This loop regenerates the same values as m_nTickValues, stepping from the first
				// tick while not beyond the maximum.
				for(right = left; right <= (double)m_nMax; right += m_nLargeTickInterval)
				{
					value = Utilities.strFormat(ref m_strFormat, right, m_bSignForE);
					size = graphics.MeasureString(value, m_nFont, totalLength , format);

					if(size.Width > maxSize.Width)
						maxSize.Width = size.Width;
					
					if(size.Height > maxSize.Height)
						maxSize.Height = size.Height;
				 
				}
			}
    
			if(m_bVertical)
				return (Int32)maxSize.Width;
			else
				return (Int32)maxSize.Height;

		}

		//Draw the axis, if horizontal, it will draw the ticks under
		// the axis, vertical draw the ticks on the left side.
		public void Draw(CRenderSetting dataSet)
		{
			float left, right, bottom, top;

			// Draws nothing for an invisible axis, recalculates the scale if needed, and clears
			// the dirty flag after painting.
			if(!m_bVisible) 
				return;
			
			if(m_bDirty)
				MakeReady();

			Rectangle rc = (Rectangle)m_nLocation;
		 
	  
			Graphics graphics1 = dataSet.Graphics;
			//Clip for extream large font

			dataSet.GetWorld(out left, out right, out bottom, out top); //Original world value
			if (m_bVertical) 
			{
				// The clip is widened by 20 pixels at each end along the axis, so labels centred
				// on the end ticks are not cut off.
				rc.Y -= 20;
				rc.Height += 40;
				graphics1.SetClip(rc, CombineMode.Replace); //For exceptional large fonts
				DrawVAxis(dataSet);
				graphics1.ResetClip();
			}
			else
			{
				rc.X -= 20;
				rc.Width += 40;
				graphics1.SetClip(rc, CombineMode.Replace); //For exceptional large fonts
				// The render setting's horizontal world range is set to this axis's range while
				// keeping its vertical range, so WX2SX in the horizontal renderers maps with this
				// axis.
				dataSet.SetWorld(m_nMin,m_nMax,bottom,top); //Since the World value will be changed in GetTickFirst()
				DrawHAxis(dataSet); 
				graphics1.ResetClip();

			}

			m_bDirty = false;
		}

		/// <summary>
		/// Draws a horizontal axis: tick marks, numeric or text labels, the axis line and the
		/// title. Points p[0] and p[1] are the ends of a big tick, and p[2] and p[3] the ends of a
		/// small tick. Their Y values are fixed here, and the renderers fill in X.
		/// </summary>
		private void DrawHAxis(
			CRenderSetting dataSet)
		{
	   
			Point[] p = new Point[5];
    
			Int32 i, length;
			Int32 bigTickLength = 10;
			Int32 smallTickLength = 5;
			string str;
			
			Matrix matrix = new Matrix();

			StringFormat format = new StringFormat();
			format.FormatFlags = StringFormatFlags.DirectionVertical;

    
			Graphics graphics = dataSet.Graphics;
			Rectangle rc = m_nLocation;
	  
			PointF ptStr = new PointF(0, 0);
			SizeF size = new SizeF(0,0);
   
	  
			graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			Color fontColor = m_nFontColor;
			Color color = m_nColor;

			SolidBrush brush = new SolidBrush(fontColor);
			Pen pen = new Pen(color);  

    
			//Vales for text show with angle
			matrix.Rotate(m_nTickStringAngle, MatrixOrder.Append);
    
			//Draw the axises which is shown at the bottom, labels on left,value on the right
			if(m_bLabelOnRight == false)
			{
				//Axis is left to chart
				length = m_nLocation.Bottom;

				//: on bottom
				{
					//The left label will be put outside the coordinates, because
					//the axes may be more than two. 
					//If it is not clipped, it will cover all the other labels.

					switch(m_nTickCrossing)
					{
						// Left puts ticks above the line (smaller Y), Right puts them below it,
						// and Cross puts them on both sides. Big ticks are 10 pixels long and
						// small ticks 5.
						case BYTickFlags.BYTickLeft:
							p[0].Y = length- bigTickLength;
							p[1].Y = length;
							p[2].Y = length;
							p[3].Y = length - smallTickLength;
							break;

						case BYTickFlags.BYTickRight:
							p[1].Y = length + bigTickLength;
							p[0].Y = length;
							p[3].Y = length + smallTickLength;
							p[2].Y = length;
							break;

						case BYTickFlags.BYTickCross:
							p[1].Y = length + bigTickLength;
							p[0].Y = length - bigTickLength;
							p[3].Y = length + smallTickLength;
							p[2].Y = length - smallTickLength;
							break;
					}
					p[4].Y = p[0].Y;
				}
			}
			else	//Axis is right to chart
			{
				length = m_nLocation.Y;

				switch(m_nTickCrossing)
				{
					case BYTickFlags.BYTickLeft:
						p[0].Y = length - bigTickLength;
						p[1].Y = length;
						p[2].Y = length;
						p[3].Y = length - smallTickLength;
						break;
				
					case BYTickFlags.BYTickRight:
						p[1].Y = length + bigTickLength;
						p[0].Y = length;
						p[3].Y = length + smallTickLength ;
						p[2].Y = length;
						break;
				
					case BYTickFlags.BYTickCross:
						p[1].Y = length + bigTickLength;
						p[0].Y = length - bigTickLength;
						p[3].Y = length + smallTickLength;
						p[2].Y = length - smallTickLength ;
						break;
				}
				
				p[4].Y = p[1].Y;
			}
    
			//Texts will rotated first, then 
			matrix.Reset();
			matrix.Rotate(m_nTickStringAngle,MatrixOrder.Prepend);
    
			//Draw number label for big ticks
			if(m_nAnnotation != null && m_nAnnotation.GetLength(0) > 0) //user defined feature
			{
				// Text labels are centred halfway between integer positions: with m_nMin 0, the
				// first label sits at 0.5 and the next at 1.5.
				length = m_nAnnotation.GetLength(0);
				double width = m_nMin + 0.5; //Each label is shown between the two big ticks
				for(i = 0;i < length; i ++)
				{
					double val = (double )(i + width); //Each label is shown between the two big ticks
					p[0].X  = p[1].X = dataSet.WX2SX(val);
					str = m_nAnnotation[i];
        
					size = graphics.MeasureString(str, m_nFont);

					ptStr.X = p[1].X - size.Width / 2;
      
					// A negative tick angle places the label one text height further down.
					if(m_nTickStringAngle < 0)
						ptStr.Y = p[1].Y + size.Height;
					else
						ptStr.Y = (float)p[1].Y;
					graphics.DrawString(str, m_nFont, brush, ptStr);
				}
     
			}
			else if(m_nTickValues != null && m_nTickValues.GetLength(0) > 0)
			{
				RenderNumericHorizontal(dataSet, p, pen);
			}
			else if(m_nAnnotation != null)
			{
				length = (Int32)m_nMax - (Int32)m_nMin +1;
      
				for(i = 0;i < length && i < m_nAnnotation.Length; i ++)
				{
					double val = (double)(i + m_nMin);
					p[0].X  = p[1].X = WorldToScreen(val);
					str = (string )m_nAnnotation.GetValue(i);

					size = graphics.MeasureString(str, m_nFont);

					ptStr.X = p[1].X - size.Width / 2;
					ptStr.Y = m_nLocation.Bottom-size.Height;
      
					graphics.DrawString(str, m_nFont, brush, ptStr);
					graphics.DrawLine(pen, p[1], p[0]); 
                              
				}
			}

			PointF pt;
			pt = new PointF();

			//changed to new
			pt.X = (m_nLocation.X + m_nLocation.Width / 2);
			pt.Y = m_nLocation.Y;
			format.LineAlignment = StringAlignment.Far;
			format.Alignment = StringAlignment.Center;
			format.FormatFlags = 0;

			// The axis line is drawn inside this check together with the title, so it appears only
			// when a title is set.
			if(m_strLabel != null && m_strLabel != "")
			{
				if(m_bLabelOnRight == true)
				{
					graphics.DrawLine(pen, m_nLocation.X, m_nLocation.Y, m_nLocation.Right, m_nLocation.Y);
					size = graphics.MeasureString(m_strLabel, m_nFont);
					
					// With m_bLabelOnRight set, the title is centred on the axis and its
					// far-aligned format puts its bottom 2 pixels above the bottom edge.
					// Otherwise, it is centred and placed just above the top edge.
					pt.Y = m_nLocation.Bottom - 2;
				
					graphics.DrawString(m_strLabel, m_nFont, brush, pt, format); 
				}
				else
				{
					graphics.DrawLine(pen, m_nLocation.X, m_nLocation.Bottom, m_nLocation.Right, m_nLocation.Bottom);
					size = graphics.MeasureString(m_strLabel, m_nFont);
					
					pt.X = pt.X - size.Width/2;
					pt.Y = m_nLocation.Y - size.Height;

					graphics.DrawString(m_strLabel, m_nFont, brush, pt);  
				}
			}
			brush.Dispose();
			pen.Dispose();
			matrix.Dispose();
			format.Dispose();
		}

		/// <summary>
		/// Maps a world value to a screen coordinate as start + (value - m_nMin) * scale, using
		/// log10 values on a log axis; the cast truncates toward zero. With m_nMin 0, scale 2 and
		/// start 50, value 25 maps to 100. On a log axis with m_nMin 1, 100 pixels per decade and
		/// start 0, value 100 maps to 200.
		/// </summary>
		internal Int32 WorldToScreen(double coord)
		{
			Int32 retValue; // Return value

			if(m_bDirty)
				MakeReady();

			if(m_bLogScale)
				retValue = (Int32)((System.Math.Log10(coord) - System.Math.Log10((double)m_nMin)) * m_nScale + m_nScreenStart);

			else
				retValue = (Int32)((coord - (double)m_nMin) * m_nScale + m_nScreenStart); 

			return retValue;
		}

		/// <summary>
		/// Converts the first np values of pWorld into pScreen; both arrays must hold at least np
		/// entries. The scaled offset is truncated before the start is added, so a negative
		/// fractional offset can land one pixel away from the single-value overload. Always returns
		/// true.
		/// </summary>
		internal bool WorldToScreen(long np ,double[] pWorld , Int32[] pScreen )
		{
			Int32 i;
			double min;

			if(m_bDirty)
				MakeReady();

			if(m_bLogScale)
			{
				min = System.Math.Log10((double)m_nMin);
				for(i = 0; i < np; i++)
					pScreen[i] = (Int32)((System.Math.Log10(pWorld[i]) - min) * m_nScale) + m_nScreenStart;
			}
			else
			{
				min = (double)m_nMin;

				for(i = 0; i < np; i++)
					pScreen[i] = (Int32)(((double)pWorld[i] - min ) * m_nScale) + m_nScreenStart;
			}
			return true;
		}

		/// <summary>
		/// Thickness in pixels the axis needs across its direction, or 0 when hidden. It adds the
		/// tick label extent (when tick strings are shown), 10 pixels, and the height of the render
		/// setting's current font when a title is set. Labels 30 pixels deep with a 12-pixel font
		/// give 52.
		/// </summary>
		public Int32 Width(CRenderSetting dataSet)
		{
			if(m_bDirty)
				MakeReady();

			if(m_bVisible)
			{
				Int32 width=0;
				if(m_bTickString)
					width= BigTickValueWidth(dataSet);

				if(m_strLabel.Length == 0)
					width += 10;
				else
					width += (int)(dataSet.CurFont.GetHeight(dataSet.Graphics) + 10);
				return width;
			}
			else
				return 0;
		}

		/// <summary>
		/// Recomputes the range, tick interval, screen start and scale from the current settings.
		/// Returns false without a new scale when the minimum equals the maximum; otherwise returns
		/// true, leaving the dirty flag set if the scale came out zero.
		/// </summary>
		private bool MakeReady()
		{
			double minTmp,maxTmp;

			if(m_nMin == m_nMax)
				return false;
			
			// Swaps the bounds so the rest of the method can rely on the minimum lying below the
			// maximum.
			if(m_nMin > m_nMax)
				{ minTmp=m_nMin; m_nMin=m_nMax; m_nMax=minTmp; }

			
			minTmp = m_nMin;
			maxTmp = m_nMax;
    
			// A log scale needs a positive minimum, so a range reaching zero or below falls back
			// to linear.
			if(m_nMin <= 0)
				m_bLogScale = false;

			if(m_bEndOnBigTick)
			{
				if(m_nMinLimit > m_nMin)
					m_nMin = m_nMinLimit;
				if(m_nMaxLimit < m_nMax)
					m_nMax = m_nMaxLimit;
			}

			// Log axes always use 10 subdivisions per decade, overriding SmallTick; any count
			// outside 0 to 100 is replaced by 5.
			if(m_bLogScale)
				m_nSmallTick = 10;

			if(m_nSmallTick < 0 || m_nSmallTick > 100)
				m_nSmallTick = 5;

			double tmp;
			if(m_bLogScale)
			{
				if(minTmp <= 0)
					return false;
				if(!m_bZoom)
				{
					minTmp = System.Math.Log10((double)m_nDataMin);
					maxTmp = System.Math.Log10((double)m_nDataMax);
				}
				else
				{
					minTmp = System.Math.Log10((double)m_nMin);
					maxTmp = System.Math.Log10((double)m_nMax);
				}
				
				if(m_bAutoScale)
				{
					tmp = Utilities.GetTick(ref minTmp, ref maxTmp, (int )m_nTicks);
				}
				// The log path always ends with a big interval of 1, meaning one big tick per
				// decade.
				tmp = 1;
				m_nLargeTickInterval = tmp;
			}
			else
			{
				// Outside zoom mode, the interval is computed from the data range; in zoom mode,
				// from the zoomed range.
				if(!m_bZoom)
				{
					maxTmp = (double)m_nDataMax;
					minTmp = (double)m_nDataMin;
				}
				else
				{
					maxTmp = (double)m_nMax;
					minTmp = (double)m_nMin;
				}
				
				if(m_bAutoScale)
				{
					m_nTicks = 4; //Could not be varied for now.
					// Utilities.GetTick returns the big interval and may adjust minTmp and maxTmp
					// through its ref parameters.
					tmp = Utilities.GetTick(ref minTmp, ref maxTmp, (int)m_nTicks);
					m_nLargeTickInterval = tmp;
				}
				else
				{
					tmp = m_nLargeTickInterval;
					m_nLargeTickInterval = tmp;
				}

				//cacluate graph's min & max
				if(m_bAutoScale && m_bEndOnBigTick)
				{
					m_nMin = minTmp;
					m_nMax = maxTmp;

					if(m_nMinLimit > m_nMin)
						m_nMin = m_nMinLimit;
					if(m_nMaxLimit > m_nMinLimit && m_nMaxLimit < m_nMax)
						m_nMax = m_nMaxLimit;
				}
			}

     
			// we find m_nScreenStart here
			double fLen;
			// A normal vertical axis starts at the bottom edge with a negative length, so larger
			// values go up. A reversed horizontal axis starts at the right edge and runs left.
			if(m_bVertical)
			{
				fLen = m_nLocation.Height ;
				if(m_bReverse)
					m_nScreenStart = m_nLocation.Y;
				else
				{
					fLen = - fLen;
					m_nScreenStart = m_nLocation.Bottom;
				}
			}
			else
			{
				fLen = m_nLocation.Width;
				if(m_bReverse)
				{
					m_nScreenStart = m_nLocation.Right;
					fLen = -fLen; 
				}
				else
					m_nScreenStart = m_nLocation.X;
			}
    
			if(m_bLogScale)
			{
				m_nScale = fLen / (System.Math.Log10((double)m_nMax)-System.Math.Log10((double)m_nMin));
			}
			else if(m_bDiscret)
			{
				// Discrete axes give every integer from min to max a slot: width 200 for the
				// values 1 to 10 gives 20-pixel slots. The start moves 10 pixels so each value
				// sits at its slot centre, and the interval is raised to at least 1.
				m_nScale = fLen / ((double)m_nMax - (double)m_nMin + 1); 
				m_nScreenStart = m_nScreenStart + (Int32)(m_nScale/2);
				if(m_nLargeTickInterval <= 1)
					m_nLargeTickInterval = 1;
			}
			else
			{
				// Example: a width of 200 over a range of 0 to 100 gives 2 pixels per unit.
				m_nScale = fLen / (m_nMax-m_nMin);
			}
     
			if(m_nScale != 0)
				m_bDirty = false;

			return true;
		}

		/// <summary>
		/// Entering zoom mode saves the range, auto-scale and end-on-big-tick, then turns the last
		/// two off so MakeReady keeps the zoomed range. Leaving zoom mode restores all four saved
		/// values.
		/// </summary>
		internal void SetZoomMode(bool bZoom)
		{
			m_bZoom = bZoom;
			if(m_bZoom)
			{
				m_nMinSave = m_nMin;
				m_nMaxSave = m_nMax;
				m_bAutoScaleSave = m_bAutoScale;
				m_bAutoScale = false;
				m_bEndOnBigTickSave = m_bEndOnBigTick;
				m_bEndOnBigTick = false;
			}
			else //Restore the status when last data is displaying.
			{
				m_nMin = m_nMinSave;
				m_nMax = m_nMaxSave;
				m_bAutoScale = m_bAutoScaleSave;
				m_bEndOnBigTick = m_bEndOnBigTickSave;
			}
			m_bDirty =true;
		}

		/// <summary>
		/// Scale in pixels per world unit (per decade on a log axis), refreshed first if the axis
		/// is dirty.
		/// </summary>
		public double GetScale()
		{
			if(m_bDirty)
				MakeReady();
			return m_nScale;
		}
    
		//Small ticks on horizontal axis
		private void RenderNumericHorizontal(CRenderSetting dataSet, Point[] p, Pen innerPen)
		{
      
			Int32 index, length;
			Int32 decimalLength = 0;
			double left, right, tickBase;
			double val = m_nMin;
			
			double f1;
			string str = "";
			Color color = m_nFontColor;
			Graphics graphics = dataSet.Graphics;

			SolidBrush brush = new SolidBrush(color);
			StringFormat format = new StringFormat();
			format.FormatFlags = StringFormatFlags.DirectionVertical; 
			format.LineAlignment = StringAlignment.Center;
			format.Alignment = StringAlignment.Near;

			PointF locate = new PointF( 0f, 0f);
			Matrix matrix = new Matrix();

			matrix.Reset();
			matrix.Rotate(m_nTickStringAngle);
		  
			length = m_nTickValues.GetLength(0);
			
			// Labels occupy the space from the big tick end to the bottom of the location; each
			// label rectangle is one font height wide and that space long.
			float decimalMaxLength = m_nLocation.Bottom - p[1].Y;
			float half = - decimalMaxLength / 2;
			float fullheight=m_nFont.GetHeight();

			RectangleF rec = new RectangleF(
				m_nLocation.Left, p[1].Y, fullheight, decimalMaxLength);

			if(m_bLogScale)
			{
				for(index = 0; index < length; index ++)
				{

					// On a log axis, the existing m_nTickValues from an earlier BigTickValueWidth
					// or render pass are drawn as they are.
					val = m_nTickValues[index]; //Scale to each tick
					p[1].X = p[0].X = dataSet.WX2SX(val); 
					// Offsets the rectangle so its left edge lands at the tick's X minus half the
					// label space.
					half = p[0].X - rec.X - decimalMaxLength / 2;
					rec.Offset(half, 0);

					str = Utilities.strFormat(ref m_strFormat, val,m_bSignForE);
					graphics.DrawString(str, m_nFont, brush, rec, format);

					graphics.DrawLine(innerPen, p[0], p[1]); 
                              

				}

				//Small tick in the board
				if(m_nSmallTick > 0)
				{	
					f1 = m_nLargeTickInterval;
					left = (Int32 )(System.Math.Log10((double)m_nMin) /  m_nLargeTickInterval ) * m_nLargeTickInterval;
					left = left >= System.Math.Log10((double)m_nMin)?left : left + m_nLargeTickInterval; //changed to >=

					// Minor marks below the first big tick use the decade base under it, and only
					// those at or above m_nMin are drawn. Later decades are then walked until a
					// value exceeds m_nMax.
					tickBase = System.Math.Pow(10, left - m_nLargeTickInterval);

					f1 = System.Math.Pow(10, m_nLargeTickInterval) / m_nSmallTick;

					for(index = 0; index < m_nSmallTick - 1; index ++)
					{
						val = tickBase * ((index + 1) * f1);
						if(val >= m_nMin)  
						{
							p[3].X = p[2].X = WorldToScreen(val);
							graphics.DrawLine(innerPen, p[2], p[3]); 
						}
					}
    
					left = System.Math.Pow(10, left);
					while(val <= m_nMax)
					{
						f1 = System.Math.Pow(10, m_nLargeTickInterval) / m_nSmallTick;
						for(index = 0; index < m_nSmallTick - 1; index ++)
						{
							val = left * ((index + 1) * f1);
							if(val > m_nMax)
								break;

							{
								p[3].X = p[2].X = WorldToScreen(val);
							}
							graphics.DrawLine(innerPen, p[2], p[3]);
						}

						left = left * System.Math.Pow(10, m_nLargeTickInterval);
					}
				}
			}
			else
			{
				//Calculate tick count first, and then calculate decimal digits.

				left = (long)((double)m_nMin /  m_nLargeTickInterval) * m_nLargeTickInterval;
				left = left < (double)m_nMin ? left + m_nLargeTickInterval: left;

				right = (long)((double)m_nMax /  m_nLargeTickInterval) * m_nLargeTickInterval;
				right = right > (double)m_nMax?right - m_nLargeTickInterval:right;
  
				//cacl tick count
				length = (Int32)((right - left) / (double)m_nLargeTickInterval) + 1;

				//clear tick values in case of zoom
				m_nTickValues = new double[length];
				val  = left;

				for(index = 0; index < length; index++)
				{
					m_nTickValues[index] = val;
					val += m_nLargeTickInterval;
				}
    
				//Cal decimal digits, for a short format
				if(m_strFormat.Length == 0 || m_bAutoLabelFormat)
				Utilities.strQueryFormat(m_nTickValues, ref m_strFormat, ref decimalLength, ref m_bSignForE);
      
				for(index = 0; index < length; index ++)
				{
					val = m_nTickValues[index]; //Scale to each tick
					p[1].X = p[0].X = dataSet.WX2SX(val);
					str = Utilities.strFormat(ref m_strFormat,val,m_bSignForE);
					locate.X = (float)p[0].X;
					locate.Y = (float)p[1].Y;

					graphics.DrawString(str, m_nFont, brush, locate, format);
					graphics.DrawLine(innerPen, p[0], p[1]); 
                              
				}

    
				//Small tick in the board
				if(m_nSmallTick > 0)
				{
					// Minor marks follow the shared iterator until it returns the end marker; this
					// call resets m_nCurTick and m_nCurMin.
					val = GetFirstMinorTick();
					for(; val != BYConstants.BYUNDEFINEDDOUBLE; val = GetNextMinorTick())
					{
						{
							p[3].X = p[2].X = dataSet.WX2SX(val);
						}
						graphics.DrawLine(innerPen, p[2], p[3]);
					}
				}
			}
			brush.Dispose();
			format.Dispose();
			matrix.Dispose();
		}

		//Small ticks on Vertical axis
		private void RenderNumericVertical(CRenderSetting dataSet, Point[] p, Pen innerPen)
		{
			long length;
			Int32 index ,decimalLength=0;
			double left, right,tmp,f1,val;

			Font font = m_nFont;
			string str="";
			Color color = m_nFontColor;

			Graphics graphics = dataSet.Graphics;
			SolidBrush brush = new SolidBrush(color);
			StringFormat format = new StringFormat();	
			// Labels right of the axis start at the tick; labels left of it end at the tick.
			if(m_bLabelOnRight == true)
				format.Alignment = StringAlignment.Near;
			else
				format.Alignment = StringAlignment.Far;

			PointF locate = new PointF(0f, 0f);
			Matrix matrix = new Matrix(); //for tick angle
			SizeF size = new SizeF(0f,0f);// for tickstring height
  
  
			matrix.Reset();
			matrix.Rotate(m_nTickStringAngle);
		  
			// This is the count of the existing tick array; the log branch replaces both the array
			// and the count.
			length = m_nTickValues.GetLength(0);
			
			float totalHeight = m_nLocation.Bottom - p[1].Y;
			float half = - totalHeight / 2;
			
			if(m_bLogScale)
			{
				// The log branch rebuilds m_nTickValues and places ticks with WorldToScreen; each
				// label is centred vertically on its tick.
				right = (long)(System.Math.Log10((double)m_nMax)/m_nLargeTickInterval)*m_nLargeTickInterval;
				left = (long)(System.Math.Log10((double)m_nMin)/m_nLargeTickInterval)*m_nLargeTickInterval;
				
				left = (left < System.Math.Log10((double)m_nMin)) ? left + m_nLargeTickInterval : left;  //micro added because < earlier
				right = (right > System.Math.Log10((double)m_nMax)) ? right - m_nLargeTickInterval : right;
				
				length = (Int32)((right - left) / (double)m_nLargeTickInterval) + 1;
				m_nTickValues = new double[length];
				right  = System.Math.Pow(10, left);
				
				for(index = 0; index < length; index++)
				{
					m_nTickValues[index] = right;
					right = right * System.Math.Pow(10, m_nLargeTickInterval);
				}
				
				if(m_strFormat.Length == 0 || m_bAutoLabelFormat)
					Utilities.strQueryFormat(m_nTickValues, ref m_strFormat, ref decimalLength, ref m_bSignForE);
      
				for(index = 0; index < length; index ++)
				{
					p[4].Y = p[1].Y = p[0].Y =  WorldToScreen(m_nTickValues[index]);
					str = Utilities.strFormatForLog(m_strFormat, m_nTickValues[index],m_bSignForE);

					size = graphics.MeasureString(str, font, locate,  format);
					locate.Y = (float)p[4].Y- (size.Height  / 2);

					locate.X = (float)p[4].X;
					// Tick marks are always drawn; the value text is drawn only when m_bTickString
					// is set.
					if(m_bTickString)
						graphics.DrawString(str, font, brush, locate, format);
					graphics.DrawLine(innerPen, p[1], p[0]); 
                              
				}
    
				
				//Small tick
				if(m_nSmallTick > 0)
				{
					tmp = m_nLargeTickInterval;
					left = (Int32 )(System.Math.Log10((double)m_nMin)/m_nLargeTickInterval)*m_nLargeTickInterval;
					left = left >= System.Math.Log10((double)m_nMin)?left:left + m_nLargeTickInterval; //changed to >=

					val = System.Math.Pow(10, left - m_nLargeTickInterval);

					f1 = System.Math.Pow(10, m_nLargeTickInterval) / m_nSmallTick;
					for(index = 0; index < m_nSmallTick - 1; index ++)
					{
						tmp = val * ((index + 1) * f1);
						
						if(tmp >= m_nMin)  
						{
							{
								p[3].Y = p[2].Y = WorldToScreen(tmp);
							}

							graphics.DrawLine(innerPen, p[2], p[3]); 
						}
					}

					val = System.Math.Pow(10, left);
					while(val <= m_nMax)
					{
						f1 = System.Math.Pow(10, m_nLargeTickInterval)/ m_nSmallTick;
						for(index = 0; index < m_nSmallTick - 1; index ++)
						{
							tmp = val * ((index + 1) * f1);
							if(tmp > m_nMax)
								break;

							{
								p[3].Y = p[2].Y = WorldToScreen(tmp);
							}
							graphics.DrawLine(innerPen, p[2], p[3]);
						}

						val = val * System.Math.Pow(10, m_nLargeTickInterval);
					}
				}
			}
			else		//Linear
			{
				// The linear branch uses the existing m_nTickValues and places them with the
				// render setting's WY2SY.
				for(index = 0; index < length; index ++)
				{
					val = m_nTickValues[index];
					p[0].Y = p[1].Y = dataSet.WY2SY(val);
					str = Utilities.strFormat(ref m_strFormat,val,m_bSignForE);
					
					//Which place to show value text, left or right
					{
						size = graphics.MeasureString(str, font, locate,  format);
						locate.Y = (float)p[1].Y - (size.Height  / 2);
						
						if(m_bLabelOnRight)
						{
							locate.X = (float)p[1].X;
						}
						else
						{
							locate.X = (float)p[0].X;
						}
					}
					if(m_bTickString)
						graphics.DrawString(str, font, brush, locate, format);
					graphics.DrawLine(innerPen, p[1], p[0]);

				}

    
				//Small tick in the board and gridlines
				if(m_nSmallTick > 0)
				{
					val = GetFirstMinorTick();
					for(; val != BYConstants.BYUNDEFINEDDOUBLE; val = GetNextMinorTick())
					{
						{
							p[3].Y = p[2].Y = WorldToScreen(val);
						}
						graphics.DrawLine(innerPen, p[2], p[3]);
					}
				}
    
			}
			brush.Dispose();
			format.Dispose();
			matrix.Dispose();
		}


		/// <summary>
		/// Inclusive test against the current axis range.
		/// </summary>
		private bool InternalInRange(double val)
		{
			if(val <= m_nMax && val >= m_nMin)
				return true;
			else	
				return false;
		}

		/// <summary>
		/// Inverse of WorldToScreen: (coord - start) / scale + m_nMin, raising 10 to the result on
		/// a log axis. With start 50, scale 2 and m_nMin 0, pixel 100 maps back to 25.
		/// </summary>
		internal double ScreenToWorld(Int32 coord)
		{
			if(m_bDirty)
				MakeReady();

			double retValue;
			if(m_bLogScale)
			{
				retValue = (coord - m_nScreenStart) / m_nScale + System.Math.Log10(m_nMin);
				retValue = System.Math.Pow(10, retValue);
			}
			else
			{
				retValue = (coord- m_nScreenStart) / m_nScale + m_nMin;
			}

			return retValue;
		}

	}


}
