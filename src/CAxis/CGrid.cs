/*
 * Stores how an axis's grid lines look: a colour, dash style and pen width each for major and
 * minor lines, plus a mode choosing which kinds apply.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CalteBex
{
	/// <summary>
	/// Grid lines of an axis: m_nMode 1 major, 2 minor, 3 both.
	/// </summary>
	internal class CGrid
	{
		/// <summary>
		/// As numbers the modes combine like bits: 3 is 1 and 2 together.
		/// </summary>
		internal uint m_nMode = 0;

		Color m_nMajorColor = Color.Black;
		Color m_nMinorColor = Color.Gray;
		DashStyle m_nMajorStyle = DashStyle.Solid;
		DashStyle m_nMinorStyle = DashStyle.Solid;
		float m_nMajorWidth = 2;
		float m_nMinorWidth = 1;

		/// <summary>
		/// Each property stores its value as given, with no range check.
		/// </summary>
		public Color MajorGridLineColor
		{
			get {return m_nMajorColor;}
			set {m_nMajorColor = value;}
		}

		public Color MinorGridLineColor
		{
			get {return m_nMinorColor;}
			set {m_nMinorColor = value;}
		}

		public DashStyle MajorGridLineStyle
		{
			get {return m_nMajorStyle;}
			set {m_nMajorStyle = value;}
		}

		public DashStyle MinorGridLineStyle
		{
			get {return m_nMinorStyle;}
			set {m_nMinorStyle = value;}
		}

		public float MajorGridLineWidth
		{
			get {return m_nMajorWidth;}
			set {m_nMajorWidth = value;}
		}

		public float MinorGridLineWidth
		{
			get {return m_nMinorWidth;}
			set {m_nMinorWidth = value;}
		}
	}
}
