using System.Drawing;

namespace Core.UI
{
	/// <summary>
	/// A dimension marker drawn over a formula diagram by CustomLinePictureBox: the dimension line from
	/// Start to End and, where given, a tick across each end (StartTick1-StartTick2, EndTick1-EndTick2).
	/// Written from its callers (189's formula dialogs), which pass two, four or six pixel points; a
	/// missing tick is Point.Empty and is not drawn.
	/// </summary>
	public struct LineData
	{
		public Point Start;
		public Point End;
		public Point StartTick1;
		public Point StartTick2;
		public Point EndTick1;
		public Point EndTick2;

		public LineData(Point start, Point end)
			: this(start, end, Point.Empty, Point.Empty, Point.Empty, Point.Empty)
		{
		}

		public LineData(Point start, Point end, Point startTick1, Point startTick2)
			: this(start, end, startTick1, startTick2, Point.Empty, Point.Empty)
		{
		}

		public LineData(Point start, Point end, Point startTick1, Point startTick2, Point endTick1, Point endTick2)
		{
			Start = start;
			End = end;
			StartTick1 = startTick1;
			StartTick2 = startTick2;
			EndTick1 = endTick1;
			EndTick2 = endTick2;
		}
	}
}
