/*
 * Builds a sortable column header in code: an outer border wraps an inner border, which wraps a
 * grid holding a sort arrow and the header text. A left click toggles a remembered sort direction,
 * raises Sort with SortPath and that direction, then shows the arrow and rotates it to match.
 * Mouse enter and leave swap the background and border brushes for hover feedback. UnSort clears
 * the remembered direction and hides the arrow, and CleanUpControl detaches the mouse handlers
 * that the constructor attached.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Ixrerio.UI.EWD.XactContents.CatSelReview
{
	public class CatSelColumnHeader : Grid
	{
		/// <summary>
		/// The default is empty, and an empty SortPath makes clicks do nothing because
		/// MyMouseLeftButtonDown checks it first.
		/// </summary>
		public static readonly DependencyProperty SortPathProperty = DependencyProperty.Register("SortPath", typeof(string), typeof(CatSelColumnHeader), new PropertyMetadata(string.Empty));
		/// <summary>
		/// SetHeader runs on every value change, including bindings and styles that bypass the CLR
		/// setter, so the TextBlock stays in step either way.
		/// </summary>
		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(CatSelColumnHeader), new PropertyMetadata(string.Empty,SetHeader));

		public event System.EventHandler<GridSortEventArgs> Sort;

		public string SortPath
		{
			get { return (string)GetValue(SortPathProperty); }
			set { SetValue(SortPathProperty, value); }
		}

		public string Header
		{
			get { return (string)GetValue(HeaderProperty); }
			set
			{
				SetValue(HeaderProperty, value);
				_header.Text = value;
			}
		}

		static void SetHeader(System.Windows.DependencyObject o, DependencyPropertyChangedEventArgs bob)
		{
			CatSelColumnHeader thing = o as CatSelColumnHeader;
			if (thing != null)
				thing._header.Text = bob.NewValue as string;
		}

		private readonly Brush _backgroundBrush = new LinearGradientBrush(new GradientStopCollection { new GradientStop { Color = Color.FromArgb(0xff, 0xef, 0xf3, 0xfc), Offset = 0}, new GradientStop { Color = Color.FromArgb(0xff, 0xfc, 0xfc, 0xfc), Offset = 1 } }, 90);
		private readonly Brush _mouseOverBackgroundBrush = new LinearGradientBrush(new GradientStopCollection { new GradientStop { Color = Color.FromArgb(0xff, 0xc8, 0xde, 0xfc), Offset = 0 }, new GradientStop { Color = Color.FromArgb(0xff, 0xea, 0xf2, 0xfd), Offset = 1 } }, 90);
		private readonly Brush _borderBrush = new SolidColorBrush(Color.FromArgb(0xff, 0xfc, 0xfc, 0xfc));
		private readonly Brush _mouseOverBorderBrush = new LinearGradientBrush(new GradientStopCollection { new GradientStop { Color = Color.FromArgb(0xff, 0xef, 0xf4, 0xfc), Offset = 0 }, new GradientStop { Color = Color.FromArgb(0xff, 0xea, 0xf2, 0xfd), Offset = 1 } }, 90);

		/// <summary>
		/// The visual parts are created once in the constructor and never replaced.
		/// </summary>
		public Border _outerBorder;
		public System.Windows.Shapes.Path _sortArrow;
		public TextBlock _header;
		public Grid _innerGrid;
		public Border _innerBorder;

		/// <summary>
		/// A null value means no sort is shown: the arrow is hidden, and the next click sorts
		/// ascending.
		/// </summary>
		private System.Nullable<ListSortDirection> _sortDirection;
		
		public CatSelColumnHeader()
		{
			_sortArrow = new System.Windows.Shapes.Path { IsHitTestVisible = false, Visibility = Visibility.Hidden, Stretch = Stretch.Fill, Width = 5, Height = 3, Fill = new SolidColorBrush(Color.FromArgb(0xff, 0x4c, 0x60, 0x7A)), Margin = new Thickness(0, 3, 0, 0), VerticalAlignment = VerticalAlignment.Top, RenderTransformOrigin = new Point(0.5, 0.4), Data = new PathGeometry { Figures = new PathFigureCollection { new PathFigure { StartPoint = new Point(0, 0), IsClosed = true, IsFilled = true, Segments = new PathSegmentCollection { new LineSegment { Point = new Point(1, 0) }, new LineSegment { Point = new Point(0.5, 1) } } } } } };
			// Header still holds its empty default here, so the name is the prefix plus the shared
			// counter: the first instance gets "_catSelColumnHeaderName0", the next gets "…1", and
			// so on.
			_header = new TextBlock { VerticalAlignment=VerticalAlignment.Center,HorizontalAlignment = HorizontalAlignment.Stretch, TextAlignment = TextAlignment.Left, Text=Header, IsHitTestVisible = false, Foreground = new SolidColorBrush(Color.FromArgb(0xff, 0x4c, 0x60, 0x7a)), FontSize = 10.5, Margin = new Thickness(4, 0, 0, 0) };_header.SetValue(NameProperty, "_catSelColumnHeaderName"+_header.Text+_nameSuffixToAvoidCollisions++);
			_innerGrid = new Grid { Height = 24, Background = _backgroundBrush };
			_innerBorder = new Border { BorderBrush = _borderBrush, BorderThickness = new Thickness(1, 1, 1, 0) };
			_outerBorder = new Border { BorderBrush = new SolidColorBrush(Color.FromArgb(0xff, 0xc0, 0xcb, 0xd9)), BorderThickness = new Thickness(0, 0, 1, 1) };


			// The arrow and the text share one grid cell. The arrow has a fixed width and top
			// alignment, so it sits centred at the top. Neither part is hit-testable, so clicks
			// land on the grid.
			_innerGrid.Children.Add(_sortArrow);
			_innerGrid.Children.Add(_header);
			_innerBorder.Child = _innerGrid;
			_outerBorder.Child = _innerBorder;
			Children.Add(_outerBorder);

			// The handlers are attached to the header itself, not to the inner grid.
			// CleanUpControl must remove these same three handlers.
			MouseEnter += InnerGrid_MouseEnter;
			MouseLeave += InnerGrid_MouseLeave;
			MouseLeftButtonDown += MyMouseLeftButtonDown;
		}


		public override void OnApplyTemplate()
		{
			// Once the template is applied, this replaces the height of 24 set in the constructor.
			_innerGrid.Height = 25;
		}
		public void CleanUpControl()
		{
			MouseEnter -= InnerGrid_MouseEnter;
			MouseLeave -= InnerGrid_MouseLeave;
			MouseLeftButtonDown -= MyMouseLeftButtonDown;
		}

		private void MyMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Clicks that originate from a ColumnFilter element are ignored. If no direction is
			// stored or the stored one is Descending, the click sorts Ascending; if it is
			// Ascending, the click sorts Descending.
			if (!(e.Source is ColumnFilter) && !string.IsNullOrEmpty(SortPath))
			{
				var sortDirection = _sortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
				var sortEvent = new GridSortEventArgs(SortPath, sortDirection);

				// The delegate is copied to a local first, so a handler that unsubscribes between
				// the null check and the call cannot make the call fail.
				var sortCallback = Sort;

				if (sortCallback != null)
				{
					sortCallback(this, sortEvent);
				}

				// The direction and the arrow are updated only after the Sort handlers have run.
				_sortDirection = sortDirection;
				_sortArrow.Visibility = Visibility.Visible;

				// The arrow is drawn pointing down for Ascending. Rotating it 180 degrees about
				// the origin (0.5, 0.4) flips it to point up for Descending.
				if (_sortDirection == ListSortDirection.Descending)
				{
					_sortArrow.RenderTransform = new RotateTransform { Angle = 180 };
				}
				else
				{
					_sortArrow.RenderTransform = new RotateTransform { Angle = 0 };
				}
			}
		}

		private void InnerGrid_MouseEnter(object sender, MouseEventArgs e)
		{
			_innerGrid.Background = _mouseOverBackgroundBrush;
			_innerBorder.BorderBrush = _mouseOverBorderBrush;
		}

		private void InnerGrid_MouseLeave(object sender, MouseEventArgs e)
		{
			_innerGrid.Background = _backgroundBrush;
			_innerBorder.BorderBrush = _borderBrush;
		}

		public void UnSort()
		{
			_sortArrow.Visibility = Visibility.Hidden;
			_sortDirection = null;
		}

		/// <summary>
		/// The counter is static, so it keeps counting across every header instance.
		/// </summary>
		private static int _nameSuffixToAvoidCollisions;
	}

	public class GridSortEventArgs : System.EventArgs
	{
		public string SortCriteria { get; private set; }

		public ListSortDirection? SortDirection { get; private set; }

		/// <summary>
		/// The direction is nullable, but the header always passes a value.
		/// </summary>
		public GridSortEventArgs(string sortCriteria, ListSortDirection? sortDirection)
		{
			SortCriteria = sortCriteria;
			SortDirection = sortDirection;
		}
	}
}
