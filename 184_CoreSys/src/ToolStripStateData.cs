/*
 * Keeps a tool strip's position, size, name, docking side and visibility as string name/value
 * pairs, so the whole state can round-trip through one string. The string constructor parses that
 * string with XactDoc.GetDictFromNameValStr and fills any missing key with the same defaults as
 * the parameterless constructor. ToString writes the table back out. The typed properties parse or
 * format the stored string on every access.
 */
using System.Collections.Generic;
using System.Windows.Controls;

namespace Core.Sys
{
	public class ToolStripStateData
	{
		/// <summary>
		/// After either constructor all seven keys are present, so the getters never miss a key.
		/// </summary>
		Dictionary<string,string> _table;

		/// <summary>
		/// If changed, change ctor
		/// </summary>
		const string XSTR = "x";

		/// <summary>
		/// If changed, change ctor
		/// </summary>
		const string YSTR = "y";

		/// <summary>
		/// If changed, change ctor
		/// </summary>
		const string WIDTH = "width";

		/// <summary>
		/// If changed, change ctor
		/// </summary>
		const string HEIGHT = "height";

		/// <summary>
		/// If changed, change ctor
		/// </summary>
		const string NAME = "name";

		/// <summary>
		/// If changed, change ctor
		/// </summary>
		const string SIDE = "side";

		/// <summary>
		/// If changed, change ctor
		/// </summary>
		const string VISIBLE = "visible";

		public ToolStripStateData()
		{
			_table = new Dictionary<string,string>(7);
		            
			_table[XSTR] = "3";
			_table[YSTR] = "3";
			_table[WIDTH] = "100";
			_table[HEIGHT] = "25";
			_table[NAME] = string.Empty;
			_table[SIDE] = "0";
			_table[VISIBLE] = "true";
		}

		/// <summary>
		/// Keys already present keep their parsed text as is. A non-numeric value only fails later,
		/// when int.Parse or bool.Parse in a getter throws. Extra keys stay in the table and are
		/// written back by ToString.
		/// </summary>
		public ToolStripStateData(string data)
		{
			_table = XactDoc.GetDictFromNameValStr(data);
			string str;
			if (!_table.TryGetValue(XSTR, out str))
			{
				_table[XSTR] = "3";
			}
			if (!_table.TryGetValue(YSTR, out str))
			{
				_table[YSTR] = "3";
			}
			if (!_table.TryGetValue(WIDTH, out str))
			{
				_table[WIDTH] = "100";
			}
			if (!_table.TryGetValue(HEIGHT, out str))
			{
				_table[HEIGHT] = "25";
			}
			if (!_table.TryGetValue(NAME, out str))
			{
				_table[NAME] = string.Empty;
			}
			if (!_table.TryGetValue(SIDE, out str))
			{
				_table[SIDE] = "0";
			}
			if (!_table.TryGetValue(VISIBLE, out str))
			{
				_table[VISIBLE] = "true";
			}
		}

		public override string ToString()
		{
			return XactDoc.GetNameValStrFromDict(_table);
		}

		public int X
		{
			get { return int.Parse(_table[XSTR]); }
			set { _table[XSTR] = value.ToString(); }
		}

		public int Y
		{
			get { return int.Parse(_table[YSTR]); }
			set { _table[YSTR] = value.ToString(); }
		}

		public int Width
		{
			get { return int.Parse(_table[WIDTH]); }
			set { _table[WIDTH] = value.ToString(); }
		}

		public int Height
		{
			get { return int.Parse(_table[HEIGHT]); }
			set { _table[HEIGHT] = value.ToString(); }
		}

		public string Name
		{
			get { return _table[NAME]; }
			set { _table[NAME] = value; }
		}

		public ContainerSide Side
		{
			// The enum is stored as its integer: Left is stored as "2", and the default "0" reads
			// back as Top.
			get { return (ContainerSide)int.Parse(_table[SIDE]); }
			set { _table[SIDE] = ((int)value).ToString(); }
		}

		public bool Visible
		{
			get { return bool.Parse(_table[VISIBLE]); }
			// bool.ToString writes "True" or "False". bool.Parse reads these and the default
			// "true" without regard to case.
			set { _table[VISIBLE] = value.ToString(); }
		}

		public enum ContainerSide : int { Top, Bottom, Left, Right, Unknown }
	}
}
