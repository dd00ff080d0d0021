using System;

namespace CalteBex
{
	/// <summary>
	/// Min and max x and y values of a graph object in world coordinates.
	/// </summary>
	[Serializable]
	public class CRange
	{
		public double Xmin = 0;
		public double Xmax = 0;
		public double Ymin = 0;
		public double Ymax = 0;

		// a range of its own with the same values
		public CRange Copy()
		{
			return (CRange)MemberwiseClone();
		}

		// grows this range to hold the other one
		public void Expand(CRange range)
		{
			// Starting from the zero fields, an expanded range always includes 0 as well.
			Xmin = Math.Min(Xmin, range.Xmin);
			Xmax = Math.Max(Xmax, range.Xmax);
			Ymin = Math.Min(Ymin, range.Ymin);
			Ymax = Math.Max(Ymax, range.Ymax);
		}
	}
}
