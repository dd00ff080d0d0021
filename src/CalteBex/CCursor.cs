/*
 * Holds a cursor's screen position, world-coordinate point, data index, marker and cursor style,
 * and can clamp the screen X into a drawing rectangle.
 */
using System.Drawing;

namespace CalteBex
{
	/// <summary>
	/// Summary description for CCursor.
	/// </summary>
	public class CCursor
    {
        public System.Drawing.Point m_nCursorS = new Point();
        public int m_nDataIndex = 0;
        /// <summary>
        /// Reads and writes the private world-coordinate point, which the constructor sets to
        /// BYUNDEFINEDFLOAT on both axes until a value is assigned.
        /// </summary>
        public System.Drawing.PointF CursorPoint
        {
            set
            {
                m_nCursorW = value;
            }
            get
            {
                return m_nCursorW;
            }
        }
        public double m_nX = 0;
        public double m_nY = 0;
        public CPointSet m_pCur = new CPointSet();
        public CDrawItem m_pMarker = new CDrawItem();
        public CursorType m_nCursor = CursorType.BY_CURSOR_CROSS;

        private System.Drawing.PointF m_nCursorW = new PointF();

		public CCursor()
		{
			m_nCursorS.X = -999;
			m_nCursorS.Y = 0;
			m_nCursorW.X = BYConstants.BYUNDEFINEDFLOAT;
			m_nCursorW.Y = BYConstants.BYUNDEFINEDFLOAT;
		}

        /// <summary>
        /// Clamps only X and leaves Y as is: with rect X=10 and Width=100, X=5 becomes 10 and X=120
        /// becomes 109, the last column inside the rectangle.
        /// </summary>
        public void FitInsideRect(System.Drawing.Rectangle rect)
        {
            m_nCursorS.X = (m_nCursorS.X < rect.X) ? rect.X: m_nCursorS.X;
            m_nCursorS.X = (m_nCursorS.X >= rect.X + rect.Width) ? rect.X + rect.Width -1 : m_nCursorS.X;
        }
	}
}
