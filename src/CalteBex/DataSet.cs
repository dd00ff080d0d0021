/*
 * Turns a list of point indices into runs of consecutive values, returned as start/end pairs.
 * GetSegments expects m_pPoints to hold m_nPoints ascending indices.
 */
namespace CalteBex
{
    /// <summary>
    /// Summary description for DataSet.
    /// </summary>
    internal class DataSet
    {
        int m_nPoints;

        int[] m_pPoints;

        /// <summary>
        /// Starts a new segment wherever two neighbors differ by more than 1. For example,
        /// {1,2,3,7,8} gives nSeg = 2 and returns {1,3,7,8}. With zero points it returns null and
        /// sets nSeg to 0.
        /// </summary>
        internal int[] GetSegments(ref int nSeg)
        {
            int i = 0;

            int j = 0;

            int[] s = null;

            nSeg = 0;

            if(m_nPoints == 0)
                return s;

            nSeg = 1;

            for(i = 1;i < m_nPoints;i ++)
            {
                if((m_pPoints[i]-m_pPoints[i-1]) > 1)
                {
                    nSeg ++;
                }
            }

            s = new int[2*nSeg];

            i = 0;j = 0;

            s[j++] = m_pPoints[i++];

            for(;i < m_nPoints;i ++)
            {
                if((m_pPoints[i]-m_pPoints[i-1]) > 1)
                {
                    s[j++] = m_pPoints[i-1];

                    s[j++] = m_pPoints[i];
                }
            }

            s[j++] = m_pPoints[i-1];

            return s;
        }

        public DataSet()
        {
        }
    }
}
