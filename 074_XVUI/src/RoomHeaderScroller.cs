/*
 * Holds a horizontal scroll position, either mirrored into a real HScrollBar or kept in its own
 * fields when built without one. The left and right button methods step once straight away and
 * start a shared timer. Its ticks keep stepping while a button flag stays set, but only after the
 * button has been held for 600 ms. Every position change made here goes through the Value setter,
 * which clamps to the range 0 to End, stops the timer on clamping and raises Scroll.
 */
using System;

using System.Windows.Forms;

namespace XV.UI {
	/// <summary>
	/// Object for use in conjunction with RoomElementHeader to control virtual scrolling.
	/// </summary>
	public class RoomHeaderScroller : IDisposable {

        /// <summary>
        /// The hold time before repeating starts, and the timer interval between repeated steps: up
        /// to 20 steps a second once repeating.
        /// </summary>
        const int CONTINUOUS_SCROLL_WAIT_TIME = 600;
        const int CONTINUOUS_SCROLL_BETWEEN_INC_TIME = 50;

        private HScrollBar _scrollBar;
        /// <summary>
        /// These fields hold the state when there is no scroll bar. With a scroll bar the getters
        /// read the bar instead, though the setters update both.
        /// </summary>
        private bool _enabled;
        private int _largeChange;
        private int _value;
        private int _maximum;
        private Timer _timer;

        private bool _leftButtonDown;
        private bool _rightButtonDown;

        private DateTime _buttonTimeDown;

        public event ScrollEventHandler Scroll;

        public RoomHeaderScroller(Timer timer, HScrollBar scrollBar) {
            _timer = timer;
            _scrollBar = scrollBar;
            _scrollBar.Scroll += new ScrollEventHandler(_scrollBar_Scroll);
            Init();
        }

        public RoomHeaderScroller(Timer timer) {
            _timer = timer;
            Init();
        }

        private void OnScroll(ScrollEventType type, int newValue) {
            if (Scroll != null) {
                Scroll(this, new ScrollEventArgs(type, newValue));
            }
        }

        /// <summary>
        /// Routes the bar's own scrolling through Value, so it gets the same clamping and raises
        /// this object's Scroll event.
        /// </summary>
        private void _scrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e) {
            Value = e.NewValue;
        }

        private void Init() {
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Interval = CONTINUOUS_SCROLL_BETWEEN_INC_TIME;
        } // End of Init

        #region Properties


        /// <summary>
        /// Enable/disable the containing header to allow virtual scrolling.
        /// </summary>
        public bool Enabled {
            // With a scroll bar, enabled means the bar is visible.
            get {
                if (_scrollBar != null) {
                    return _scrollBar.Visible;
                } else {
                    return _enabled;
                }
            }

            set {
                if (_scrollBar != null) {
                    _scrollBar.Visible = value;
                }

                _enabled = value;
            }
        }

        /// <summary>
        /// Indicates which scroller item to display at index 0.
        /// </summary>
        public int Value {
            get {
                if (_scrollBar != null) {
                    return _scrollBar.Value;
                } else {
                    return _value;
                }
            }

            set {
                // An out-of-range value ends any held-button repeat and is clamped: -3 becomes 0,
                // and End + 2 becomes End.
                if (value > End || value < 0) {
                    // A change here means the timer shouldn't be running
                    _timer.Stop();
                    _rightButtonDown = false;
                    _leftButtonDown = false;

                    if (value < 0) {
                        value = 0;
                    } else {
                        value = End;
                    }
                }

                if (_scrollBar != null) {
                    _scrollBar.Value = value;
                }

                _value = value;

                // Raised on every set, even when the value is unchanged, and always as
                // ThumbPosition.
                OnScroll(ScrollEventType.ThumbPosition, _value);
            }
        }

        /// <summary>
        /// Last value that still shows a full LargeChange page: Maximum 20 and LargeChange 5 give
        /// End 16.
        /// </summary>
        public int End {
            get {
                return Maximum - LargeChange + 1;
            }
        }

        public int LargeChange {
            get {
                if (_scrollBar != null) {
                    return _scrollBar.LargeChange;
                } else {
                    return _largeChange;
                }
            }

            set {
                if (_scrollBar != null) {
                    _scrollBar.LargeChange = value;
                }

                _largeChange = value;
            }
        }


        public int Maximum {
            get {
                if (_scrollBar != null) {
                    return _scrollBar.Maximum;
                } else {
                    return _maximum;
                }
            }

            set {
                if (_scrollBar != null) {
                    _scrollBar.Maximum = value;
                }

                _maximum = value;
            }
        }
        #endregion // Properties

        #region Public Interface

        /// <summary>
        /// A press steps left once, records the time and starts the timer; nothing happens when
        /// Value is already 0. A release stops the repeat.
        /// </summary>
        public void LeftButton(bool down) {
            if (down) {
                if (Value > 0) {
                    _leftButtonDown = true;
                    Value--;
                    _buttonTimeDown = DateTime.Now;
                    _timer.Start();
                }
            } else {
                _timer.Stop();
                _leftButtonDown = false;
            }
        }


        /// <summary>
        /// The guard compares with Maximum, not End. At Value == End below Maximum, the increment
        /// is clamped back to End, which clears the flag and stops the timer. The timer started
        /// next then stops itself on its first tick.
        /// </summary>
        public void RightButton(bool down) {
            if (down) {
                if (Value < Maximum) {
                    _rightButtonDown = true;
                    Value++;
                    _buttonTimeDown = DateTime.Now;
                    _timer.Start();
                }
            } else {
                _timer.Stop();
                _rightButtonDown = false;
            }
        }


        public void SetScrollPos(int left, int width) {

            if (_scrollBar != null) {
                _scrollBar.Left = left;
                _scrollBar.Width = width;
            }
        }


        /// <summary>
        /// Returns whether a step happened; at 0 nothing changes and no Scroll event is raised.
        /// </summary>
        public bool ScrollLeftOne() {

            if (Value > 0) {
                Value--;
                return true;
            }
            return false;
        }


        public bool ScrollRightOne() {

            if (Value < Maximum) {
                Value++;
                return true;
            }
            return false;
        }

        #endregion // Public Interface

        /// <summary>
        /// Each tick steps toward the held button, with left winning if both flags are set, but
        /// only once 600 ms have passed since the press. With neither flag set, the timer stops
        /// itself.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e) {
            int newValue;

            if (_leftButtonDown) {
                newValue = -1;
            } else if (_rightButtonDown) {
                newValue = 1;
            } else {
                _timer.Stop();
                return;
            }

            TimeSpan ts = DateTime.Now - _buttonTimeDown;

            if (newValue != 0 && ts.TotalMilliseconds > CONTINUOUS_SCROLL_WAIT_TIME) {
                Value += newValue;
            }
        }

        #region IDisposable Members

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Also disposes the timer and scroll bar handed to the constructor, so callers must not
        /// use them afterwards. Both references are cleared, so a second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                if (_timer != null) {
                    _timer.Tick -= new EventHandler(_timer_Tick);
                    _timer.Dispose();
                    _timer = null;
                }

                if (_scrollBar != null) {
                    _scrollBar.Scroll -= new ScrollEventHandler(_scrollBar_Scroll);
                    _scrollBar.Dispose();
                    _scrollBar = null;
                }
            }
        }

        #endregion
    }
}
