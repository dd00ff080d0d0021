namespace CalteBex
{
	/// <summary>
	/// Axis ranges saved at one zoom level.
	/// </summary>
	internal class CZoomFactor
	{
		internal double m_nXmin = 0;
		internal double m_nXmax = 0;
		internal double m_nYmin = 0;
		internal double m_nYmax = 0;
		internal double m_nYmin2 = 0;
		internal double m_nYmax2 = 0;
	}
}
