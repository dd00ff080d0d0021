/*
 * Holds the drawing settings for one curve or marker: point size and symbol, line width and dash
 * style, spline tension, fill and point colors, and a bit-flag mode word that it shares with
 * CRenderProperty. CDrawItem reads and writes these settings through its Symbol and Size
 * properties, and CurveMarkerDlg edits them. The class does its own ISerializable round trip:
 * GetObjectData writes every field, including the ones declared in CRenderProperty, and the
 * protected constructor reads them back under the same names.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace CalteBex
{
    /// <summary>
    /// Summary description for CCurveProperty.
    /// </summary>
    [Serializable()]
    public class CCurveProperty : CRenderProperty, ISerializable 
    {
        // For mode
        public const uint modeLine = 0x0001;
        /// <summary>
        /// Curve flags sit in the low 16 bits (0x0001 through 0x8000, modeLine included) so that
        /// they can share one m_nMode word with the CRenderProperty flags, which start at
        /// 0x01000000.
        /// </summary>
        public const uint modePoint = 0x0002;
        public const uint modeTop = 0x0004;
        public const uint modeBottom = 0x0008;
        public const uint modeZValue = 0x0010;
        public const uint modeOneColor = 0x0020;
        public const uint modeClose = 0x0040;
        public const uint modeSmooth = 0x0080;
        public const uint modeDotLine = 0x0100;
        public const uint modeDashLine = 0x0200;
        public const uint modeInteriorEven = 0x0400;
        public const uint modeSecondAxis = 0x0800;
        public const uint modeSimple = 0x1000;
        public const uint modeVertical = 0x2000;
        public const uint modeInterpolation = 0x4000;	
        public const uint modeLabel = 0x8000;	
        /// <summary>
        /// CDrawItem passes this to GraphUtils.DrawSymbol as an int, so any fraction is dropped
        /// when the symbol is drawn.
        /// </summary>
        protected float m_nPointSize = 4;

        protected BYSymbol m_nSymbol = BYSymbol.NONE;

        protected float m_nLineWidth = 1;

        protected DashStyle m_nLineStyle = DashStyle.Solid;

        protected float m_nTension = 0;

        protected Color m_nFillColor = Color.Blue;

        protected Color m_nPointColor = Color.Coral;

        /// <summary>
        /// Hides CRenderProperty.schema, so GetObjectData writes 1 from this class under the single
        /// "schema" name.
        /// </summary>
        public new const int schema = 1;

        /// <summary>
        /// The default mode is 0x0001 | 0x0002 | 0x0020 | 0x0080 = 0x00A3: line, points, one color
        /// and smooth.
        /// </summary>
        public CCurveProperty()
            : base()
        {
            // By default, line is visible
            m_nMode = modeLine | modePoint | modeOneColor | modeSmooth;
        }

        public float PointSize
        {
            get 
            {
                return m_nPointSize; 
            }
            set 
            {
                m_nPointSize=value; 
            }
        }

        public BYSymbol Symbol
        {
            get 
            {
                return m_nSymbol; 
            }
            set 
            {
                m_nSymbol=value; 
            }
        }

        public float LineWidth
        {
            get 
            {
                return m_nLineWidth; 
            }
            set 
            {
                m_nLineWidth=value; 
            }
        }

        public DashStyle LineStyle
        {
            get 
            {
                return m_nLineStyle; 
            }
            set 
            {
                m_nLineStyle = value; 
            }
        }

        public float Tension
        {
            get 
            {
                return m_nTension; 
            }
            set 
            {
                m_nTension = value; 
            }
        }

        public Color FillColor
        {
            get 
            {
                return m_nFillColor; 
            }
            set 
            {
                m_nFillColor = value; 
            }
        }

        public Color PointColor
        {
            get 
            {
                return m_nPointColor; 
            }
            set 
            {
                m_nPointColor = value; 
            }
        }

        /// <summary>
        /// Returns 1 when the modeSecondAxis bit (0x0800) is set in the mode word, and 0 otherwise.
        /// </summary>
        internal virtual int GetAxis()
        {
            if(!IsMode(modeSecondAxis))
                return 0;
            else 
                return 1;
        }

        /// <summary>
        /// Fills the CRenderProperty fields (Dirty, CurColor, Visible, Mode) here as well, using
        /// the key names that GetObjectData writes. The two methods therefore have to be changed
        /// together. A key missing from the stream makes the SerializationInfo getter throw.
        /// </summary>
        protected CCurveProperty(SerializationInfo info, StreamingContext context)
        {
            int j = info.GetInt32("schema");

            m_nPointSize = info.GetSingle("PointSize");
            m_nSymbol = (BYSymbol)info.GetValue("Symbol",typeof(BYSymbol));
            m_nLineWidth = info.GetSingle("LineWidth");
            m_nLineStyle = (DashStyle)info.GetValue("LineStyle",typeof(DashStyle));
            m_nFillColor = (Color)info.GetValue("FillColor",typeof(Color));
            m_nTension = info.GetSingle("Tension");
            m_nPointColor = (Color)info.GetValue("PointColor",typeof(Color));
            m_bDirty = info.GetBoolean("Dirty");
            m_nColor = (Color)info.GetValue("CurColor",typeof(Color));
            m_bVisible = info.GetBoolean("Visible");
            m_nMode = info.GetUInt32("Mode");
        }

        /// <summary>
        /// Writes the base-class fields itself and does not call base.GetObjectData. Calling it too
        /// would add "schema", "Mode", "CurColor", "Visible" and "Dirty" a second time, and
        /// SerializationInfo rejects duplicate names.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema",schema);

            info.AddValue("PointSize",m_nPointSize);
            info.AddValue("Symbol",m_nSymbol);
            info.AddValue("LineWidth",m_nLineWidth);
            info.AddValue("LineStyle",m_nLineStyle);
            info.AddValue("FillColor",m_nFillColor);
            info.AddValue("Tension",m_nTension);
            info.AddValue("PointColor",m_nPointColor);
            info.AddValue("Dirty",m_bDirty);
            info.AddValue("CurColor",m_nColor);
            info.AddValue("Visible",m_bVisible);
            info.AddValue("Mode",m_nMode);
        }	
    }
}
