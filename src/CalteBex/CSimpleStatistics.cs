namespace CalteBex
{
	/// <summary>
	/// Simple statistics of the y values of a curve.
	/// </summary>
	internal class CSimpleStatistics
	{
		/// <summary>
		/// Each value stays 0 until CPointSet.GetStatistics fills it.
		/// </summary>
		public double m_nMean = 0;
		public double m_nMedian = 0;
		public double m_nMode = 0;
		public double m_nStdDeviation = 0;
		public double m_nMax = 0;
		public double m_nMin = 0;
	}
}
