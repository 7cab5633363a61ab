/*
 * Holds a window's position, size and normal-or-maximized state, and converts it to and from text
 * such as "Rect(10,20,800,600),Maximized". The nested rectangle is copied whenever a WindowInfo is
 * built from one. FromXMLString falls back to a zero-sized, normal window when the text lacks an
 * expected delimiter.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project {
    public class WindowInfo {
        /// <summary>
        /// Mutable rectangle; Left and Top are read-only aliases of X and Y.
        /// </summary>
        public class WindowInfoRectangle {
            public WindowInfoRectangle(int x, int y, int width, int height) {
                _x = x;
                _y = y;
                _width = width;
                _height = height;
            }
            public WindowInfoRectangle() {
                _x = 0;
                _y = 0;
                _width = 0;
                _height = 0;
            }
            public WindowInfoRectangle(WindowInfoRectangle peer) {
                _x = peer.X;
                _y = peer.Y;
                _width = peer.Width;
                _height = peer.Height;
            }

            public int X { get => _x; set => _x = value; }
            public int Y { get => _y; set => _y = value; }
            public int Width { get => _width; set => _width = value; }
            public int Height { get => _height; set => _height = value; }
            public int Left { get { return X; } }
            public int Top { get { return Y; } }

            private int _x;
            private int _y;
            private int _width;
            private int _height;
        }

        /// <summary>
        /// Zero rectangle and Normal state, the same result FromXMLString gives for text missing a
        /// delimiter.
        /// </summary>
        public WindowInfo() {
            _rect = new WindowInfoRectangle();
        }

        public WindowInfo(int left, int top, int width, int height, WindowInfoState state) : this(new WindowInfoRectangle(left, top, width, height), state) { }

        /// <summary>
        /// Copies rect so later changes to the caller's rectangle don't affect this window.
        /// </summary>
        public WindowInfo(WindowInfoRectangle rect, WindowInfoState state) {
            _rect = new WindowInfoRectangle(rect);
            _state = state;
        }

        public WindowInfo(WindowInfo peer) {
            _rect = new WindowInfoRectangle(peer._rect);
            _state = peer._state;
        }

        /// <summary>
        /// Returns the internal rectangle itself, so changing its properties changes this window's
        /// position and size.
        /// </summary>
        public WindowInfoRectangle Rectangle => _rect;
        public WindowInfoState WindowState => _state;

        /// <summary>
        /// Example: "Rect(10,20,800,600),Maximized" gives left 10, top 20, width 800, height 600
        /// and Maximized. Text before '(' is not checked. Missing delimiters give a default window,
        /// but a non-numeric field makes Convert.ToInt32 throw.
        /// </summary>
        public static WindowInfo FromXMLString(string input) {
            if (input == null) {
                return new WindowInfo();
            }

            int position = input.IndexOf('(');
            if (position < 0) {
                return new WindowInfo();
            }

            position++;
            int nextPosition = input.IndexOf(',', position);
            if (nextPosition < 0) {
                return new WindowInfo();
            }

            int left = System.Convert.ToInt32(input.Substring(position, nextPosition - position));

            position = nextPosition + 1;
            nextPosition = input.IndexOf(',', position);
            if (nextPosition < 0) {
                return new WindowInfo();
            }

            int top = System.Convert.ToInt32(input.Substring(position, nextPosition - position));

            position = nextPosition + 1;
            nextPosition = input.IndexOf(',', position);
            if (nextPosition < 0) {
                return new WindowInfo();
            }

            int width = System.Convert.ToInt32(input.Substring(position, nextPosition - position));

            position = nextPosition + 1;
            nextPosition = input.IndexOf(')', position);
            if (nextPosition < 0) {
                return new WindowInfo();
            }

            int height = System.Convert.ToInt32(input.Substring(position, nextPosition - position));

            position = nextPosition + 1;

            bool fMaximized = false;
            // "Maximized" anywhere after the closing parenthesis marks the window maximized;
            // otherwise it is Normal.
            if (input.IndexOf("Maximized", position) >= 0) {
                fMaximized = true;
            }
            return new WindowInfo(left, top, width, height, fMaximized ? WindowInfoState.Maximized : WindowInfoState.Normal);
        }

        /// <summary>
        /// Writes the format FromXMLString reads, adding ",Maximized" only for a maximized window.
        /// </summary>
        public string ToXMLString() {
            string output = "Rect(";
            output += Left;
            output += "," + Top;
            output += "," + Width;
            output += "," + Height;
            output += ")";

            if (IsMaximized) {
                output += ",Maximized";
            }

            return output;
        }

        public int Height => _rect.Height;
        public bool IsMaximized => _state == WindowInfoState.Maximized;
        public int Left => _rect.Left;
        public int Top => _rect.Top;
        public int Width => _rect.Width;
        private WindowInfoState _state = WindowInfoState.Normal;
        private WindowInfoRectangle _rect;
    }
}
