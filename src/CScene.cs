/*
 * Holds and renders one chart: a list of render objects (point-set curves, draw items and others),
 * three axes, a legend, a picking cursor and shared render settings. A host sizes it with
 * SetViewArea, which rebuilds the off-screen bitmap when the size changes and lays out the title,
 * legend, axis and data rectangles in SetupGeom. RenderScene then calls CreateDrawing, which
 * redraws into that bitmap when the scene, an object or an axis is dirty, and copies the bitmap to
 * the target Graphics. A redraw paints, in order, the background, the recomputed ranges and layout
 * (in range mode), the title, the axes, the secondary-axis curves, the primary-axis curves, the
 * grid, the legend and the cursor. Curves come from CreateCurve calls or from CSV/TXT import, and
 * the object list can be saved and reopened with binary serialization.
 */
namespace CalteBex
{
	using System;
	using System.Collections;
    using System.Drawing;
	using System.Drawing.Imaging;
	using System.Drawing.Drawing2D;
    using System.Windows.Forms;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.IO;


	/// <summary>
	/// Summary description for CScene.
	/// </summary>
    /// 

    public class CScene
    {
        internal long m_nNumberOfSamples;//the number of points in x array
        internal float m_nSavedStartValue;//start point of selected curve
        internal float m_nSavedYValue;//y point of selected curve
        internal System.Collections.ArrayList selCur = new System.Collections.ArrayList();//x and y of new selected point
        internal int m_nZoomLevel=0;//number of times zoomed in

        #region default values
        /// <summary>
        /// Default values of CScene properties
        /// </summary>
        public struct Default
        {
            /// <summary>
            /// These fields are static, so every scene shares one set of defaults, and assigning
            /// one of them changes it for the whole process.
            /// </summary>
            public static Color GridColor			= Color.Black;			//grid line color
            public static Color AxisColor           = Color.Black;			//axis line color
            public static bool IsShowTitle			= true;					//whether to show title
            public static String FontFamily			= "Arial";				//font family string
            public static float	FontSize			= 16f;					//font size
            public static Color FontColor			= Color.Black;			//font color
            public static bool FontBold				= true;					//font bold style
            public static bool FontItalic			= false;				//font italic style
            public static bool FontUnderline		= false;				//font underline style
            public static bool IsBorderVisible		= true;					//is boder visible
            public static Color BorderColor			= Color.Black;			//border color
            public static Color FillColor           = Color.White;			//fill color to borders
            public static float BorderPenWidth		= 1F;					//boder width
            public static float MarginLeft			= 10F;					//left margin
            public static float MarginRight			= 10F;					//right margin
            public static float MarginTop			= 10F;					//top margin
            public static float MarginBottom		= 10F;					//bottom margin		
            public static DashStyle	LineType			= DashStyle.Solid;		//line type
            public static float MinBarGap           = 1;					//min bar gap
        };
        #endregion default values

        /// <summary>
        /// Scene-level interval: the import path without an x column sets it to 1 and hands it,
        /// with StartValue, to each evenly spaced curve it creates.
        /// </summary>
        private double  m_nSampleInterval   = 1;//x value interval between data points
        /// <summary>
        /// Passed as the first x value of every evenly spaced curve that the import creates.
        /// </summary>
        private double m_nStartValue			= 0;//x value of first data point
        /// <summary>
        /// Holds the objects in drawing order. CurvesList and MarkerList filter it by exact runtime
        /// type, and AddObject keeps the names in it unique.
        /// </summary>
        private ArrayList m_ListObjs			= new ArrayList();//list of objects -- Curve, Area,DrawItem etc.
        /// <summary>
        /// Working range that CalculateRange rewrites. When any secondary-axis object exists, it
        /// ends up holding the secondary range; otherwise it holds the primary one.
        /// </summary>
        private CRange  m_nRange				= new CRange();//min and max x and y value in World
        /// <summary>
        /// Filled by SetupGeom. Its m_nTotal rectangle also acts as the size key that
        /// CreateDoubleBuffer and SetViewArea compare against.
        /// </summary>
        private CGeom   m_nGeom				= new CGeom();//X,y, Width Height of graph area, axes, data rect etc.
        /// <summary>
        /// Raised by changes that need a redraw. CreateDrawing also raises it when an object or an
        /// axis reports Dirty, and clears it after a full redraw.
        /// </summary>
        private bool  m_bDirty                  = false;//change status 
        /// <summary>
        /// CalculateRange overwrites this when the object list is not empty: it becomes true when
        /// some object that is not a draw item is not in secondary-axis mode.
        /// </summary>
        private bool m_bPrimaryAxis			= true;//to show primary axis
        /// <summary>
        /// CalculateRange overwrites this when the object list is not empty: it becomes true when
        /// some object that is not a draw item is in secondary-axis mode.
        /// </summary>
        private bool m_bSecondaryAxis			= true;//to show secondary axis        
        /// <summary>
        /// Values above 100 style the whole widget with BGColor, using the value minus 100 as the
        /// style. Lower values fill the widget solid with BGColor and apply the style to the data
        /// rectangle only, using DataAreaColor.
        /// </summary>
        private uint    m_nBackgroundStyle      = 1;
        private Color m_nWholeAreaBackcolor	= Color.WhiteSmoke;//back ground color of entire graph
        /// <summary>
        /// Scaled to 0-255 and used as a per-channel bit mask that derives the gradient end color
        /// in DrawBackGround.
        /// </summary>
        private float m_nBackGroundDimFactor	= 0.5F;
        private float m_nTransparency			= 0.4F;//transparency  along y axis when show gradient values

        /// <summary>
        /// Shared with every axis Draw and curve Draw call made here. It carries the world range,
        /// the view rectangle, the drawing Graphics and the mode bits that CreateDrawing toggles
        /// before each pass.
        /// </summary>
        private  CRenderSetting m_pSetting		= new CRenderSetting();//render settiings - view area, axis view area, fore and bacground color, font etc.
        /// <summary>
        /// Created by CreateDoubleBuffer and drawn into through m_pSetting.Graphics. RenderScene
        /// copies it to the screen, and SaveImage writes it to disk.
        /// </summary>
        private  Bitmap m_nMemoryBitmap			= null;//off screen backimage

        private CAxis m_nHAxis					= new CAxis();//horizontal axis
        private CAxis m_nVAxis					= new CAxis();//primary vertical axis
        private String m_strTitle				= "Graph";//costomizable title string
        private String m_strSubTitle			= "www.graphvendor.example";//costomizable title string
        private CAxis m_nVAxis2					= new CAxis();//secondary vertical axis
        /// <summary>
        /// Reset to 1 whenever CreateDrawing recomputes the ranges.
        /// </summary>
        private float m_nZoomFactor			= 1F;//zoom in factor - this gets bigger each time zoom in

        internal ArrayList m_SelPts = new ArrayList();
        internal long m_nPrevIndex        = 0;//previous mouse move index

        internal CCursor m_pCursor            = new CCursor();//cursor for picking - started on click and updated on mouse move
        /// <summary>
        /// Its dash style is set to dotted in sceneInit and exposed through CursorStyle.
        /// </summary>
        internal Pen m_pCursorPen			= new Pen( Color.Red, 1F );//pen used to draw picking line
        internal CursorType m_nCurCursor		= CursorType.BY_CURSOR_NONE ;//cross, line and point
        /// <summary>
        /// Chooses what UpdateCursorValue prints: move deltas while a curve is picked, nothing for
        /// a fit line, and otherwise the cursor readout.
        /// </summary>
        internal pickingFlags m_nPickingMode           = pickingFlags.pickingNothing;
        internal ArrayList m_ListGrid         = new ArrayList();//list of grids that user created
        /// <summary>
        /// Ten zoom slots, all created in sceneInit. Slot 0 receives the full axis limits each time
        /// CreateDrawing recomputes the ranges.
        /// </summary>
        internal CZoomFactor[]	m_Zoom      = new CZoomFactor[10];
        /// <summary>
        /// Its count is checked, together with the curve count, when deciding whether to draw the
        /// legend.
        /// </summary>
        internal ArrayList m_ListLine         = new ArrayList();//list of lines that user created

        /// <summary>
        /// Its Location is the legend rectangle from SetupGeom, and its CellHeight is the row step
        /// that DrawLegend uses.
        /// </summary>
        private CLegend m_nLegend				= new CLegend();

        /// <summary>
        /// Point count summed by CalculateRange and compared with 2000 in the license check in
        /// CreateDrawing.
        /// </summary>
        private long totalNPoints=0;

        /// <summary>
        /// When this is not empty, DrawBackGround loads the image file on every redraw and
        /// stretches it over the whole area instead of painting colors.
        /// </summary>
        private String m_strBackImage			= "";//file name of the background image
        /// <summary>
        /// A value of 0 places the horizontal axis at y = 0. DrawGrid then draws the primary minor
        /// grid line at zero, which it otherwise leaves out.
        /// </summary>
        private int m_nHAxisPos					= 3;//position of the horizontal axis

        #region constructor
        /// <summary>
        /// Instantiate a CScene object
        /// </summary>
        public CScene()
        {
            sceneInit();
        }
        #endregion constructor

        /// <summary>
        /// Creates every zoom slot so that later code can write to m_Zoom[0] without a null check.
        /// Also sets a 0-100 default world range, labels the three axes, and places tick marks on
        /// the right for the horizontal and secondary axes and on the left for the primary vertical
        /// axis.
        /// </summary>
        private void sceneInit()
        {
            for (int ii = 0; ii < 10; ii++)
            {
                this.m_Zoom[ii] = new CZoomFactor();
            }

            // This range stays in use until CalculateRange first runs with objects present.
            m_nRange.Xmin			= 0;
            m_nRange.Xmax			= 100;
            m_nRange.Ymin			= 0;
            m_nRange.Ymax			= 100;

            //General horizontal axis
            hAxis.Vertical			= false;
            hAxis.Label				= "X-Axis";
            hAxis.LabelOnRight		= true;
            hAxis.TickCrossing		= BYTickFlags.BYTickRight;

            //Primary vertical axis
            vAxis.Vertical			= true;
            vAxis.Label				= "Y-Axis";
            vAxis.LabelOnRight		= false;
            vAxis.TickCrossing		= BYTickFlags.BYTickLeft;
            vAxis.Vertical			= true;

            //Secondary vertical axis
            vAxis2.Vertical			= true;
            vAxis2.Label			= "Y2-Axis";
            vAxis2.LabelOnRight		= true;
            vAxis2.TickCrossing		= BYTickFlags.BYTickRight;
            // The secondary axis starts visible, but SetupGeom reserves room for it only when
            // SecondaryAxis is also true.
            vAxis2.Visible          = true;

            m_pCursorPen.DashStyle	= DashStyle.Dot;
        
        }

        #region public members
        /// <summary>
        /// Get/Set the x value interval between data points
        /// </summary>
		public double SampleInterval
		{
			get{return m_nSampleInterval;}
			set{m_nSampleInterval = value;}
		}

        /// <summary>
        /// Get/Set the x value of starting point
        /// </summary>
        public double StartValue {
            get {return m_nStartValue;}
            set {m_nStartValue = value;}
        }

        public String BackImage {
            get {return m_strBackImage;}
            set {m_strBackImage = value;}
        }
 
         /// <summary>
         /// The setter does not dispose the previous bitmap and does not change
         /// m_pSetting.Graphics, so drawing continues into whatever Graphics the settings already
         /// hold.
         /// </summary>
         public Bitmap MemoryBitmap {
            get {return m_nMemoryBitmap;}
            set {m_nMemoryBitmap = value;}
        }

       /// <summary>
        /// Get/Set the style of lines that used for picking and cursor line
        /// </summary>
        public DashStyle CursorStyle {
            get {return m_pCursorPen.DashStyle;}
            set {m_pCursorPen.DashStyle = value;}
        }

        /// <summary>
        /// Get the list of curves
        /// </summary>
		public ArrayList CurvesList
		{
			// Builds a new list on each call, keeping only the objects whose runtime type equals
			// CPointSet, in list order. Because the test is type equality, derived types and
			// CurveEx objects are left out.
			get
			{
				ArrayList lstCurves = new  ArrayList();
				IEnumerator it = Objects.GetEnumerator();
				while(it.MoveNext())
				{
					if (typeof(CPointSet) == it.Current.GetType())
					{
						lstCurves.Add(it.Current);
					}
				}

				return lstCurves;
			}
		}

		internal ArrayList MarkerList
		{
			// Same filter as CurvesList but for CDrawItem, again by exact type equality.
			get
			{
				ArrayList lstMarkers = new  ArrayList();
				IEnumerator it = Objects.GetEnumerator();
				while(it.MoveNext())
				{
					if (typeof(CDrawItem) == it.Current.GetType())
					{
						lstMarkers.Add(it.Current);
					}
				}

				return lstMarkers;
			}
		}

		internal ArrayList LinesList
		{
			get
			{
				ArrayList lstLines = new  ArrayList();
				return lstLines;
			}
		}

        /// <summary>
        /// Get the cursor that is used for picking curve
        /// </summary>
        public CCursor Cursor {
            get {return m_pCursor;}
        }

        /// <summary>
        /// Get/Set the flag of cursor presence in picking operations
        /// </summary>
        public CursorType	CurCursor {
            get {return m_nCurCursor;}
            set {m_nCurCursor = value;}
        }

        /// <summary>
        /// Get/set the cursor in world coord
        /// </summary>
		public PointF CursorPoint
		{
			get{ return m_pCursor.CursorPoint ;}
			// Setting the point marks the scene dirty, so the next RenderScene redraws the cursor
			// at its new place.
			set { m_pCursor.CursorPoint = value; m_bDirty = true;}
		}

        /// <summary>
        /// Get/Set the flag of whether show primary axis
        /// </summary>
        public bool  PrimaryAxis {
            get {return m_bPrimaryAxis;}
            set {m_bPrimaryAxis = value;}
        }

        /// <summary>
        /// Get/Set the flag of whether show secondary axis
        /// </summary>
        public bool  SecondaryAxis {
            get {return m_bSecondaryAxis;}
            set {m_bSecondaryAxis = value;}
        }
	
        /// <summary>
        /// Get the list of objects in the scene
        /// </summary>
		public ArrayList Objects
		{
			// The setter installs the caller's list as it is. Name uniqueness is enforced by
			// AddObject, not here.
			get{ return m_ListObjs;}
            set { m_ListObjs = value;}
		}

        /// <summary>
        /// Get the geometry object, that stores X,Y, Width, Height of each axes and graph region
        /// </summary>
        internal CGeom Geom {
            get {return m_nGeom;}
            set {m_nGeom = value;}
        }

        /// <summary>
        /// Get the render settings of scene
        /// </summary>
        public CRenderSetting RenderSetting {
            get {return m_pSetting;}
            set {m_pSetting = value;}
        }
    
        /// <summary>
        /// Get the primary horizontal axis of the scene
        /// </summary>
        public CAxis hAxis {
            get {return m_nHAxis;}
        }

        /// <summary>
        /// Get the primary vertical axis of the scene
        /// </summary>
        public CAxis vAxis {
            get {return m_nVAxis;}
        }

        /// <summary>
        /// Get the secondary vertical axis of scene
        /// </summary>
        public CAxis vAxis2 {
            get {return m_nVAxis2;}
        }

        /// <summary>
        /// Get/Set the string of the title in graph
        /// </summary>
        public String Title {
            get {return m_strTitle;}
            set {m_strTitle = value;}
        }

        /// <summary>
        /// Get/Set the string of the sub title in graph
        /// </summary>
       public String SubTitle {
            get {return m_strSubTitle;}
            set {m_strSubTitle = value;}
        }

       /// <summary>
       /// Get/Set the flag to tell whether the scene needs to be refreshed
       /// </summary>
        public   bool  Dirty {
            get {return m_bDirty;}
            set {m_bDirty = value;}
        }

        /// <summary>
        /// Get/Set the style of group of data graph background
	///1 = solid color
	///2 = color left to right
	///3 = color right to left
	///4 = color top to bottom
	///5 = color bottom to top
        /// </summary>
        public uint BackGroundStyle {
            get {return m_nBackgroundStyle;}
            set {m_nBackgroundStyle = value;}
        }

        /// <summary>
        /// Get/Set the foreground color of the scene
        /// </summary>
        public Color FGColor {
            get {return m_pSetting.FGColor;}
            set{m_pSetting.FGColor = value ;}
        }

        /// <summary>
        /// Get/Set the type of position of horizontal axis. 1 - Draw horizontal axis  on  bottom, 0 - At Zero,-1 - Draw horizontal axis at top
        /// </summary>
        public int HAxisPos {
            get {return m_nHAxisPos;}
            set{m_nHAxisPos = value;}
        }

        /// <summary>
        /// Get/Set the color of there graph area
        /// </summary>
        public Color BGColor {
            // BGColor is the whole-widget color kept on the scene, while DataAreaColor reads and
            // writes m_pSetting.BGColor.
            get {return m_nWholeAreaBackcolor;}
            set {m_nWholeAreaBackcolor = value;}
        }
    
        /// <summary>
        /// Get/Set the color of graph data area
        /// </summary>
        public Color DataAreaColor {
            get {return m_pSetting.BGColor;}
            set {m_pSetting.BGColor = value ;}
        }

        /// <summary>
        /// Get/Set the dim factor of group of data graphs back , that is the color to mask the other color
        /// </summary>
        public float BackGroundDimFactor {
            get {return m_nBackGroundDimFactor;}
            set {m_nBackGroundDimFactor = value;}
        }

        /// <summary>
        /// Given the graph name return the graph object
        /// </summary>
        /// <param name="strName">Name of the graph</param>
        /// <returns>CRenderObj</returns>
        public CRenderObj	GetObject(String strName)
        {
            // Linear search that returns the first object whose Name matches with a case-sensitive
            // ordinal comparison, or null when none does.
            foreach (CRenderObj pObj in m_ListObjs)
            {
                if (strName == pObj.Name)
                {
                    return pObj;
                }
            }

            return null;
        }
        #endregion public members

        #region private members
        /// <summary>
        /// Calculate Min and Max x and y values of all data as World coordinates
        /// </summary>
        /// <returns>true if succeeds</returns>

        public bool CalculateRange()
        {
            // An empty scene keeps its previous range, axis limits and axis flags; the method
            // returns true in that case too.
            if (m_ListObjs.Count == 0)
                return true;

            // Starts by assuming there is no primary data until an object on the primary axis is
            // found. CDrawItem objects never count toward either axis.
            m_bPrimaryAxis						= false;
            // totalNPoints counts the CPointSet objects this loop visits. The loop stops at the
            // first primary-axis object, so secondary curves that come before it are added as
            // well.
            totalNPoints						= 0;

            CRange		rc = null;
            foreach (CRenderObj pObj in m_ListObjs)
            {
                if (pObj is CDrawItem)
                    continue;
                if (typeof(CPointSet) == pObj.GetType())
                {
                    totalNPoints+= ((CPointSet)pObj).NumberOfPoints;
                }
                // Every object that is not a CDrawItem must carry a CCurveProperty, or this cast
                // throws.
                CCurveProperty pProp = (CCurveProperty)pObj.Property;
                if (!pProp.IsMode((uint)CurveMode.BY_XYAXIS_SECONDARY))
                {
                    // The first primary object's range seeds the union built below.
                    rc = pObj.Range;
                    m_bPrimaryAxis				= true;
                    break;
                }
            }

            if (rc != null)
            {
                // Expand below works on the result of Copy rather than on the object's own Range
                // property.
                m_nRange = rc.Copy();
                
                // The second pass meets the same first primary object again, because it uses the
                // same list and the same filter. IsFirst skips that object so its range is not
                // merged a second time.
                bool IsFirst						= true;

                foreach (CRenderObj pObj in m_ListObjs)
                {
                    if (pObj is CDrawItem)
                        continue;
                    CCurveProperty pProp = (CCurveProperty)pObj.Property;
                    if (!pProp.IsMode((uint)CurveMode.BY_XYAXIS_SECONDARY))
                    {
                        if (IsFirst)
                        {
                            IsFirst = false;
                        }
                        else
                        {
                            CRange cRange = pObj.Range;
                            m_nRange.Expand(cRange);
                        }
                    }
                }

                // With auto-scale on, a flat range is widened before it becomes the axis limits.
                // For example, 0..0 becomes -1..1, and 10..10 becomes 9.5..10.5 through the 0.95
                // and 1.05 factors.
                if (vAxis.AutoScale)
                {
                    if (m_nRange.Ymax == m_nRange.Ymin)
                    {
                        if (m_nRange.Ymax == 0.0)
                        {
                            m_nRange.Ymax = 1.0;
                            m_nRange.Ymin = -1.0;
                        }
                        else
                        {
                            m_nRange.Ymax *= 1.05;
                            m_nRange.Ymin *= 0.95;
                        }
                    }
					
                    vAxis.Minimum				= m_nRange.Ymin;
                    vAxis.Maximum				= m_nRange.Ymax;
                }
                // The horizontal limits are set only when the x span is positive, so data with a
                // single x value leaves the previous limits in place.
                if (hAxis.AutoScale && m_nRange.Xmax > m_nRange.Xmin)
                {
                    hAxis.Minimum				= m_nRange.Xmin;
                    hAxis.Maximum				= m_nRange.Xmax;
                }
            }

            // Repeats the same two-pass union for objects in secondary-axis mode. It overwrites
            // m_nRange, so the primary union is not kept there afterwards.
            CRange		rc2 = null;
            m_bSecondaryAxis					= false;
            foreach (CRenderObj pObj in m_ListObjs)
            {
                if (pObj is CDrawItem)
                    continue;
                CCurveProperty pProp = (CCurveProperty)pObj.Property;
                if (pProp.IsMode((uint)CurveMode.BY_XYAXIS_SECONDARY))
                {
                    rc2 = pObj.Range;
                    m_bSecondaryAxis			= true;
                    break;
                }
            }

            if (rc2 != null)
            {
                m_nRange = rc2.Copy();
                
                bool IsFirst2 = true;

                foreach (CRenderObj pObj in m_ListObjs)
                {
                    if (pObj is CDrawItem)
                        continue;
                    CCurveProperty pProp = (CCurveProperty)pObj.Property;
                    if (pProp.IsMode((uint)CurveMode.BY_XYAXIS_SECONDARY))
                    {
                        if (IsFirst2)
                        {
                            IsFirst2			= false;
                        }
                        else
                        {
                            CRange cRange		= pObj.Range;
                            m_nRange.Expand(cRange);
                        }
                    }
                }

                if (vAxis2.AutoScale)
                {
                    vAxis2.Minimum				= m_nRange.Ymin;
                    vAxis2.Maximum				= m_nRange.Ymax;
                }
				
                // Secondary data can only widen the horizontal limits already present, so both
                // curve groups share one x axis. For example, primary x 0..50 and secondary x
                // -10..40 give a horizontal axis of -10..50.
                if (hAxis.AutoScale)
                {
                    if (m_nRange.Xmin < hAxis.Minimum)
                        hAxis.Minimum			= m_nRange.Xmin;
				
                    if (m_nRange.Xmax > hAxis.Maximum)
                        hAxis.Maximum			= m_nRange.Xmax;
                }
            }

            return true;

        }

        /// <summary>
        /// Paints the background into eg, using either the background image or colors chosen by
        /// m_nBackgroundStyle over the rectangles that SetupGeom computed. SetupGeom therefore has
        /// to have run first.
        /// </summary>
        private void DrawBackGround(Graphics eg)
        {
            // The image is loaded from disk on each call and disposed after drawing. All color
            // styles are skipped in this case.
            if (BackImage != "" && BackImage != null)
            {
                Bitmap image = new Bitmap(BackImage);
                eg.DrawImage(image, m_nGeom.m_nTotal);
                image.Dispose();
                return;

            }
            Color sc,ec;
            BackgroundStyle style;
            // Gradients always span the whole widget rectangle, even when only the data rectangle
            // is filled. The data area therefore shows just the part of the gradient that falls
            // inside it.
            Rectangle lgbRc = m_nGeom.m_nTotal;
            Point[] pt = new Point[4];
            // Styles above 100 cover the whole widget, starting from BGColor. For example, 102
            // applies enum value 2 over the total rectangle.
            if (m_nBackgroundStyle > 100)
            {
                sc						= BGColor;
                style                   = (BackgroundStyle)(m_nBackgroundStyle-100);
                pt[0].X					= m_nGeom.m_nTotal.X; 
                pt[0].Y					= m_nGeom.m_nTotal.Y;
                pt[1].X					= m_nGeom.m_nTotal.X; 
                pt[1].Y					= m_nGeom.m_nTotal.Y + m_nGeom.m_nTotal.Height;
                pt[2].X					= m_nGeom.m_nTotal.Right; 
                pt[2].Y					= m_nGeom.m_nTotal.Bottom;
                pt[3].X					= m_nGeom.m_nTotal.Right; 
                pt[3].Y					= m_nGeom.m_nTotal.Y;
                // Draw background of the entire widget surface
            }
            else
            {
                // Otherwise the widget is first filled solid with BGColor. The points are then
                // moved to the data rectangle, so the style below paints only the data area,
                // starting from DataAreaColor.
                Color bc					= BGColor;
                sc							= DataAreaColor;
                style                       = (BackgroundStyle)m_nBackgroundStyle;
                // Draw Widget background

                SolidBrush br				= new SolidBrush(bc);

                pt[0].X						= m_nGeom.m_nTotal.X; 
                pt[0].Y						= m_nGeom.m_nTotal.Y;
                pt[1].X						= m_nGeom.m_nTotal.X; 
                pt[1].Y						= m_nGeom.m_nTotal.Y + m_nGeom.m_nTotal.Height;
                pt[2].X						= m_nGeom.m_nTotal.Right; 
                pt[2].Y						= m_nGeom.m_nTotal.Bottom;
                pt[3].X						= m_nGeom.m_nTotal.Right; 
                pt[3].Y						= m_nGeom.m_nTotal.Y;
            
                eg.FillPolygon(br, pt, FillMode.Winding);

                // Draw the data graphics background

                pt[0].X						= m_nGeom.m_nDataRect.X;
                pt[0].Y						= m_nGeom.m_nDataRect.Y; 
                pt[1].X						= m_nGeom.m_nDataRect.X; 
                pt[1].Y						= m_nGeom.m_nDataRect.Y + m_nGeom.m_nDataRect.Height;
                pt[2].X						= m_nGeom.m_nDataRect.Right; 
                pt[2].Y						= m_nGeom.m_nDataRect.Bottom;
                pt[3].X						= m_nGeom.m_nDataRect.Right; 
                pt[3].Y						= m_nGeom.m_nDataRect.Y;
            }


            int color							= sc.ToArgb();
            // Turns the dim factor into an opaque ARGB mask with the same byte in each color
            // channel. For example, 0.5 gives 127, so the mask is 0xFF7F7F7F, and a white start
            // color ANDed with it becomes 0xFF7F7F7F, a mid gray. Because the AND keeps only the
            // bits set in that byte, the result is darker but not an exact scaling.
            int c								= (int)(m_nBackGroundDimFactor*255);
            uint mask							= 0xFF000000;

            c									= (int)mask + (c<<16) + (c<<8) + c;

            // Left2Right and Top2Bottom run from the start color to the dimmed color, and
            // Right2Left and Bottom2Top swap the two. Every gradient brush is built on the
            // whole-widget rectangle.
            switch (style)
            {
                case BackgroundStyle.Solid:
                {
                    SolidBrush br				= new SolidBrush(sc);
                    eg.FillPolygon(br, pt, FillMode.Winding);
                }
                    break;
                case BackgroundStyle.Left2Right:
                {
                    ec							= Color.FromArgb(color&c);

                    LinearGradientBrush br		= new LinearGradientBrush(lgbRc, sc, 
                        ec, LinearGradientMode.Horizontal);

                    eg.FillPolygon(br, pt, FillMode.Winding);
                }
                    break;
                case BackgroundStyle.Right2Left:
                {
                    ec							= Color.FromArgb(color&c);

                    LinearGradientBrush br		= new LinearGradientBrush(lgbRc, ec, sc,  
                        LinearGradientMode.Horizontal);

                    eg.FillPolygon(br, pt, FillMode.Winding);
                }
                    break;
                case BackgroundStyle.Top2Bottom:
                {
                    ec							= Color.FromArgb(color&c);

                    LinearGradientBrush br		= new LinearGradientBrush(lgbRc, sc, ec,  
                        LinearGradientMode.Vertical);

                    eg.FillPolygon(br, pt, FillMode.Winding);
                }
                    break;
                case BackgroundStyle.Bottom2Top:
                {
                    ec							= Color.FromArgb(color&c);

                    LinearGradientBrush br		= new LinearGradientBrush(lgbRc, ec, sc, 
                        LinearGradientMode.Vertical);

                    eg.FillPolygon(br, pt, FillMode.Winding);
                }
                    break;
                // Frame, and any value that matches no other case, fills the whole widget
                // rectangle with a four-color path gradient, even when the data rectangle was
                // meant to be styled. The gradient is centered on the top-right corner and uses
                // that corner's color.
                case BackgroundStyle.Frame:
                default:
                {
                    PointF[]	pts				= new PointF[4];

                    pts[0].X					= lgbRc.X; 
                    pts[0].Y					= lgbRc.Y;
                    pts[1].X					= lgbRc.X; 
                    pts[1].Y					= lgbRc.Bottom;
                    pts[2].X					= lgbRc.Right; 
                    pts[2].Y					= lgbRc.Bottom;
                    pts[3].X					= lgbRc.Right; 
                    pts[3].Y					= lgbRc.Y;

                    // Point type 0 starts the figure and type 1 draws lines, giving a
                    // quadrilateral with corners in the order top-left, bottom-left, bottom-right,
                    // top-right.
                    byte[]		types			= new byte[4];

                    types[0]					= 0; // move to is single element path
                    types[1]					= 1;
                    types[2]					= 1;
                    types[3]					= 1;

                    GraphicsPath path			= new GraphicsPath( pts, types );
                    PathGradientBrush grBrush	= new PathGradientBrush(path );

                    Color[]		surrounds		=
                        {Color.Green, Color.Red, Color.Yellow, Color.MediumSlateBlue };

                    // Surround colors follow the path points in order: top-left green, bottom-left
                    // red, bottom-right yellow and top-right medium slate blue.
                    grBrush.SurroundColors = surrounds;

                    grBrush.CenterPoint		= pts[3];
                    grBrush.CenterColor		= surrounds[3];

                    eg.FillPath( grBrush, path);
                }
                    break;
            }
        }
        #endregion private members

        #region implementation
        /// <summary>
        /// Set private members to capture motion event in this scene
        /// </summary>
        /// <returns></returns>

        public bool SetCurrent(CRenderObj pObj)
        {
            // pObj must be a CPointSet, or the cast throws, and its Property must be a
            // CCurveProperty. The world rectangle is built from the horizontal axis and whichever
            // vertical axis the curve is plotted against, so later world-to-screen conversions in
            // m_pSetting match that curve.
            m_pCursor.m_pCur			= (CPointSet)pObj;
            CCurveProperty pProp		= (CCurveProperty)pObj.Property;

            if (pProp.IsMode((uint)CurveMode.BY_XYAXIS_SECONDARY))
            {
                m_pSetting.SetWorld(m_nHAxis.Minimum, m_nHAxis.Maximum,
                    m_nVAxis2.Minimum, m_nVAxis2.Maximum);
            }
            else
            {
                m_pSetting.SetWorld(m_nHAxis.Minimum, m_nHAxis.Maximum,
                    m_nVAxis.Minimum, m_nVAxis.Maximum);
            }


            return true;
        }

        /// <summary>
        /// Fills rect with a path gradient whose corners take pColor[0] through pColor[3] in the
        /// order top-left, top-right, bottom-right, bottom-left. The center sits on the bottom-left
        /// corner with pColor[3], so pColor needs at least four entries.
        /// </summary>
        internal bool DrawGradRect(Graphics graphics, Rectangle rect, Color[] pColor)
        {
			#region  Path Gradient Brush test
			byte[] types				= new byte[4];

			types[0]					= 0; // move to is single element path
			types[1]					= 1;
			types[2]					= 1;
			types[3]					= 1;

			Point[] pts					= new Point[4];

			pts[0].X					= rect.X; 
			pts[0].Y					= rect.Y;
			pts[1].X					= rect.X + rect.Width; 
			pts[1].Y					= rect.Y;
			pts[2].X					= rect.X + rect.Width ; 
			pts[2].Y					= rect.Y + rect.Height ;
			pts[3].X					= rect.X; 
			pts[3].Y					= rect.Y + rect.Height;

			GraphicsPath path			= new GraphicsPath( pts, types, FillMode.Alternate);
			PathGradientBrush grBrush	= new PathGradientBrush( path );
			grBrush.SurroundColors		= pColor;

			grBrush.CenterPoint			= pts[3];
			grBrush.CenterColor			= pColor[3];

			graphics.FillPath( grBrush, path);

			#endregion

            return true;
        }

        /// <summary>
        /// Saves all the graphics objects in current scene into a file
        /// </summary>
        /// <param name="strFileName">Name of the file</param>
        /// <returns>true if succeeds</returns>
        public bool	Save(String strFileName)
        {
            // Open file
            System.IO.FileStream fs = new FileStream(strFileName,System.IO.FileMode.Create);

            // construct a BinaryFormatter and use it to serialize the data to the stream
            BinaryFormatter formatter = new BinaryFormatter();
            // Objects are written back to back into one stream, with no count or header, and Open
            // relies on this by reading until the stream ends. FileMode.Create truncates an
            // existing file, and the finally block closes the stream even when serialization
            // throws.
            try
            {
                foreach (CRenderObj pObj in m_ListObjs)
                {
                    formatter.Serialize(fs , pObj);
                }
            }
            finally
            {
                fs.Close();
            }

            return true;
        }

        /// <summary>
        /// Open a file that contains serialized graphics objects and add them to the scene.
        /// </summary>
        /// <param name="strFileName">Name of the file</param>
        /// <returns>true if succeeds</returns>

        public bool	Open(String strFileName)
        {
            // FileMode.Open throws if the file does not exist.
            FileStream fs = new FileStream(strFileName,System.IO.FileMode.Open);
            BinaryFormatter  deserializer = new BinaryFormatter();
            // The binder set here is consulted for each type name stored in the stream.
            deserializer.Binder = new CSceneBinder();

            try
            {
                // Each Deserialize call consumes one object, so for a file written by Save the
                // loop ends exactly at the end of the stream.
                while (fs.Position < fs.Length)
                {
                    CRenderObj pObj = (CRenderObj)deserializer.Deserialize(fs);

                    // Objects are appended to the current list without clearing it first. They
                    // also skip the duplicate-name check and MakeReady call that AddObject
                    // performs, and the scene is not marked dirty.
                    m_ListObjs.Add(pObj);
                }
            }
            finally
            {
                fs.Close();
            }

            return true;
        }

        /// <summary>
        /// Saves data in memory into bitmap file format. 
        /// For supported formats, look at MSDN topic -- "Support for Multiple File Types"
        /// </summary>
        /// <param name="strFileName">Name of the graph</param>
        /// <returns>true if succeeds</returns>

        public bool SaveImage(String strFileName)
        {
            // Uses the lower-cased text after the last dot as the format key, so "chart.PNG" gives
            // "png". A name with no dot, or an extension not listed below, returns false without
            // writing anything.
            int delimitPos = strFileName.LastIndexOf('.');
            if (delimitPos == -1)
                return false;

            String extName = strFileName.Substring(delimitPos+1);
            extName = extName.ToLower();
            switch (extName)
            {
                case "tif":
                case "tiff":
                    // Writes the off-screen bitmap made by CreateDoubleBuffer, so the file holds
                    // the last frame CreateDrawing drew into it.
                    m_nMemoryBitmap.Save( strFileName, ImageFormat.Tiff);
                    break;
                case "png":
                    m_nMemoryBitmap.Save( strFileName, ImageFormat.Png);
                    break;
                case "bmp":
                    m_nMemoryBitmap.Save( strFileName, ImageFormat.Bmp);
                    break;
                case "emf":
                    m_nMemoryBitmap.Save( strFileName, ImageFormat.Emf);
                    break;
                case "jpg":
                case "jpeg":
                    m_nMemoryBitmap.Save( strFileName, ImageFormat.Jpeg);
                    break;
                case "gif":
                    m_nMemoryBitmap.Save( strFileName, ImageFormat.Gif);
                    break;
                default:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Remover all the objects in current scene
        /// </summary>

        public void Clear()
        {
            // Removes every object, including draw items, but leaves the axis limits and ranges as
            // they were. The dirty flag forces the next redraw.
            m_ListObjs.Clear();
            m_bDirty = true;
        }

        /// <summary>
        /// Calculates the total graph area, left, right, top and bottom axes rectangles, primary and secondary draw area and the rectangle of the legend
        /// </summary>
        /// <param name="eg">Graphics object</param>

        public void SetupGeom(Graphics eg, Rectangle rect)
        {

            // labelWidth is the horizontal axis's Width for the current settings. It serves both
            // as the height reserved under the data area for that axis and as the base of each
            // legend row height.
            int labelWidth							= m_nHAxis.Width(m_pSetting);
            double minX								= m_nHAxis.Minimum;
            double maxX								= m_nHAxis.Maximum;



            #region total calculation

            //first leave a space for main title
            m_nGeom.m_nTotal						= rect;
            // The title band starts as the full rectangle and is cut to the font height plus 2, or
            // to 2 pixels when there is no title. The remaining layout then starts below the band.
            m_nGeom.m_nMainTitle					= rect;

            if (m_strTitle.Length == 0)
                m_nGeom.m_nMainTitle.Height			= 2;
            else
                m_nGeom.m_nMainTitle.Height			= ((int)(m_pSetting.CurFont.GetHeight()))+2;

            //compute total graph area - select which corner ( left/ right/ top/ bottom) to fit
            rect.Y							        += m_nGeom.m_nMainTitle.Height;
            rect.Height							    -= m_nGeom.m_nMainTitle.Height;

            int customWidth							= 0;//width of legend
            int customHeight						= 0;//height of legend
            SizeF txtLength							= new SizeF();
            PointF pt								= new PointF( 0,0 );
            // Legend text is measured with m_pSetting.Graphics, the Graphics held by the settings,
            // not with the eg argument.
            IEnumerator it							= CurvesList.GetEnumerator();
            Graphics gs								= m_pSetting.Graphics;

            // Positions 2, 4 and 8 lay the legend out as a row measured by curve Name. Each curve
            // adds its text width plus 20, and 10 plus labelWidth is added at the end. For
            // example, names 40 and 60 pixels wide with labelWidth 12 give 60 + 80 + 22 = 162
            // pixels. The height still adds labelWidth + 5 per curve plus 5, which gives 39 here.
            switch (m_nGeom.LegendPos)
            {
                case 2:
                case 4:
                case 8:
                    {
                        while (it.MoveNext())
                        {
                            CPointSet pObj			= (CPointSet)it.Current;
                            String strT				= pObj.Name;
                            txtLength				= gs.MeasureString( strT, m_pSetting.CurFont, pt, StringFormat.GenericDefault);

                            customWidth				+= (int)(txtLength.Width + 15 + 5);
                            customHeight			+= (int)(labelWidth + 5);
                        }

                        customWidth					+= (int)(10 + labelWidth);
                        customHeight				+= 5;
                    }
                    break;

                // Positions 1, 3, 5 and 9 use a column. The width is the widest text, taken from
                // Description or from Name when Description is empty, plus 15, so widths of 40 and
                // 60 give 75. The height adds labelWidth + 5 per curve plus 5.
                case 1:
                case 3:
                case 5:
                case 9:
                    {
                        while (it.MoveNext())
                        {
                            CPointSet pObj			= (CPointSet)it.Current;
                            String str				= pObj.Description;
                            if ((str == null) || (str == ""))
                                str					= pObj.Name;

                            txtLength				= gs.MeasureString( str, m_pSetting.CurFont, pt, StringFormat.GenericDefault);

                            customWidth				= (int)(txtLength.Width > customWidth ? txtLength.Width : customWidth);

                            customHeight			+= (int)(labelWidth + 5);
                        }

                        customWidth					+= 15;
                        customHeight				+= 5;
                    }
                    break;

            }

            // Placement: 2 is top centered, 4 bottom centered, 1 on the left and 3 on the right,
            // and each of these shrinks the remaining plot rectangle. Positions 8 (top centered),
            // 9 (right, middle) and 5 (right, top) overlap the plot without shrinking it. Position
            // -1 gives an empty rectangle, and any other value, including 0, leaves the previous
            // legend rectangle.
            switch (m_nGeom.LegendPos)
            {
                case 2:
                    {
                        m_nGeom.m_nLegendRect.X		= rect.X + (rect.Width-customWidth)/2;
                        m_nGeom.m_nLegendRect.Width	= customWidth;
                        m_nGeom.m_nLegendRect.Y		= rect.Y;
                        m_nGeom.m_nLegendRect.Height= customHeight;

                        rect.Y						= m_nGeom.m_nLegendRect.Y + m_nGeom.m_nLegendRect.Height;
                        rect.Height					= rect.Height - customHeight;
                    }
                    break;

                case 8:
                    {
                        m_nGeom.m_nLegendRect.X		= rect.X + (rect.Width-customWidth)/2;
                        m_nGeom.m_nLegendRect.Width	= customWidth;
                        m_nGeom.m_nLegendRect.Y		= rect.Y;
                        m_nGeom.m_nLegendRect.Height= customHeight;
                    }
                    break;

                case 4:
                    {
                        m_nGeom.m_nLegendRect.X		= rect.X + (rect.Width-customWidth)/2;
                        m_nGeom.m_nLegendRect.Width	= customWidth;
                        m_nGeom.m_nLegendRect.Height= customHeight;
                        m_nGeom.m_nLegendRect.Y		= rect.Y + rect.Height - customHeight;

                        rect.Height					= rect.Height - customHeight;
                    }
                    break;

                case 9:
                    {
                        m_nGeom.m_nLegendRect.X		= rect.X + rect.Width - customWidth;
                        m_nGeom.m_nLegendRect.Width	= customWidth;
                        m_nGeom.m_nLegendRect.Y		= rect.Y + (rect.Height-customHeight)/2;
                        m_nGeom.m_nLegendRect.Height= customHeight;
                    }
                    break;

                case 1:
                    {
                        m_nGeom.m_nLegendRect.Width	= customWidth;
                        m_nGeom.m_nLegendRect.X		= rect.X;
                        m_nGeom.m_nLegendRect.Height= customHeight;
                        m_nGeom.m_nLegendRect.Y		= rect.Y + (rect.Height-customHeight)/2;

                        rect.X						= rect.X + customWidth;
                        rect.Width					-= customWidth;
                    }
                    break;

                case 3:
                    {
                        m_nGeom.m_nLegendRect.Width	= customWidth;
                        m_nGeom.m_nLegendRect.X		= rect.X + rect.Width - customWidth;
                        m_nGeom.m_nLegendRect.Y		= rect.Y + (rect.Height-customHeight)/2;
                        m_nGeom.m_nLegendRect.Height= customHeight;

                        rect.Width					-= customWidth;
                    }
                    break;

                case 5:
                    {
                        m_nGeom.m_nLegendRect.Width	= customWidth;
                        m_nGeom.m_nLegendRect.X		= rect.X + rect.Width - customWidth;
                        m_nGeom.m_nLegendRect.Y		= rect.Y;
                        m_nGeom.m_nLegendRect.Height= customHeight;
                    }
                    break;
                case -1:
                    {
                        m_nGeom.m_nLegendRect.X		= rect.X;
                        m_nGeom.m_nLegendRect.Width	= 0;
                        m_nGeom.m_nLegendRect.Y		= rect.Y;
                        m_nGeom.m_nLegendRect.Height= 0;
                    }
                    break;

            }
            // CellHeight matches the per-curve height added during measuring, so DrawLegend rows
            // fit the measured rectangle.
            m_nLegend.CellHeight					= labelWidth + 5;

            // The primary vertical axis takes its width from the left of the plot rectangle. The
            // world range is set first so that Width is computed for this axis's limits.
            if (m_bPrimaryAxis && m_nVAxis.Visible)
            {
                m_pSetting.SetWorld( minX, maxX, m_nVAxis.Minimum, m_nVAxis.Maximum );
                int width							= m_nVAxis.Width(m_pSetting);

                m_nGeom.m_nVAxisRect.X				= rect.X ;	
                m_nGeom.m_nVAxisRect.Y				= rect.Y ;	

                rect.X								+= width ;
                m_nGeom.m_nVAxisRect.Width			= width;
                rect.Width							-= width;
            }

            // The secondary axis takes its width from the right side, and its rectangle starts one
            // pixel past the shrunk plot rectangle.
            if (m_bSecondaryAxis && m_nVAxis2.Visible)
            {
                m_pSetting.SetWorld( minX, maxX, m_nVAxis2.Minimum, m_nVAxis2.Maximum );
                int width							= m_nVAxis2.Width(m_pSetting);
                m_nGeom.m_nDataRect.Width			-= width ;
                rect.Width							-= width ;

                m_nGeom.m_nVAxisRect2.Width			= width;
                m_nGeom.m_nVAxisRect2.X				= rect.Right + 1;	
                m_nGeom.m_nVAxisRect2.Y				= rect.Y ;	
            }

            m_nGeom.m_nDataRect.X					= rect.X ;
            m_nGeom.m_nDataRect.Y					= rect.Y ;
            m_nGeom.m_nDataRect.Width				= rect.Width ;

            // When the horizontal axis is visible, labelWidth pixels come off the bottom of the
            // data area, and the axis rectangle runs from the data bottom to the bottom of the
            // total area. When it is hidden, the axis rectangle gets zero height.
            if (m_nHAxis.Visible)
            {
                m_nGeom.m_nDataRect.Height			= rect.Height - labelWidth ;
                m_nGeom.m_nHAxisRect				= m_nGeom.m_nDataRect;
                m_nGeom.m_nHAxisRect.Y				= m_nGeom.m_nDataRect.Bottom;
                m_nGeom.m_nHAxisRect.Height			= m_nGeom.m_nTotal.Bottom - m_nGeom.m_nHAxisRect.Y;
            }
            else
            {
                m_nGeom.m_nDataRect.Y				= rect.Y;
                m_nGeom.m_nDataRect.Height			= rect.Height;

                m_nGeom.m_nHAxisRect				= m_nGeom.m_nDataRect;
                m_nGeom.m_nHAxisRect.Y				= m_nGeom.m_nDataRect.Bottom;
                m_nGeom.m_nHAxisRect.Height			= 0;
            }

            // Both vertical axis rectangles get the data height, so their extent lines up with the
            // plot area.
            int dataHeight							= m_nGeom.m_nDataRect.Height ;

            m_nGeom.m_nVAxisRect.Height				= dataHeight;
            m_nGeom.m_nVAxisRect2.Height			= dataHeight;

            m_nHAxis.SetLocation(m_nGeom.m_nHAxisRect );
            m_nVAxis.SetLocation(m_nGeom.m_nVAxisRect);
            m_nVAxis2.SetLocation(m_nGeom.m_nVAxisRect2);

            // A legend position of 0 leaves the legend location unchanged.
            if (m_nGeom.LegendPos != 0)
            {
                m_nLegend.Location = m_nGeom.m_nLegendRect;
            }
            m_pSetting.ViewArea = m_nGeom.m_nDataRect;

            #endregion total calculation

            return;
        }
        #endregion implementation

        #region double buffer implementation

        /// <summary>
        /// This overload ignores the Graphics argument and only forwards the size.
        /// </summary>
        protected bool CreateDoubleBuffer (Graphics eg, int width, int height)
        {
            return CreateDoubleBuffer(width, height);
        }

        protected bool CreateDoubleBuffer (int width, int height)
        {
            // A zero width or height keeps the current buffer untouched and reports false.
            if (width == 0 || height == 0)
                return false;

            // the same size keeps its buffer, drawn anew
            if (width == m_nGeom.m_nTotal.Width && height == m_nGeom.m_nTotal.Height && m_nMemoryBitmap != null)
            {
                m_bDirty				= true;
                return true;
            }

            // For any other size, the old bitmap and the Graphics that draws into it are disposed
            // before a new pair is made.
            if (m_nMemoryBitmap != null)
            {
                m_nMemoryBitmap.Dispose();
                m_nMemoryBitmap = null;
            }

            Graphics g					= m_pSetting.Graphics;
            if (g != null)
            {
                g.Dispose();
                g						= null;
            }
            // m_nTotal still holds the previous size at this point, because SetViewArea calls
            // SetupGeom only afterwards. For example, going from 400x300 to 500x300 creates a
            // 500x300 bitmap and a Graphics on it, and marks the scene dirty.
            if (width != m_nGeom.m_nTotal.Width ||
                height != m_nGeom.m_nTotal.Height)
            {
                m_nMemoryBitmap			= new Bitmap( width, height);
                g						= Graphics.FromImage(  m_nMemoryBitmap );

                m_pSetting.Graphics		= g;
                m_bDirty				= true;
            }

            return true;
        }
        #endregion double buffer implementation

        #region Scene rendering
        /// <summary>
        /// General componet that calculates the graph area, axes, and graphics that the user created. This pubic function can be called from third party application to show the entire graph area
        /// </summary>
        /// <param name="eg">Graphics object of the control</param>
        /// <param name="area">Destination area the graph is supposed to fit in - control area to draw</param>
        public void SetViewArea(Graphics eg, Rectangle area)
        {
            // For the same rectangle, the layout is redone only when something changed. A new
            // rectangle rebuilds the buffer first and then lays out, so SetupGeom measures text
            // with the new Graphics.
            if (area.Equals(m_nGeom.m_nTotal))
            {
                if (!m_bDirty)
                    return;

                SetupGeom(eg, area);
            }
            else
            {
                CreateDoubleBuffer( eg, area.Width, area.Height);
                SetupGeom( eg, area );
            }
        }

        /// <summary>
        /// Returns the graph properties of the graph user picked
        /// </summary>
        /// <param name="objName">String object of graph name that user picked</param>
        /// <returns>Property of the graph</returns>
        public CRenderProperty GetProperty(string objName)
        {
            // The first object with a matching name wins; returns null when no name matches.
            foreach (CRenderObj pObj in m_ListObjs)
            {
                if (pObj.Name == objName)
                    return pObj.Property;
            }

            return null;
        }

        /// <summary>
        /// Sets the graph properties of the graph user picked
        /// </summary>
        /// <param name="objName">String object of graph name that user picked</param>
        /// <param name="pProp">Property of the graph</param>

        public bool SetProperty(string objName, CRenderProperty pProp)
        {
            // Replaces the property of the first match without marking the scene dirty, and
            // returns false when no name matches.
            foreach (CRenderObj pObj in m_ListObjs)
            {
                if (pObj.Name == objName)
                {
                    pObj.Property = pProp;
                    return true;
                }
            }

            return false;
        }

        public void RenderScene(Graphics eg)
        {
            // Redraws the off-screen bitmap when needed, then copies its top-left region, the size
            // of the total area, to eg at 0,0, whatever the X and Y of the area given to
            // SetViewArea. When no bitmap exists nothing is copied; CreateDrawing then draws on eg
            // directly if the settings hold no Graphics.
            CreateDrawing(eg);
            if (m_nMemoryBitmap != null)
            {
                int scrWidth = m_nGeom.m_nTotal.Width;
                int scrHeight = m_nGeom.m_nTotal.Height;
                eg.DrawImage(m_nMemoryBitmap, 0, 0, new Rectangle(0, 0, scrWidth, scrHeight), GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Rejects null and any name already in the list, which keeps names unique for GetObject,
        /// GetProperty and SetProperty. MakeReady runs before insertion, and the dirty flag
        /// schedules a redraw.
        /// </summary>
        public bool AddObject(CRenderObj obj)
        {
            if (obj == null)
                return false;

            foreach(CRenderObj renderObj in m_ListObjs)
            {
                if (renderObj.Name == obj.Name)
                    return false;
            }

            obj.MakeReady();
            m_ListObjs.Add(obj);
            m_bDirty = true;

            return true;
        }

        #endregion Scene rendering

        #region internal implementation
        /// <summary>
        /// Decides whether a redraw is needed and, if so, draws the full scene. Object and axis
        /// Dirty flags are checked only while the scene flag is clear, and only the scene flag is
        /// cleared afterwards; object and axis flags are not reset here.
        /// </summary>
        private void CreateDrawing (Graphics eg)
        {
            //specify it's dirty if it's not drawn yet
            bool toDraw = false;

            if (m_bDirty || m_pSetting.Graphics == null)
            {
                toDraw = true;
            }
            else //specify it's dirty if one of the graph object is dirty - deleted or inserted etc.
            {
                foreach (CRenderObj pObj in m_ListObjs)
                {
                    if (pObj.Dirty)
                    {
                        m_bDirty = true;
                        break;
                    }
                }
                //specify it's dirty if axis got modified
                if (!m_bDirty)
                {
                    if (m_nHAxis.Dirty || m_nVAxis.Dirty || m_nVAxis2.Dirty)
                        m_bDirty = true;
                }
                //it it's dirty, redo the drawing
                if (m_bDirty)
                    toDraw = true;
            }
			// For any license type other than 1, types 0 and 2 show a message and skip drawing
			// when the last CalculateRange counted more than 2000 points. Type 0 also skips
			// drawing once the minute field of the current time exceeds the start time's minute
			// field by more than 10. The count comes from the previous CalculateRange, because the
			// range is recomputed only later in this method.
			if (CalteBexCtrl.LicenseType != 1)
			{
				if (CalteBexCtrl.LicenseType == 2 || CalteBexCtrl.LicenseType == 0)
				{
					if (totalNPoints > 2000)
					{
						System.Windows.Forms.MessageBox.Show("It is not allowed by demo license.","Invalid license!");
						toDraw = false;
					}
				}
				if (CalteBexCtrl.LicenseType == 0)
				{
					if (System.DateTime.Now.Minute - CalteBexCtrl.StartTime.Minute > 10)
					{
						System.Windows.Forms.MessageBox.Show("Please restart to try it again.","Trial version expired!");
						toDraw = false;
					}
				}
			}
			if (toDraw)
            {
				#region Redraw
                // The settings' Graphics is used when present, so the frame is drawn off screen
                // and reaches the screen through RenderScene; otherwise eg is drawn on directly.
                Graphics g = m_pSetting.Graphics;//this graphics might be for memory bit map
                if (g == null)//or for screen
                    g = eg;

                //Erase the back ground
                g.ResetClip();
                // The clip is reset first so that the background covers the whole surface, not
                // just the data area clipped in the previous frame.
                DrawBackGround( g);

                // In range mode, auto-scaled limits are recomputed from the data and stored in
                // zoom slot 0, and the layout is redone for the new limits.
                if (m_pSetting.IsMode((uint)DrawingMode.BY_RANGE_SET))
                {
                    //calculate min and max x and y values of all curves
                    CalculateRange();

                    m_Zoom[0].m_nXmin = hAxis.Minimum; 
                    m_Zoom[0].m_nXmax = hAxis.Maximum; 
                    m_Zoom[0].m_nYmin = vAxis.Minimum; 
                    m_Zoom[0].m_nYmax = vAxis.Maximum; 
                    m_Zoom[0].m_nYmin2 = vAxis2.Minimum; 
                    m_Zoom[0].m_nYmax2 = vAxis2.Maximum; 

                    //calculate the geometry of each axes, graph area etc.
                    SetupGeom( g, m_nGeom.m_nTotal );
                    m_nZoomFactor = 1.0F;
                }

                // The title is centered horizontally in the title band, one pixel below its top.
                if (m_strTitle.Length > 0)
                {
                    SolidBrush textBr			= new SolidBrush( m_pSetting.FontColor );
                    StringFormat stringF		= new StringFormat();
                    stringF.Alignment			= StringAlignment.Center;
                    Point pt					= new Point();
                    pt.X						= m_nGeom.m_nMainTitle.X + m_nGeom.m_nMainTitle.Width/2 ;
                    pt.Y						= m_nGeom.m_nMainTitle.Y + 1;
                    g.DrawString( m_strTitle, m_pSetting.CurFont, textBr, pt, stringF);
                }

                // Horizontal limits are read after the range update, so the axes and curves drawn
                // below all use the same x span.
                double minX							= m_nHAxis.Minimum;
                double maxX							= m_nHAxis.Maximum;

                //give the horizontal axis properties to render setting so that it can be passed to curves and draw items to convert to screen coordinates correctly
                m_pSetting.HAxis					= m_nHAxis;

                //set whether Horizontal axis LogScale is On
                if (m_nHAxis.LogScale)
                    m_pSetting.AddMode((uint)DrawingMode.BY_LOG_X);
                else
                    m_pSetting.ClearMode((uint)DrawingMode.BY_LOG_X);

                //whether Horizontal axis Reverse is On
                if (m_nHAxis.Reverse)
                    m_pSetting.AddMode((uint)DrawingMode.BY_REVERSE_X);
                else
                    m_pSetting.ClearMode((uint)DrawingMode.BY_REVERSE_X);

                // n counts the vertical axes drawn. When neither axis is drawn, the world is still
                // set from the primary axis, so the horizontal axis and the curves have a y range
                // to work with.
                int n									= 0 ;

                //set min max values of secondary and primary vertical axis, set the rectangle of the secondary axis and draw the axis
                if (m_bSecondaryAxis)
                {
                    // Each vertical axis sets the world y range and the log and reverse bits
                    // before drawing, because these mode bits live in the shared settings and
                    // persist between calls.
                    if (m_nVAxis2.Visible )
                    {
                        m_pSetting.SetWorld( minX, maxX, m_nVAxis2.Minimum, m_nVAxis2.Maximum);
                        m_pSetting.VAxis			= m_nVAxis2;
                        if (m_nVAxis2.LogScale)
                            m_pSetting.AddMode((uint)DrawingMode.BY_LOG_Y);
                        else
                            m_pSetting.ClearMode((uint)DrawingMode.BY_LOG_Y);

                        if (m_nVAxis2.Reverse)
                            m_pSetting.AddMode((uint)DrawingMode.BY_REVERSE_Y);
                        else
                            m_pSetting.ClearMode((uint)DrawingMode.BY_REVERSE_Y);

                        m_nVAxis2.Draw( m_pSetting );
                        n						+= 1;
                    }
                }

                if (m_bPrimaryAxis)
                {
                    if (m_nVAxis.Visible )
                    {
                        m_pSetting.SetWorld(minX, maxX, m_nVAxis.Minimum, m_nVAxis.Maximum);
                        m_pSetting.VAxis			= m_nVAxis;
                        if (m_nVAxis.LogScale)
                            m_pSetting.AddMode((uint)DrawingMode.BY_LOG_Y);
                        else
                            m_pSetting.ClearMode((uint)DrawingMode.BY_LOG_Y);

                        if (m_nVAxis.Reverse)
                            m_pSetting.AddMode((uint)DrawingMode.BY_REVERSE_Y);
                        else
                            m_pSetting.ClearMode((uint)DrawingMode.BY_REVERSE_Y);

                        m_nVAxis.Draw( m_pSetting );
                        n						+= 1;
                    }
                }

                if (n == 0)
                {
                    m_pSetting.SetWorld( minX, maxX, m_nVAxis.Minimum, m_nVAxis.Maximum );
                }

                // The horizontal axis is drawn with the world y range and VAxis left by the last
                // vertical axis handled, which is the primary axis when both are shown.
                if (m_nHAxis.Visible )
                {
                    m_nHAxis.Draw( m_pSetting );
                }

                // Hands the settings the number of exact CPointSet curves and an index reset to 0
                // before any curve draws.
                m_pSetting.CurvesForBar					= CurvesList.Count;
                m_pSetting.CurveIndex					= 0;

                //redefine min max boundaries as horizontal first then secondary vertical axis if secondary axis is visible
                if (m_bSecondaryAxis)
                {
                    // Set clip rectangle to whole data area
                    g.SetClip(m_nGeom.m_nDataRect);

                    // Secondary-axis curves are drawn first, clipped to the data area, with the
                    // log bit taken from the secondary axis.
                    if (m_nVAxis2.LogScale)
                        m_pSetting.AddMode((uint)DrawingMode.BY_LOG_Y);
                    else
                        m_pSetting.ClearMode((uint)DrawingMode.BY_LOG_Y);

                    m_pSetting.SetWorld( minX, maxX, m_nVAxis2.Minimum,
                                m_nVAxis2.Maximum);
                    // Every exact CPointSet, whichever axis it belongs to, has its line style
                    // rewritten on each redraw: bar-to-zero in bar mode and solid in the other
                    // three modes. A line style set by a caller therefore does not survive a
                    // redraw. A Mode outside these four draws no objects in this pass.
                    switch (m_pSetting.Mode)
                    {
                        case CRenderSetting.modeBar : 
                            // draw each bars are drawn in a group layout. 
                        {
                            foreach (CRenderObj pObj in m_ListObjs)
                            {
                                if (pObj.GetType() == typeof(CPointSet))
                                {
                                    CCurveProperty pProp		= (CCurveProperty)((CPointSet)pObj).Property;
                                    pProp.LineStyle = (DashStyle)BYLineType.BY_LINE_BARTOZERO;
                                }

                                // Only objects in secondary-axis mode are drawn here, and the
                                // primary pass below draws the rest, so each object is drawn once.
                                if (pObj.Property.IsMode((uint)CurveMode.BY_XYAXIS_SECONDARY))
                                {
                                    pObj.Draw(m_pSetting);
                                }
                            }
                        }
                            break;

                        case CRenderSetting.modeNormal :
                        case CRenderSetting.modeCrossSection :
                        case CRenderSetting.modeDistribution : // draw the graphic on secondary Y axis
                        {
                            foreach (CRenderObj pObj in m_ListObjs)
                            {
                                if (pObj.GetType() == typeof(CPointSet))
                                {
                                    CCurveProperty pProp		= (CCurveProperty)((CPointSet)pObj).Property;
                                    pProp.LineStyle				= DashStyle.Solid;
                                }

                                if (pObj.Property.IsMode((uint)CurveMode.BY_XYAXIS_SECONDARY))
                                {
                                    pObj.Draw( m_pSetting );
                                }
                            }
                        }
                            break;
                    }
                }

                // The primary pass repeats the same steps against the primary axis, so primary
                // curves paint over secondary ones.
                if (m_bPrimaryAxis)
                {
                    //set clip rect to whole data area
                    g.SetClip(m_nGeom.m_nDataRect);

                    if (m_nVAxis.LogScale)
                        m_pSetting.AddMode((uint)DrawingMode.BY_LOG_Y);
                    else
                        m_pSetting.ClearMode((uint)DrawingMode.BY_LOG_Y);

                    if (m_nVAxis.Reverse)
                        m_pSetting.AddMode((uint)DrawingMode.BY_REVERSE_Y);
                    else
                        m_pSetting.ClearMode((uint)DrawingMode.BY_REVERSE_Y);

                    m_pSetting.SetWorld( minX, maxX, m_nVAxis.Minimum, m_nVAxis.Maximum );

                    switch (m_pSetting.Mode)
                    {
                        case CRenderSetting.modeBar : 
                            //the curve and bar are drawn in group layout
                        {
                            foreach (CRenderObj pObj in m_ListObjs)
                            {
                                if (pObj.GetType() == typeof(CPointSet))
                                {
                                    CCurveProperty pProp		= (CCurveProperty)((CPointSet)pObj).Property;
                                    pProp.LineStyle				= (DashStyle)BYLineType.BY_LINE_BARTOZERO;
                                }
                                if (!(pObj.Property.IsMode((uint)CurveMode.BY_XYAXIS_SECONDARY)))
                                {
                                    pObj.Draw(m_pSetting);
                                }
                            }
                        }
                            break;

                        case CRenderSetting.modeNormal :
                        case CRenderSetting.modeCrossSection :
                        case CRenderSetting.modeDistribution : // draw the graphic on primary Y axis
                        {
                            foreach (CRenderObj pObj in m_ListObjs)
                            {
                                if (pObj.GetType() == typeof(CPointSet))
                                {
                                    CCurveProperty pProp		= (CCurveProperty)((CPointSet)pObj).Property;
                                    pProp.LineStyle				= DashStyle.Solid;
                                }

                                if (!(pObj.Property.IsMode((uint)CurveMode.BY_XYAXIS_SECONDARY)))
                                {
                                    pObj.Draw( m_pSetting );
                                }
                            }
                        }
                            break;
                    }
                }

                //the clip rectangle is the whole graph region
                DrawGrid(g, m_nGeom.m_nDataRect );

                // The grid is drawn just before this, after the curves, so grid lines lie on top
                // of them. The legend is drawn with the clip reset because its rectangle can lie
                // outside the data area. Position -1 hides it, and it is also skipped when there
                // are no curves and no user lines.
                if (m_nGeom.LegendPos != -1)
                {
                    if (CurvesList.Count != 0 || m_ListLine.Count != 0)
                    {
                        g.ResetClip();
                        DrawLegend( g, m_nLegend.Location );
                    }
                }

                // Clearing the flag makes the next CreateDrawing skip the redraw unless something
                // marks a change first.
                m_bDirty						= false;

                //draw picking cursor
                if (m_pSetting.IsMode((uint)DrawingMode.BY_ALLOW_PICK) &&
                    m_nCurCursor != CursorType.BY_CURSOR_NONE)
                {
                    // The cursor is drawn last and clipped to the whole widget, so its readout can
                    // use the title band.
                    g.SetClip(m_nGeom.m_nTotal);
                    CursorUpdate(g);
                    UpdateCursorValue(g, m_pCursor);
                }
				#endregion
            }
        }
        #endregion internal implementation

        #region help functions

        /// <summary>
        /// Maps an axis index to an axis: 0 gives the prime axis, -1 gives the prime axis when
        /// primary data exists and the secondary axis otherwise, and any other value gives the
        /// secondary axis.
        /// </summary>
        internal  CAxis InternalGetAxis(int axisIndex)
        {
            switch (axisIndex)
            {
                case 0 : // primary axis
                    return GetPrimeAxis();
                case -1 :
                    if (m_bPrimaryAxis)
                        return GetPrimeAxis();
                    else 
                        return m_nVAxis2;
            }

            return m_nVAxis2;
        }

        /// <summary>
        /// When YasX is set, the prime axis is the horizontal one.
        /// </summary>
        private CAxis GetPrimeAxis()
        {
            if (m_pSetting.YasX)
            {
                return m_nHAxis;
            }

            return m_nVAxis;
        }

        /// <summary>
        /// Converts the cursor's world point to screen coordinates and draws cursor lines across
        /// the data rectangle. A coordinate equal to BYUNDEFINEDFLOAT means no cursor is set, and
        /// nothing is drawn.
        /// </summary>
        private void CursorUpdate(Graphics gs)
        {
            Point pt						= new Point();

            if (m_pSetting.YasX)
            {
                // With YasX, the screen coordinates are stored swapped, and a single horizontal
                // line is drawn at the point's screen Y whatever the cursor type.
                if (m_pCursor.CursorPoint.Y != BYConstants.BYUNDEFINEDFLOAT)
                {
                    m_pSetting.World2Screen( m_pCursor.CursorPoint, ref pt);
                    m_pCursor.m_nCursorS.X			= pt.Y ;
                    m_pCursor.m_nCursorS.Y			= pt.X ;
                    gs.DrawLine(m_pCursorPen, m_nGeom.m_nDataRect.X,
                        m_pCursor.m_nCursorS.X, m_nGeom.m_nDataRect.Right, m_pCursor.m_nCursorS.X);
                }
            }
            else
            {
                if (m_pCursor.CursorPoint.X != BYConstants.BYUNDEFINEDFLOAT)
                {
                    m_pSetting.World2Screen(m_pCursor.CursorPoint, ref pt);
                    m_pCursor.m_nCursorS.X			= pt.X;
                    m_pCursor.m_nCursorS.Y			= pt.Y;

                    // A point cursor draws no line here, a vertical-line cursor spans the data
                    // height, and a cross adds a horizontal line across the data width.
                    switch (m_nCurCursor)
                    {
                        case CursorType.BY_CURSOR_POINT:
                            break;
                        case CursorType.BY_CURSOR_VLINE :
                            gs.DrawLine(m_pCursorPen, m_pCursor.m_nCursorS.X, m_nGeom.m_nDataRect.Y,
                                m_pCursor.m_nCursorS.X, m_nGeom.m_nDataRect.Bottom);
                            break;
                        case CursorType.BY_CURSOR_CROSS :
                            gs.DrawLine(m_pCursorPen, m_pCursor.m_nCursorS.X, m_nGeom.m_nDataRect.Y,
                                m_pCursor.m_nCursorS.X, m_nGeom.m_nDataRect.Bottom);
                            gs.DrawLine(m_pCursorPen, m_nGeom.m_nDataRect.X,
                                m_pCursor.m_nCursorS.Y, m_nGeom.m_nDataRect.Right, m_pCursor.m_nCursorS.Y);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the cursor readout in the title area. While a curve is picked it shows move
        /// deltas; with a cross cursor it shows the x value and the y values at that x.
        /// </summary>
        internal void UpdateCursorValue(Graphics gs, CCursor pHint)
        {
            if (!m_pSetting.IsMode((uint)DrawingMode.BY_ALLOW_PICK))
                return;

            String text;
            String xValue									= "";
            String yValue									= "";
            String mText									= "";

            // Calc position of where to draw the cursor data (upper right corner)
            PointF wp										= new PointF( 0,0 );
            Rectangle rTxt									= new Rectangle();
            SizeF txtLength;			
            double val;
            double maxY										= 0.0;
            Font curFont									= m_pSetting.CurFont;
            SizeF txtSize;
            // rTxt is a single text line aligned to the bottom of the title band, and the move
            // message is placed relative to it.
            rTxt.Width										= m_nGeom.m_nMainTitle.Width;
            rTxt.Height										= curFont.Height;
            rTxt.Y											= m_nGeom.m_nMainTitle.Bottom - rTxt.Height;
            rTxt.X											= m_nGeom.m_nMainTitle.X;

            #region pickingon curve
            switch(m_nPickingMode)
            {
                case pickingFlags.pickingCurve:
                    if (m_pCursor.m_pCur != null)
                    {
                        // The deltas compare the curve's current start x and first y with the
                        // saved values. For example, a start of 12 with 10 saved gives delx= 2.
                        xValue							= (m_pCursor.m_pCur.StartValue - m_nSavedStartValue).ToString();
                        yValue							= (m_pCursor.m_pCur.Y[0] - m_nSavedYValue).ToString();
                        mText							= "moved delx= " + xValue + " dely=" + yValue;
                    }
                    break;
                case pickingFlags.pickingFitLine:
                    break;
                default:
                    switch (m_nCurCursor)
                    {
                        case CursorType.BY_CURSOR_CROSS : //cursor with intersection
                        {
                            // If any exact CPointSet is not a simple curve, the per-curve values
                            // are replaced by a single x and y readout taken from the cursor
                            // point.
                            bool bSimple			= true;
                            val						= m_pCursor.CursorPoint.X;

                            foreach (CRenderObj pObj in m_ListObjs)
                            {
                                if (pObj.GetType() == typeof(CPointSet))
                                {
                                    CPointSet			pc			= (CPointSet)pObj;
                                    if (!pc.IsSimpleCurve())
                                    {
                                        bSimple		= false;
                                        break;
                                    }
                                }
                            }

                            StringFormat form				= new StringFormat();
                            form.Alignment					= StringAlignment.Near;
                            // LineAlignment Far puts the bottom of the text at wp, which is one
                            // font height below the top of the title band.
                            form.LineAlignment				= StringAlignment.Far;

                            wp.X							= m_nGeom.m_nDataRect.Left;
                            wp.Y							= m_nGeom.m_nMainTitle.Y + curFont.GetHeight(gs);

				
                            SolidBrush textBr				= new SolidBrush(m_pSetting.FGColor);
                            text							= "x=" + Utilities.strFormat(m_pCursor.CursorPoint.X);

                            if (bSimple)
                            {
                                gs.DrawString(text, curFont, textBr, wp, form);

                                txtSize						= gs.MeasureString(text, curFont);
                                wp.X						+= (int)txtSize.Width;

                                // Each curve that can supply a y at the cursor x appends that
                                // value, in its own color and to 6 significant digits, to the
                                // right of the previous text. Curves that cannot supply a value
                                // are skipped.
                                foreach (CRenderObj pObj in m_ListObjs)
                                {
                                    if (pObj.GetType() == typeof(CPointSet))
                                    {
                                        CPointSet pc		= (CPointSet)pObj;
                                        if (pObj.GetType() == typeof(CPointSet) &&
                                            pc.GetYFromX(val, ref maxY))
                                        {
                                            CCurveProperty pProp = (CCurveProperty)pc.Property;
                                            curFont			= m_pSetting.CurFont;
                                            textBr			= new SolidBrush(pProp.CurColor);
                                            text			= " " + maxY.ToString("g6");
                                            gs.DrawString(text, curFont, textBr, wp, form);
                                            txtSize			= gs.MeasureString(text, curFont);
                                            wp.X			+= (int)txtSize.Width;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                text						+= " y=" + m_pCursor.CursorPoint.Y.ToString("g6");
                                gs.DrawString(text, curFont, textBr, wp, form);
                            }

                        }
                            break;
                    }
                    break;
            }
            #endregion pickingon curve

            // The move message goes one measured text height below rTxt.Y, and mText is emptied
            // after drawing.
            if (mText != null && mText != "")
            {
                SolidBrush textBr					= new SolidBrush(m_pSetting.FontColor);
                wp.X								= rTxt.X;

                txtLength							= gs.MeasureString(mText, curFont, wp, StringFormat.GenericDefault);
                wp.Y								= rTxt.Y + txtLength.Height;

                gs.DrawString(mText, curFont, textBr, wp, StringFormat.GenericDefault);
                mText								= "";
            }
        }

        /// <summary>
        /// Draws grid lines inside rect for the horizontal, primary vertical and secondary vertical
        /// axes. In each grid's mode, bit 0x02 requests minor lines and bit 0x01 major lines. Ticks
        /// are walked with the axis's first and next tick methods until BYUNDEFINEDDOUBLE, and
        /// ticks equal to the axis minimum or maximum are skipped, since they sit on the data
        /// rectangle's edges.
        /// </summary>
        private bool DrawGrid(Graphics gs, Rectangle rect)
        {
            Point pt1							= new Point();
            Point pt2							= new Point();

            //Primary horizantal axis
            CGrid pGrid						= m_nHAxis.Grid;
            double min1							= m_nHAxis.Minimum;
            double max1							= m_nHAxis.Maximum;
            if (pGrid != null && (pGrid.m_nMode & 0x02) > 0)
            {
                Color gridColor					= pGrid.MinorGridLineColor;
                DashStyle gridStyle				= pGrid.MinorGridLineStyle;
                Pen gpen						= new Pen(gridColor, pGrid.MinorGridLineWidth);
                gpen.DashStyle					= gridStyle;

                double f						= m_nHAxis.GetFirstMinorTick();
                pt1.Y							= rect.Y;
                pt2.Y							= rect.Bottom;

                while (f != BYConstants.BYUNDEFINEDDOUBLE)
                {
                    if (f != min1&& f != max1)
                    {
                        // Lines for horizontal-axis ticks run the full data height at the tick's
                        // screen x.
                        pt1.X					= pt2.X = m_nHAxis.WorldToScreen(f);

                        gs.DrawLine(gpen, pt1, pt2);
                    }

                    f						= m_nHAxis.GetNextMinorTick();
                }
            }

            if (pGrid != null && (pGrid.m_nMode & 0x01) > 0)
            {
                Color gridColor					= pGrid.MajorGridLineColor;
                DashStyle gridStyle				= pGrid.MajorGridLineStyle;
                Pen gpen						= new Pen(gridColor, pGrid.MajorGridLineWidth);
                gpen.DashStyle					= gridStyle;
                double f						= m_nHAxis.GetFirstTick();
                pt1.Y							= rect.Y;
                pt2.Y							= rect.Bottom;
                while (f != BYConstants.BYUNDEFINEDDOUBLE)
                {
                    if (f != min1 && f != max1)
                    {
                        pt1.X					= pt2.X = m_nHAxis.WorldToScreen(f);

                        gs.DrawLine(gpen, pt1, pt2);
                    }

                    f						= m_nHAxis.GetNextTick();
                }
            }

            //for primary vertical axis
            pGrid								= m_nVAxis.Grid;
            min1								= m_nVAxis.Minimum;
            max1								= m_nVAxis.Maximum;
            // Of all the grid groups, only this primary minor grid also requires primary data to
            // be present.
            if (m_bPrimaryAxis && pGrid != null && (pGrid.m_nMode & 0x02) > 0)
            {
                Color gridColor					= pGrid.MinorGridLineColor;
                DashStyle gridStyle				= pGrid.MinorGridLineStyle;
                Pen gpen						= new Pen(gridColor, pGrid.MinorGridLineWidth);
                gpen.DashStyle					= gridStyle;

                double f						= m_nVAxis.GetFirstMinorTick();
                pt1.X							= rect.X;
                pt2.X							= rect.Right;

                while (f != BYConstants.BYUNDEFINEDDOUBLE)
                {
                    // A minor tick at exactly 0 is drawn only when HAxisPos is 0, even when 0 is
                    // not an axis limit.
                    if (f == 0.0)
                    {
                        if (m_nHAxisPos == 0)
                        {
                            int n				= m_nVAxis.WorldToScreen(f);
                            pt2.Y = pt1.Y = n;
                            gs.DrawLine(gpen, pt1, pt2);
                        }
                    }
                    else if (f != min1 && f != max1)
                    {
                        int n					= m_nVAxis.WorldToScreen(f);
                        pt2.Y = pt1.Y			= n;

                        gs.DrawLine(gpen, pt1, pt2);
                    }

                    f						= m_nVAxis.GetNextMinorTick();
                }
            }

            if (pGrid != null && (pGrid.m_nMode & 0x01) > 0)
            {
                Color gridColor					= pGrid.MajorGridLineColor;
                DashStyle gridStyle				= pGrid.MajorGridLineStyle;
                Pen gpen						= new Pen(gridColor, pGrid.MajorGridLineWidth);
                gpen.DashStyle					= gridStyle;

                double f						= m_nVAxis.GetFirstTick();
                pt1.X							= rect.X;
                pt2.X							= rect.Right;

                while (f != BYConstants.BYUNDEFINEDDOUBLE)
                {
                    if (f != min1 && f != max1)
                    {
                        pt1.Y = pt2.Y			= m_nVAxis.WorldToScreen(f);

                        gs.DrawLine(gpen, pt1, pt2);
                    }

                    f						= m_nVAxis.GetNextTick();
                }
            }

            //for 2ary vertical axis
            pGrid								= m_nVAxis2.Grid;
            min1								= m_nVAxis2.Minimum;
            max1								= m_nVAxis2.Maximum;
            // Secondary grids are drawn whenever their mode requests them, whether or not
            // secondary data is present.
            if (pGrid != null && (pGrid.m_nMode & 0x02) > 0)
            {
                Color gridColor					= pGrid.MinorGridLineColor;
                DashStyle gridStyle				= pGrid.MinorGridLineStyle;
                Pen gpen						= new Pen(gridColor, pGrid.MinorGridLineWidth);
                gpen.DashStyle					= gridStyle;

                double f						= m_nVAxis2.GetFirstMinorTick();
                pt1.X							= rect.X;
                pt2.X							= rect.Right;
                while (f != BYConstants.BYUNDEFINEDDOUBLE)
                {
                    if (f != min1 && f != max1)
                    {
                        pt1.Y = pt2.Y			= m_nVAxis2.WorldToScreen(f);

                        gs.DrawLine(gpen, pt1, pt2);
                    }

                    f						= m_nVAxis2.GetNextMinorTick();
                }
            }

            if (pGrid != null && (pGrid.m_nMode & 0x01) > 0)
            {
                Color gridColor					= pGrid.MajorGridLineColor;
                DashStyle gridStyle				= pGrid.MajorGridLineStyle;
                Pen gpen						= new Pen(gridColor, pGrid.MajorGridLineWidth);
                gpen.DashStyle					= gridStyle;

                double f						= m_nVAxis2.GetFirstTick();
                pt1.X							= rect.X;
                pt2.X							= rect.Right;

                while (f != BYConstants.BYUNDEFINEDDOUBLE)
                {
                    if (f != min1 && f != max1)
                    {
                        pt1.Y = pt2.Y			= m_nVAxis2.WorldToScreen(f);

                        gs.DrawLine(gpen, pt1, pt2);
                    }

                    f						= m_nVAxis2.GetNextTick();
                }
            }

            return true;
        }

        /// <summary>
        /// Frames the legend rectangle and lets each curve draw its own entry, one cell per curve
        /// going down. The legend's item list is rebuilt so it lists the curves in display order.
        /// </summary>
        private void DrawLegend(Graphics gs, Rectangle rect)
        {
            Point pt					= new Point();
            int nOffset					= 0;
            bool bHorizontal			= true;

            Pen		pen					= new Pen( m_pSetting.FGColor );
            m_nLegend.m_ListObjs.Clear();

            gs.DrawRectangle(pen, rect);

            int cell					= m_nLegend.CellHeight;

            Rectangle rcE				= rect;

            if (bHorizontal)
            {
                rcE.Height				= cell;

                IEnumerator it			= CurvesList.GetEnumerator();
				while(it.MoveNext())
                {
                    CPointSet pc		= (CPointSet)it.Current;
                    LegendItem item		= new LegendItem();
                    item.m_pObj			= pc;
                    item.m_nPosition	= rcE;
                    item.m_nPosition.Width = nOffset;

                    m_nLegend.m_ListObjs.Add(item);
                    // rcE is passed by ref, so the curve may adjust it before the offset moves it
                    // down one cell.
                    pc.DrawLegend (m_pSetting, ref rcE);
                    rcE.Offset(0, cell);
                }
                return;
            }

            IEnumerator it2			= CurvesList.GetEnumerator();
            while(it2.MoveNext())
            {
                CPointSet pc			= (CPointSet)it2.Current;
                pc.DrawLegend(m_pSetting, ref rect);
                rect.Offset(0, cell);
            }
        }

        #endregion help functions

        #region remove items

        /// <summary>
        /// Removes all objects of one exact type: 1 removes draw items and 2 removes point-set
        /// curves, while 3 and any other value remove nothing. Matches are collected first and
        /// removed afterwards, because changing an ArrayList while enumerating it makes the
        /// enumerator throw. The dirty flag is not set here.
        /// </summary>
        internal bool RemoveAllItems(long byType)
        {
            switch (byType)
            {
                case 1 : // marker
                {
                    // Remove the markers
                    ArrayList li				= new ArrayList();
                    IEnumerator enumMap			= Objects.GetEnumerator();
                    while(enumMap.MoveNext())
                    {
                        if (typeof(CDrawItem) == enumMap.Current.GetType())
                            li.Add(enumMap.Current);
                    }
                    enumMap						= li.GetEnumerator();
                    while(enumMap.MoveNext())
                    {
                        Objects.Remove(enumMap.Current);
                    }
                }
                    break;

                case 2 : // curve
                {
                    if (Objects.Count == 0)
                        return true;

                    // Remove all curves
                    ArrayList li				= new ArrayList();
                    IEnumerator enumMap			= Objects.GetEnumerator();
                    while(enumMap.MoveNext())
                    {
                        if (typeof(CPointSet) == enumMap.Current.GetType())
                            li.Add(enumMap.Current);
                    }
                    enumMap						= li.GetEnumerator();
                    while(enumMap.MoveNext())
                    {
                        Objects.Remove(enumMap.Current);
                    }
                }
                    break;

                case 3 : // between
                    break;
            }
            return true;
        }

        #endregion remove items

        /// <summary>
        /// Imports a .csv or .txt file without a dialog, replacing the existing curves. Every
        /// column becomes an evenly spaced curve, with no x column and no column selection. All
        /// axes switch to auto-scale with 5 small ticks and an empty format, and range mode is
        /// turned on for the next draw. Other extensions change nothing.
        /// </summary>
        internal bool WebImport(string fileName)
        {
            bool b										= false;

            String strPath								= fileName;
            String strDir, strBase, strExt;
            Utilities.ParsePath(strPath, out strDir, out strBase, out strExt);
            strExt = strExt.ToLower();

            if (strExt == "csv" || strExt == "txt")
            {
                RemoveAllItems(2);
                RemoveAllItems(3);
                RenderSetting.AddMode((uint)DrawingMode.BY_RANGE_SET);

                if (BackGroundStyle == 0)
                    BackGroundStyle = 1;

                vAxis.Format = "";
                vAxis2.Format = "";
                hAxis.Format = "";
                hAxis.AutoScale = true;
                hAxis.SmallTick = 5;
                vAxis.AutoScale = true;
                vAxis.SmallTick = 5;
                vAxis2.AutoScale = true;
                vAxis2.SmallTick = 5;

                ArrayList yCol = new ArrayList();
                InternalImportData(strPath, 0, -1, yCol);
                m_nZoomLevel = 0;
            }

            return b;
        }

        /// <summary>
        /// Import data stores in a file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        internal bool InternalImport(string fileName)
        {
            // Performs the same reset as WebImport, but the dialog chooses the first row, the x
            // column and the y columns. Existing curves are removed only when the user asks for a
            // new graph; otherwise the imported curves are appended after the current ones. If the
            // dialog is not confirmed with OK, nothing changes.
            bool b										= false;

            String strPath								= fileName;
            String strDir, strBase, strExt;
            Utilities.ParsePath(strPath, out strDir, out strBase, out strExt);
            strExt = strExt.ToLower();

            if (strExt == "csv"||strExt == "txt")
            {
                ImportDlg dlg						= new ImportDlg();
                // -1 is the value InternalImportData treats as "no x column".
                dlg.m_nXCol							= -1;
                dlg.m_strFileName					= strPath;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    if (dlg.m_bNewGraph)
                    {
                        RemoveAllItems(2);
                        RemoveAllItems(3);
                    }
                    
                    RenderSetting.AddMode((uint)DrawingMode.BY_RANGE_SET);

                    if (BackGroundStyle == 0)
                        BackGroundStyle = 1;

                    vAxis.Format = "";
                    vAxis2.Format = "";
                    hAxis.Format = "";
                    hAxis.AutoScale = true;
                    hAxis.SmallTick = 5;
                    vAxis.AutoScale = true;
                    vAxis.SmallTick = 5;
                    vAxis2.AutoScale = true;
                    vAxis2.SmallTick = 5;

                    InternalImportData(strPath, dlg.m_nFirstRow, dlg.m_nXCol, dlg.m_pYCol);
                    m_nZoomLevel = 0;
                }
            }

            return b;
        }

        /// <summary>
        /// Import data stored in a text file
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="headerRow"></param>
        /// <param name="xColumnIndex"></param>
        /// <param name="pYCol"></param>
        /// <returns></returns>
        private bool InternalImportData(String fileName, long headerRow, long xColumnIndex, ArrayList pYCol)
        {
            // Reads a delimited text file in three passes over one stream. The first pass finds
            // the label line, the second counts the data rows, and the third parses each row into
            // one double array per column, after which the columns become curves. headerRow lines
            // are skipped first, an xColumnIndex of -1 gives evenly spaced curves, and a non-empty
            // pYCol lists the column indexes to plot.
            String strLine;
            String strLineNum;
            String strComment						= null;
            Char cType;
            bool bOkay								= true;
            int i;
            int j									= 0;
            CPointSet pCurves						= new CPointSet();

            // FileShare.None refuses to share the file with other opens while it is being parsed.
            FileStream fl							= new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
            StreamReader sr							= new StreamReader(fl);
            // pos counts the lines consumed, so the data pass can skip exactly that many after
            // rewinding.
            long pos								= 0;//lines read before the data
            strLine									= sr.ReadLine();
            if (strLine != null)
                pos++;

            if (headerRow >= 0)
            {
                // Each skipped header line is remembered in strComment, and after the loop strLine
                // is the first line following them.
                for (j = 0; j < headerRow; j++)
                {
                    strComment						= strLine;
                    strLine							= sr.ReadLine();
                    if (strLine != null)
                        pos++;
                }
            }
            while (bOkay && strLine != null)
            {
                if (strLine != null)//found input list
                {
                    // The first character decides the line's role: #, !, ~ and / mark comment
                    // lines that are skipped, and any other line ends the scan and is kept in
                    // strComment as the label line. Lines before the data need at least one
                    // character for Substring(0, 1).
                    cType							= Convert.ToChar(strLine.Substring(0, 1));
                    switch (cType)
                    {
                        case '#':
                        case '!':
                        case '~':
                        case '/':
                            strComment				= strLine;

                            strLine					= sr.ReadLine();

                            if (strLine != null)
                            {
                                pos++;
                                bOkay				= true;
                            }
                            else
                                bOkay				= false;
                            break;
                        default:
                            strComment				= strLine;
                            bOkay					= false;
                            break;
                    }
                    if (!bOkay)
                        break;
                }
            }
            // no line names the columns: nothing to import
            if (strLine == null)
            {
                sr.Close();
                fl.Close();
                return false;
            }

            ArrayList arrlLabels					= new ArrayList();

            // Number of curves present before the import; the coloring loop at the end skips this
            // many.
            int	 nCurves							= CurvesList.Count;
            if (strComment != null)
            {
                // Leading markers are stripped from the label line: one character for #, ! or ~,
                // two characters for /, as in //, and none otherwise.
                String sz							= strComment.Substring(0,1);
                if (sz == "#" || sz == "!" || sz == "~")
                {
                    strLine							= strComment.Substring(1);
                }
                else if (sz == "/")
                {
                    strLine							= strComment.Substring(2);
                }
                else
                {
                    strLine							= strComment;
                }

                strLine = strLine.Trim();
            }

            int nLength								= strLine.Length;
            i										= strLine.IndexOf(',');

            // Labels and values are split on comma, tab or newline, and each piece after the first
            // is trimmed. For example, "x, y1,y2" yields x, y1 and y2.
            char[] delimiterChars					= new char[]{',', '\t', '\n'};

            if (i != -1)
            {
                delimiterChars						= new char[]{',', '\t', '\n'};
            }
            else
            {
                i									= strLine.IndexOfAny(delimiterChars);
            }

            if (i != -1)
            {
                strLineNum							= strLine.Substring(0, i);
            }
            else
            {
                strLineNum							= strLine;
            }
            while (true)
            {
                arrlLabels.Add(strLineNum);
                if (i == -1)
                {
                    break;
                }
                nLength								= strLine.Length;
                nLength								= i + 1;
                strLine								= strLine.Substring(nLength);
                strLine								= strLine.Trim();
                i									= strLine.IndexOfAny(delimiterChars);
                if (i == -1)
                {
                    strLineNum						= strLine;
                }
                else
                {
                    strLineNum						= strLine.Substring(0, i);
                }
            }

            int nColIndex, nCol;

            // nColIndex is the number of curves to make: all columns, minus one when an x column
            // is given, or the size of the selection when there is one. nDataCol stays the full
            // column count used to size the row arrays. For example, 4 labels with x column 0 and
            // no selection give 3 curves.
            nColIndex								= arrlLabels.Count;

            long nDataCol							= nColIndex;
            if (xColumnIndex != -1)
            {
                nColIndex--;
            }
            if (pYCol.Count != 0)
            {
                nColIndex							= pYCol.Count;
            }

            // Without a label line, names are generated as Curve n, where n advances past a column
            // only when that column is selected, or after every column when there is no selection.
            // For example, 4 columns with pYCol {1, 3} give Curve 1 at index 1 and Curve 2 at
            // index 3.
            if (strComment == null)
            {
                arrlLabels.Clear();
                nCol								= 1;

                for (j = 0; j < nDataCol; j++)
                {
                    strLineNum						= "Curve " + nCol.ToString();
                    arrlLabels.Add(strLineNum);

                    if (pYCol.Count != 0)
                    {
                        for (int k = 0; k < pYCol.Count; k++)
                        {
                            if ((int)pYCol[k] == j)
                            {
                                nCol++;
                            }
                        }
                    }
                    else
                    {
                        nCol++;
                    }
                }
            }

            m_nNumberOfSamples						= 0;
            // A negative headerRow seeks to the start of the stream and resets pos to 0, so the
            // data pass skips no lines.
            if (headerRow < 0)
            {
                fl.Seek(0, SeekOrigin.Begin);
                pos					= 0;
            }
            long old			= pos;
            int nPointsOfOneList						= 0;
            // Counting pass: the non-blank lines after those already read give the row count used
            // to size each column array.
            while((strLine = sr.ReadLine()) != null)
            {
                if (strLine.Trim().Length > 0)
                    nPointsOfOneList++;
            }

            double[][] pXa							= new double[nDataCol][];
            for (j = 0; j < nDataCol; j++)
            {
                pXa[j]							= new double[nPointsOfOneList];
            }

            // Rewinds the stream, drops the reader's buffered text, then skips the pos lines read
            // before the data, so parsing resumes on the first data row.
            fl.Seek(0, SeekOrigin.Begin);
            sr.DiscardBufferedData();
            for (long n = 0; n < old; n++)
                sr.ReadLine();
            if (nDataCol == 1)
            {
                while ((strLine = sr.ReadLine()) != null)
                {
                    if (strLine.Trim().Length == 0)
                        continue;
                    pXa[0][m_nNumberOfSamples]		= Convert.ToDouble(strLine);
                    m_nNumberOfSamples ++;
                }
            }
            else
            {
                // Multi-column rows are split the same way as the labels, with field j going to
                // column j. A row must therefore not have more fields than the label line has
                // columns.
                while ((strLine = sr.ReadLine()) != null)
                {
                    strLine						= strLine.Trim();
                    if (strLine.Length == 0)
                        continue;
                    j							= 0;
                    nLength						= strLine.Length;

                    i							= strLine.IndexOfAny(delimiterChars);
                    strLineNum					= i == -1 ? strLine : strLine.Substring(0, i);
                    while (true)
                    {
                        pXa[j][m_nNumberOfSamples]		= Convert.ToDouble(strLineNum);
                        if (i == -1)
                        {
                            break;
                        }
                        nLength						= strLine.Length;
                        nLength						= i + 1;
                        strLine						= strLine.Substring(nLength);
                        strLine						= strLine.Trim();
                        i							= strLine.IndexOfAny(delimiterChars);
                        if (i == -1)
                        {
                            strLineNum				= strLine;
                        }
                        else
                        {
                            strLineNum				= strLine.Substring(0, i);
                        }

                        j						= j + 1;
                    }
                    m_nNumberOfSamples				= m_nNumberOfSamples + 1;
                }
            }

            // Without an x column, each chosen column becomes a curve starting at StartValue with
            // an interval of 1. When the label list is longer than the selection, labels are
            // looked up by column number; otherwise they are looked up by position in the
            // selection.
            if (xColumnIndex == -1                  )
            {
                SampleInterval				= 1;

                if (pYCol.Count > 0)
                {
                    for (j = 0; j < pYCol.Count; j++)
                    {
                        double[] data			= pXa[(int)pYCol[j]];
                        if (arrlLabels.Count > pYCol.Count)
                        {
                            strLineNum				= (String)arrlLabels[(int)pYCol[j]];
                        }
                        else
                        {
                            strLineNum				= (String)arrlLabels[j];
                        }

                        pCurves					= CreateCurve(strLineNum, 
                            StartValue, SampleInterval,
                            data);
                    }
                }
                else
                {
                    for (j = 0; j < nColIndex; j++)
                    {
                        double[] data			= pXa[j];
                        strLineNum				= (String)arrlLabels[j];
                        CreateCurve(strLineNum, 
                                 StartValue, 
                                 SampleInterval, data); 
                    }
                }
            }
            else
            {
                // With an x column, each selected column is paired with it as x and y data. Only
                // the columns in pYCol are used, so an empty selection creates no curve.
                double[] xData						= pXa[xColumnIndex];
                for (j = 0; j < pYCol.Count; j++)
                {
                    double[] data					= pXa[(int)pYCol[j]];
                    if (arrlLabels.Count > pYCol.Count)
                    {
                        strLineNum					= (String)arrlLabels[(int)pYCol[j]];
                    }
                    else
                    {
                        strLineNum					= (String)arrlLabels[j];
                    }

                    CreateCurve(strLineNum, 
                                xData, data);
                }
            }

            arrlLabels.Clear();
            sr.Close();
            fl.Close();
            // Only the curves added by this import are recolored: the enumerator first steps past
            // the nCurves curves that existed before.
            IEnumerator li							= CurvesList.GetEnumerator();
            if (nCurves > 0)
            {
                //just in case, if it's a append function
                for (i = 0; i < nCurves; i++)
                {
                    li.MoveNext();
                }
            }
            // Colors come from byte arithmetic that wraps modulo 256: red gains 215 per curve,
            // blue gains 255 after every second curve, and green gains 255 after every fifth. The
            // first three curves get (0,0,0), (215,0,0) and (174,0,255).
            byte r									= 0;
            byte g									= 0;
            byte blue								= 0;

            j										= 0;
            while (li.MoveNext())
            {
                Color color							= Color.FromArgb(r, g, blue);
                pCurves								= (CPointSet)li.Current;
                pCurves.Property.CurColor			= color;
                j++;
                r									+= 215;
                if (j % 2 == 0)
                {
                    blue							+= 255;
                }
                if (j % 5 == 0)
                {
                    g								+= 255;
                }
            }

            return true;
        }

        /// <summary>
        /// Create a curve of evenly spaced y values and add it to the scene
        /// </summary>
        /// <param name="name"></param>
        /// <param name="start"></param>
        /// <param name="sampleInterval"></param>
        /// <param name="yp"></param>
        /// <returns></returns>
       public CPointSet CreateCurve(
            string name, 
            double start, 
            double sampleInterval,
            double[] yp)
        {

            // Any NaN in yp rejects the whole curve and returns null; an empty array passes the
            // check.
            if (!checkNaN(yp))
                return null;

            CPointSet pCurve					= new CPointSet();

            pCurve.StartValue					= start;
            pCurve.SampleInterval				= sampleInterval;

            pCurve.Name							= name;
            pCurve.SetData(yp);

            // MakeReady runs here and again inside AddObject. If AddObject refuses a duplicate
            // name, the curve is still returned but is not part of the scene.
            pCurve.MakeReady();
            AddObject(pCurve);

            return pCurve;
        }

        /// <summary>
        /// Check if a given double array has any NaN.
        /// If there is a NaN, returns false. 
        /// Otherwise, returns true.
        /// </summary>
        /// <param name="data">An array of data</param>
        /// <returns></returns>
        private bool checkNaN(double[] data)
        {
            // Stops at the first NaN found; a null array throws when its length is read.
            for (int i = 0; i < data.GetLength(0); i++)
            {
                if (double.IsNaN(data[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Create an extended curve of evenly spaced y values and add it to the scene
        /// </summary>
        /// <param name="name"></param>
        /// <param name="start"></param>
        /// <param name="sampleInterval">x interval; 0 is taken as 1</param>
        /// <param name="yp"></param>
        /// <returns></returns>
        public CurveEx CreateCurveFunc(
            string name,
            double start,
            double sampleInterval,
            double[] yp)
        {
            // Builds a CurveEx rather than a CPointSet, so CurvesList, the legend and the import
            // coloring, which all go through CurvesList, do not include it.
            if (!checkNaN(yp))
                return null;

            CurveEx pCurve						= new CurveEx();
            if (sampleInterval == 0)
                sampleInterval					= 1;

            pCurve.SampleInterval				= sampleInterval;
            pCurve.StartValue					= start;
            pCurve.SetData(yp);
            pCurve.Name							= name;
            AddObject(pCurve);

            return pCurve;
        }

        /// <summary>
        /// Create a curve of x and y pairs drawn as cross symbols and add it to the scene
        /// </summary>
        /// <param name="name"></param>
        /// <param name="xp"></param>
        /// <param name="yp"></param>
        /// <returns></returns>
        public CPointSet CreateCurve(
            string name,
            double[] xp,
            double[] yp)
        {
            // Both arrays must be free of NaN, or no curve is made and null is returned.
            if (!checkNaN(xp) || !checkNaN(yp))
                return null;

            CPointSet pCurve					= new CPointSet();
            pCurve.SetData(xp, yp);
            pCurve.Name							= name;

            CCurveProperty pProp				= (CCurveProperty)pCurve.Property;
            // The paired curve is shown as 5-pixel black crosses with no connecting line.
            // CreateDrawing still rewrites its line style on every redraw.
            pProp.AddMode(CCurveProperty.modePoint);
            pProp.ClearMode(CCurveProperty.modeLine);
            pProp.Symbol						= BYSymbol.CROSS;
            pProp.PointSize						= 5f;
            pProp.PointColor					= Color.Black;
            AddObject(pCurve);

            return pCurve;
        }

    }
}
