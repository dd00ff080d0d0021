/*
 * Draws one chart annotation, chosen by its type: a symbol at a point, a vertical or horizontal
 * strip, a filled rectangle, or an arrow, each with an optional text label. The item is a
 * CPointSet whose property object is cast to CCurveProperty and cached in pProp, so its symbol,
 * size and color come from that object. Positions are kept in world units in m_nPosition as x, y,
 * x1, y1, and CRenderSetting converts them to screen pixels. HitEdgeTest uses the same conversions
 * to report which side of a strip or area lies under a mouse point. The fields are saved and
 * restored through ISerializable on top of CPointSet's data.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace CalteBex
{
    /// <summary>
    /// Summary description for CDrawItem.
    /// </summary>
    [Serializable]
    public class CDrawItem : CPointSet, ISerializable
    {
        /// <summary>
        /// Defaults to -1 until the owning code assigns a slot. It is serialized under "Index".
        /// </summary>
        int m_nIndex = -1;	// Index of this Drawitem in m_pDrawArray

        // type for this drawitem
        BYDrawItemType	m_nType = BYDrawItemType.PointMarker;

        // Maximum or minimum position
        internal float[] m_nPosition = new float[4];

        /// <summary>
        /// When false, Draw skips the label even if the item has a name. CurveMarkerDlg sets it
        /// from its "Label On" box.
        /// </summary>
        bool labelOn = true;

        /// <summary>
        /// Cached cast of the base's m_nProperty. Symbol and Size read and write through it, so
        /// they change the shared property object and not a copy.
        /// </summary>
        CCurveProperty pProp = null;
        /// <summary>
        /// Relies on the base constructor having already set m_nProperty to a CCurveProperty. If it
        /// were another type, the cast would throw here.
        /// </summary>
        public CDrawItem()
        {
            pProp = (CCurveProperty)m_nProperty;
        }

        public bool LabelOn
        {
            get
            {
                return labelOn;
            }
            set
            {
                labelOn = value;
            }
        }

        /// <summary>
        /// World position of DrawItem
        /// </summary>
        internal RectangleF worldRect = new RectangleF(0, 0, 0, 0);

        /// <summary>
        /// Symbol of CDrawItem
        /// </summary>
        public BYSymbol Symbol
        {
            get
            {
                return pProp.Symbol;
            }
            set
            {
                pProp.Symbol = value;
            }
        }

        /// <summary>
        /// Size of CDrawItem
        /// </summary>
        public float Size
        {
            get
            {
                return pProp.PointSize;
            }
            set
            {
                pProp.PointSize = value;
            }
        }

        public int Index
        {
            get
            {
                return m_nIndex;
            }
            set
            {
                m_nIndex = value;
            }
        }

        public BYDrawItemType Type
        {
            get
            {
                return m_nType;
            }
            set
            {
                // Changing the type marks the item dirty so it gets redrawn. Symbol and Size do
                // not set Dirty.
                m_nType = value; 
                // Need to redrawn it
                Dirty = true;
            }
        }

        /// <summary>
        /// Builds a translucent brush and two pens from the property color, then draws the shape
        /// for m_nType. m_nPosition holds world coordinates in the order x, y, x1, y1. Labels are
        /// drawn only when the name is non-empty and labelOn is set. Types without a case draw
        /// nothing.
        /// </summary>
        public override void Draw(CRenderSetting pSetting)
        {
            Graphics g = pSetting.Graphics;

            Point pt = new Point();

            PointF pt1 = new PointF();

            float x, y, x1, y1;

            PointF []p = new PointF[4];

            Color c = pProp.CurColor;

            uint nAlpha = (uint)c.ToArgb();

            // Keeps the RGB bits and forces the alpha byte to 0xA0 (160), whatever the original
            // alpha was. For example, Color.Black 0xFF000000 becomes 0xA0000000. Strips, areas and
            // their labels are therefore drawn semi-transparent, while the pens use the full
            // color.
            nAlpha = (uint)((nAlpha & 0x00FFFFFF) +0xA0000000);

            c = Color.FromArgb((int)nAlpha);

            SolidBrush brush = new SolidBrush(c);

            Pen pen = new Pen(pProp.CurColor);

            // A 5-pixel pen used only for the arrow shaft.
            Pen pen1 = new Pen(pProp.CurColor, 5);

            SizeF sz = new SizeF();

            switch(m_nType)
            {
                // Draws the symbol centered on the converted point, sized by the integer part of
                // PointSize.
                case BYDrawItemType.PointMarker: 	
                    x = m_nPosition[0];	
                    y = m_nPosition[1];

                    pSetting.World2Screen(x,y, ref pt);

                    GraphUtils.DrawSymbol(g, pt, pProp.Symbol, pen, brush, (int)pProp.PointSize);

                    // The point label uses the setting's font color, not the curve color, and its
                    // brush is disposed inside this case.
                    SolidBrush brush1 = new SolidBrush(pSetting.FontColor);

                    if(m_strName != null && m_strName != "" && labelOn)
                        g.DrawString(m_strName, pSetting.CurFont,
                            brush1, pt);
                    brush1.Dispose();
                    break;

                case BYDrawItemType.VerticalStrip:
           
                    // The vertical extent is taken from worldRect as is. Only the two x positions
                    // go through WX2SX, so the strip spans whatever y range worldRect holds.
                    y = worldRect.Top;
                    y1 = worldRect.Bottom;
                    x = pSetting.WX2SX(m_nPosition[0]);
                    x1 = pSetting.WX2SX(m_nPosition[2]);

                    p[0].X = x;
                    p[0].Y = y;
                    p[1].X = x1;
                    p[1].Y = y;
                    p[2].X = x1;
                    p[2].Y = y1;
                    p[3].X = x;
                    p[3].Y = y1;

                    // The corners go around the rectangle in order (x,y), (x1,y), (x1,y1), (x,y1),
                    // so the polygon does not cross itself.
                    g.FillPolygon(brush, p, System.Drawing.Drawing2D.FillMode.Winding);
					
                    if(m_strName != null && m_strName != "" && labelOn)
                    { 
                        sz = g.MeasureString(m_strName, pSetting.CurFont, p[0], StringFormat.GenericDefault);

                        // The label's top-left corner goes at the midpoint of the strip, which
                        // puts the text right of and below the center.
                        pt1.X = (p[0].X + p[1].X)/2;
                        pt1.Y = (p[0].Y + p[2].Y)/2;

                        g.DrawString(m_strName, pSetting.CurFont,
                            brush, pt1);
                    }
                    break;

                case BYDrawItemType.HorizontalStrip:
                    // This mirrors the vertical strip: both y values are converted, and the x
                    // extent comes from worldRect unchanged.
                    y = pSetting.WY2SY(m_nPosition[1]);
                    y1 = pSetting.WY2SY(m_nPosition[3]);
                    x = worldRect.Left;
                    x1 = worldRect.Right;

                    p[0].X = x;
                    p[0].Y = y;
                    p[1].X = x1;
                    p[1].Y = y;
                    p[2].X = x1;
                    p[2].Y = y1;
                    p[3].X = x;
                    p[3].Y = y1;

                    g.FillPolygon(brush, p, System.Drawing.Drawing2D.FillMode.Winding);

                    if(m_strName != null && m_strName != "" && labelOn)
                    { 
                        pt1.X = (p[0].X + p[1].X)/2;
                        pt1.Y = (p[0].Y + p[2].Y)/2; 

                        g.DrawString(m_strName, pSetting.CurFont,
                            brush, pt1);
                    }
                    break;

                case BYDrawItemType.RectangleArea:
                    // Draw this strip
                    y = pSetting.WY2SY(m_nPosition[1]);
                    y1 = pSetting.WY2SY(m_nPosition[3]);
                    // Here all four coordinates are converted, so the filled area follows both
                    // axes.
                    x = pSetting.WX2SX(m_nPosition[0]);
                    x1 = pSetting.WX2SX(m_nPosition[2]);

                    p[0].X = x;
                    p[0].Y = y;
                    p[1].X = x1;
                    p[1].Y = y;
                    p[2].X = x1;
                    p[2].Y = y1;
                    p[3].X = x;
                    p[3].Y = y1;

                    g.FillPolygon(brush, p, System.Drawing.Drawing2D.FillMode.Winding);

                    if(m_strName != null && m_strName != "" && labelOn)
                    { 
                        pt1.X = (p[0].X + p[1].X)/2;
                        pt1.Y = (p[0].Y + p[2].Y)/2; 

                        g.DrawString(m_strName, pSetting.CurFont,
                            brush, pt1);
                    }
                    break;
                // The arrow runs from (x, y) to (x1, y1). Both ends are converted in place to
                // screen points.
                case BYDrawItemType.ArrowMarker:
                    // Draw Arrow Annotation
                    p[0].X = m_nPosition[0];
                    p[1].X = m_nPosition[2];
                    p[0].Y = m_nPosition[1];
                    p[1].Y = m_nPosition[3];

                    pSetting.World2Screen(p[0], ref p[0]);
                    pSetting.World2Screen(p[1], ref p[1]);

                    // The start gets a round anchor and the end gets the arrowhead, so the arrow
                    // points at the second position.
                    pen1.StartCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
                    pen1.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;	

                    g.DrawLine(pen1, p[0].X, p[0].Y, p[1].X, p[1].Y);

                    if(m_strName != null && m_strName != "" && labelOn)
                    { 
                        sz = g.MeasureString(m_strName, pSetting.CurFont, p[0], StringFormat.GenericDefault);

                        pt1.X = p[0].X;

                        // When the start is higher on screen than the end, the label is lifted by
                        // its own height so that it sits above the start. For example, p[0].Y =
                        // 100, p[1].Y = 200 and a 12-pixel text height give a label at Y = 88.
                        // Otherwise the label starts at the tail itself.
                        if(p[0].Y < p[1].Y)
                            pt1.Y = p[0].Y - sz.Height;
                        else 
                            pt1.Y = p[0].Y;

                        g.DrawString(m_strName, pSetting.CurFont,
                            brush, pt1);
                    }
                    break;
            }
            // The brush and both pens are disposed on every path, including types that drew
            // nothing.
            brush.Dispose();
            pen.Dispose();
            pen1.Dispose();
        }

        /// <summary>
        /// The parameterless constructor does not run here, so pProp has to be re-cached after the
        /// base has restored m_nProperty. Without this, Symbol and Size would dereference null.
        /// </summary>
        protected CDrawItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_nType = (BYDrawItemType)info.GetInt32("Type");
            m_nIndex = info.GetInt32("Index");
            m_nPosition = (float[])info.GetValue("Position", typeof(float[]));
            labelOn = info.GetBoolean("LabelOn");
            worldRect = (RectangleF)info.GetValue("WorldRect", typeof(RectangleF));
            pProp = (CCurveProperty)m_nProperty;
        }

        /// <summary>
        /// The base data is written first. The names added here must not collide with the ones
        /// CPointSet writes.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Type", (int)m_nType);
            info.AddValue("Index", m_nIndex);
            info.AddValue("Position", m_nPosition);
            info.AddValue("LabelOn", labelOn);
            info.AddValue("WorldRect", worldRect);
        }

        /// <summary>
        /// Returns which side of a strip or area lies within 4 pixels of the screen point pt: 0 for
        /// the x side, 2 for the x1 side, 3 for the y row and 1 for the y1 row. It returns -1 when
        /// no side is near or when the type is not handled. Strips span the whole current world
        /// view on their free axis.
        /// </summary>
        internal int HitEdgeTest(CRenderSetting pSetting, Point pt)
        {
            CRenderSetting pRender=pSetting;
            float minx,miny,width,height;
            float x, y, x1, y1;
            Point []p = new Point[4];	

            int nEdge = -1;

            pRender.GetWorld(out minx,out miny,out width,out height);
            RectangleF r2 = new RectangleF(minx, miny, width, height);

            // Only VerticalStrip, AreaAnnotation and HorizontalStrip are tested. Every other type,
            // including RectangleArea and ArrowMarker, returns -1 at once.
            switch(m_nType)
            {
                case BYDrawItemType.VerticalStrip:
                    x1 = m_nPosition[2];
                    x = m_nPosition[0];
                    y = r2.Top;
                    y1 = r2.Bottom;
                    break;
                case BYDrawItemType.AreaAnnotation:   
                    x = m_nPosition[0];
                    x1 = m_nPosition[2];
                    y = m_nPosition[1];
                    y1 = m_nPosition[3];
                    break;
                case BYDrawItemType.HorizontalStrip:
                    y = m_nPosition[1];
                    y1 = m_nPosition[3];
                    x = r2.Left;
                    x1 = r2.Right;
                    break;
                default:
                    return nEdge;
            }

            pRender.World2Screen(x, y, ref p[0]);
            pRender.World2Screen(x1, y, ref p[1]);
            pRender.World2Screen(x1, y1, ref p[2]);
            pRender.World2Screen(x, y1, ref p[3]);

            // The range checks only match when p[0] has the smaller screen coordinates (p[0].Y <=
            // p[3].Y and p[0].X <= p[1].X). If the conversion gives them in the other order, no
            // side is reported.
            if(Math.Abs(pt.X - p[0].X)<4)
            {
                if((pt.Y <= p[3].Y) && (pt.Y >= p[0].Y))
                    nEdge = 0;
            }
            else if(Math.Abs(pt.X - p[1].X)<4)
            {
                if((pt.Y <= p[3].Y) && (pt.Y >= p[0].Y))
                    nEdge = 2;
            }

            // The row tests run after the column tests and overwrite their result. Near a corner,
            // for example, this reports 3 or 1 rather than 0 or 2.
            if(Math.Abs(pt.Y - p[0].Y)<4)
            {
                if((pt.X <= p[1].X) && (pt.X >= p[0].X))
                    nEdge = 3;
            }
            else if(Math.Abs(pt.Y - p[2].Y)<4)
            {
                if((pt.X <= p[1].X) && (pt.X >= p[0].X))
                    nEdge = 1;
            }

            return nEdge;
        }
    }
}
