/*
 * Holds a window's position, size and state, and writes and reads them as text of the form
 * "Rect(x,y,width,height)" followed by ",Maximized" when maximized. Assign and the copy
 * constructor share the peer's rectangle object, so a later SetWindowInfo on either instance
 * changes both. The SetWindowInfo overload that takes a WindowInfo copies the values into this
 * instance's own rectangle. TranslateFromXML reads the four numbers in order and stops at the
 * first missing separator, keeping the fields already set.
 */
using System;


namespace Core.Sys {
	/// <summary>
	/// Summary description for WindowInfo.
	/// </summary>
	public class WindowInfo {

		public enum WindowInfoState {
			Maximized,
			Minimized,
			Normal,
			// Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
			WindowMaximized = Maximized,
			WindowMinimized = Minimized,
			WindowNormal = Normal,
		}
		/// <summary>
		/// Null until a constructor sets it; the constructor taking a rectangle stores whatever it
		/// is given, null included, and SetWindowInfo then throws.
		/// </summary>
		private WindowInfoRectangle _rect = null;
		private WindowInfoState	_state = WindowInfoState.Normal;

		public class WindowInfoRectangle {
			private int _x;
			private int _y;
			private int _width;
			private int _height;

			public WindowInfoRectangle(int x, int y, int width, int height) {
				this._x = x;
				this._y = y;
				this._width = width;
				this._height = height;
			}
			public WindowInfoRectangle() {
				this._x = 0;
				this._y = 0;
				this._width = 0;
				this._height = 0;
			}
			public int X {
				get {
					return this._x; 
				}
				set {
					this._x = value; 
				}
			}
			public int Y {
				get {
					return this._y; 
				}
				set {
					this._y = value; 
				}
			}
			public int Width {
				get {
					return this._width; 
				}
				set  {
					this._width = value; 
				}
			}
			public int Height {
				get {
					return this._height; 
				}
				set {
					this._height = value; 
				}
			}
			public int Left {
				get { 
					return this.X;
				}
			}
			public int Top {
				get {
					return this.Y;
				}
			}
		}   
		public WindowInfo() {
			_rect = new WindowInfoRectangle();
		}

		public WindowInfo(int x, int y, int width, int height, WindowInfoState state)
			: this(new WindowInfoRectangle(x,y,width,height), state) {
		}

		public WindowInfo(WindowInfoRectangle rect, WindowInfoState state) {
			this._rect = rect;
			this._state = state;
		}

		public WindowInfo([NotNull] WindowInfo peer) {
			Assign(peer);
		}

		public void Assign([NotNull] WindowInfo peer) {
			// Copies the reference, so both instances then share one rectangle object.
			this._rect = peer._rect;
			this._state = peer._state;
		}

		public void SetWindowInfo(int left, int top, int width, int height, WindowInfoState state) {
			this._rect.X = left;
			this._rect.Y = top;
			this._rect.Width = width;
			this._rect.Height = height;
			this._state = state;
		}
		public void SetWindowInfo([NotNull] WindowInfo wInfo) {
			this._rect.X = wInfo._rect.Left;
			this._rect.Y = wInfo._rect.Top;
			this._rect.Width = wInfo._rect.Width;
			this._rect.Height = wInfo._rect.Height;
			this._state = wInfo._state;
		}

		[NotNull]
		public string TranslateToXML() {
			string output;

			// X=10, Y=20, Width=300, Height=200 when Maximized gives
			// "Rect(10,20,300,200),Maximized"; Minimized is written the same as Normal and reads
			// back as Normal.
			output =  "Rect(" + this._rect.Left.ToString() + "," +
				this._rect.Top.ToString() + "," +
				this._rect.Width.ToString() +"," +
				this._rect.Height.ToString() + ")";

			if (_state == WindowInfoState.Maximized) 
				output += ",Maximized";
			return output;
		}

		public void TranslateFromXML(string input) {
			if( input == null ) return;

			int pos = input.IndexOf('(');
          
			if( pos < 0 ) return;

			pos++;

			int newpos = input.IndexOf(',', pos);

			if( newpos < 0 ) return;

			// Convert.ToInt32 throws on text that is not a number, after any earlier fields have
			// been set.
			this._rect.X = Convert.ToInt32(input.Substring(pos, newpos - pos));

			pos = newpos + 1;
			newpos = input.IndexOf(',', pos);

			if( newpos < 0 ) return;

			this._rect.Y = Convert.ToInt32(input.Substring(pos, newpos - pos));

			pos = newpos + 1;
			newpos = input.IndexOf(',', pos);

			if( newpos < 0 ) return;

			this._rect.Width = Convert.ToInt32(input.Substring(pos, newpos - pos));

			pos = newpos + 1;
			newpos = input.IndexOf(')', pos);

			if( newpos < 0 ) return;

			this._rect.Height = Convert.ToInt32(input.Substring(pos, newpos - pos));

			pos = newpos + 1;

			// Only text after the closing ')' is searched for "Maximized"; anything else means
			// Normal.
			_state = WindowInfoState.Normal;            
			if(input.IndexOf("Maximized", pos) >= 0) _state = WindowInfoState.Maximized;

		}

		public WindowInfo.WindowInfoRectangle Rectangle {
			get {
				return this._rect;
			}
			set {
				this._rect = value;
			}
		}
		public WindowInfo.WindowInfoState WindowState {
			get {
				return this._state;
			}
			set {
				this._state = value;
			}
		}
	}
}
