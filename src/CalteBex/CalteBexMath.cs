/*
 * Plain data holders with public fields: CMathVar carries a name, an id and a numeric value, and
 * CMathTBPrecord groups two such arguments with an operator, a function string and several integer
 * index fields.
 */
using System.Windows.Forms;

namespace CalteBex
{
	internal class CMathVar
	{
		public CMathVar()
		{
			m_strName = null;
			m_nValue = 0;
		}
			
		public	string	m_strName;
		public int		m_nId = 0;
		public double	m_nValue = 0;
	};

	internal class CMathTBPrecord
	{
		public CMathTBPrecord()
		{
			// Fills both argument slots, so m_nArg entries are not null right after construction.
			for(int  i = 0;i < 2; i++)
			{
				m_nArg[i] = new CMathVar();
			}
		}

		public CMathVar[]		m_nArg = new CMathVar[2];
		public string			m_strFunz = null;
		public MathOperator		m_nOperator;
		/// <summary>
		/// Starts at -1, while the other integer fields default to 0.
		/// </summary>
		public int				m_nArgOf = -1;
		public int				m_nIndArg;
		public int				m_nIndex;
		public int				m_nLevel;
		public int				m_nMaxArg;
		public int				m_nOffset;
		public double			m_nValue;
	};
}
