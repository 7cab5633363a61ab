using System.Drawing;
using System.Windows.Forms;

namespace Core.UI
{
	/// <summary>
	/// The formula diagram of 189's formula dialogs: a PictureBox that draws its Strings over the image
	/// and highlights the dimension marker Lines[LineIndex] (the dimension of the input that has focus);
	/// LineIndex -1 highlights none. Written from its callers, which set Image, Lines, Strings and
	/// LineIndex only.
	/// </summary>
	public class CustomLinePictureBox : PictureBox
	{
		private LineData[] _lines;
		private StringData[] _strings;
		private int _lineIndex = -1;

		public LineData[] Lines
		{
			get { return _lines; }
			set { _lines = value; Invalidate(); }
		}

		public StringData[] Strings
		{
			get { return _strings; }
			set { _strings = value; Invalidate(); }
		}

		public int LineIndex
		{
			get { return _lineIndex; }
			set { _lineIndex = value; Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);

			if (_strings != null)
			{
				foreach (StringData data in _strings)
				{
					if (string.IsNullOrEmpty(data.Text))
						continue;
					using (var font = new Font(Font.FontFamily, data.FontSize))
					using (var format = new StringFormat { Alignment = data.Alignment })
					{
						pe.Graphics.DrawString(data.Text, font, Brushes.Black, data.Bounds, format);
					}
				}
			}

			if (_lines != null && _lineIndex >= 0 && _lineIndex < _lines.Length)
			{
				LineData line = _lines[_lineIndex];
				using (var pen = new Pen(Color.Red, 2))
				{
					pe.Graphics.DrawLine(pen, line.Start, line.End);
					if (line.StartTick1 != Point.Empty || line.StartTick2 != Point.Empty)
						pe.Graphics.DrawLine(pen, line.StartTick1, line.StartTick2);
					if (line.EndTick1 != Point.Empty || line.EndTick2 != Point.Empty)
						pe.Graphics.DrawLine(pen, line.EndTick1, line.EndTick2);
				}
			}
		}
	}
}
