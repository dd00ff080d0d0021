/*
 * Holds the drawing state for a 2-D chart and converts coordinates between world values and screen
 * pixels. That state is the world bounds, the view rectangle, a packed mode word, colors and font.
 * Setting the world or view through WorldArea, ViewArea, SetWorld or Set2DViewInfo calls
 * MakeReady. MakeReady derives a scale and a reference pixel for each axis from the bounds, the
 * view size and the log and reverse flags. Every World2Screen, WX2SX, WY2SY, Screen2World, SX2WX
 * and SY2WY overload reads those cached values, so results follow the last MakeReady call. The
 * axis and scale setters change state without calling it.
 */
using System;
using System.Drawing;

namespace CalteBex
{
    public class CRenderSetting
    {
        private bool m_bFirst = true;

        /// <summary>
        /// Chart kinds are plain numbers 1 to 11 kept in the low four bits of the mode word. They
        /// are not single bits, so kind 3 has the bits of kinds 1 and 2 both set.
        /// </summary>
        public const uint modeNormal = 1;
        public const uint modeNormalized = 2;
        public const uint modeCrossSection = 3;
        public const uint modeBar = 4;
        public const uint modeBarStack = 5;
        public const uint modeTrace = 6;
        public const uint modeSeperatePanel = 7;
        public const uint modeCurveStack = 8;
        public const uint modeDistribution = 9;
        public const uint modeFunction = 10;
        public const uint modePolar = 11;

        /// <summary>
        /// Option flags start at bit 8 (256), above the four kind bits, and each is double the one
        /// before, ending at modeDensity = 0x40000. Any number of them can be combined with one
        /// chart kind.
        /// </summary>
        public const uint modeToolTip = 256;
        public const uint modeTransparent = (modeToolTip << 1);
        public const uint modeCursorOn = (modeTransparent << 1);
        public const uint modePointEdit = (modeCursorOn << 1);
        public const uint modeMarkerEdit = (modePointEdit << 1);
        public const uint modeLineEdit = (modeMarkerEdit << 1);
        public const uint modeFrameOn = (modeLineEdit << 1);
        public const uint modeArea = (modeFrameOn << 1);
        public const uint modeHighLight = (modeArea << 1);
        public const uint modeAutoScale = (modeHighLight << 1);
        public const uint modeDensity = (modeAutoScale << 1);

        /// <summary>
        /// The log flags start at 0x200000, so X, Y and Z log are 0x200000, 0x400000 and 0x800000.
        /// MakeReady and every conversion method test the X and Y ones.
        /// </summary>
        public const uint modeXLog = (0x100000 << 1);
        public const uint modeYLog = (modeXLog << 1);
        public const uint modeZLog = (modeYLog << 1);

        /// <summary>
        /// The reverse flags are 0x1000000 and 0x2000000. Only MakeReady reads them: it moves the
        /// screen reference to the far edge and negates the scale, so the conversion formulas need
        /// no reverse branch.
        /// </summary>
        public const uint modeXReverse = (modeZLog << 1);
        public const uint modeYReverse = (modeXReverse << 1);

        /// <summary>
        /// Packed mode word: the low four bits hold one chart kind and the higher bits hold
        /// independent flags. The default is a normal chart with auto scale and the cursor on.
        /// </summary>
        private uint m_nMode = (modeAutoScale | modeCursorOn | modeNormal);

        /// <summary>
        /// Pixels per world unit on a linear axis, or pixels per decade on a log axis, as computed
        /// by MakeReady. The value is negative for a reversed axis.
        /// </summary>
        private double m_nXscale = 0;
        private double m_nYscale = 0;

        private Graphics m_Graphics = null;

        /// <summary>
        /// Default text font, Arial 10 point.
        /// </summary>
        private Font m_Font = new Font("Arial",10,FontStyle.Regular,GraphicsUnit.Point);
        private Color m_nFGColor = new Color();
        private Color m_nBGColor = Color.WhiteSmoke;
        private Color m_nHLColor = Color.Red;
        private Color m_nFontColor = Color.Black;

        private int m_nPickingMargin = 0;
        private int m_nMouseIndex = 0;
        private int m_nFontFlag = 0;

        private bool m_bDirty = false;

        /// <summary>
        /// World bounds shared by all conversions. Log conversions divide by xmin and by ymax, so
        /// both must be positive while that axis is in log mode.
        /// </summary>
        private double m_nXmin = 0;
        private double m_nYmin = 0;
        private double m_nYmax = 0;
        private double m_nXmax = 0;

        /// <summary>
        /// Screen pixel where xmin (for X) and ymax (for Y) land, set by MakeReady. It is the left
        /// or top edge of the view normally, and the right or bottom edge when that axis is
        /// reversed.
        /// </summary>
        private int m_nXSRef = 0;
        private int m_nYSRef = 0;

        private long m_nCurCurveIndex = 0;
        private long m_nCurvesForBar = 0;

        private bool m_bYasX = false;

        private Rectangle m_nViewArea = new Rectangle();
        private RectangleF m_nWorld = new RectangleF();
        CAxis m_pVAxis = new CAxis();
        CAxis m_pHAxis = new CAxis();

        /// <summary>
        /// The body overrides the field initializers: the foreground becomes Black instead of the
        /// empty default Color, and the background becomes White instead of WhiteSmoke.
        /// </summary>
        public CRenderSetting()
        {
            m_nMode = modeAutoScale | modeCursorOn | modeNormal;
            m_nFGColor = Color.Black;
            m_nBGColor = Color.White;
        }

        public bool YasX
        {
            get
            {
                return m_bYasX;
            }
            set
            {
                m_bYasX = value;
            }
        }
        public long CurveIndex
        {
            get
            {
                return m_nCurCurveIndex;
            }
            set
            {
                m_nCurCurveIndex = value;
			}
        }
		
		public long CurvesForBar
        {
            get
            {
                return m_nCurvesForBar;
            }
            set
            {
                m_nCurvesForBar = value;
			}
        }
		
		/// <summary>
		/// Copies the axis minimum and maximum into the Y bounds but does not call MakeReady. Scale
		/// and reference keep their old values until something triggers MakeReady, such as GetWorld
		/// or a ViewArea assignment.
		/// </summary>
		public CAxis VAxis
		{
			get { return m_pVAxis; }
			set { 
                m_pVAxis = value;
                m_nYmin = value.Minimum;
                m_nYmax = value.Maximum;
            }
		}
		/// <summary>
		/// Same as VAxis, but for the X bounds; MakeReady is not called here either.
		/// </summary>
		public CAxis HAxis
		{
			get { return m_pHAxis; }
			set {
                m_pHAxis = value;
                m_nXmin = value.Minimum;
                m_nXmax = value.Maximum;
            }
		}

        public int MouseIndex
		{
			get { return m_nMouseIndex; }
			set { m_nMouseIndex = value; }
		}
        /// <summary>
        /// The getter returns the scale MakeReady last derived. The setter does nothing while
        /// modeAutoScale is set, which it is by default. Otherwise it stores the value and sets the
        /// view width to the X span divided by it (span 100 and value 4 give width 25), without
        /// calling MakeReady.
        /// </summary>
        public double XScale
        {
            get
            {
                return m_nXscale;
            }
            set
            {
                if (IsMode(modeAutoScale))
                    return;

                else
                {
                    m_nXscale = value;
                    m_nViewArea.Width = (int)((m_nXmax - m_nXmin) / value);
                }
            }
        }

        /// <summary>
        /// Mirrors XScale for Y: ignored under auto scale, otherwise it sets the view height to the
        /// Y span divided by the value.
        /// </summary>
        public double YScale
        {
            get
            {
                return m_nYscale;
            }
            set
            {
                if (IsMode(modeAutoScale))
                    return;
                else
                {
                    m_nYscale = value;
                    m_nViewArea.Height = (int)((m_nYmax - m_nYmin) / value);
                }
            }
        }

        public bool Dirty
        {
            get
            {
                return m_bDirty;
            }
            set
            {
                m_bDirty = value;
            }
        }

        /// <summary>
        /// Toggles only the modeAutoScale bit; the chart kind and all other flags are left as they
        /// are.
        /// </summary>
        public bool AutoScale
        {
            get
            {
                return IsMode(modeAutoScale);
            }
            set
            {
                if (value)
                    AddMode(modeAutoScale);
                else
                    ClearMode(modeAutoScale);
            }
        }
		
		/// <summary>
		/// Assigning a view rectangle recomputes the scales and reference pixels from the current
		/// bounds through MakeReady.
		/// </summary>
		public System.Drawing.Rectangle ViewArea
        {
            get
            {
                return m_nViewArea;
            }
            set
            {
                m_nViewArea = value;
                MakeReady();
            }
        }

        /// <summary>
        /// The setter turns the rectangle into bounds (xmin = X, xmax = X + Width, ymin = Y, ymax =
        /// Y + Height) and then calls MakeReady. The getter returns only the rectangle last
        /// assigned here; SetWorld, Set2DViewInfo and the axis setters change the bounds without
        /// updating it.
        /// </summary>
        public RectangleF WorldArea
        {
            get {
                return m_nWorld;
            }
            set {
                m_nWorld = value;

                m_nXmax = m_nWorld.X + m_nWorld.Width;
                m_nXmin = m_nWorld.X;
                m_nYmin = m_nWorld.Y;
                m_nYmax = m_nWorld.Y + m_nWorld.Height;
                MakeReady();
            }
        }

        /// <summary>
        /// Get returns only the chart kind, the low four bits. Set clears those bits and ORs in the
        /// value as given, so flags already set survive, and a value above 15 would also set flag
        /// bits.
        /// </summary>
        public UInt32 Mode
        {
            get {
                uint mode = m_nMode & 0x0f;
                return mode;
            }
            set {
                m_nMode &= 0xfffffff0;
                m_nMode |= value;
            }
        }

        /// <summary>
        /// Returns true when any bit of the argument is also set in the mode word, so a combined
        /// argument means "any of these". Kinds share bits: IsMode(modeNormal) is also true for
        /// kinds 3, 5, 7, 9 and 11, so read Mode to test for an exact kind.
        /// </summary>
        public bool IsMode(uint mode)
        {
            if ((mode & m_nMode) > 0)
                return true;
            else
                return false;
        }

        public void AddMode(uint mode)
        {
            m_nMode |= mode;
        }

        /// <summary>
        /// Clears every bit set in the argument; passing a chart kind clears its bits from the low
        /// four bits as well.
        /// </summary>
        public void ClearMode(uint mode)
        {
            m_nMode &= ~mode;
        }

        public int PickingMargin
        {
            get
            {
                return m_nPickingMargin;
            }
            set
            {
                m_nPickingMargin = value;
            }
        }

        public Graphics Graphics
        {
            get
            {
                return m_Graphics;
            }
            set
            {
                m_Graphics = value;
            }
        }
        public Color HLColor {
            get {
                return m_nHLColor;
            }
            set {
                m_nHLColor = value;
            }
        }

        public Color FGColor {
            get {
                return m_nFGColor;
            }
            set {
                m_nFGColor = value;
            }
        }

        public Color BGColor {
            get {
                return m_nBGColor;
            }
            set {
                m_nBGColor = value;
            }
        }

        public Font CurFont
        {
            get
            {
                return m_Font;
            }
            set
            {
                m_Font = value;
            }
        }

        public Color FontColor
        {
            get
            {
                return m_nFontColor;
            }
            set
            {
                m_nFontColor = value;
            }
        }

        public int FontFlag
        {
            get
            {
                return m_nFontFlag;
            }
            set
            {
                m_nFontFlag = value;
            }
        }

        public void Init()
        {
            m_bFirst = true;
        }

        /// <summary>
        /// Sets the view rectangle and all four bounds in one step, then derives the scales once
        /// through MakeReady.
        /// </summary>
        public void Set2DViewInfo(double xmin, double xmax, double ymin, double ymax, Rectangle dataRect)
        {
            m_nViewArea = dataRect;

            m_nXmax = xmax;
            m_nXmin = xmin;
            m_nYmin = ymin;
            m_nYmax = ymax;

            MakeReady();
        }

        /// <summary>
        /// Narrows the double bounds to float, then calls MakeReady, so reading the world also
        /// refreshes the scales after the axis setters have changed the bounds.
        /// </summary>
        public void GetWorld(out float xmin, out float xmax, out float ymin, out float ymax)
        {
            xmax = (float)m_nXmax;
            xmin = (float)m_nXmin;
            ymin = (float)m_nYmin;
            ymax = (float)m_nYmax;

            MakeReady();
        }

        public double GetWorldXmin()
        {
            return m_nXmin;
        }
        public double GetWorldXmax()
        {
            return m_nXmax;
        }
        public double GetWorldYmin()
        {
            return m_nYmin;
        }
        public double GetWorldYmax()
        {
            return m_nYmax;
        }

        /// <summary>
        /// Derives both scales and both reference pixels; every conversion depends on it, so it
        /// must run after any change to the bounds or view. If a span is zero, or a log ratio is 1,
        /// the double division gives infinity or NaN.
        /// </summary>
        public void MakeReady()
        {
            int tmpheight = m_nViewArea.Height;
            // Log Y: scale = height / log10(ymax/ymin). For example, height 300 with bounds 1 to
            // 1000 gives 100 pixels per decade, and y = 10 lands log10(1000/10) * 100 = 200 pixels
            // below the top reference.
            if (IsMode(modeYLog))
            {
                if (IsMode(modeYReverse))
                {
                    // A negated scale measured from the bottom edge puts ymax at the bottom of the
                    // view.
                    m_nYscale = -(double)tmpheight / (Math.Log10(m_nYmax / m_nYmin));
                    m_nYSRef = m_nViewArea.Y + m_nViewArea.Height;
                }
                else
                {
                    m_nYscale = ((float)m_nViewArea.Height / (Math.Log10(m_nYmax / m_nYmin)));
                    m_nYSRef = m_nViewArea.Y;
                }
            }
            else
            {
                // Linear Y example: view Y = 10, Height = 200 and bounds 0 to 100 give scale 2 and
                // reference 10, so y = 25 maps to (100 - 25) * 2 + 10 = 160. Reversed, the
                // reference is 210 and the scale is -2, so y = 25 maps to 60.
                if (IsMode(modeYReverse))
                {
                    m_nYSRef = m_nViewArea.Y + m_nViewArea.Height;
                    m_nYscale = -tmpheight / (m_nYmax - m_nYmin);
                }
                else
                {
                    m_nYSRef = m_nViewArea.Y;
                    m_nYscale = (float)(m_nViewArea.Height) / (m_nYmax - m_nYmin);
                }
            }

            // X example: view X = 0, Width = 400 and bounds 0 to 100 give scale 4, so x = 25 maps
            // to 100. With modeXReverse the reference is 400 and the scale is -4, so x = 25 maps
            // to 300. Log X uses width / log10(xmax/xmin) in the same way.
            int tmpwidth = m_nViewArea.Width;
            if (IsMode(modeXLog))
            {
                m_nXscale = (float)(tmpwidth) / (Math.Log10(m_nXmax / m_nXmin));
            }
            else
            {
                m_nXscale = (tmpwidth / (m_nXmax - m_nXmin));
            }
            // Reversal is applied after whichever scale formula ran, so it works for linear and
            // log X alike.
            if (IsMode(modeXReverse))
            {
                m_nXSRef = m_nViewArea.X + m_nViewArea.Width;
                m_nXscale = -m_nXscale;
            }
            else
            {
                m_nXSRef = m_nViewArea.X;
            }
        }

        /// <summary>
        /// Inverts the world-to-screen formulas for the first np points into px and py; all three
        /// arrays need at least np entries. Linear: x = (sx - ref)/scale + xmin and y = ymax - (sy
        /// - ref)/scale. Log: x = xmin * 10^((sx - ref)/scale) and y = ymax / 10^((sy -
        /// ref)/scale). With scale 4, reference 0 and xmin 0, sx = 100 gives x = 25.
        /// </summary>
        public void Screen2World(int np, Point[] pt, float[] px, float[] py)
        {
            Int64 i = 0;
            if (IsMode(modeYLog))
            {
                for (i = 0; i < np; i++)
                {
                    py[i] = (float)(m_nYmax / Math.Pow(10, ((float)(pt[i].Y - m_nYSRef) / m_nYscale)));
                }
            }
            else
            {
                for (i = 0; i < np; i++)
                {
                    py[i] = (float)(m_nYmax - ((float)(pt[i].Y - m_nYSRef) / m_nYscale));
                }
            }
            if (IsMode(modeXLog))
            {
                for (i = 0; i < np; i++)
                {
                    px[i] = (float)(m_nXmin * Math.Pow(10, ((float)(pt[i].X - m_nXSRef) / m_nXscale)));
                }
            }
            else
            {
                for (i = 0; i < np; i++)
                {
                    px[i] = (float)((float)(pt[i].X - m_nXSRef) / m_nXscale + m_nXmin);
                }
            }
        }

        /// <summary>
        /// Same inverse formulas for one PointF; fractional pixel positions carry through to the
        /// result.
        /// </summary>
        public void Screen2World(System.Drawing.PointF pts, out float x, out float y)
        {
            if (IsMode(modeXLog))
            {
                x = (float)((m_nXmin * Math.Pow(10, (pts.X - m_nXSRef) / m_nXscale)));
            }
            else
            {
                x = (float)((pts.X - m_nXSRef) / m_nXscale + m_nXmin);
            }
            if (IsMode(modeYLog))
            {
                y = ((float)(m_nYmax / ((Math.Pow(10, ((float)(pts.Y - m_nYSRef) / m_nYscale))))));
            }
            else
            {
                y = ((float)(m_nYmax - (((float)(pts.Y - m_nYSRef) / m_nYscale))));
            }
        }

        /// <summary>
        /// Same inverse conversion for one Point, written into the fields of ptw.
        /// </summary>
        public void Screen2World(Point pts, ref PointF ptw)
        {
            if (IsMode(modeXLog))
            {
                ptw.X = (float)((Math.Pow(10, (pts.X - m_nXSRef) / m_nXscale) * m_nXmin));
            }
            else
            {
                ptw.X = (float)((pts.X - m_nXSRef) / m_nXscale + m_nXmin);
            }
            if (IsMode(modeYLog))
            {
                ptw.Y = (float)(m_nYmax / ((Math.Pow(10, (float)(pts.Y - m_nYSRef) / m_nYscale))));
            }
            else
            {
                ptw.Y = (float)(m_nYmax - (((float)(pts.Y - m_nYSRef) / m_nYscale)));
            }
        }

        public void Screen2World(Point pts, out float x, out float y)
        {
            if (IsMode(modeXLog))
            {
                x = (float)((m_nXmin * Math.Pow(10, (pts.X - m_nXSRef) / m_nXscale)));
            }
            else
            {
                x = (float)((pts.X - m_nXSRef) / m_nXscale + m_nXmin);
            }
            if (IsMode(modeYLog))
            {
                y = ((float)(m_nYmax / ((Math.Pow(10, ((float)(pts.Y - m_nYSRef) / m_nYscale))))));
            }
            else
            {
                y = ((float)(m_nYmax - (((float)(pts.Y - m_nYSRef) / m_nYscale))));
            }
        }

        /// <summary>
        /// Returns doubles; the linear X and Y divisions stay in double precision.
        /// </summary>
        public void Screen2World(Point pts, out double x, out double y)
        {
            if (IsMode(modeXLog))
            {
                x = ((m_nXmin * Math.Pow(10, (pts.X - m_nXSRef) / m_nXscale)));
            }
            else
            {
                x = ((pts.X - m_nXSRef) / m_nXscale + m_nXmin);
            }
            if (IsMode(modeYLog))
            {
                y = ((m_nYmax / ((Math.Pow(10, ((float)(pts.Y - m_nYSRef) / m_nYscale))))));
            }
            else
            {
                y = (m_nYmax - ((pts.Y - m_nYSRef) / m_nYscale));
            }
        }
        /// <summary>
        /// Maps one world point to a pixel: linear X is (x - xmin) * scale + ref and linear Y is
        /// (ymax - y) * scale + ref, while log axes use log10(x/xmin) and log10(ymax/y). The
        /// product is cast to int before the reference is added, truncating toward zero, so 159.7
        /// becomes 159. On a log axis a zero value makes Log10 return negative infinity, and a
        /// negative value makes it return NaN.
        /// </summary>
        public void World2Screen(PointF ptw, ref Point pts)
        {
            if (IsMode(modeXLog))
            {
                pts.X = (int)(Math.Log10(ptw.X / m_nXmin) * m_nXscale) + m_nXSRef;
            }
            else
            {
                pts.X = (int)((ptw.X - m_nXmin) * m_nXscale) + m_nXSRef;
            }
            if (IsMode(modeYLog))
            {
                pts.Y = (int)(Math.Log10(m_nYmax / ptw.Y) * m_nYscale) + m_nYSRef;
            }
            else
            {
                pts.Y = (int)((m_nYmax - ptw.Y) * m_nYscale) + m_nYSRef;
            }
        }
        /// <summary>
        /// PointF output keeps the fractional part, so no truncation happens.
        /// </summary>
        public void World2Screen(PointF ptw, ref PointF pts)
        {
            if (IsMode(modeXLog))
            {
                pts.X = (float)(Math.Log10(ptw.X / m_nXmin) * m_nXscale) + m_nXSRef;
            }
            else
            {
                pts.X = (float)((ptw.X - m_nXmin) * m_nXscale) + m_nXSRef;
            }
            if (IsMode(modeYLog))
            {
                pts.Y = (float)(Math.Log10(m_nYmax / ptw.Y) * m_nYscale) + m_nYSRef;
            }
            else
            {
                pts.Y = (float)((m_nYmax - ptw.Y) * m_nYscale) + m_nYSRef;
            }
        }

        /// <summary>
        /// Float inputs; same formulas and int truncation as the PointF overload.
        /// </summary>
        public void World2Screen(float px, float py, ref Point pts)
        {
            if (IsMode(modeXLog))
            {
                pts.X = (int)(Math.Log10(px / m_nXmin) * m_nXscale) + m_nXSRef;
            }
            else
            {
                pts.X = (int)((px - m_nXmin) * m_nXscale) + m_nXSRef;
            }
            if (IsMode(modeYLog))
            {
                pts.Y = (int)(Math.Log10(m_nYmax / py) * m_nYscale) + m_nYSRef;
            }
            else
            {
                pts.Y = (int)((m_nYmax - py) * m_nYscale) + m_nYSRef;
            }
        }
        /// <summary>
        /// Double inputs to a PointF result, without truncation.
        /// </summary>
        public void World2Screen(double px, double py, ref PointF pts)
        {
            if (IsMode(modeXLog))
            {
                pts.X = (float)(Math.Log10(px / m_nXmin) * m_nXscale) + m_nXSRef;
            }
            else
            {
                pts.X = (float)((px - m_nXmin) * m_nXscale) + m_nXSRef;
            }
            if (IsMode(modeYLog))
            {
                pts.Y = (float)(Math.Log10(m_nYmax / py) * m_nYscale) + m_nYSRef;
            }
            else
            {
                pts.Y = (float)((m_nYmax - py) * m_nYscale) + m_nYSRef;
            }
        }

        /// <summary>
        /// Double inputs, with results truncated to whole pixels.
        /// </summary>
        public void World2Screen(double px, double py, ref Point pts)
        {
            if (IsMode(modeXLog))
            {
                pts.X = (int)(Math.Log10(px / m_nXmin) * m_nXscale) + m_nXSRef;
            }
            else
            {
                pts.X = (int)((px - m_nXmin) * m_nXscale) + m_nXSRef;
            }
            if (IsMode(modeYLog))
            {
                pts.Y = (int)(Math.Log10(m_nYmax / py) * m_nYscale) + m_nYSRef;
            }
            else
            {
                pts.Y = (int)((m_nYmax - py) * m_nYscale) + m_nYSRef;
            }
        }

        /// <summary>
        /// Converts the first np world pairs into pt, doing every X first and then every Y. Only
        /// the fields of existing elements are written, so pt must already hold at least np points,
        /// as must both input arrays.
        /// </summary>
        public void World2Screen(int np, float[] pwx, float[] pwy, Point[] pt)
        {
            int i = 0;
            if (IsMode(modeXLog))
            {
                for (i = 0; i < np; i++)
                {
                    pt[i].X = (int)((Math.Log10(pwx[i] / m_nXmin) * m_nXscale)) + m_nXSRef;
                }
            }
            else
            {
                for (i = 0; i < np; i++)
                {
                    pt[i].X = (int)((pwx[i] - m_nXmin) * m_nXscale) + m_nXSRef;
                }
            }
            if (IsMode(modeYLog))
            {
                for (i = 0; i < np; i++)
                {
                    pt[i].Y = (int)((Math.Log10(m_nYmax / pwy[i])) * m_nYscale) + m_nYSRef;
                }
            }
            else
            {
                for (i = 0; i < np; i++)
                {
                    pt[i].Y = (int)((m_nYmax - pwy[i]) * m_nYscale) + m_nYSRef;
                }
            }
        }

        /// <summary>
        /// Same as the float array overload, but for double inputs.
        /// </summary>
        public void World2Screen(int np, double[] pwx, double[] pwy, Point[] pt)
        {
            int i = 0;
            if (IsMode(modeXLog))
            {
                for (i = 0; i < np; i++)
                {
                    pt[i].X = (int)((Math.Log10(pwx[i] / m_nXmin) * m_nXscale)) + m_nXSRef;
                }
            }
            else
            {
                for (i = 0; i < np; i++)
                {
                    pt[i].X = (int)((pwx[i] - m_nXmin) * m_nXscale) + m_nXSRef;
                }
            }
            if (IsMode(modeYLog))
            {
                for (i = 0; i < np; i++)
                {
                    pt[i].Y = (int)((Math.Log10(m_nYmax / pwy[i])) * m_nYscale) + m_nYSRef;
                }
            }
            else
            {
                for (i = 0; i < np; i++)
                {
                    pt[i].Y = (int)(((m_nYmax - pwy[i])) * m_nYscale) + m_nYSRef;
                }
            }
        }

        /// <summary>
        /// Sets all four bounds and recomputes through MakeReady; float arguments widen to double
        /// exactly.
        /// </summary>
        public void SetWorld(float xmin, float xmax, float ymin, float ymax)
        {
            m_nXmin = xmin;
            m_nXmax = xmax;
            m_nYmin = ymin;
            m_nYmax = ymax;
            MakeReady();
        }

        public void SetWorld(double xmin, double xmax, double ymin, double ymax)
        {
            m_nXmin = xmin;
            m_nXmax = xmax;
            m_nYmin = ymin;
            m_nYmax = ymax;
            MakeReady();
        }

        /// <summary>
        /// Converts one X value with the same truncation as World2Screen.
        /// </summary>
        public int WX2SX(float x)
        {
            if (IsMode(modeXLog))
            {
                return ((int)(Math.Log10(x / m_nXmin) * m_nXscale) + m_nXSRef);
            }
            else
            {
                return ((int)((x - m_nXmin) * m_nXscale) + m_nXSRef);
            }
        }

        public int WX2SX(double x)
        {
            if (IsMode(modeXLog))
            {
                return ((int)(Math.Log10(x / m_nXmin) * m_nXscale) + m_nXSRef);
            }
            else
            {
                return ((int)((x - m_nXmin) * m_nXscale) + m_nXSRef);
            }
        }
        /// <summary>
        /// Converts one Y value; on a linear axis ymax goes to the Y reference pixel and ymin to
        /// the opposite edge.
        /// </summary>
        public int WY2SY(float y)
        {
            if (IsMode(modeYLog))
            {
                return ((int)(Math.Log10(m_nYmax / y) * m_nYscale) + m_nYSRef);
            }
            else
            {
                return ((int)((m_nYmax - y) * m_nYscale) + m_nYSRef);
            }
        }

        public int WY2SY(double y)
        {
            if (IsMode(modeYLog))
            {
                return ((int)(Math.Log10(m_nYmax / y) * m_nYscale) + m_nYSRef);
            }
            else
            {
                return ((int)((m_nYmax - y) * m_nYscale) + m_nYSRef);
            }
        }

        /// <summary>
        /// Fills the first np entries of pScreenX. The loop is bounded by np, not by the array
        /// lengths, so both arrays need at least np elements.
        /// </summary>
        public void WX2SX(int np, float[] pWorldx, int[] pScreenX)
        {
            int cnt = pWorldx.GetLength(0);
            if (IsMode(modeXLog))
            {
                for (int i = 0; i < np; i++)
                {
                    pScreenX[i] = ((int)(Math.Log10(pWorldx[i] / m_nXmin) * m_nXscale) + m_nXSRef);
                }
            }
            else
            {
                for (int i = 0; i < np; i++)
                {
                    pScreenX[i] = (m_nXSRef + (int)(m_nXscale * (pWorldx[i] - m_nXmin)));
                }
            }
        }


        /// <summary>
        /// Double-input form of the array X conversion, with the same np bound.
        /// </summary>
        public void WX2SX(int np, double[] pWorldx, int[] pScreenX)
        {
            if (IsMode(modeXLog))
            {
                for (int i = 0; i < np; i++)
                {
                    pScreenX[i] = ((int)(Math.Log10(pWorldx[i] / m_nXmin) * m_nXscale) + m_nXSRef);
                }
            }
            else
            {
                for (int i = 0; i < np; i++)
                {
                    pScreenX[i] = (m_nXSRef + (int)(m_nXscale * (pWorldx[i] - m_nXmin)));
                }
            }
        }
        /// <summary>
        /// Y counterpart of the array X conversion: it fills the first np entries of pScreenY.
        /// </summary>
        public void WY2SY(int np, float[] pWorldy, int[] pScreenY)
        {
            if (IsMode(modeYLog))
            {
                for (int i = 0; i < np; i++)
                {
                    pScreenY[i] = (m_nYSRef + (int)(Math.Log10(m_nYmax / pWorldy[i]) * m_nYscale));
                }
            }
            else
            {
                for (int i = 0; i < np; i++)
                {
                    pScreenY[i] = (m_nYSRef + (int)(m_nYscale * (m_nYmax - pWorldy[i])));
                }
            }
        }

        public void WY2SY(int np, double[] pWorldy, int[] pScreenY)
        {
            if (IsMode(modeYLog))
            {
                for (int i = 0; i < np; i++)
                {
                    pScreenY[i] = ((int)(Math.Log10(m_nYmax / pWorldy[i]) * m_nYscale)) + m_nYSRef;
                }
            }
            else
            {
                for (int i = 0; i < np; i++)
                {
                    pScreenY[i] = (m_nYSRef + (int)(m_nYscale * (m_nYmax - pWorldy[i])));
                }
            }
        }
        /// <summary>
        /// Inverts WX2SX for one pixel. Because WX2SX truncates, a world-to-screen-to-world round
        /// trip can drift by up to 1/|scale| world units.
        /// </summary>
        public float SX2WX(int x)
        {
            if (IsMode(modeXLog))
            {
                return ((float)((Math.Pow(10, (x - m_nXSRef) / m_nXscale) * m_nXmin)));
            }
            else
            {
                return ((float)((x - m_nXSRef) / m_nXscale + m_nXmin));
            }
        }
        /// <summary>
        /// Inverts WY2SY for one pixel; the log branch divides ymax by a power of ten.
        /// </summary>
        public float SY2WY(int y)
        {
            if (IsMode(modeYLog))
            {
                return ((float)(m_nYmax / ((Math.Pow(10, ((float)(y - m_nYSRef) / m_nYscale))))));
            }
            else
            {
                return ((float)(m_nYmax - (((float)(y - m_nYSRef) / m_nYscale))));
            }
        }
        /// <summary>
        /// Inclusive test against the stored bounds; log and reverse flags play no part. If xmin is
        /// greater than xmax, no value passes.
        /// </summary>
        public bool InRangeX(float x)
        {
            if ((x <= m_nXmax) && (x >= m_nXmin))
                return true;
            else return false;
        }
        /// <summary>
        /// Same inclusive test for Y against ymin and ymax.
        /// </summary>
        public bool InRangeY(float y)
        {
            if ((y <= m_nYmax) && (y >= m_nYmin))
                return true;
            else return false;
        }
    }
}
