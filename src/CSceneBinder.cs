namespace CalteBex
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Runtime.Serialization;

	/// <summary>
	/// Lets a saved scene bring back the chart's own objects and the drawing values they hold, and no other type.
	/// </summary>
	internal class CSceneBinder : SerializationBinder
	{
		/// <summary>
		/// A type outside this assembly, other than Color, RectangleF and DashStyle, or a name that
		/// does not load, ends the read with a SerializationException.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type != null && (type.Assembly == typeof(CRenderObj).Assembly || type == typeof(Color) || type == typeof(RectangleF) || type == typeof(DashStyle)))
				return type;
			throw new SerializationException("A scene file does not hold " + typeName + ".");
		}
	}
}
