namespace CalteBex
{
	using System.Collections;
	using System.Drawing;

	/// <summary>
	/// The legend of the scene: where it stands and the height of one entry.
	/// </summary>
	internal class CLegend
	{
		internal ArrayList m_ListObjs		= new ArrayList();
		private Rectangle m_nLocation		= new Rectangle();
		private int m_nCellHeight			= 0;

		public Rectangle Location
		{
			get {return m_nLocation;}
			set {m_nLocation = value;}
		}

		public int CellHeight
		{
			get {return m_nCellHeight;}
			set {m_nCellHeight = value;}
		}
	}

	/// <summary>
	/// One entry of the legend.
	/// </summary>
	internal class LegendItem
	{
		internal CRenderObj m_pObj			= null;
		internal Rectangle m_nPosition		= new Rectangle();
	}
}
