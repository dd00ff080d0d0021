/*
 * Hosts an interactive chart in a WinForms control and turns mouse input, context-menu choices and
 * dialogs into changes on one CScene. The current Scene.m_nPickingMode decides what a left press,
 * drag and release do: rubber-band zoom, pan, curve dragging, point editing, point picking for new
 * curves, or placing annotations. OnButtonDown records anchors, OnMouseMove updates the scene or a
 * rubber band while the mouse is captured, and OnButtonUp commits the result and usually resets
 * the mode to pickingNothing. Axis ranges are kept as a zoom history in Scene.m_Zoom indexed by
 * Scene.m_nZoomLevel, and slot 0 holds the extent that reset and panning fall back to. Curve
 * operations such as gradient, smoothing, noise, correlation and integration work on the Y arrays
 * of CPointSet objects directly, then mark the scene dirty and invalidate.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace CalteBex
{
	/// <summary>
	/// User control that owns a single CScene and exposes its title, axes and background settings;
	/// the public Action method lets a host trigger the same commands as the context menus.
	/// </summary>
	public class CalteBexCtrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.OpenFileDialog ImportDialog;
		private System.Windows.Forms.SaveFileDialog saveImageDlg;
		private System.Windows.Forms.OpenFileDialog openDlg;
		private System.Windows.Forms.SaveFileDialog ExportDlg;
		private System.Windows.Forms.SaveFileDialog saveFileDlg;
        private System.Drawing.Printing.PrintDocument printDocument1;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItem19;
		private System.Windows.Forms.MenuItem menuItem20;
		private System.Windows.Forms.ContextMenu MainMenu;
		private System.Windows.Forms.ContextMenu CurveMenu;
		private System.Windows.Forms.MenuItem Open;
		private System.Windows.Forms.MenuItem Save;
		private System.Windows.Forms.MenuItem Import;
		private System.Windows.Forms.MenuItem Export2;
		private System.Windows.Forms.MenuItem SaveImage;
		private System.Windows.Forms.MenuItem Print;
		private System.Windows.Forms.MenuItem Property;
		private System.Windows.Forms.MenuItem ZoomIn2;
		private System.Windows.Forms.MenuItem ZoomOut;
		private System.Windows.Forms.MenuItem Pan;
		private System.Windows.Forms.MenuItem Reset;
		private System.Windows.Forms.MenuItem AddGradient;
		private System.Windows.Forms.MenuItem AddAnnotation2;
		private System.Windows.Forms.MenuItem Correlation;
		private System.Windows.Forms.MenuItem GenerateCurve;
		private System.Windows.Forms.MenuItem PickingCurve;
		private System.Windows.Forms.MenuItem PickingArea;
		private System.Windows.Forms.MenuItem Integrate;
		private System.Windows.Forms.MenuItem CurveProperty2;
		private System.Windows.Forms.MenuItem AddMarker2;
		private System.Windows.Forms.MenuItem EditPoint;
		private System.Windows.Forms.MenuItem ModifyCurve;
		private System.Windows.Forms.MenuItem AddNoise;
		private System.Windows.Forms.MenuItem DeleteCurve;
		private System.Windows.Forms.MenuItem Smooth;
        /// <summary>
        /// Export refuses to write anything while this static is 0 and shows the license prompt
        /// instead; it is shared by every instance of the control.
        /// </summary>
        public static int LicenseType = 0;
        public static DateTime StartTime = System.DateTime.Now;
        /// <summary>
        /// Scratch world-coordinate point that Screen2World fills in for the mouse, picking and
        /// integration handlers; it is only valid right after such a call.
        /// </summary>
        private PointF ptw;
		private MenuItem PickAsData;

		/// <summary>
		/// The scene must exist before any handler runs, because nearly every member dereferences
		/// it; -999 in m_nStartPoint marks "no drag anchor yet", and the paint overlay and zoom
		/// release test for it.
		/// </summary>
		public CalteBexCtrl()
		{
			InitializeComponent();
			m_nScene = new CScene();
			m_bRedisplay = true;
			m_nStartPoint.X = -999;
			m_nStartPoint.Y = -999;
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Runs under the same lock as painting and mouse-down handling, so a paint can't be
		/// mid-render when the scene reference is dropped.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            lock(this)
            {
		        if( disposing )
		        {
			        if( components != null )
				        components.Dispose();
		        }
		        base.Dispose( disposing );
                m_nScene = null;
            }
		}		

		/// <summary>
		/// Builds two context menus: MainMenu for the plot background and CurveMenu for a
		/// right-clicked curve; items with text "-" are separators, and each Index matches the
		/// item's position in its AddRange array.
		/// </summary>
		private void InitializeComponent() {
            ImportDialog = new OpenFileDialog();
            saveImageDlg = new SaveFileDialog();
            openDlg = new OpenFileDialog();
            ExportDlg = new SaveFileDialog();
            saveFileDlg = new SaveFileDialog();
            printDocument1 = new System.Drawing.Printing.PrintDocument();
            MainMenu = new ContextMenu();
            Open = new MenuItem();
            Save = new MenuItem();
            Import = new MenuItem();
            Export2 = new MenuItem();
            menuItem5 = new MenuItem();
            SaveImage = new MenuItem();
            Print = new MenuItem();
            Property = new MenuItem();
            menuItem9 = new MenuItem();
            ZoomIn2 = new MenuItem();
            ZoomOut = new MenuItem();
            Pan = new MenuItem();
            Reset = new MenuItem();
            menuItem14 = new MenuItem();
            AddGradient = new MenuItem();
            AddAnnotation2 = new MenuItem();
            Correlation = new MenuItem();
            menuItem19 = new MenuItem();
            GenerateCurve = new MenuItem();
            PickAsData = new MenuItem();
            menuItem20 = new MenuItem();
            PickingCurve = new MenuItem();
            PickingArea = new MenuItem();
            Integrate = new MenuItem();
            CurveMenu = new ContextMenu();
            CurveProperty2 = new MenuItem();
            AddMarker2 = new MenuItem();
            EditPoint = new MenuItem();
            ModifyCurve = new MenuItem();
            AddNoise = new MenuItem();
            DeleteCurve = new MenuItem();
            Smooth = new MenuItem();
            ImportDialog.FileName = "Import";
            ImportDialog.Filter = "\"Curve Files (*.csv)|*.csv|Cross Section Files (*.ihf)|*.ihf|All Files (*.*)|*.*||\"";
            saveImageDlg.FileName = "Save Image";
            saveImageDlg.Filter = "\"Meta file (*.emf)|*.emf|JPG file (*.JPG;*.JPEG;*.JPE)|*.JPG;*JPEG|GIF file (*.GIF)|*.GIF|TIFF file (*.TIF;*.TIFF)|*.TIF;*TIFF|Bitmap file (*.BMP)|*.BMP|PNG file (*.png)|*.png|All files (*.*)|*.*||\"";
            openDlg.FileName = "openFileDialog1";
            openDlg.Filter = "\"DAT file (*.DAT)|*.DAT||\"";
            ExportDlg.Filter = "\"Text File (*.csv)|*.csv||\"";
            saveFileDlg.Filter = "\"Data File (*.DAT)|*.DAT||\"";
            printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            MainMenu.MenuItems.AddRange(new MenuItem[] {
            this.Open,
            this.Save,
            this.Import,
            this.Export2,
            this.menuItem5,
            this.SaveImage,
            this.Print,
            this.Property,
            this.menuItem9,
            this.ZoomIn2,
            this.ZoomOut,
            this.Pan,
            this.Reset,
            this.menuItem14,
            this.AddGradient,
            this.AddAnnotation2,
            this.Correlation,
            this.menuItem19,
            this.GenerateCurve,
            this.PickAsData,
            this.menuItem20,
            this.PickingCurve,
            this.PickingArea,
            this.Integrate});
            Open.Index = 0;
            Open.Text = "Open";
            Open.Click += new System.EventHandler(this.Open_Click);
            Save.Index = 1;
            Save.Text = "Save";
            Save.Click += new System.EventHandler(this.Save_Click);
            Import.Index = 2;
            Import.Text = "Import";
            Import.Click += new System.EventHandler(this.Import_Click);
            Export2.Index = 3;
            Export2.Text = "Export";
            Export2.Click += new System.EventHandler(this.Export2_Click);
            menuItem5.Index = 4;
            menuItem5.Text = "-";
            SaveImage.Index = 5;
            SaveImage.Text = "Save Image";
            SaveImage.Click += new System.EventHandler(this.SaveImage_Click);
            Print.Index = 6;
            Print.Text = "Print";
            Print.Click += new System.EventHandler(this.Print_Click);
            Property.Index = 7;
            Property.Text = "Property";
            Property.Click += new System.EventHandler(this.Property_Click);
            menuItem9.Index = 8;
            menuItem9.Text = "-";
            ZoomIn2.Index = 9;
            ZoomIn2.Text = "Zoom In";
            ZoomIn2.Click += new System.EventHandler(this.ZoomIn2_Click);
            ZoomOut.Index = 10;
            ZoomOut.Text = "Zoom Out";
            ZoomOut.Click += new System.EventHandler(this.ZoomOut_Click);
            Pan.Index = 11;
            Pan.Text = "Pan";
            Pan.Click += new System.EventHandler(this.Pan_Click);
            Reset.Index = 12;
            Reset.Text = "Reset";
            Reset.Click += new System.EventHandler(this.Reset_Click);
            menuItem14.Index = 13;
            menuItem14.Text = "-";
            AddGradient.Index = 14;
            AddGradient.Text = "Add Gradient";
            AddGradient.Click += new System.EventHandler(this.AddGradient_Click);
            AddAnnotation2.Index = 15;
            AddAnnotation2.Text = "Add Annotation";
            AddAnnotation2.Click += new System.EventHandler(this.AddAnnotation2_Click);
            Correlation.Index = 16;
            Correlation.Text = "Correlation";
            Correlation.Click += new System.EventHandler(this.Correlation_Click);
            menuItem19.Index = 17;
            menuItem19.Text = "-";
            GenerateCurve.Index = 18;
            GenerateCurve.Text = "Generate Curve";
            GenerateCurve.Click += new System.EventHandler(this.GenerateCurve_Click);
            PickAsData.Index = 19;
            PickAsData.Text = "Pick Curves As Data";
            PickAsData.Click += new System.EventHandler(this.PickAsData_Click);
            menuItem20.Index = 20;
            menuItem20.Text = "-";
            PickingCurve.Index = 21;
            PickingCurve.Text = "Picking Curve";
            PickingCurve.Click += new System.EventHandler(this.PickingCurve_Click);
            PickingArea.Index = 22;
            PickingArea.Text = "Picking Area";
            PickingArea.Click += new System.EventHandler(this.PickingArea_Click);
            Integrate.Index = 23;
            Integrate.Text = "Integrate";
            Integrate.Click += new System.EventHandler(this.Integrate_Click);
            CurveMenu.MenuItems.AddRange(new MenuItem[] {
            this.CurveProperty2,
            this.AddMarker2,
            this.EditPoint,
            this.ModifyCurve,
            this.AddNoise,
            this.DeleteCurve,
            this.Smooth});
            CurveProperty2.Index = 0;
            CurveProperty2.Text = "Curve Property";
            CurveProperty2.Click += new System.EventHandler(this.CurveProperty2_Click);
            AddMarker2.Index = 1;
            AddMarker2.Text = "Add Marker";
            AddMarker2.Click += new System.EventHandler(this.AddMarker2_Click);
            EditPoint.Index = 2;
            EditPoint.Text = "Edit Point";
            EditPoint.Click += new System.EventHandler(this.EditPoint_Click);
            ModifyCurve.Index = 3;
            ModifyCurve.Text = "Modify Curve";
            ModifyCurve.Click += new System.EventHandler(this.ModifyCurve_Click);
            AddNoise.Index = 4;
            AddNoise.Text = "Add Noise";
            AddNoise.Click += new System.EventHandler(this.AddNoise_Click);
            DeleteCurve.Index = 5;
            DeleteCurve.Text = "Delete Curve";
            DeleteCurve.Click += new System.EventHandler(this.DeleteCurve_Click);
            Smooth.Index = 6;
            Smooth.Text = "Smooth";
            Smooth.Click += new System.EventHandler(this.Smooth_Click);
            this.AllowDrop = true;
            this.Name = "CalteBexCtrl";
            this.Size = new System.Drawing.Size(268, 174);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
            this.Load += new System.EventHandler(this.CalteBex_Load);
            this.SizeChanged += new System.EventHandler(this.OnSize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnButtonUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(OnDraw);
            this.DoubleClick += new System.EventHandler(this.OnDoubleClick);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonDown);
        }

		bool m_bEditLine;
		/// <summary>
		/// When false, paint handlers skip rendering the scene; Clear and GenerateCurve turn it off
		/// and on around scene changes.
		/// </summary>
		bool m_bRedisplay;

		CScene m_nScene;
		/// <summary>
		/// Anchor of the current zoom or annotation rectangle in screen pixels; -999 in X means no
		/// rectangle is being dragged.
		/// </summary>
		Point m_nStartPoint;
		/// <summary>
		/// Last mouse position handled, used for rubber bands, pan deltas and the 2-pixel move
		/// filter; an X of -999 stops panning until the next press, and -1 is set for arrow markers
		/// and line fitting.
		/// </summary>
		Point m_nPrevPoint;
		Point m_nCenter;
		/// <summary>
		/// Set by SetBusy; clearing it triggers a repaint.
		/// </summary>
		bool m_bLoading;

		/// <summary>
		/// Kind of annotation chosen in the marker dialog; it decides whether a drag draws an arrow
		/// or a rectangle-based strip.
		/// </summary>
		BYDrawItemType m_nAnnotation;
		/// <summary>
		/// Name typed in the curve generation dialog, kept until the double-click that ends point
		/// picking builds the curve.
		/// </summary>
		string m_strPickedName;

		public CScene Scene
		{
			get
			{
				return m_nScene;
			}
		}
	
		public string Title
		{
			get
			{
				return m_nScene.Title;
			}
			set
			{
				m_nScene.Title = value;
			}
		}

		
		public CAxis hAxis
		{
			get
			{
				return m_nScene.hAxis;
			}
		}

		public CAxis vAxis
		{
			get
			{
				return m_nScene.vAxis;
			}
		}
		public CAxis vAxis2
		{
			get
			{
				return m_nScene.vAxis2;
			}
		}


		public uint BackGroundStyle
		{
			get
			{
				return  m_nScene.BackGroundStyle;
			}
			set
			{
				m_nScene.BackGroundStyle = value;
			}
		}

		public float BackGroundDimFactor
		{
			get
			{
				return m_nScene.BackGroundDimFactor;
			}
			set
			{
				m_nScene.BackGroundDimFactor = value;
			}
		}
		
				
		public CRenderObj GetObject(string strName)
		{
			return m_nScene.GetObject( strName );
		}

		/// <summary>
		/// Setting this to true marks the whole scene dirty and invalidates, so assigning false
		/// then true forces a full re-render on the next paint.
		/// </summary>
		public bool ReDisplay
		{
			get
			{
				return m_bRedisplay;
			}
			set
			{
				m_bRedisplay = value;
				if(m_bRedisplay)
				{
					Scene.Dirty = true;
					this.Invalidate();
				}
			}
		}

        /// <summary>
        /// Renders the scene into the client rectangle when redisplay is on, then draws the rubber
        /// band of an active zoom or annotation drag on top; the lock keeps rendering from
        /// overlapping mouse-down changes to the scene.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            lock (this)
            {
                if (m_bRedisplay)
                {
                    Rectangle clientRect = this.ClientRectangle;
                    m_nScene.SetViewArea(e.Graphics, clientRect);
                    m_nScene.RenderScene(e.Graphics);
                }

                switch (m_nScene.m_nPickingMode)
                {
                    case pickingFlags.pickingZoomIn:
                        {
                            // Nothing is drawn until a left press has set the anchor, since -999
                            // is the "no anchor" value.
                            if (m_nStartPoint.X != -999)
                            {
                                Color color = m_nScene.RenderSetting.HLColor;
                                uint argb = (uint)color.ToArgb();
                                // Keeps the highlight color's RGB bits and forces alpha to 0xA0
                                // (160 of 255), so the zoom box is a translucent tint over the
                                // plot; the min/abs math below lets the user drag in any
                                // direction.
                                argb = (argb & 0xFFFFFF) + (uint)0xA0000000;
                                color = Color.FromArgb((int)argb);
                                SolidBrush b = new SolidBrush(color);
                                Rectangle rc = new Rectangle(Math.Min(m_nStartPoint.X, m_nPrevPoint.X), Math.Min(m_nStartPoint.Y, m_nPrevPoint.Y), Math.Abs(m_nPrevPoint.X - m_nStartPoint.X), Math.Abs(m_nPrevPoint.Y - m_nStartPoint.Y));
                                e.Graphics.FillRectangle(b, rc);
                                b.Dispose();
                            }
                        }
                        break;
                    case pickingFlags.pickingAnnotation:
                        {
                            if (m_nStartPoint.X != -999)
                            {
                                Color color = m_nScene.RenderSetting.HLColor;
                                uint argb = (uint)color.ToArgb();
                                argb = (argb & 0xFFFFFF) + (uint)0xA0000000;
                                color = Color.FromArgb((int)argb);
                                // Annotation drags show only a dashed outline in the same
                                // translucent color instead of a filled box.
                                Pen p = new Pen(color);
                                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                                Rectangle rc = new Rectangle(Math.Min(m_nStartPoint.X, m_nPrevPoint.X), Math.Min(m_nStartPoint.Y, m_nPrevPoint.Y), Math.Abs(m_nPrevPoint.X - m_nStartPoint.X), Math.Abs(m_nPrevPoint.Y - m_nStartPoint.Y));
                                e.Graphics.DrawRectangle(p, rc);
                                p.Dispose();
                            }
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Renders the scene under the same lock and redisplay check as OnPaint, without the
        /// rubber-band overlay.
        /// </summary>
        private void OnDraw(object sender, PaintEventArgs e)
        {
            lock (this)
            {
                if (m_bRedisplay)
                {
                    Rectangle clientRect = this.ClientRectangle;
                    m_nScene.SetViewArea(e.Graphics, clientRect);
                    m_nScene.RenderScene(e.Graphics);
                }
            }
        }
        private void OnKeyPress(object sender, KeyPressEventArgs e)
        {
        }
		[DllImport("gdi32.dll")]
		static extern IntPtr CreateDC(string lpszDriver,
			string lpszDevice, string lpszOutput, IntPtr lpInitData);


        /// <summary>
        /// A resize only invalidates; the next paint calls SetViewArea with the new client
        /// rectangle, which recomputes the layout.
        /// </summary>
        private void OnSize(object sender, System.EventArgs e)
        {
            lock (this)
            {
                Invalidate();

            }
        }

        /// <summary>
        /// Turns redisplay off while the scene empties itself, then back on; the flag is set
        /// directly, so no invalidate is issued here.
        /// </summary>
        public void Clear()
		{
			m_bRedisplay = false;
			m_nScene.Clear();
			m_bRedisplay = true;
		}

		private void CalteBex_Load(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Fills the configuration dialog from the scene's font, background image, legend position,
		/// cursor type, colors, sample interval and start value; the dialog also receives the
		/// scene, and on OK the control repaints at once.
		/// </summary>
		void CurveProperty()
		{
			ConfigDlg dlg = new ConfigDlg(Scene);
			dlg.m_nFont = Scene.RenderSetting.CurFont;
			dlg.txtBKImage.Text = Scene.BackImage;
			// A legend position of -1 means no legend, so the checkbox is ticked for any other
			// value.
			dlg.checkBoxLegend.Checked = (Scene.Geom.LegendPos==-1 ? false:true);
			dlg.m_nLegendPosition = Scene.Geom.LegendPos;
			dlg.m_nCursor = Scene.m_pCursor.m_nCursor;
			dlg.m_nForeGround = Scene.RenderSetting.FontColor;	

			dlg.txtSampleInterval.Text = Scene.SampleInterval.ToString();
			dlg.txtStartValue.Text = Scene.StartValue.ToString();
			// A background style of 0 is raised to 1 before the dialog opens, so the dialog never
			// starts from style 0.
			if(BackGroundStyle==0)
			{
				BackGroundStyle = 1;
			}

	
			if(dlg.ShowDialog() == DialogResult.OK)
			{			
				Scene.Dirty = true;
				Invalidate();
				// Update paints synchronously right after Invalidate, so the new settings show
				// before the handler returns.
				Update();
			}

		}


		/// <summary>
		/// Only the transition to not-busy repaints; marking busy just sets the flag.
		/// </summary>
		void SetBusy(bool bBusy)
		{
			m_bLoading = bBusy;
			if(!m_bLoading)
			{
				Invalidate();
			}
		}
		/// <summary>
		/// Pushes the current axis ranges into the zoom slot for the current level, then narrows
		/// every axis to the dragged box; ZoomOut later restores that slot.
		/// </summary>
		void ZoomIn(Point endPt)
		{
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmin = Scene.hAxis.Minimum;
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmax = Scene.hAxis.Maximum;
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin = Scene.vAxis.Minimum;
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax = Scene.vAxis.Maximum;
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin2 = Scene.vAxis2.Minimum;
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax2 = Scene.vAxis2.Maximum;
			
			// Width and height of the box in pixels, independent of drag direction; a zero-size
			// click still calls SetZoom with width 0.
			int w_dx = Math.Abs(endPt.X - m_nStartPoint.X);
			int w_dy = Math.Abs(endPt.Y - m_nStartPoint.Y);
			Scene.hAxis.SetZoom(Math.Min(m_nStartPoint.X, endPt.X),w_dx);
			// The vertical axes get the larger screen Y, the lower edge of the box, because screen
			// Y grows downward.
			Scene.vAxis.SetZoom(Math.Max(m_nStartPoint.Y, endPt.Y), w_dy);
			if(Scene.SecondaryAxis)
				Scene.vAxis2.SetZoom(Math.Max(m_nStartPoint.Y, endPt.Y), w_dy);
	
 			// Levels stop at 9, so further zooms keep overwriting slot 9 and ZoomOut can only step
 			// back through the saved levels.
 			Scene.m_nZoomLevel++;
			if(Scene.m_nZoomLevel>9)
			{
				Scene.m_nZoomLevel = 9;
			}
			// Auto-scale is switched off so the axes keep the zoomed ranges instead of fitting to
			// the data again; OnReset switches it back on.
			Scene.RenderSetting.ClearMode(CRenderSetting.modeAutoScale);
			Scene.Dirty = true;
			this.Invalidate();
		}
		/// <summary>
		/// Opens the marker dialog on a fresh draw item; on OK the item waits in the cursor and
		/// annotation mode is set, so the next left drag places it and OnButtonUp adds it to
		/// Scene.Objects.
		/// </summary>
		void OnMarker()
		{
			MarkerDlg dlg = new MarkerDlg();
			CDrawItem pDrawItem= new CDrawItem();
			dlg.m_pMarker = pDrawItem;
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				m_nAnnotation = pDrawItem.Type;
				Scene.m_pCursor.m_pMarker = pDrawItem;
                Scene.m_nPickingMode = pickingFlags.pickingAnnotation;
				Scene.Dirty = true;
			}
		}

        /// <summary>
        /// Starts the action for the current picking mode on a left press inside the data area; a
        /// right press opens an axis dialog or picks which context menu to show.
        /// </summary>
        private void OnButtonDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            lock (this)
            {
			Point myPt = new Point(e.X, e.Y);
			
			switch(e.Button)
			{
			case MouseButtons.Left:
				// Left presses outside the data rectangle are ignored in every mode, so no anchor
				// or picked point can fall on the axes or margins.
				if(!Scene.Geom.m_nDataRect.Contains(e.X, e.Y))
					return;

				m_nPrevPoint = myPt;
				m_nCenter = myPt;
				Graphics gs = CreateGraphics();
                switch (Scene.m_nPickingMode)
                {
                    case pickingFlags.pickingZoomIn:
                        {
                            m_nStartPoint = myPt;
                            break;
                        }
                    // Each press appends a point to m_SelPts and draws straight onto the control:
                    // a small cross (n = 4 pixels each way) at every picked point plus a polyline
                    // through them once there are at least two; these marks are not part of the
                    // scene and disappear on the next full repaint.
                    case pickingFlags.pickingPointXY:
                    case pickingFlags.pickingPointY:
                    case pickingFlags.pickingArea:
                        {
                            Pen pen = new Pen(Scene.RenderSetting.FGColor, 1);
                            Scene.m_SelPts.Add(myPt);
                            IEnumerator myEnumerator = Scene.m_SelPts.GetEnumerator();
                            int l = Scene.m_SelPts.Count;
                            Point oldPt = (Point)Scene.m_SelPts[0];
                            int n = 4;

                            if (l > 1)
                            {
                                Point[] points = new Point[l];
                                int i;
                                for (i = 0; i < l; i++)
                                {
                                    myEnumerator.MoveNext();
                                    points[i] = (Point)myEnumerator.Current;
                                    //draw line etc
                                    gs.DrawLine(pen, points[i].X, points[i].Y - n, points[i].X, points[i].Y + n);
                                    gs.DrawLine(pen, points[i].X - n, points[i].Y, points[i].X + n, points[i].Y);
                                }
                                gs.DrawLines(pen, points);
                            }
                            else
                            {
                                //draw line etc
                                gs.DrawLine(pen, oldPt.X, oldPt.Y - n, oldPt.X, oldPt.Y + n);
                                gs.DrawLine(pen, oldPt.X - n, oldPt.Y, oldPt.X + n, oldPt.Y);
                            }
                            pen.Dispose();
                            m_nPrevPoint = myPt;
                            break;
                        }
                    case pickingFlags.pickingAnnotation:
                        {
                            // An arrow stores its tail in world coordinates at positions 0 and 1
                            // and takes mouse capture; the head is set on release. Other
                            // annotation kinds only record the rectangle anchor.
                            if (m_nAnnotation == BYDrawItemType.ArrowMarker)
                            {
                                Scene.m_pCursor.m_nX = (float)Scene.hAxis.ScreenToWorld(myPt.X);
                                Scene.m_pCursor.m_nY = (float)Scene.vAxis.ScreenToWorld(myPt.Y);
                                m_nPrevPoint.X = -1;
                                Scene.m_pCursor.m_pMarker.m_nPosition[0] = (float)Scene.m_pCursor.m_nX;
                                Scene.m_pCursor.m_pMarker.m_nPosition[1] = (float)Scene.m_pCursor.m_nY;

                                Scene.m_nCurCursor = CursorType.BY_CURSOR_POINT;
                                Capture = true;
                                break;

                            }
                            m_nStartPoint = myPt;
                            break;
                        }
                    // Point editing works on the curve chosen from the curve menu; when the press
                    // hits it, HitCheck leaves the hit sample in RenderSetting.MouseIndex, which
                    // becomes the index OnMouseMove drags. A miss leaves the stored index
                    // unchanged.
                    case pickingFlags.pickingPointEditing:
                        {
                            Scene.m_nCurCursor = CursorType.BY_CURSOR_POINT;
                            CPointSet w_pCurve = m_nScene.Cursor.m_pCur;
                            m_nScene.SetCurrent(w_pCurve);
                            if (w_pCurve.HitCheck(myPt.X, myPt.Y, m_nScene.RenderSetting))
                                m_nScene.Cursor.m_nDataIndex = m_nScene.RenderSetting.MouseIndex;
                            break;
                        }
                    // In trace mode curves can't be dragged. Otherwise the start value and first Y
                    // of the hit curve are saved so OnButtonUp can undo the move unless Ctrl is
                    // held.
                    case pickingFlags.pickingCurve:
                        {
                            uint nMode = Scene.RenderSetting.Mode;
                            if (nMode == CRenderSetting.modeTrace) //bites mode
                                break;
                            HitTest(gs, myPt, null);
                            if (Scene.m_pCursor.m_pCur != null)
                            {
                                Scene.m_nSavedStartValue = (float)Scene.m_pCursor.m_pCur.StartValue;
                                Scene.m_nSavedYValue = (float)Scene.m_pCursor.m_pCur.Y[0];
                                Capture = true;
                            }
                            break;
                        }
                    case pickingFlags.pickingCurveGen:
                        {
                            HitTest(gs, myPt, null);
                            // GetKeyState with 17 reads the Ctrl key; the high bit 0x8000 is set
                            // while it is held, so only Ctrl-clicks add the hit curve to the
                            // selected data curves.
                            short state = ImportDlg.GetKeyState(17);// VK_CONTROL);
                            if ((state & 0x8000) > 0)
                                if (Scene.m_pCursor.m_pCur != null)
                                    Scene.selCur.Add(Scene.m_pCursor.m_pCur);
                            break;
                        }
                    case pickingFlags.pickingFitLine:
                        {
                            Scene.RenderSetting.Screen2World(myPt, ref ptw);
                            m_nScene.CursorPoint = ptw;
                            m_nPrevPoint.X = -1;
                            Scene.m_nCurCursor = CursorType.BY_CURSOR_POINT;
                            break;
                        }
                    // With no special mode, a press moves the crosshair cursor to the clicked
                    // world point when the cursor is enabled, and hides it otherwise.
                    default:
                        {
                            if (Scene.RenderSetting.IsMode(CRenderSetting.modeCursorOn))
                            {
                                m_nScene.m_nCurCursor = m_nScene.m_pCursor.m_nCursor;
                                Scene.RenderSetting.Screen2World(myPt, ref ptw);
                                m_nScene.CursorPoint = ptw;
                            }
                            else
                            {
                                m_nScene.m_nCurCursor = CursorType.BY_CURSOR_NONE;
                            }
                            Invalidate();
                            break;
                        }
                }
                gs.Dispose();
                break;
			// Right presses test the horizontal, primary vertical and secondary vertical axis
			// rectangles in that order; only a press outside all three shows a context menu.
			case MouseButtons.Right:
				Rectangle rectHaxis = Scene.Geom.m_nHAxisRect;
				Point pt = new Point(e.X, e.Y);

				if(rectHaxis.Contains(pt))
				{
					CGrid vOldGrid = Scene.hAxis.Grid;
					if( Scene.hAxis.ShowDialog() > 0)
					{
						SetBusy(true);
						Scene.hAxis.Dirty = true;
						// Level 0 is bumped to 1 so the new ranges never overwrite slot 0, the
						// extent used by reset and by panning limits.
						if(Scene.m_nZoomLevel == 0)
							Scene.m_nZoomLevel++;
						Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmin = Scene.hAxis.Minimum;
						Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmax = Scene.hAxis.Maximum;
						Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin = Scene.vAxis.Minimum;
						Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax = Scene.vAxis.Maximum;
						Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin2 = Scene.vAxis2.Minimum;
						Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax2 = Scene.vAxis2.Maximum;
						CGrid vNewGrid = Scene.hAxis.Grid;
						// A grid is added to the scene list only when the axis had none before the
						// dialog, so closing it again with an existing grid adds no duplicate.
						if(vOldGrid == null && vNewGrid != null)
						{
							Scene.m_ListGrid.Add(vNewGrid);
						}
						Scene.Dirty = true;
						SetBusy(false);
						this.Invalidate();
						
					}
				}
				//y
				else
				{
					Rectangle rectVaxis = Scene.Geom.m_nVAxisRect;
					pt = new Point(e.X, e.Y);
					
					if(rectVaxis.Contains(pt))
					{
						CGrid vOldGrid = Scene.vAxis.Grid;
						if( Scene.vAxis.ShowDialog() > 0)
						{
							Scene.Dirty = true;
							Scene.vAxis.Dirty = true;
							if(Scene.m_nZoomLevel == 0)
								Scene.m_nZoomLevel++;
							Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmin = Scene.hAxis.Minimum;
							Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmax = Scene.hAxis.Maximum;
							Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin = Scene.vAxis.Minimum;
							Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax = Scene.vAxis.Maximum;
							Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin2 = Scene.vAxis2.Minimum;
							Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax2 = Scene.vAxis2.Maximum;
							// add the new grid to the list

							CGrid vNewGrid = Scene.vAxis.Grid;
							if(vOldGrid == null && vNewGrid!= null)
							{
								Scene.m_ListGrid.Add(vNewGrid);
							}
							this.Invalidate();
							
						}
					}
					else
					{
						Rectangle rectVaxis2 = Scene.Geom.m_nVAxisRect2;
						pt = new Point(e.X, e.Y);
						if(rectVaxis2.Contains(pt))
						{
							CGrid vOldGrid = Scene.vAxis2.Grid;
							if( Scene.vAxis2.ShowDialog() > 0)
							{
								Scene.Dirty = true;
								Scene.vAxis2.Dirty = true;
								if(Scene.m_nZoomLevel == 0)
									Scene.m_nZoomLevel++;
								Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmin = Scene.hAxis.Minimum;
								Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmax = Scene.hAxis.Maximum;
								Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin = Scene.vAxis.Minimum;
								Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax = Scene.vAxis.Maximum;
								Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin2 = Scene.vAxis2.Minimum;
								Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax2 = Scene.vAxis2.Maximum;
								// add the new grid to the list	
								CGrid vNewGrid = Scene.vAxis2.Grid;
								if(vOldGrid == null && vNewGrid!= null)
								{
									Scene.m_ListGrid.Add(vNewGrid);
								}
								this.Invalidate();
								
							}
						}
						else
						{
							// The main menu is the default; it is replaced by the curve menu only
							// when a curve is hit, and the hit curve plus the press point are
							// stored in the cursor for the curve menu commands.
							this.ContextMenu = MainMenu;
							m_nScene.Cursor.m_pCur = null;
							// Primary-axis curves are tested first with the world mapped to the
							// primary vertical axis; secondary-axis curves are only tested if
							// nothing was hit, with the world remapped to vAxis2, because HitCheck
							// converts through RenderSetting's world.
							if(m_nScene.PrimaryAxis)
							{
								IEnumerator myEnumerator = Scene.CurvesList.GetEnumerator();
								m_nScene.RenderSetting.SetWorld(m_nScene.hAxis.Minimum, m_nScene.hAxis.Maximum, m_nScene.vAxis.Minimum, m_nScene.vAxis.Maximum);
								while ( myEnumerator.MoveNext() )
								{
									CPointSet pCurve = (CPointSet)myEnumerator.Current;
									CCurveProperty pProp = (CCurveProperty)pCurve.Property;
									
									if(!pProp.IsMode(CCurveProperty.modeSecondAxis))
									{
										if(pCurve.HitCheck(e.X, e.Y, Scene.RenderSetting))
										{
											m_nScene.Cursor.m_nCursorS.X = e.X;
											m_nScene.Cursor.m_nCursorS.Y = e.Y;
											m_nScene.Cursor.m_pCur = pCurve;					
											this.ContextMenu = CurveMenu;
											break;
										}
									}
								}
							}
							
							if(m_nScene.Cursor.m_pCur == null && m_nScene.SecondaryAxis)
							{
								IEnumerator myEnumerator = Scene.CurvesList.GetEnumerator();
								m_nScene.RenderSetting.SetWorld(m_nScene.hAxis.Minimum, m_nScene.hAxis.Maximum, m_nScene.vAxis2.Minimum, m_nScene.vAxis2.Maximum);
								while ( myEnumerator.MoveNext() )
								{
									CPointSet pCurve = (CPointSet)myEnumerator.Current;
									CCurveProperty pProp = (CCurveProperty)pCurve.Property;
									if(pProp.IsMode(CCurveProperty.modeSecondAxis))
									{
										if(pCurve.HitCheck(e.X, e.Y, Scene.RenderSetting))
										{
											m_nScene.Cursor.m_nCursorS.X = e.X;
											m_nScene.Cursor.m_nCursorS.Y = e.Y;
											m_nScene.Cursor.m_pCur = pCurve;					
											this.ContextMenu = CurveMenu;
											break;
										}
									}
								}
							}
						}
					}
				}
				
				break;
			}
            }

		}

		/// <summary>
		/// Stores the current axis ranges into the zoom slot of the current level, the same
		/// snapshot ZoomIn and the axis dialogs take.
		/// </summary>
		void setValue()
		{
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmin = Scene.hAxis.Minimum;
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmax = Scene.hAxis.Maximum;
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin = Scene.vAxis.Minimum;
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax = Scene.vAxis.Maximum;
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin2 = Scene.vAxis2.Minimum;
			Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax2 = Scene.vAxis2.Maximum;
			
		}

        /// <summary>
        /// Finishes the left-button action of the current mode; most modes then return to
        /// pickingNothing or clear their anchor.
        /// </summary>
        private void OnButtonUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch(e.Button)
			{
			case MouseButtons.Left:
				Point endPt = new Point(e.X, e.Y);
				Graphics gs = this.CreateGraphics();
                switch (Scene.m_nPickingMode)
                {
                    case pickingFlags.pickingAnnotation:
                        {
                            if (Scene.Cursor.m_pMarker != null)
                            {
                                // Arrows take their head from the release point into positions 2
                                // and 3; every other kind is sized from the dragged rectangle by
                                // AddAnnotation.
                                if (m_nAnnotation != BYDrawItemType.ArrowMarker)
                                    AddAnnotation(gs, endPt);
                                else
                                {
                                    double x = Scene.hAxis.ScreenToWorld(endPt.X);
                                    double y = Scene.vAxis.ScreenToWorld(endPt.Y);
                                    Scene.Cursor.m_pMarker.m_nPosition[2] = (float)x;
                                    Scene.Cursor.m_pMarker.m_nPosition[3] = (float)y;

                                }
                                // The finished marker becomes a scene object, and the cursor
                                // reference and anchor are cleared so a later annotation drag
                                // starts fresh.
                                Scene.Objects.Add(Scene.Cursor.m_pMarker);
                                Scene.m_nCurCursor = CursorType.BY_CURSOR_POINT;
                                Scene.Cursor.m_pMarker = null;
                                m_nStartPoint.X = -999;
                                m_nStartPoint.Y = -999;
                                Scene.Dirty = true;
                                Scene.m_nPickingMode = pickingFlags.pickingNothing;
                                this.Invalidate();
                            }
                            break;
                        }
                    case pickingFlags.pickingZoomIn:
                        {
                            // Zooming needs an anchor from the press; a release without one only
                            // leaves zoom mode.
                            if (m_nStartPoint.X != -999)
                                ZoomIn(endPt);
                            Scene.m_nPickingMode = pickingFlags.pickingNothing;
                            m_nStartPoint.X = -999;
                            m_nStartPoint.Y = -999;
                            break;
                        }
                    case pickingFlags.pickingPan:
                        {
                            // Stops panning until the next press, because OnMouseMove skips pan
                            // updates while X is -999.
                            m_nPrevPoint.X = -999;
                            break;
                        }
                    case pickingFlags.pickingPointEditing:
                        {
                            m_nScene.Cursor.m_nDataIndex = -1;
                            break;
                        }
                    // Ctrl on release keeps a dragged curve where it was dropped, with StartValue
                    // set to its new first X; without Ctrl the curve is put back, for example a
                    // curve whose Y[0] went from 5 to 7 is moved by 5 - 7 = -2.
                    case pickingFlags.pickingCurve:
                        {
                            if (Scene.m_pCursor.m_pCur != null)
                            {
                                uint nMode = Scene.RenderSetting.Mode;
                                if (nMode == CRenderSetting.modeTrace) //bites mode
                                    return;
                                short state;
                                state = ImportDlg.GetKeyState(17);// VK_CONTROL);
                                if ((state & 0x8000) > 0)
                                {
                                    Scene.m_pCursor.m_pCur.StartValue = Scene.m_pCursor.m_pCur.XValue(0);
                                    Scene.m_pCursor.m_pCur.Dirty = true;
                                }
                                else
                                {
                                    Scene.m_pCursor.m_pCur.StartValue = Scene.m_nSavedStartValue;
                                    Scene.m_pCursor.m_pCur.Move(0, Scene.m_nSavedYValue - Scene.m_pCursor.m_pCur.Y[0]);
                                    Scene.Dirty = true;
                                }
                            }
                            Invalidate();
                            break;
                        }
                    // In any other mode the crosshair is hidden when the button is released.
                    default:
                        {
                            if (m_nScene.m_nCurCursor != CursorType.BY_CURSOR_NONE)
                                this.Scene.m_nCurCursor = CursorType.BY_CURSOR_NONE;
                            break;
                        }
                }
                gs.Dispose();
                break;
			case MouseButtons.Right:
				break;
			}
		}

		/// <summary>
		/// Shows an error message box; Export calls it while LicenseType is 0.
		/// </summary>
		void LicensePrompt()
		{
			string s;
			s = "Please get a license from Sample Vendor, Inc. \n" + 
				"at www.vendor.example\n" + 
				"or email: info@vendor.example";
			MessageBox.Show(s,"Invalide License",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}

		/// <summary>
		/// Only objects whose runtime type is exactly CPointSet count as curves; objects of derived
		/// types are not counted here.
		/// </summary>
		internal bool IsEmptyCurves()
		{
			IEnumerator myEnumerator = Scene.Objects.GetEnumerator();
			while ( myEnumerator.MoveNext() )
			{
				if(typeof(CPointSet) == myEnumerator.Current.GetType())
					return false;
			}
			return true;
		}

		internal bool IsEmptyLines()
		{
			return true;
		}
		/// <summary>
		/// Recomputes which vertical axes are in use from the curves in Scene.Objects: any curve
		/// without the second-axis flag turns on the primary axis, and a flagged curve turns on the
		/// secondary one unless trace mode is on. Any dirty curve also marks the scene dirty.
		/// </summary>
		void CheckAxis()
		{
			Scene.PrimaryAxis = false;
			Scene.SecondaryAxis = false;
			IEnumerator myEnumerator = Scene.Objects.GetEnumerator();
			while ( myEnumerator.MoveNext() )
			{
				if(typeof(CPointSet) == myEnumerator.Current.GetType())
				{
					CPointSet pCurve = (CPointSet)myEnumerator.Current;
					CCurveProperty pProp = (CCurveProperty)pCurve.Property;
					if(pCurve.Dirty)
						Scene.Dirty = true;
					if(!pProp.IsMode(CCurveProperty.modeSecondAxis))
					{
						Scene.PrimaryAxis = true;
					}
					else if(pProp.IsMode(CCurveProperty.modeSecondAxis) && Scene.RenderSetting.Mode != CRenderSetting.modeTrace)
					{
						Scene.SecondaryAxis = true;
					}
				}
			}
			// With no qualifying curves at all, the primary axis stays on so the chart still has a
			// vertical scale.
			if((!Scene.SecondaryAxis) && (!Scene.PrimaryAxis))
			{
				Scene.PrimaryAxis = true;
			}
		}

		/// <summary>
		/// Writes the scene's curves to a text file: either one column per curve with rows by
		/// sample index, or blocks of X,Y pairs per curve. It returns false only when the license
		/// check stops it.
		/// </summary>
		private bool Export(string fileName)
		{

			if(LicenseType==0)
			{
				LicensePrompt();
				return false;
			}

			int i;
			string tmpString;
			string lineString;
			string strName;
			int maxpoints = 0, npoints = 0;
			FileStream MyFile = new FileStream(fileName,FileMode.Create, FileAccess.Write, FileShare.None); //open a "write" file stream
			StreamWriter MyOutStream = new StreamWriter(MyFile);  // create a writing stream
			tmpString = "! Title: " + Scene.Title;
			MyOutStream.WriteLine(tmpString);
			int curveNumber = Scene.CurvesList.Count;
			// Determine the number of points for each curve
			IEnumerator myEnumerator = Scene.CurvesList.GetEnumerator();
			// The scan stops at the first curve whose SampleInterval is zero, so maxpoints is the
			// largest point count among the curves before it; if it stays 0 the X,Y block layout
			// is written instead.
			while ( myEnumerator.MoveNext() )
			{
					CPointSet pCurve = (CPointSet)myEnumerator.Current;
					if(pCurve.SampleInterval == 0)
					{
						break;
					}
					npoints = pCurve.NumberOfPoints;
					if(npoints > maxpoints)
						maxpoints = npoints;
			}
			if(maxpoints != 0)
			{
			lineString = "";
		    tmpString = "! Points: " + maxpoints.ToString();
					MyOutStream.WriteLine(tmpString);

			// Allocate memory for the 2D array
			double[][] XYValues = new double[curveNumber][];
			// Y arrays and point counts are captured per curve in list order, so column k of every
			// row belongs to the k-th name in the header line.
			long[] CurvePoints = new long[curveNumber];
			npoints = 0;
			strName = "! ";
			myEnumerator.Reset();
			while ( myEnumerator.MoveNext() )
			{
				CPointSet pCurve = (CPointSet)myEnumerator.Current;
				XYValues[npoints] = pCurve.Y;
				CurvePoints[npoints] = pCurve.NumberOfPoints;
				lineString = pCurve.Name;
				strName = strName + lineString + ",";
				npoints ++;
			}
			MyOutStream.WriteLine(strName);
			// Write out values for each curve
			for( i = 0; i < maxpoints; i++)
			{
				// Every column except the last ends in ", ", and a curve shorter than the row
				// index writes an empty field. For example, with curves of 3 and 2 points, row
				// index 2 gives the first curve's value and then an empty last field.
				lineString = "";
				for( npoints=0; npoints < curveNumber-1; npoints++)
				{
					if(i < CurvePoints[npoints])
						tmpString = " "+XYValues[npoints][i].ToString("g") + ", ";
					else
						tmpString = " , ";
					lineString += tmpString;
				}
				// After the inner loop npoints equals curveNumber-1, so this handles the last
				// curve, which gets no trailing comma when it has a value.
				if( i < CurvePoints[npoints])
					tmpString = " "+XYValues[npoints][i].ToString("g");
				else
					tmpString = " ,\n";
				lineString += tmpString;
				MyOutStream.WriteLine(lineString);
			}

			}
			else
			{
				// The block layout writes a "CurveName:" line, then one X,Y line per point with 15
				// significant digits, then blank lines before the next curve.
				npoints=0;
				myEnumerator.Reset();
				while ( myEnumerator.MoveNext() )
				{
					CPointSet pCurve = (CPointSet)myEnumerator.Current;
					strName = pCurve.Name;
					tmpString = "CurveName: " + strName;
					MyOutStream.WriteLine(tmpString);
					tmpString = "";
					int count = pCurve.NumberOfPoints;
					for(i=0; i<count; i++)
					{
						tmpString = pCurve.X[i].ToString("g15") + "," + pCurve.Y[i].ToString("g15");
						MyOutStream.WriteLine(tmpString);
					}
					tmpString = "\n\n";
					MyOutStream.WriteLine(tmpString);
				}
			}
			MyOutStream.Close();
			MyFile.Close(); 
			return true;
		}

        /// <summary>
        /// Continues a drag for the current picking mode; when no mode consumes the move, it tracks
        /// the crosshair instead.
        /// </summary>
        private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point myPt = new Point(e.X, e.Y);
			//Creategraphics is not efficient					
			PointF pt = new PointF();
			bool drawM = false;
			// Drags are handled only while the control holds mouse capture.
			if(!Capture)
                return;
			// Moves of less than 2 pixels on both axes are dropped, and m_nPrevPoint stays where
			// it was, so small moves add up until they cross the threshold.
			if(Math.Abs(myPt.X-m_nPrevPoint.X) < 2 && Math.Abs(myPt.Y-m_nPrevPoint.Y)<2)
                return;
			Graphics gs = this.CreateGraphics();

            switch (Scene.m_nPickingMode)
            {
                case pickingFlags.pickingAnnotation:
                    {
                        m_nPrevPoint = myPt;
                        // The arrow from the stored tail to the mouse is drawn directly on the
                        // control; the Invalidate that follows repaints the scene.
                        if (m_nAnnotation == BYDrawItemType.ArrowMarker)
                        {
                            Pen pen = new Pen(Scene.RenderSetting.FGColor, 1);
                            gs.DrawLine(pen, Scene.hAxis.WorldToScreen(Scene.Cursor.m_nX), Scene.vAxis.WorldToScreen(Scene.Cursor.m_nY), m_nPrevPoint.X, m_nPrevPoint.Y);
                        }
                        this.Invalidate();
                        drawM = true;
                        break;
                    }
                case pickingFlags.pickingZoomIn:
                    {
                        if (myPt.Equals(m_nPrevPoint) || m_nStartPoint.X == -999)
                            break;
                        m_nPrevPoint = myPt;
                        this.Invalidate();
                        drawM = true;
                        break;
                    }
                // Panning shifts the axis ranges by the world distance the mouse moved, opposite
                // to the drag, so the data follows the pointer.
                case pickingFlags.pickingPan:
                    {
                        if (m_nPrevPoint.X == -999)
                            break;
                        double xMin, xMax, yMin, yMax, yMin2, yMax2, dx, dy, dy2;
                        xMin = Scene.hAxis.Minimum;
                        xMax = Scene.hAxis.Maximum;
                        yMin = Scene.vAxis.Minimum;
                        yMax = Scene.vAxis.Maximum;
                        yMin2 = Scene.vAxis2.Minimum;
                        yMax2 = Scene.vAxis2.Maximum;
                        // Differences are computed per axis because the primary and secondary
                        // vertical axes can map the same pixel to different values.
                        dx = Scene.hAxis.ScreenToWorld(m_nPrevPoint.X) - Scene.hAxis.ScreenToWorld(e.X);
                        dy = Scene.vAxis.ScreenToWorld(m_nPrevPoint.Y) - Scene.vAxis.ScreenToWorld(e.Y);
                        dy2 = Scene.vAxis2.ScreenToWorld(m_nPrevPoint.Y) - Scene.vAxis2.ScreenToWorld(e.Y);

                        // A shift is applied only if the whole new range stays strictly inside the
                        // slot-0 extent. For example, with 0..100 in slot 0, a range 10..20 can
                        // move by -5 but not by -10, since 0 is not greater than 0.
                        if ((xMax + dx < Scene.m_Zoom[0].m_nXmax) && ((xMin + dx) > Scene.m_Zoom[0].m_nXmin))
                        {
                            xMin += dx;
                            xMax += dx;
                            Scene.hAxis.Minimum = xMin;
                            Scene.hAxis.Maximum = xMax;
                        }
                        if ((yMax + dy < Scene.m_Zoom[0].m_nYmax) && ((yMin + dy) > Scene.m_Zoom[0].m_nYmin))
                        {
                            yMin += dy;
                            yMax += dy;
                            Scene.vAxis.Minimum = yMin;
                            Scene.vAxis.Maximum = yMax;
                            Scene.vAxis2.Minimum = yMin2;
                            Scene.vAxis2.Maximum = yMax2;
                        }
                        if (Scene.vAxis2.Visible && (yMax2 + dy2 < Scene.m_Zoom[0].m_nYmax2) && ((yMin2 + dy2) > Scene.m_Zoom[0].m_nYmin2))
                        {
                            yMin2 += dy2;
                            yMax2 += dy2;
                            Scene.vAxis2.Minimum = yMin2;
                            Scene.vAxis2.Maximum = yMax2;
                        }
                        Scene.Dirty = true;
                        this.Invalidate();
                        m_nPrevPoint = myPt;
                        break;
                    }
                // An index of -1 means the press did not hit a sample, so the drag does nothing.
                case pickingFlags.pickingPointEditing:
                    {
                        if (m_nScene.Cursor.m_nDataIndex != -1)
                        {
                            CPointSet pCur = m_nScene.Cursor.m_pCur;
                            m_nScene.RenderSetting.Screen2World(myPt, ref pt);
                            // For curves with one Y per X, the sample under the mouse is found
                            // from X and every sample between the old and new index gets the mouse
                            // Y. For example, going from index 3 to index 6 sets Y[3] through
                            // Y[6]. Other curves move the grabbed point freely in X and Y.
                            if (pCur.IsSimpleCurve())
                            {
                                int idx = m_nScene.Cursor.m_nDataIndex;
                                int newIdx = pCur.GetIndexFromX(pt.X);
                                if (newIdx != -1)
                                {
                                    m_nScene.Cursor.m_nDataIndex = newIdx;
                                    int d = newIdx - idx;
                                    int i;
                                    short state = 0;
                                    double yy = pt.Y;
                                    if (d < 0)
                                        for (i = newIdx; i <= idx; i++)
                                        {
                                            if (state == 0)
                                                pCur.Y[i] = yy;
                                        }
                                    else
                                        for (i = idx; i <= newIdx; i++)
                                        {
                                            if (state == 0)
                                                pCur.Y[i] = yy;
                                        }
                                    pCur.Dirty = true;
                                    this.Invalidate();
                                }
                            }
                            else
                            {
                                pCur.X[m_nScene.Cursor.m_nDataIndex] = pt.X;
                                pCur.Y[m_nScene.Cursor.m_nDataIndex] = pt.Y;
                                pCur.Dirty = true;
                                this.Invalidate();
                            }
                            drawM = true;
                        }
                        break;
                    }
                // The curve is shifted in world units by the mouse delta; in trace mode only the
                // scene is marked dirty and repainted, and the curve stays put.
                case pickingFlags.pickingCurve:
                    {
                        if (Scene.m_pCursor.m_pCur != null)
                        {
                            double dx = 0;
                            double dy = 0;
                            this.CalculateMove(m_nPrevPoint, myPt, ref dx, ref dy);
                            m_nPrevPoint = myPt;
                            uint nMode = Scene.RenderSetting.Mode;
                            if (nMode != CRenderSetting.modeTrace)
                            {
                                Scene.m_pCursor.m_pCur.Move(dx, dy);
                                Scene.UpdateCursorValue(gs, Scene.m_pCursor);
                            }
                            Scene.Dirty = true;
                            this.Invalidate();
                        }
                        break;
                    }
            }
			
			// With no drag consumed, a visible crosshair follows the mouse inside the data
			// rectangle; Invalidate(false) repaints the control without its child controls.
			if(!drawM)
			{
				if(m_nScene.m_nCurCursor != CursorType.BY_CURSOR_NONE && m_nScene.m_pCursor.m_nCursorS != myPt)
				{
					if(m_nScene.Geom.m_nDataRect.Contains(myPt))
					{
						m_nScene.m_pCursor.m_nCursorS = myPt;
						m_nScene.RenderSetting.Screen2World(myPt, ref pt);
						m_nScene.CursorPoint = pt;
						this.Invalidate(false);
					}
				}
			}
			gs.Dispose();
		}

		/// <summary>
		/// Converts both screen points through the primary axes and returns the world-space
		/// difference, so curves on the secondary axis still move by primary-axis Y units.
		/// </summary>
		void CalculateMove(Point point1, Point point2, ref double dx, ref double dy)
		{
			double x1,y1,x2,y2;
			x1 = Scene.hAxis.ScreenToWorld(point1.X);
			y1 = Scene.vAxis.ScreenToWorld(point1.Y);
			x2 = Scene.hAxis.ScreenToWorld(point2.X);
			y2 = Scene.vAxis.ScreenToWorld(point2.Y);
			dx = x2 - x1;
			dy = y2 - y1;
		}
		/// <summary>
		/// Adds a marker to the curve from the curve menu, or starts a free annotation when no
		/// curve was hit. An index below -1 (the -2 HitTest uses for "no hit") cancels.
		/// </summary>
		void AddMarker()
		{
			if(Scene.Cursor.m_pCur == null)
			{
				OnMarker();
				return;
			}
			if(Scene.Cursor.m_nDataIndex <-1)
				return;
			CurveMarkerDlg dlg = new CurveMarkerDlg();
			CDrawItem pDrawItem= new CDrawItem();
			dlg.m_pMarker = pDrawItem;
			int idx = Scene.Cursor.m_nDataIndex;
			if(dlg.ShowDialog() == DialogResult.OK)
			{
	
				PointF ptOnCurve = new PointF();
				// The marker's sample index comes from the point on the curve nearest the
				// right-click position stored in m_nCursorS, not from the cursor's current index.
				dlg.m_pMarker.Index = (int)Scene.Cursor.m_pCur.PointOnCurve(Scene.Cursor.m_nCursorS, Scene.hAxis, Scene.vAxis, ref ptOnCurve);
				Scene.Cursor.m_pCur.AddItem(dlg.m_pMarker);
				Scene.Dirty = true;
				Invalidate();
			}
		}
		/// <summary>
		/// Returns to the full view: zoom level 0, zoom mode off on every axis, auto-scale back on,
		/// and all axis ranges taken from slot 0.
		/// </summary>
		void OnReset()
		{
			Scene.m_nZoomLevel = 0;
			Scene.hAxis.SetZoomMode(false);
			Scene.vAxis.SetZoomMode(false);
			Scene.vAxis2.SetZoomMode(false);
			Scene.RenderSetting.AddMode(CRenderSetting.modeAutoScale);
			Scene.hAxis.Minimum = Scene.m_Zoom[0].m_nXmin;
			Scene.hAxis.Maximum = Scene.m_Zoom[0].m_nXmax;
			Scene.vAxis.Minimum = Scene.m_Zoom[0].m_nYmin;
			Scene.vAxis.Maximum = Scene.m_Zoom[0].m_nYmax;
			Scene.vAxis2.Minimum = Scene.m_Zoom[0].m_nYmin2;
			Scene.vAxis2.Maximum = Scene.m_Zoom[0].m_nYmax2;
			Scene.Dirty = true;
			this.Invalidate();
		}

        /// <summary>
        /// Searches for what lies under a screen point and writes the result into pHint, or into
        /// the scene cursor when pHint is null. It tries markers attached to curves, then points on
        /// curves, then free markers, and returns true on the first kind that hits.
        /// </summary>
        bool HitTest(Graphics gs, Point point, CCursor pHint)
		{
            CCursor wCursor;
            if (pHint != null)
                wCursor = pHint;
            else
                wCursor = Scene.Cursor;
            // The cursor is cleared first, so a miss leaves no stale curve or marker; -2 in
            // m_nDataIndex is the "nothing found" value.
            wCursor.m_pCur = null;
			wCursor.m_pMarker = null;
            wCursor.m_nDataIndex = -2;
			int resultIdx = -2;
			bool bReturn = false;
			PointF myPt = new PointF();


			// Test wnd to see if there is a candidate CurveMarker
			CDrawItem item = null;
			// First pass: a marker attached to any curve wins, and the cursor takes that curve and
			// the marker's sample index.
			IEnumerator myEnumerator = Scene.CurvesList.GetEnumerator();
			
			while ( myEnumerator.MoveNext() )
			{
					
				CPointSet pCur = (CPointSet)myEnumerator.Current;
				CAxis pax = Scene.InternalGetAxis(-1);
				item = pCur.GetMarker(point, Scene.hAxis, pax);
				if(item != null)
				{
                    wCursor.m_pMarker = item;
                    wCursor.m_pCur = pCur;
                    wCursor.m_nDataIndex = item.Index;
					myPt.X = (float)pCur.XValue(item.Index);
					myPt.Y = (float)pCur.Y[item.Index];
                    wCursor.CursorPoint = myPt;
					break;
				}
			}
            if (wCursor.m_pMarker != null)
				return true;

			// continue the search if found nothing yet
            PointF ptTemp = new PointF();		
            // Second pass: PointOnCurve returns a sample index on a hit, -1 when the point is near
            // the curve but not on a sample, and -2 otherwise; the loop ends at the first curve
            // that doesn't return -2.
            wCursor.m_nDataIndex = -2;
			myEnumerator.Reset();
            while (myEnumerator.MoveNext() && wCursor.m_nDataIndex == -2)
			{
				CPointSet pCur = (CPointSet)myEnumerator.Current;
				CAxis pax = Scene.InternalGetAxis(-1);
				resultIdx = (int)pCur.PointOnCurve(point, Scene.hAxis, pax, ref ptTemp);
                wCursor.m_nDataIndex = resultIdx;
				if( resultIdx > -1)
				{
                    wCursor.m_pCur = pCur;
                    Scene.m_nPrevIndex = resultIdx;		//save new hit info
					myPt.X = (float)pCur.XValue(resultIdx);
					myPt.Y = (float)pCur.Y[resultIdx];
                    wCursor.CursorPoint = myPt;
				}
				else if ( resultIdx == -1)
				{
                    // For -1 the cursor gets the curve and the interpolated point that
                    // PointOnCurve wrote into ptTemp instead of a sample value.
                    wCursor.m_pCur = pCur;
                    wCursor.m_nDataIndex = -1;
                    wCursor.CursorPoint = ptTemp;
				}
			}
            if (wCursor.m_nDataIndex != -2)
				return true;

			
			// Last pass: the edge tests of scene-level markers, where any result other than -1
			// names the hit edge and is stored as the data index with no curve.
			if( Scene.MarkerList.Count != 0 )
			{
				Point myPt2 = new Point();
				myPt2.X = point.X;
				myPt2.Y = point.Y;

				int item2;
				IEnumerator myEnumerator2 = Scene.MarkerList.GetEnumerator();
				while (myEnumerator2.MoveNext())
				{
					item = (CDrawItem)myEnumerator2.Current;
					item2 = item.HitEdgeTest( Scene.RenderSetting, myPt2);
					if( item2 != -1)
					{
                        wCursor.m_pMarker = item;
                        wCursor.m_pCur = null;
                        wCursor.m_nDataIndex = item2;
						bReturn = true;
						break;
					}
				}
			}
			// end of the text hit test			

			return bReturn;
		}

        /// <summary>
        /// Prints the scene's in-memory bitmap unscaled at the page origin, so the output is
        /// whatever the last render produced.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(Scene.MemoryBitmap, new Point(0, 0));
        }

		private void modifyCurveToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Adds uniform random noise to each Y of the right-clicked curve, within plus or minus 5%
		/// of the curve's value range. For example, a range of 0 to 10 gives offsets between -0.5
		/// and 0.5.
		/// </summary>
		private void AddNoise_Click(object sender, EventArgs e)
		{
			CPointSet pCurve = Scene.Cursor.m_pCur;
			CSimpleStatistics wStats = new CSimpleStatistics();
			string wStatistics = "";
			pCurve.GetStatistics(wStats, ref wStatistics);
			double amplitude = 0.05 * (wStats.m_nMax - wStats.m_nMin);
			Random rnd = new Random();
			for(int i=0; i<pCurve.NumberOfPoints; i++)
				pCurve.Y[i] += (2 * rnd.NextDouble() - 1) * amplitude;
			pCurve.Dirty = true;
			Scene.Dirty = true;
			Invalidate();
		}

		/// <summary>
		/// Applies a three-point moving average to the interior samples; the two end samples are
		/// kept.
		/// </summary>
		private void Smooth_Click(object sender, EventArgs e)
		{
			CPointSet pCurve = Scene.Cursor.m_pCur;
			// Averages are taken from a copy so each uses the old neighbors. For example, 0,3,6,0
			// becomes 0,3,3,0, since (0+3+6)/3 and (3+6+0)/3 are both 3.
			double[] y = (double[])pCurve.Y.Clone();
			for(int i=1; i<y.Length-1; i++)
				pCurve.Y[i] = (y[i-1] + y[i] + y[i+1]) / 3;
			pCurve.Dirty = true;
			Scene.Dirty = true;
			Invalidate();
		}

		/// <summary>
		/// Turns the dragged rectangle into world bounds on the pending marker. Positions 0 and 2
		/// hold the smaller and larger X, and positions 1 and 3 the smaller and larger Y. It
		/// returns false only when no marker is pending.
		/// </summary>
		bool AddAnnotation(Graphics gs, Point myPt)
		{
			PointF range = new PointF();
			Scene.RenderSetting.Screen2World(myPt, ref range);
			CDrawItem pMarker = Scene.Cursor.m_pMarker;
			if(pMarker == null)
				return false;

			// The rectangle is normalized, so its left and top are the minimums whatever the drag
			// direction; min/max is still applied after conversion because the vertical axis maps
			// the top pixel to the larger value.
			Rectangle rc = new Rectangle(Math.Min(m_nStartPoint.X, myPt.X), Math.Min(m_nStartPoint.Y, myPt.Y), Math.Abs(m_nStartPoint.X - myPt.X), Math.Abs(m_nStartPoint.Y - myPt.Y));
			switch(m_nAnnotation)
			{
			// Vertical strips set only the X bounds and horizontal strips only the Y bounds; the
			// rectangle kind sets both, and other kinds get no bounds.
			case BYDrawItemType.VerticalStrip:
				// a strip over an x range
				pMarker.worldRect = rc;
				range.X = (float)Scene.hAxis.ScreenToWorld(rc.X);
				range.Y = (float)Scene.hAxis.ScreenToWorld(rc.Right);
				pMarker.m_nPosition[0] = Math.Min(range.X, range.Y);
				pMarker.m_nPosition[2] = Math.Max(range.X, range.Y);
				break;
			case BYDrawItemType.HorizontalStrip:
				// a strip over a y range
				pMarker.worldRect = rc;
				range.X = (float)Scene.vAxis.ScreenToWorld(rc.Y);
				range.Y = (float)Scene.vAxis.ScreenToWorld(rc.Bottom);
				pMarker.m_nPosition[1] = Math.Min(range.X, range.Y);
				pMarker.m_nPosition[3] = Math.Max(range.X, range.Y);
				break;
			case BYDrawItemType.RectangleArea:
				// rectangle in both directions
				range.X = (float)Scene.vAxis.ScreenToWorld(rc.Y);
				range.Y = (float)Scene.vAxis.ScreenToWorld(rc.Bottom);
				pMarker.m_nPosition[1] = Math.Min(range.X, range.Y);
				pMarker.m_nPosition[3] = Math.Max(range.X, range.Y);
				range.X = (float)Scene.hAxis.ScreenToWorld(rc.X);
				range.Y = (float)Scene.hAxis.ScreenToWorld(rc.Right);
				pMarker.m_nPosition[0] = Math.Min(range.X, range.Y);
				pMarker.m_nPosition[2] = Math.Max(range.X, range.Y);
				break;
			}
			return true;
		}

		/// <summary>
		/// Runs the menu handler that matches an action flag, with placeholder sender and event
		/// arguments; unknown flags do nothing, and the result is true in every case.
		/// </summary>
		public bool Action( long action )
		{
			object sender = new object();
			EventArgs e = new EventArgs();
			switch( action )
			{
				case (long)CalteBexActionFlags.CALTEBEXIMPORT:
					this.Import_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXEXPORT:
					this.Export2_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXOPEN:
					this.Open_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXSAVE:
					this.Save_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXGRADIENT:
					this.AddGradient_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXCORRELATION:
					this.Correlation_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXSAVEIMAGE:
					this.SaveImage_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXPRINT:
					this.Print_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXPROPERTY:
					this.Property_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXZOOMIN:
					this.ZoomIn2_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXZOOMOUT:
					this.ZoomOut_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXRESET:
					this.Reset_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXAREAPICK:
					this.PickingArea_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXANNOTATION:
					this.AddAnnotation2_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXPICKASDATA:
					PickAsData_Click(sender, e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXPAN:
					this.Pan_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXINTEGRATE:
					this.Integrate_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXCURVEPICK:
					this.PickingCurve_Click(sender,e);
					break;
				case (long)CalteBexActionFlags.CALTEBEXGENERATECURVE:
					this.GenerateCurve_Click(sender,e);
					break;
			}
			return true;

		}
		/// <summary>
		/// Loads objects saved by Save_Click. The companion ".memo" file supplies the object count,
		/// and the data file is read one serialized object at a time, up to that count.
		/// </summary>
		private void Open_Click(object sender, EventArgs e)
		{
			// read data file
			if(openDlg.ShowDialog() != DialogResult.OK)
			{				
				return;
			}
			string fileName = openDlg.FileName;
			// Without the count file the number of objects can't be known, so opening stops before
			// any scene state is changed.
			if(!System.IO.File.Exists(openDlg.FileName+".memo"))
			{
				MessageBox.Show("The dependent file is missing.","Open file failed!");
				return;
			}

			NewGraphDlg newDlg = new NewGraphDlg();
			newDlg.ShowDialog();

			if(newDlg.DialogResult == DialogResult.OK)
			{		
				// Ticking "new" clears the scene's item groups 2 and 3; the object list is cleared
				// in either case before loading.
				if(newDlg.checkBoxNew.Checked)
				{
					Scene.RemoveAllItems(2);
					Scene.RemoveAllItems(3);
				}
				Scene.Objects.Clear();

				Stream file = System.IO.File.Open(fileName, FileMode.Open );
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				bf.Binder = new CSceneBinder();
				try
				{
					FileStream MyFile = new FileStream(openDlg.FileName+".memo",FileMode.Open, FileAccess.Read, FileShare.None); //open a "read" file stream
					StreamReader MyInStream = new StreamReader(MyFile); //create a reading stream
					// Objects read before a failure stay in the scene, because the error is only
					// reported and the scene is still marked dirty and repainted.
					int count = Convert.ToInt32(MyInStream.ReadLine());
					MyInStream.Close();
					MyFile.Close();
					for(int i=0;i<count;i++)
						Scene.Objects.Add(bf.Deserialize(file));
				}
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, "Open file failed!");
				}
				finally
				{
					file.Close();
				}
				Scene.Dirty = true;
				this.Invalidate();
			}


		}

		private void Save_Click(object sender, EventArgs e)
		{
			if(saveFileDlg.ShowDialog()==DialogResult.OK)
			{		
				Stream file = System.IO.File.Open(saveFileDlg.FileName, FileMode.Create );
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

				foreach (CRenderObj wObj in Scene.Objects)
				{
					bf.Serialize(file, wObj);
				}
				FileStream MyFile = new FileStream(saveFileDlg.FileName+".memo",FileMode.Create, FileAccess.Write, FileShare.None); //open a "write" file stream
				StreamWriter MyOutStream = new StreamWriter(MyFile);  // create a writing stream
				MyOutStream.WriteLine(Scene.Objects.Count.ToString());
				MyOutStream.Close();
				MyFile.Close(); 

				file.Close();
			}
		}

		/// <summary>
		/// Hands the chosen file to the scene's importer, then clears the busy flag, which
		/// repaints.
		/// </summary>
		private void Import_Click(object sender, EventArgs e)
		{
			if(ImportDialog.ShowDialog()==DialogResult.OK)
			{

				string strFile = ImportDialog.FileName;
				Scene.InternalImport(strFile);
				SetBusy(false);
			}

		}
		/// <summary>
		/// Nothing happens when there are no curves; the result of Export, including a refused
		/// license, is not checked here.
		/// </summary>
		private void Export2_Click(object sender, EventArgs e)
		{
			if(Scene.CurvesList.Count==0)
				return;

			if(ExportDlg.ShowDialog()==DialogResult.OK)
			{
				Export(ExportDlg.FileName);
			}
		}
		private void SaveImage_Click(object sender, EventArgs e)
		{
			if(saveImageDlg.ShowDialog()==DialogResult.OK)
			{
				m_nScene.SaveImage(saveImageDlg.FileName);
			}
		}

		/// <summary>
		/// printDocument1's PrintPage handler supplies the page content, so printing sends the
		/// scene's bitmap.
		/// </summary>
		private void Print_Click(object sender, EventArgs e)
		{
			PrintDialog dlg = new PrintDialog();
			dlg.Document = printDocument1;
			DialogResult res = dlg.ShowDialog();
			if(res == DialogResult.OK )
				printDocument1.Print();
		}

		private void Property_Click(object sender, EventArgs e)
		{
			CurveProperty();
		}

		/// <summary>
		/// Only arms zoom mode; the box is drawn on the next left drag and applied on release.
		/// </summary>
		private void ZoomIn2_Click(object sender, EventArgs e)
		{
			Scene.m_nPickingMode = pickingFlags.pickingZoomIn;
		}

		/// <summary>
		/// Steps back one level and restores the ranges saved in that slot. Reaching level 0 goes
		/// through OnReset, which also turns auto-scale and zoom mode back off.
		/// </summary>
		private void ZoomOut_Click(object sender, EventArgs e)
		{
			if(Scene.m_nZoomLevel < 1)
				return;
			Scene.m_nZoomLevel --;
			if(Scene.m_nZoomLevel <= 0)
			{
				OnReset();
				return;
			}
			Scene.hAxis.Minimum = Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmin;
			Scene.hAxis.Maximum = Scene.m_Zoom[Scene.m_nZoomLevel].m_nXmax;
			Scene.vAxis.Minimum = Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin;
			Scene.vAxis.Maximum = Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax;
			Scene.vAxis2.Minimum = Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmin2;
			Scene.vAxis2.Maximum = Scene.m_Zoom[Scene.m_nZoomLevel].m_nYmax2;
			Scene.Dirty = true;
			this.Invalidate();
		}

		/// <summary>
		/// The X of -999 blocks pan updates until the next left press sets a real previous point.
		/// </summary>
		private void Pan_Click(object sender, EventArgs e)
		{
			Scene.m_nPickingMode = pickingFlags.pickingPan;
			m_nPrevPoint.X = -999;
		}

		private void Reset_Click(object sender, EventArgs e)
		{
			OnReset();
		}

		/// <summary>
		/// Adds a derivative curve named "&lt;name&gt; gradient" for each selected data curve, or
		/// for every curve when none are selected.
		/// </summary>
		private void AddGradient_Click(object sender, EventArgs e)
		{
			ArrayList curves = Scene.selCur.Count != 0 ? Scene.selCur : Scene.CurvesList;
			foreach(CPointSet pCurve in curves)
			{
				int n = pCurve.NumberOfPoints;
				double[] x = pCurve.X;
				double[] y = pCurve.Y;
				double[] dydx = new double[n];
				// central differences inside, one-sided at the two ends
				for(int i=0; i<n; i++)
				{
					int i0 = Math.Max(i-1, 0);
					int i1 = Math.Min(i+1, n-1);
					// Central differences inside and one-sided at the ends. For example, x 0,1,3
					// with y 0,2,8 gives 2, 8/3 and 3; two equal neighboring X values divide by
					// zero.
					dydx[i] = (y[i1] - y[i0]) / (x[i1] - x[i0]);
				}
				Scene.CreateCurve(pCurve.Name + " gradient", x, dydx);
			}
			Invalidate();
		}

		private void AddAnnotation2_Click(object sender, EventArgs e)
		{
			OnMarker();
		}

		/// <summary>
		/// Shows the Pearson correlation of the Y values of the first two selected data curves over
		/// their common length.
		/// </summary>
		private void Correlation_Click(object sender, EventArgs e)
		{
			if(Scene.selCur.Count < 2)
			{
				MessageBox.Show("Please pick two curves as data first.", "Correlation");
				return;
			}
			CPointSet a = (CPointSet)Scene.selCur[0];
			CPointSet b = (CPointSet)Scene.selCur[1];
			// Only the first n samples of each curve are paired, so curves of different lengths
			// are compared over the shorter one.
			int i, n = Math.Min(a.NumberOfPoints, b.NumberOfPoints);
			double meanA = 0, meanB = 0, sAB = 0, sAA = 0, sBB = 0;
			for(i=0; i<n; i++)
			{
				meanA += a.Y[i] / n;
				meanB += b.Y[i] / n;
			}
			for(i=0; i<n; i++)
			{
				sAB += (a.Y[i] - meanA) * (b.Y[i] - meanB);
				sAA += (a.Y[i] - meanA) * (a.Y[i] - meanA);
				sBB += (b.Y[i] - meanB) * (b.Y[i] - meanB);
			}
			// For example, Y values 1,2,3 against 2,4,6 give sAB = 4, sAA = 2 and sBB = 8, so r =
			// 4 / sqrt(16) = 1; a constant curve makes the denominator zero.
			MessageBox.Show(a.Name + " and " + b.Name + ": " + (sAB / Math.Sqrt(sAA * sBB)).ToString("g6"), "Correlation");
		}

		/// <summary>
		/// In function mode it shows the operation dialog; otherwise it either builds a curve from
		/// a typed expression of x or of the selected curves, or starts point picking for a
		/// hand-drawn curve. Any exception, such as a bad number, is shown in a message box.
		/// </summary>
		private void GenerateCurve_Click(object sender, EventArgs e)
		{
            try
            {
			// When all four function fields are empty nothing changes; otherwise ReDisplay is
			// toggled to force a full repaint.
			if(Scene.RenderSetting.Mode == CRenderSetting.modeFunction)
			{
				OperationDlg dlg = new OperationDlg();

				if(dlg.ShowDialog() == DialogResult.OK)
				{
					
					if(	dlg.txtFuncX.Text.Length == 0 &&
						dlg.txtFuncY.Text.Length == 0 &&
						dlg.txtFuncXY.Text.Length == 0 &&
						dlg.txtFuncYX.Text.Length == 0 )
						return;
					ReDisplay = false;
					ReDisplay = true;
				}
			}
			else
			{
				// Leaving the pick-as-data mode keeps the selection in selCur, whose curves are
				// listed in the dialog and can be used as variables.
				if(Scene.m_nPickingMode == pickingFlags.pickingCurveGen)
				{
					Scene.m_nPickingMode = pickingFlags.pickingNothing;
				}
				FuncXDlg dlg = new FuncXDlg();
				dlg.txtInterval.Text = Scene.SampleInterval.ToString();
				dlg.txtStart.Text = Scene.m_Zoom[0].m_nXmin.ToString();
				dlg.txtEnd.Text = Scene.m_Zoom[0].m_nXmax.ToString();


				int nCurves = Scene.selCur.Count;
				if(nCurves!=0)
				{
					for(int i=0; i<nCurves; i++)
					{
						dlg.comboBoxName.Items.Add(((CPointSet)Scene.selCur[i]).Name);
						dlg.comboBoxName.SelectedIndex = 0;
					}
				}
				if(dlg.ShowDialog() == DialogResult.OK)
				{
					if(dlg.radioBtnFuncX.Checked)
					{
					double sampleInt;
					double start;
					double end;
					sampleInt = Convert.ToDouble(dlg.txtInterval.Text);
					start = Convert.ToDouble(dlg.txtStart.Text);
					end = Convert.ToDouble(dlg.txtEnd.Text);
					// The sample count includes both ends and is truncated. For example, start 0,
					// end 10 and interval 0.5 give (10 - 0) / 0.5 + 1 = 21 samples.
					int nSamples = (int)((end - start)/ sampleInt + 1);
					double time = 0;
					double startValue;
					double[] FuncX = new double[nSamples];
					MathParser math = new MathParser();
					string cFuncX = dlg.txtFuncX.Text;
					string curName =dlg.txtName.Text;
					// With the curve option, sample i of each selected curve becomes one variable
					// of the expression, in selection order, so every selected curve must have at
					// least nSamples points.
					if(dlg.chkBoxCurve.Checked)
					{
						double[] wCurvesArray = new double[nCurves];
						startValue = Scene.StartValue;
						wCurvesArray[0] = startValue;
						math.ParseMathExpress(cFuncX, 1, wCurvesArray, ref time, true);
						for(int i=0; i<nSamples; i++)
						{
							for(int j=0;j<nCurves;j++)
							{
								wCurvesArray[j] = ((CPointSet)Scene.selCur[j]).Y[i];
							}
							FuncX[i] = math.Evaluate(wCurvesArray);
						}
					}
					else
					{
						double[] wVariables = new double[2];
						startValue = Scene.StartValue;
						wVariables[0] = startValue;
						math.ParseMathExpress(cFuncX, 1, wVariables, ref time, true);
						for(int i=0; i<nSamples; i++)
                        {
							// Otherwise the single variable is x = start + i * interval, evaluated
							// with the expression parsed once above.
							wVariables[0] = start + i*sampleInt;
							FuncX[i] = math.Evaluate(wVariables);
						}
					}
					// The expression text is kept on the new curve.
					CurveEx wCurve = Scene.CreateCurveFunc(curName, start, sampleInt, FuncX);
					wCurve.Function = cFuncX;
					}
					else if(dlg.radioBtnPick.Checked)
					{
						// Point picking clears earlier points and sets pickingPointY or
						// pickingPointXY; left clicks then add points, and a double-click builds
						// the curve under this name.
						m_strPickedName = dlg.txtName.Text;
						Scene.m_SelPts.Clear();
						if(dlg.radioBtnSample.Checked)
							Scene.m_nPickingMode = pickingFlags.pickingPointY;
						else if(dlg.radioBtnXY.Checked)
							Scene.m_nPickingMode = pickingFlags.pickingPointXY;
					}
					Invalidate();
				}
			}
            }
            catch (Exception vex)
            {
                MessageBox.Show(vex.Message, "Generate Curve");
            }
		}

		/// <summary>
		/// Shows the right-clicked curve's statistics text in the curve dialog and repaints if the
		/// dialog is accepted.
		/// </summary>
		private void CurveProperty2_Click(object sender, EventArgs e)
		{
			if(Scene.Cursor.m_pCur != null)
			{
				CurveDlg dlg = new CurveDlg();
				dlg.m_pCurve = Scene.Cursor.m_pCur;
				CSimpleStatistics wStats = new CSimpleStatistics();
				string wStatistics = "";
				dlg.m_pCurve.GetStatistics(wStats, ref wStatistics);
				dlg.richTxtInfo.Text = wStatistics;
				if(dlg.ShowDialog() == DialogResult.OK)
				{
					Scene.Dirty = true;
					Invalidate();
				}
			}
		}

		private void AddMarker2_Click(object sender, EventArgs e)
		{
			AddMarker();
		}

		
		/// <summary>
		/// Point editing is armed only when a curve was right-clicked, because the mouse handlers
		/// work on the cursor's curve.
		/// </summary>
		private void EditPoint_Click(object sender, EventArgs e)
		{
			if(Scene.m_pCursor.m_pCur != null)
				m_nScene.m_nPickingMode = pickingFlags.pickingPointEditing;
		}

		/// <summary>
		/// Looks for a listed curve with the same name as the right-clicked one, then removes the
		/// right-clicked curve by reference from both the curve list and the object list.
		/// </summary>
		private void DeleteCurve_Click(object sender, EventArgs e)
		{
			IEnumerator myEnumerator = Scene.CurvesList.GetEnumerator();
			while ( myEnumerator.MoveNext() )
			{
				if(Scene.Cursor.m_pCur.Name == ((CPointSet)myEnumerator.Current).Name)
				{
					Scene.CurvesList.Remove(Scene.Cursor.m_pCur);
					Scene.Objects.Remove(Scene.Cursor.m_pCur);
					Scene.Dirty = true;
					Invalidate();
					break;
				}
			}

		}

		/// <summary>
		/// Applies the typed expression to the right-clicked curve in place; the interval and range
		/// fields are filled for display, but only the function text is passed on.
		/// </summary>
		private void ModifyCurve_Click(object sender, EventArgs e)
		{

			if(Scene.Cursor.m_pCur==null)
				return;
			FuncXDlg dlg = new FuncXDlg();
			dlg.txtInterval.Text	= Scene.SampleInterval.ToString();
			dlg.txtStart.Text		= Scene.m_Zoom[0].m_nXmin.ToString();
			dlg.txtEnd.Text			= Scene.m_Zoom[0].m_nXmax.ToString();

			if(dlg.ShowDialog() == DialogResult.OK)
			{
				SetBusy(true);
				if(!Scene.Cursor.m_pCur.ModifyByFunction(dlg.txtFuncX.Text))
					MessageBox.Show("The function could not be read.", "Modify Curve");
				Scene.Dirty = true;
				SetBusy(false);
				Invalidate(false);
			}
		}

		/// <summary>
		/// Arms curve dragging for the next left press.
		/// </summary>
		private void PickingCurve_Click(object sender, EventArgs e)
		{
			Scene.m_nPickingMode = pickingFlags.pickingCurve;
		}

		/// <summary>
		/// Starts a fresh data selection: each Ctrl-click in this mode adds a curve to selCur, and
		/// a double-click ends the mode.
		/// </summary>
		private void PickAsData_Click(object sender, EventArgs e)
		{
			Scene.selCur.Clear();
			Scene.m_nPickingMode = pickingFlags.pickingCurveGen;
		}

        /// <summary>
        /// A double-click ends point picking by building the curve, and ends pick-as-data or area
        /// picking by clearing the mode; area points stay in m_SelPts for Integrate.
        /// </summary>
        private void OnDoubleClick(object sender, System.EventArgs e)
        {
            if (Scene.m_nPickingMode == pickingFlags.pickingPointXY || Scene.m_nPickingMode == pickingFlags.pickingPointY)
                CreatePickedCurve();
            if (Scene.m_nPickingMode == pickingFlags.pickingCurveGen || Scene.m_nPickingMode == pickingFlags.pickingArea)
                Scene.m_nPickingMode = pickingFlags.pickingNothing;
        }

        // the curve of the points picked after Generate Curve, less the double-click's second press
        void CreatePickedCurve()
        {
            // The first press of the double-click already added a point through OnButtonDown, and
            // only the second press is removed here.
            if (Scene.m_SelPts.Count == 0)
                return;
            Scene.m_SelPts.RemoveAt(Scene.m_SelPts.Count - 1);
            int n = Scene.m_SelPts.Count;
            double[] xp = new double[n];
            double[] yp = new double[n];
            for (int i = 0; i < n; i++)
            {
                Scene.RenderSetting.Screen2World((Point)Scene.m_SelPts[i], ref ptw);
                xp[i] = ptw.X;
                yp[i] = ptw.Y;
            }
            // XY picking keeps every picked X; Y picking uses only the first X as the start and
            // spaces the values by the scene sample interval.
            if (Scene.m_nPickingMode == pickingFlags.pickingPointXY)
                Scene.CreateCurve(m_strPickedName, xp, yp);
            else
                Scene.CreateCurve(m_strPickedName, xp[0], Scene.SampleInterval, yp);
            Scene.m_SelPts.Clear();
            Scene.m_nPickingMode = pickingFlags.pickingNothing;
            Invalidate();
        }

		/// <summary>
		/// Clears earlier points and arms area picking; the outlined points stay in m_SelPts after
		/// the double-click ends the mode and limit the range Integrate uses.
		/// </summary>
		private void PickingArea_Click(object sender, EventArgs e)
		{
			Scene.m_SelPts.Clear();
			Scene.m_nPickingMode = pickingFlags.pickingArea;
		}

		/// <summary>
		/// Shows the trapezoid-rule integral of every curve, one line per curve.
		/// </summary>
		private void Integrate_Click(object sender, EventArgs e)
		{
			ArrayList curves = Scene.CurvesList;
			if(curves.Count == 0)
				return;
			// the x-span of the picked area, when one has been outlined
			double xMin = double.MinValue;
			double xMax = double.MaxValue;
			// With at least two picked points the limits become their world X span; otherwise the
			// limits are the extreme doubles, so every segment counts.
			if(Scene.m_SelPts.Count >= 2)
			{
				xMin = double.MaxValue;
				xMax = double.MinValue;
				foreach(Point pt in Scene.m_SelPts)
				{
					Scene.RenderSetting.Screen2World(pt, ref ptw);
					xMin = Math.Min(xMin, ptw.X);
					xMax = Math.Max(xMax, ptw.X);
				}
			}
			string strMsg = "";
			foreach(CPointSet pCurve in curves)
			{
				double sum = 0;
				for(int i=1; i<pCurve.NumberOfPoints; i++)
				{
					double x0 = pCurve.X[i-1];
					double x1 = pCurve.X[i];
					// Only segments that lie wholly inside the limits are summed. For example, x
					// 0,1,2 with y 0,2,2 gives 1 + 2 = 3 in all, or just 2 when the limits are 0.5
					// to 2.
					if(Math.Min(x0, x1) >= xMin && Math.Max(x0, x1) <= xMax)
						sum += (x1 - x0) * (pCurve.Y[i-1] + pCurve.Y[i]) / 2;
				}
				strMsg += pCurve.Name + ": " + sum.ToString("g6") + "\n";
			}
			MessageBox.Show(strMsg, "Integrate");
		}
	}
}
