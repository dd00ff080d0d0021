/*
 * Base render object that carries a name, description, range, file name and dirty flag, with
 * do-nothing virtual drawing, hit-test, load and save methods for subclasses to override. It
 * implements ISerializable by hand: GetObjectData writes a schema number and the description, and
 * the protected constructor reads them back, so only the description survives a serialization
 * round trip.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;

namespace CalteBex
{
	[Serializable]
    public class CRenderObj : ISerializable
	{
		public const int schema = 1;

		protected CRenderProperty	m_nProperty;
		protected string			m_strDescription;

		protected string			m_strName = "";
		protected CRange			m_nRange = new CRange();
		protected string			m_strFileName = "";
		/// <summary>
		/// Set by callers when data changes; CAttribute.MakeReady reads it to decide whether to
		/// rescan and clears it after a completed scan.
		/// </summary>
		protected bool				m_bDirty = false;
	
		// constructor		
		public CRenderObj() {}

		// access functions
		public CRenderProperty	Property
		{
			get	{return m_nProperty;}
			set {m_nProperty = value;}
		}

		// access functions
		public string	Description
		{
			get	{return m_strDescription;}
			set {m_strDescription = value;}
		}

		// access functions
		public	string	Name
		{
			get	{return m_strName;}
			set {m_strName = value;}
		}

		// access functions
		public	virtual CRange	Range
		{
			get	{return m_nRange;}
			set {m_nRange = value;}
		}

		// access functions
		public	string	FileName
		{
			get	{return m_strFileName;}
			set {m_strFileName = value;}
		}
	
		// access functions
		public	bool	Dirty
		{
			get	{return m_bDirty;}
			set {m_bDirty = value;}
		}	
		
		// methods
		public	virtual	void	Draw( CRenderSetting renderSet ){}
		/// <summary>
		/// The default legend takes no space: it returns a 0 by 0 size and leaves rect unchanged.
		/// </summary>
		public	virtual	Size	DrawLegend( CRenderSetting pSetting, ref Rectangle rect ) 
		{
			Size size = new Size(0, 0);
			return size;
		}
		public	virtual	void	HighLight( CRenderSetting pSetting ){}
		public	virtual	bool	MakeReadyForRender( CRenderSetting renderSet ){return true;}
		public	virtual bool	MakeReady(){return true;}
		public	virtual bool	HitCheck( int x, int y, CRenderSetting renderSet){return false;}
		public	virtual	void	Clear(){}
		public	virtual	bool	Open( string fileName ){return false;}
		public	virtual	bool	Save( string fileName ){return false;}

		// methods
		protected CRenderObj( SerializationInfo info, StreamingContext context) 
		{ // serialize in
			// GetInt32 throws a SerializationException when the schema entry is absent, so a
			// stream written without it fails here.
			int dummy = info.GetInt32( "schema" );
			// Description is found by scanning the entries rather than by GetString, so a stream
			// without it leaves the field null instead of throwing.
			foreach ( SerializationEntry entry in info )
				if ( entry.Name == "Description" )
					m_strDescription = (string)entry.Value;
		}

		// methods
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context ) 
		{ // serialize out
			info.AddValue("schema", schema);
			info.AddValue("Description", m_strDescription);
		}
	}
}
