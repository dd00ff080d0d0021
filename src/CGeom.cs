namespace CalteBex
{
	using System.Drawing;

	/// <summary>
	/// X, Y, width and height of the graph area, the axes, the data rect and the legend.
	/// </summary>
	internal class CGeom
	{
		internal Rectangle m_nTotal			= new Rectangle();
		internal Rectangle m_nMainTitle		= new Rectangle();
		internal Rectangle m_nDataRect		= new Rectangle();
		internal Rectangle m_nHAxisRect		= new Rectangle();
		internal Rectangle m_nVAxisRect		= new Rectangle();
		internal Rectangle m_nVAxisRect2	= new Rectangle();
		internal Rectangle m_nLegendRect	= new Rectangle();

		//-1 none, 1 left, 2 top, 3 right, 4 bottom, 5 top right, 8 top inside, 9 right inside
		private int m_nLegendPos			= 3;

		public int LegendPos
		{
			get {return m_nLegendPos;}
			set {m_nLegendPos = value;}
		}
	}
}
