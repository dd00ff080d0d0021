using System;


   

namespace CalteBex
{
 
    /// <summary>
    /// Kind of scene object. BYUNKNOWN lies outside the named range 1 to 28, so a negative value is
    /// never a real object kind.
    /// </summary>
    public enum BYObjectFlag
    {
        BYUNKNOWN = -1,
            /// Marker
        BY_MARKER=1, 
            /// Curve
        BY_CURVE =2, 
            /// Line
        BY_LINE	=3, 
            /// Picker line
        BY_PICKERLINE = 4,
            /// Parameter (DB)
        BY_PARAMETER = 5,
            /// Index channel
        BY_INDEXCHAN = 6,
            /// Model
        BY_MODEL = 7,
            /// Volume
        BY_VOLUME = 8,
            /// Body
        BY_BODY	= 9,
            /// Scatter
        BY_SCATTER = 10,
            /// Rectangle surface
        BY_RECTSURF	= 11,
            /// Triangle surface
        BY_TRISURF = 12,
            /// Fault
        BY_FAULT = 13,
            /// Gridbody
        BY_GRIDBODY = 14,
            /// Track
        BY_TRACK = 15,
            /// cross section
        BY_CROSSSECTION = 16,	
            /// GIS data
        BY_GIS	= 17,			
            /// pixel image
        BY_IMAGE = 18,			
            /// contour lines
        BY_CONTOURLINE = 19,
            /// layered cross section
        BY_LAYEREDCROSSSECTION = 20,
            /// Log data
        BY_LOGDATA = 21,
            /// Attribute (DB)
        BY_ATTRIBUTE = 22,
            /// Log settings (DB)
        BY_LOGSETTING = 23,
            /// zone
        BY_ZONE = 24,
            /// logtrack
        BY_LOGTRACK = 25,
            /// logcurve
        BY_LOGCURVE = 26,
            /// multi-curve logging log settings
        BY_LOGSETTINGMD = 27,
            /// run
        BY_LOGRUN = 28	
    };

    /// Marker shape
    public enum BYSymbol
    {
            /// Circle
        CIRCLE	=0, 
            /// Filled circle
        FILLEDCIRCLE = 1,
            /// Square
        SQUARE = 2, 
            /// Filled square
        FILLEDSQUARE = 3,
            /// Triangle
        TRIANGLE = 4,
            /// Filled triangle
        FILLEDTRIANGLE = 5, 
            /// Plus sign (+)
        PLUS	= 6,
            /// Cross sign (x)
        CROSS	= 7,
            /// Diamond 
        DIAMOND	=8,
            /// Filled diamond
        FILLEDDIAMOND =9,
            /// No symbol
        NONE	=10,	
        /// <summary>
        /// Follows NONE; the shown code gives it no other meaning.
        /// </summary>
        LINE	=11
    };

    /// Line type
    public enum BYLineType
    {
            /// Line
        BY_LINE_SOLID	= 0,
            /// Dash-lined
        BY_LINE_DASH	= 1,
            /// Dotted-lined
        BY_LINE_DOT		= 2,
            /// Dash-dot-lined
        BY_LINE_DASHDOT	= 3,
            /// Dash-dot-dot-lined
        BY_LINE_DASHDOTDOT = 4,
            /// No line
        BY_LINE_NONE = 5,
        /// <summary>
        /// Fill and bar styles start at 101, leaving a gap after the dash patterns 0 to 5. Casting
        /// 6 to 100 gives an unnamed value.
        /// </summary>
        BY_LINE_FILLTOAXIS = 101,
        BY_LINE_FILLTOZERO = 102,
        BY_LINE_BARTOAXIS = 103,
        BY_LINE_BARTOZERO = 104
    }

    /// Annotation flags
    public enum BYAnnotationFlags
    {
        /// <summary>
        /// These are distinct codes, not combinable bits: 0x10 | 0x20 gives 0x30, which is
        /// BY_ANNOTATION_VERTICALAREA. Compare with ==, not with bit masks.
        /// </summary>
        BY_ANNOTATION_DATAPOINT = 0x00000010,
        BY_ANNOTATION_CURVETRACK = 0x00000020,
        BY_ANNOTATION_VERTICALAREA = 0x00000030,
        BY_ANNOTATION_HORIZONTALAREA = 0x00000040,
        BY_ANNOTATION_POINT = 0x00000050,
        BY_ANNOTATION_REGION = 0x00000060,
        BY_ANNOTATION_NONE = 0x00000070,
        BY_ANNOTATION_RANGESTART = 0x00000080,
        BY_ANNOTATION_RANGESTOP = 0x00000090,
        BY_ANNOTATION_SEGMENTSTART = 0x000000A0,
        BY_ANNOTATION_SEGMENTSTOP = 0x000000B0,
        BY_ANNOTATION_POLYGON = 0x000000C0
    };

    /// Position flags
    public enum BYPositionFlags
    {
        /// <summary>
        /// ConfigDlg writes -1 for the legend position when the legend is off, and its legend combo
        /// maps to codes 1, 2, 3, 4, 5, 8 and 9 here.
        /// </summary>
        BYPositionNone = -1,
        BYPositionFree = 0,
        BYPositionLeft = 1,
        BYPositionTop = 2,
        BYPositionRight = 3,
        BYPositionBottom = 4,
        BYPositionTopRight = 5,
        BYPositionTopLeft = 6,
        BYPositionLeftIn = 7,
        BYPositionTopIn = 8,
        BYPositionRightIn = 9,
        BYPositionBottomIn = 10
    }
      
    /// Using in track section
    public enum BYLogTrackFlags
    {
            /// Depth axis
        BY_TRACK_AXIS = 1,
            /// Linear scale track
        BY_TRACK_LINEAR = 2,
            /// Lithology
        BY_TRACK_TEXT	= 3,
            /// Image
        BY_TRACK_IMAGE		= 4,
            /// One cycle logarithmic scale track
        BY_TRACK_LOG1 = 5,
            /// Two cycle logarithmic scale track
        BY_TRACK_LOG2 = 6,
            /// Three cycle logarithmic scale track
        BY_TRACK_LOG3	= 7,
            /// Four cycle logarithmic scale track
        BY_TRACK_LOG4	= 8,
            /// Five cycle logarithmic scale track
        BY_TRACK_LOG5		= 9,
            /// User-defined track (Needs multi-curve logging capability)
        BY_TRACK_USER = 10
    };

    /// Mode flags
    public enum ModeFlag : int
    {
        /// <summary>
        /// Values 1 to 11 are a single mode number below 0x100. From 0x100 up each flag is one bit,
        /// so flags can be OR'd onto a mode without touching it. Example: modeBar | modeXLog =
        /// 0x00200004.
        /// </summary>
        modeNormal = 1, 
        modeNormalized = 2, 
        modeCrossSection = 3,
        modeBar = 4,
        modeBarStack = 5, 
        modeTrace = 6, 
        modeSeperatePanel = 7, 
        modeCurveStack = 8,
        modeDistribution = 9,
        modeFunction = 10, 

        modePolar = 11,
            //! use in CBYBasicGraph only
        modeToolTip = 0x00000100,
        modeTransparent = 0x00000200,
        modeCursorOn = 0x00000400,
        modePointEdit = 0x00000800,
        modeMarkerEdit = 0x00001000,
        modeLineEdit = 0x00002000,
        modeFrameOn = 0x00004000,
        modeArea = 0x00008000, 
        modeHighLight = 0x00010000,
        modeAutoScale = 0x00020000,
        modeDensity = 0x00040000,
        modeXLog = 0x00200000, 
        modeYLog = 0x00400000, 
        modeZLog = 0x00800000,
        modeXReverse = 0x01000000,
        modeYReverse = 0x02000000
                    
    };


    /// Graph flags
    public enum GraphFlag
    { 	
            /// Time index curve
        TIC = 1,
            /// X-Y 1D curve
        D1CURVE = 2,
            /// X-Y 2D data
        D2DATA	= 3,   
            /// Annotation
        ANNOTATION = 4,
            /// PixLog image
        IMAGE = 5,
        LITHO = 6,
        HLINE = 7
    };
    
    /// file storage format of ProLog
    public enum DataFlag
    {
            /// Byte format
        BYBYTE = 0,
            /// Short format
        BYSHORT = 1,
            /// Float format
        BYFLOAT = 2,
            /// Double format
        BYDOUBLE = 3,
            /// Integer format
        BYINT = 4,
            /// Char From
        BYCHAR = 5,
            /// Date(Short) Format
        BYDATE = 6
    };
    
    /// Grid line type
    public enum GridFlag
    {
            /// Major grid
        BY_MAJORGRID = 1,
            /// Minor grid
        BY_MINORGRID = 2,
    };

    /// Cursor type
    public enum CursorType
    {
            /// None
        BY_CURSOR_NONE = 0,
            /// Vertical line cursor
        BY_CURSOR_VLINE = 1,
            /// Point cursor
        BY_CURSOR_POINT = 2,
            /// Cross line cursor
        BY_CURSOR_CROSS = 3,
            /// Line cursor
        BY_CURSOR_LINE = 4

    };

    ///  The type of drawing item
    ///  
    public enum BYDrawItemType
    {
        /// Point marker
        PointMarker = 1,
          
            /// Arrow marker
        ArrowMarker = 2, 

            /// Vertical strip
        VerticalStrip = 3,

            /// Horizontal strip
        HorizontalStrip = 4,

            /// Rectangle
        RectangleArea = 5, 

            /// Area annotation
        AreaAnnotation = 6 
    };

    public enum BackgroundStyle
    {
        Solid = 1,
        Left2Right = 2,
        Right2Left = 3,
        Top2Bottom = 4,
        Bottom2Top = 5,
        TL2BR = 6,
        TR2BL = 7,
        BL2TR = 8,
        BR2TL = 9,
        Frame = 10
        };
     
    /// Tick type
    public enum BYTickFlags
    {
        /// <summary>
        /// Left and Top share 0, and Right and Bottom share 1, so the value alone does not name the
        /// axis side. Enum.ToString on 0 or 1 may return either alias.
        /// </summary>
        BYTickLeft = 0,
        BYTickTop = 0,
        BYTickRight = 1,
        BYTickBottom = 1,
        BYTickCross = 2
        };
    


    public enum pickingFlags : int
    {
        pickingNothing = 0,
        pickingPointEditing = 1,
        pickingPointXY = 2,
        pickingPointY = 3,
        pickingCorrelation = 4,
        pickingZoomIn = 11,
        pickingPan = 12,
        pickingArea = 14,
        pickingAnnotation = 15,
        pickingFreeDraw = 16,
        pickingFitLine = 24,
        pickingCurve = 25,
        pickingSelect = 26,
        pickingDistribution = 30,
        pickingLegend = 31,
        pickingCurveGen = 33,

    } ;

    public enum CalteBexActionFlags
    {
        CALTEBEXIMPORT	=1,
        CALTEBEXEXPORT	=2,
        CALTEBEXOPEN	= 3,
        CALTEBEXSAVE	=4,
        CALTEBEXGRADIENT =5,
        CALTEBEXCORRELATION=6,
        CALTEBEXSAVEIMAGE=7, 
        CALTEBEXPRINT =8,
        CALTEBEXPROPERTY =10,
        CALTEBEXZOOMIN	=11,
        CALTEBEXZOOMOUT	=12,
        CALTEBEXRESET	=13,
        CALTEBEXAREAPICK	=14,
        CALTEBEXANNOTATION =15,
        CALTEBEXPICKASDATA = 16,
        CALTEBEXPAN	=17,
        CALTEBEXINTEGRATE = 18,
        CALTEBEXCURVEPICK = 19,
        CALTEBEXGENERATECURVE = 22
    }; 



    /// <summary>
    /// Values come from the CRenderSetting constants, so changing those changes these. Each
    /// constant must convert to uint at compile time.
    /// </summary>
    public enum DrawingMode : uint
    {
        BY_ALLOW_PICK = CRenderSetting.modeCursorOn,
        BY_RANGE_SET = CRenderSetting.modeAutoScale,
        BY_LOG_X = CRenderSetting.modeXLog,
        BY_LOG_Y = CRenderSetting.modeYLog,
        BY_REVERSE_X = CRenderSetting.modeXReverse,
        BY_REVERSE_Y = CRenderSetting.modeYReverse
    };

    public enum CurveMode : uint
    {
        /// <summary>
        /// The value follows CCurveProperty.modeSecondAxis and must convert to uint at compile
        /// time.
        /// </summary>
        BY_XYAXIS_SECONDARY = CCurveProperty.modeSecondAxis
    };

    /// the "no value" marker
    public class BYConstants
    {
        /// <summary>
        /// -999.25 is 999 + 1/4, exact in binary, so == comparisons are exact and the float
        /// constant widened to double equals the double constant.
        /// </summary>
        public const double BYUNDEFINEDDOUBLE = -999.25;
        public const float BYUNDEFINEDFLOAT = -999.25f;
    };

}//! end of namespace
