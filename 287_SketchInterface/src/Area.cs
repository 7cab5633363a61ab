namespace Sketch.Interface
{
	/// <summary>
	/// Summary description for Area.
	/// </summary>
	public class Area
	{
		/// <summary>
		/// Plain public fields with no validation; multiplier defaults to 0, so an unset multiplier
		/// counts nothing in a report.
		/// </summary>
		public double xDimension = 0.0;	// wireframe length
		public double yDimension = 0.0;	// wireframe width
		public double multiplier;	// number of these to multiple the count by for the report
		public string levelName;	// name of the level
		public string roomName;	// name of the room
		public string areaName;	// name of the area
		public bool livingArea = false;	// is this for a living area (for adding up for the total)
		/// <summary>
		/// Free text; nothing here converts or checks the unit against the dimensions.
		/// </summary>
		public string unitOfMeasure; 	// unit of measure for the XDimension and YDimension numbers.
		public double perimeter = 0.0;	// wireframe perimeter
	
		public Area()
		{
		}
	}
}
