/*
 * Holds one attribute's values as either a typed array or a single constant, and keeps their
 * minimum and maximum in a per-type parameter record. Create allocates an array for a type code
 * and sets that type's undefined sentinel. CreateConst stores a scalar with no array, and Expand
 * turns a stored constant into a filled array. SetData installs a double array, marks the object
 * dirty and calls MakeReady, which recomputes min and max while skipping sentinel or unflagged
 * values and then clears the dirty flag. Type codes are reduced below 50 before any switch on
 * them.
 */
using System.Runtime.Serialization.Formatters.Binary;

namespace CalteBex
{
	/// <summary>
	/// Extends CRenderObj and relies on its m_bDirty flag to decide whether MakeReady must rescan
	/// the data.
	/// </summary>
	class CAttribute : CRenderObj
	{
		// protected
		protected	DataFlag	m_nDataType;
		protected	string		m_strUnit;
		protected	string		m_strReference;
		/// <summary>
		/// Element count of the array allocated by Create; in this class only Create sets it.
		/// </summary>
		protected	int			m_nPoints;

		/// <summary>
		/// Per-type array slots (flt, dbl, sht, itg, byt, chr); the reduced type code decides which
		/// slot the switches read.
		/// </summary>
		protected	DataUnion	m_pData			= new DataUnion();
		/// <summary>
		/// Per-type record of constant value, min, max and undefined sentinel, written by Create,
		/// CreateConst and MakeReady.
		/// </summary>
		protected	ParamUnion	m_nParam		= new ParamUnion();
	
		// constructor
		public CAttribute() {}

		// access functions
		public DataFlag	DataType
		{
			get {return	m_nDataType;}
			set {m_nDataType = value;}
		}

		// access functions
		public	string	Unit
		{
			get {return	m_strUnit;}
			set {m_strUnit = value;}
		}

		// access functions
		public	string	Reference
		{
			get {return	m_strReference;}
			set {m_strReference = value;}
		}

		// access functions
		public	int	NumberPoints
		{
			get {return m_nPoints;}
		}

		// access functions
		public ParamUnion	Param
		{
			get{ return m_nParam; }
			set{ m_nParam = value; }
		}

		// methods
		public bool MakeReady( bool bCheck, byte[] pFlag)
		{
			int			i = 0;
			bool		bPossible = false;
	
			// Multiples of 50 are stripped from the stored code so the switches see base codes;
			// for example, a code of 103 becomes 3.
			int			dataType = (int)m_nDataType;
			while( dataType >= 50 )	dataType -= 50;

			// When the float array slot is null, the attribute is handled as a constant: min and
			// max collapse to the single value. False comes back when that value equals the
			// sentinel or when the type has no case here, such as double.
			if ( m_pData.flt == null ){
				switch( dataType){
				case (int)DataFlag.BYCHAR:
					if(	m_nParam.chr.m_nValue != m_nParam.chr.m_nUndefinedValue ){
						m_nParam.chr.m_nMin = m_nParam.chr.m_nValue;
						m_nParam.chr.m_nMax = m_nParam.chr.m_nValue;

						bPossible = true;
					}
					break;
				case (int)DataFlag.BYFLOAT:
					if(	m_nParam.flt.m_nValue != m_nParam.flt.m_nUndefinedValue ){
						m_nParam.flt.m_nMin = m_nParam.flt.m_nValue;
						m_nParam.flt.m_nMax = m_nParam.flt.m_nValue;

						bPossible = true;
					}
					break;
				case (int)DataFlag.BYSHORT:
					if(	m_nParam.sht.m_nValue != m_nParam.sht.m_nUndefinedValue ){
						m_nParam.sht.m_nMin = m_nParam.sht.m_nValue;
						m_nParam.sht.m_nMax = m_nParam.sht.m_nValue;

						bPossible = true;
					}
					break;
				case (int)DataFlag.BYBYTE:
					if(	m_nParam.byt.m_nValue != m_nParam.byt.m_nUndefinedValue ){
						m_nParam.byt.m_nMin = m_nParam.byt.m_nValue;
						m_nParam.byt.m_nMax = m_nParam.byt.m_nValue;

						bPossible = true;
					}
					break;
				}
				return bPossible;
			}

			// A clean object keeps the min and max from the last scan, so repeated calls are cheap
			// until Dirty is set again.
			if ( !m_bDirty) return true;

			// just update the parameters...
			i = 0;
			// With no flag array, sentinel values are skipped: the leading while loop finds the
			// first defined value, stopping at the last element, to seed min and max, and the scan
			// then widens them. For float data [U, 3, 1, 5], with U the sentinel, the seed is 3;
			// then 1 lowers min to 1 and 5 raises max to 5.
			if (pFlag == null) {
				if ( bCheck ) {
					switch( dataType ){
					case (int)DataFlag.BYFLOAT:
						float[]	   f = m_pData.flt;
						while ( i < m_nPoints - 1 && f[i] == m_nParam.flt.m_nUndefinedValue ) i ++;
						m_nParam.flt.m_nMin = f[i];
						m_nParam.flt.m_nMax = f[i];

						for ( ; i < m_nPoints; i++)
						{
							if( f[i] != m_nParam.flt.m_nUndefinedValue ){
								// An else-if is enough because min and max start at a real
								// element, so no value can be above max and below min at once.
								if ( f[i] > m_nParam.flt.m_nMax ){ 
									m_nParam.flt.m_nMax = f[i];
								}else if ( m_nParam.flt.m_nMin > f[i] ) {
									m_nParam.flt.m_nMin = f[i];
								}
							}
						}			
						break;
					case (int)DataFlag.BYDOUBLE:
						double[]	d = m_pData.dbl;
						while ( i < m_nPoints - 1 && d[i] == m_nParam.dbl.m_nUndefinedValue ) i ++;
						m_nParam.dbl.m_nMin = d[i];
						m_nParam.dbl.m_nMax = d[i];

						for ( ; i < m_nPoints; i ++)
						{
							if( d[i] != m_nParam.dbl.m_nUndefinedValue ){
								if ( d[i] > m_nParam.dbl.m_nMax ){ 
									m_nParam.dbl.m_nMax = d[i];
								}else if ( m_nParam.dbl.m_nMin > d[i] ) {
									m_nParam.dbl.m_nMin = d[i];
								}
							}
						}																
						break;
					case (int)DataFlag.BYSHORT:
						short[]	   s = m_pData.sht;
						while ( i < m_nPoints - 1 && s[i] == m_nParam.sht.m_nUndefinedValue ) i ++;
						m_nParam.sht.m_nMin = s[i];
						m_nParam.sht.m_nMax = s[i];

						for ( ; i < m_nPoints; i ++)
						{
							if( s[i] != m_nParam.sht.m_nUndefinedValue ){
								if ( s[i] > m_nParam.sht.m_nMax ){ 
									m_nParam.sht.m_nMax = s[i];
								}else if ( m_nParam.sht.m_nMin > s[i] ) {
									m_nParam.sht.m_nMin = s[i];
								}
							}
						}						
						break;
					case (int)DataFlag.BYBYTE:
						byte[]	   b = m_pData.byt;
						while ( i < m_nPoints - 1 && b[i] == m_nParam.byt.m_nUndefinedValue ) i ++;
						m_nParam.byt.m_nMin = b[i];
						m_nParam.byt.m_nMax = b[i];

						for ( ; i < m_nPoints; i ++)
						{
							if( b[i] != m_nParam.byt.m_nUndefinedValue ){						
								if ( b[i] > m_nParam.byt.m_nMax ){ 
									m_nParam.byt.m_nMax = b[i];
								}else if ( m_nParam.byt.m_nMin > b[i] ) {
									m_nParam.byt.m_nMin = b[i];
								}
							}
						}	
						break;
					case (int)DataFlag.BYCHAR:
						sbyte[]	c = m_pData.chr;
						while ( i < m_nPoints - 1 && c[i] == m_nParam.chr.m_nUndefinedValue ) i ++;
						m_nParam.chr.m_nMin = c[i];
						m_nParam.chr.m_nMax = c[i];

						for ( ; i < m_nPoints; i ++)
						{
							if( c[i] != m_nParam.chr.m_nUndefinedValue ){
								if ( c[i] > m_nParam.chr.m_nMax ){ 
									m_nParam.chr.m_nMax = c[i];
									}else if ( m_nParam.chr.m_nMin > c[i] ) {
									m_nParam.chr.m_nMin = c[i];
								}
							}
						}
						break;
					}
				}else{
					switch( dataType ){
					case (int)DataFlag.BYFLOAT:
						float[]	   f = m_pData.flt;
						while ( i < m_nPoints - 1 && f[i] == m_nParam.flt.m_nUndefinedValue ) i ++;
						m_nParam.flt.m_nMin = f[i];
						m_nParam.flt.m_nMax = f[i];

						for ( ; i < m_nPoints; i++)
						{
							if( f[i] != m_nParam.flt.m_nUndefinedValue ){
								if ( f[i] > m_nParam.flt.m_nMax ){ 
									m_nParam.flt.m_nMax = f[i];
								}else if ( m_nParam.flt.m_nMin > f[i] ) {
									m_nParam.flt.m_nMin = f[i];
								}
							}
						}			
						break;
					case (int)DataFlag.BYDOUBLE:
						double[]	   d = m_pData.dbl;
						while ( i < m_nPoints - 1 && d[i] == m_nParam.dbl.m_nUndefinedValue ) i ++;
						m_nParam.dbl.m_nMin = d[i];
						m_nParam.dbl.m_nMax = d[i];

						for ( ; i < m_nPoints; i ++)
						{
							if ( d[i] > m_nParam.dbl.m_nMax ){ 
								m_nParam.dbl.m_nMax = d[i];
							}else if ( m_nParam.dbl.m_nMin > d[i] ) {
								m_nParam.dbl.m_nMin = d[i];
							}
						}																
						break;
					case (int)DataFlag.BYSHORT:
						short[]	   s = m_pData.sht;
						while ( i < m_nPoints - 1 && s[i] == m_nParam.sht.m_nUndefinedValue ) i ++;
						m_nParam.sht.m_nMin = s[i];
						m_nParam.sht.m_nMax = s[i];

						for ( ; i < m_nPoints; i ++)
						{
							if( s[i] != m_nParam.sht.m_nUndefinedValue ){
								if ( s[i] > m_nParam.sht.m_nMax ){ 
									m_nParam.sht.m_nMax = s[i];
								}else if ( m_nParam.sht.m_nMin > s[i] ) {
									m_nParam.sht.m_nMin = s[i];
								}
							}
						}						
						break;
					case (int)DataFlag.BYBYTE:
						byte[]	   b = m_pData.byt;
						m_nParam.byt.m_nMin = b[0];
						m_nParam.byt.m_nMax = b[0];
						i = 1;
						for ( ; i < m_nPoints; i ++)
						{
							if ( b[i] > m_nParam.byt.m_nMax ){ 
								m_nParam.byt.m_nMax = b[i];
							}else if ( m_nParam.byt.m_nMin > b[i] ) {
								m_nParam.byt.m_nMin = b[i];
							}
						}	
						break;
					case (int)DataFlag.BYCHAR:
						sbyte[]	c = m_pData.chr;
						while ( i < m_nPoints - 1 && c[i] == m_nParam.chr.m_nUndefinedValue ) i ++;
						m_nParam.chr.m_nMin = c[i];
						m_nParam.chr.m_nMax = c[i];

						for ( ; i < m_nPoints; i ++)
						{
							if( c[i] != m_nParam.chr.m_nUndefinedValue ){
								if ( c[i] > m_nParam.chr.m_nMax ){ 
									m_nParam.chr.m_nMax = c[i];
								}else if ( m_nParam.chr.m_nMin > c[i] ) {
									m_nParam.chr.m_nMin = c[i];
								}
							}
						}
						break;
					}
				}
			}else{
				while ( i < m_nPoints && pFlag[i] != 1 ) i++;
				// The loop above finds the first index flagged 1; if there is none, false returns
				// and the dirty flag stays set, so a later call rescans.
				if ( i == m_nPoints ) return false;

				// Only elements whose flag byte is 1 count. For pFlag [0, 1, 1] and float data [9,
				// 2, 4], the range becomes 2 to 4. Only the float and byte types have a case here.
				switch( dataType ){
				case (int)DataFlag.BYFLOAT:
					float[]	   f = m_pData.flt;
					m_nParam.flt.m_nMin = f[i];
					m_nParam.flt.m_nMax = f[i];

					for ( ; i < m_nPoints; i ++)
					{
						if ( pFlag[i] == 1 ){
							if ( f[i] > m_nParam.flt.m_nMax ){ 
								m_nParam.flt.m_nMax = f[i];
							}else if ( m_nParam.flt.m_nMin > f[i] ) {
								m_nParam.flt.m_nMin = f[i];
							}
						}
					}			
					break;
				case (int)DataFlag.BYBYTE:
					byte[]	   b = m_pData.byt;
					m_nParam.byt.m_nMin = b[i];
					m_nParam.byt.m_nMax = b[i];

					for ( ; i < m_nPoints; i ++){
						if ( pFlag[i] == 1 ){
							if ( b[i] > m_nParam.byt.m_nMax ){ 
								m_nParam.byt.m_nMax = b[i];
							}else if ( m_nParam.byt.m_nMin > b[i] ) {
								m_nParam.byt.m_nMin = b[i];
							}
						}
					}	
					break;
				}
			}

			// The flag is cleared only after a completed scan, so the early return above reuses
			// exactly this range.
			m_bDirty = false;

			return true;
		}


		/// <summary>
		/// The body is empty, so the Clear calls in Create, Expand and SetData release nothing;
		/// Create simply replaces the array slot itself.
		/// </summary>
		public override void Clear()
		{
		}

		public bool LoadData(string strFile)
		{
			return false;
		}

		// get histogram
		public bool GetHistogram(ref long[] histo, ref byte[] pFlag)
		{
			return false;
		}

		/// <summary>
		/// Storage is rebuilt through Create when the point count or the array reference differs,
		/// and then pv itself is stored. np becomes the point count, so it must not exceed
		/// pv.Length, or MakeReady indexes past the array. Later edits to pv are visible here, but
		/// min and max stay stale until Dirty is set and MakeReady runs again.
		/// </summary>
		public bool SetData(int np, double[] pv)
		{
			if ( m_nPoints != np || (pv != m_pData.dbl )  ){
				Clear();
				Create( np, DataFlag.BYDOUBLE);
			}

			m_pData.dbl = pv;

			// Dirty must be set first; without it, MakeReady would return at its clean-object
			// check and keep the old range.
			Dirty = true;
			MakeReady( false, null);

			return true;
		}

		#region Private member functions

		/// <summary>
		/// Each CreateConst overload drops the array for its type, sets the type code and sentinel,
		/// and makes value, min and max equal, so the range is known without any scan.
		/// </summary>
		private void	CreateConst( float val)
		{
			m_pData.flt			= null;
			m_nDataType			= DataFlag.BYFLOAT;
			m_nParam.flt.m_nUndefinedValue	= BYConstants.BYUNDEFINEDFLOAT;
			m_nParam.flt.m_nValue	= val;
			m_nParam.flt.m_nMax		= val;
			m_nParam.flt.m_nMin		= val;
		}

		private void	CreateConst( byte val)
		{
			m_pData.byt				= null;
			m_nDataType				= DataFlag.BYBYTE;
			// The sentinels are type extremes: 255 is byte.MaxValue, -128 is sbyte.MinValue and
			// -32768 is short.MinValue.
			m_nParam.byt.m_nUndefinedValue		= 255;
			m_nParam.byt.m_nValue	= val;
			m_nParam.byt.m_nMax		= val;
			m_nParam.byt.m_nMin		= val;
		}

		private void	CreateConst( sbyte val)
		{
			m_pData.chr				= null;
			m_nDataType				= DataFlag.BYCHAR;
			m_nParam.chr.m_nUndefinedValue		= -128;
			m_nParam.chr.m_nValue	= val;
			m_nParam.chr.m_nMax		= val;
			m_nParam.chr.m_nMin		= val;
		}

		private void	CreateConst( short val)
		{
			m_pData.sht				= null;
			m_nDataType				= DataFlag.BYSHORT;
			m_nParam.sht.m_nUndefinedValue		= -32768;
			m_nParam.sht.m_nValue	= val;
			m_nParam.sht.m_nMax		= val;
			m_nParam.sht.m_nMin		= val;
		}

		private void	CreateConst( int val)
		{
			m_pData.itg				= null;
			m_nDataType				= DataFlag.BYINT;
			m_nParam.itg.m_nUndefinedValue		= -32768;
			m_nParam.itg.m_nValue	= val;
			m_nParam.itg.m_nMax		= val;
			m_nParam.itg.m_nMin		= val;
		}

		/// <summary>
		/// Turns a constant into an array. Create allocates nv elements of the current type and
		/// leaves m_nValue untouched, and every slot is then filled with that value; for nv = 3 and
		/// a byte value of 7, the array becomes [7, 7, 7].
		/// </summary>
		private bool	Expand( int nv)
		{
			Clear();
			Create( nv, m_nDataType );

			long	i = 0, size = nv;

			DataFlag	flag	= m_nDataType;
			while( (int)flag >= 50 ) flag -= 50;
		
			switch( flag ){
				case DataFlag.BYFLOAT:
					for(i=0; i<size; i++) m_pData.flt[i] = m_nParam.flt.m_nValue;
					break;

				case DataFlag.BYINT:
					for(i=0; i<size; i++) m_pData.itg[i] = m_nParam.itg.m_nValue;
					break;

				case DataFlag.BYBYTE:
					for(i=0; i<size; i++) m_pData.byt[i] = m_nParam.byt.m_nValue;
					break;

				case DataFlag.BYCHAR:
					for(i=0; i<size; i++) m_pData.chr[i] = m_nParam.chr.m_nValue;
					break;
			}

			return true;
		}


		/// <summary>
		/// Stores the full type code, including any multiple of 50, but switches on the reduced
		/// code. It allocates a zero-filled array of nv elements for that type, sets the type's
		/// sentinel and records nv as the point count.
		/// </summary>
		private bool	Create( int nv, DataFlag type)
		{

			Clear();
			m_nDataType = type;
			
			while( (int)type >= 50 ) type -= 50;

			switch( type ){
				case DataFlag.BYDOUBLE:
					m_pData.dbl = new	double[nv];
					m_nParam.dbl.m_nUndefinedValue = BYConstants.BYUNDEFINEDDOUBLE;
					break;

				case DataFlag.BYFLOAT:
					m_pData.flt = new	float[nv];
					m_nParam.flt.m_nUndefinedValue = BYConstants.BYUNDEFINEDFLOAT;
					break;

				case DataFlag.BYSHORT:
					m_pData.sht	 = new	short[nv];
					m_nParam.sht.m_nUndefinedValue=-32768;
					break;

				case DataFlag.BYINT:
					m_pData.itg	 = new	int[nv];
					m_nParam.itg.m_nUndefinedValue=-32768;
					break;

				case DataFlag.BYBYTE:
					m_pData.byt	 = new	byte[nv];
					m_nParam.byt.m_nUndefinedValue=255;
					break;

				case DataFlag.BYCHAR:
					m_pData.chr	 = new	sbyte[nv];
					m_nParam.chr.m_nUndefinedValue=-128;
					break;
			}
			m_nPoints = nv;

			return true;
		}

		#endregion
	}
}
