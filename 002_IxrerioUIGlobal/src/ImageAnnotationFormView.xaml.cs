/*
 * A WPF window for annotating a background image shown on a canvas with arrows, lines, ellipses,
 * rectangles and text boxes. In draw mode, mouse down creates an element of the presenter's
 * selected draw type, mouse moves resize it, and mouse up passes it to the presenter with
 * AddAnnotation. The protected wrapper methods add or remove elements and toggle the undo and redo
 * buttons when they are called. In select mode, a click hit-tests the canvas, puts a manipulation
 * adorner on the hit element and raises it above earlier selections; Delete or Backspace, or the
 * delete-on-select tool, then asks the presenter to delete it. GetCanvasContentsAsImage renders
 * the marks without the background image.
 */
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Ixrerio.Busi;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.UI.Global.Shapes;

namespace Ixrerio.UI.Global {
	public partial class ImageAnnotationFormView : ImageAnnotationFormViewWrapper {

		/// <summary>
		/// Text box being created; it is cleared once it is handed to the presenter, so it is added
		/// only once.
		/// </summary>
		private TextBox _curTextBox;
		/// <summary>
		/// Text box holding logical focus; it is the first choice for font changes.
		/// </summary>
		private TextBox _selectedTextBox;
		/// <summary>
		/// Shape being dragged out between mouse down and mouse up.
		/// </summary>
		private Shape _curShape;
		private Image _prevAnnotationLayer;
		private Brush _partiallyTransparentBrush;
		/// <summary>
		/// Anchor point from mouse down that every drag size is measured from.
		/// </summary>
		private Point _startPoint;
		/// <summary>
		/// True from a draw-mode mouse down until mouse up or the mouse leaving the canvas.
		/// </summary>
		private bool _drawing;
		private bool _selectMode;
		/// <summary>
		/// Grows by one on each selection, so the element selected last is drawn on top of the
		/// others.
		/// </summary>
		private int _curMaxZIndex;
		/// <summary>
		/// Element carrying the manipulation adorner; it is the target of delete and, for text
		/// boxes, of font changes.
		/// </summary>
		private UIElement elementSelectedForManipulation;

		public ImageAnnotationFormView() {
			InitializeComponent();
			MaxHeight = SystemParameters.WorkArea.Height;
			MaxWidth = SystemParameters.WorkArea.Width;

			// Half-opaque white used as the background of a text box while it is being edited.
			// Freezing it makes it unmodifiable so it can be shared across boxes.
			_partiallyTransparentBrush = new SolidColorBrush(new Color { A = 128, R = 255, G = 255, B = 255 });
			_partiallyTransparentBrush.Freeze();
		}

		protected override void OnInitialize(ImageAnnotationFormPresenter presenter) {
			WirePresenterEvents(presenter);
			ImageSource bgImg = _presenter.BackgroundImage;
			Width = bgImg.Width;
			// The window is 75 units taller than the image, while the canvas below matches the
			// image exactly.
			Height = bgImg.Height + 75;

			_canvas.Width = bgImg.Width;
			_canvas.Height = bgImg.Height;
			_canvas.Background = new ImageBrush(bgImg);

			_prevAnnotationLayer = new Image() { Source = _presenter.AnnotationLayerImage };
			// A Z index of -1 keeps the earlier layer under new marks, which have the default of
			// 0.
			Panel.SetZIndex(_prevAnnotationLayer, -1);

			if (presenter.ShowPreviousAnnotationLayer) {
				_canvas.Children.Add(_prevAnnotationLayer);
			}
			ConfigureToolBarButtons();
			// ConfigureToolBarButtons must run first because this handler reads the draw type from
			// the button's Tag. The call starts the window in line-drawing mode.
			AnnotationChangedHandler(_lineButton, null);
			base.OnInitialize(_presenter);
		}

		private void ConfigureToolBarButtons() {
			_lineButton.Tag = AnnotationDrawType.Line;
			_ellipseButton.Tag = AnnotationDrawType.Ellipse;
			_rectButton.Tag = AnnotationDrawType.DrawRect;
			_textButton.Tag = AnnotationDrawType.Text;
		}

		public bool SelectMode {
			get { return _selectMode; }
			set {
				_selectMode = value;
			}
		}

		/// <summary>
		/// Set by _selectButton_Click. When true, any element that a select-mode click hits is
		/// trashed at once.
		/// </summary>
		private bool DeleteOnSelect { get; set; }

		#region Wrapper methods
		protected void ToggleUndoEnabledHandler(bool enabled) {
			_undoButton.IsEnabled = enabled;
		}

		protected void ToggleRedoEnabledHandler(bool enabled) {
			_redoButton.IsEnabled = enabled;
		}

		/// <summary>
		/// Input that is not a UIElement is ignored. An element already on the canvas is skipped,
		/// because adding a child that already has a parent throws.
		/// </summary>
		protected void DrawAnnotation(object annObject, AnnotationDrawType drawType) {
			UIElement uiElement = annObject as UIElement;
			if (uiElement != null) {
				if(_canvas.Children.Contains(uiElement)) {
					return;
				}
				_canvas.Children.Add(uiElement);
			}
		}

		protected void ToggleAnnotationLayerDisplay(bool show) {
			if(show) {
				_canvas.Children.Add(_prevAnnotationLayer);
			}
			else {
				_canvas.Children.Remove(_prevAnnotationLayer);
			}
		}

		protected void EraseAnnotation(object annObject, AnnotationDrawType drawType) {
			UIElement uiElement = annObject as UIElement;
			if (uiElement != null && _canvas.Children.Contains(uiElement)) {
				_canvas.Children.Remove(uiElement);
			}
		}

		/// <summary>
		/// Applies to the focused text box, or else to the selected element if it is a text box.
		/// The background goes into Tag rather than Background, so it appears only when the box
		/// loses keyboard focus.
		/// </summary>
		protected void FontSettingsChangedHandler(string fontName, int fontSize, bool transparentBackground) {
			TextBox textBox = _selectedTextBox ?? elementSelectedForManipulation as TextBox;
			if (textBox != null) {
				textBox.FontFamily = new System.Windows.Media.FontFamily(fontName);
				textBox.FontSize = fontSize;
				textBox.Foreground = new SolidColorBrush(_presenter.TextColor);
				textBox.Tag = transparentBackground ? Brushes.Transparent : Brushes.White;
			}
		}

		protected BitmapSource GetCanvasContentsAsImage() {
			// The background image is taken off while rendering so the bitmap holds only the
			// children. This includes the earlier annotation layer when it is on the canvas. The
			// background is put back afterwards.
			Brush bgBrush = _canvas.Background;
			_canvas.Background = null;
			// Renders at 96 DPI whatever the screen scaling, so one bitmap pixel is one canvas unit:
			// a 400x300 canvas gives a 400x300 bitmap that holds all of the marks.
			RenderTargetBitmap rtb = new RenderTargetBitmap(Convert.ToInt32(_canvas.Width), Convert.ToInt32(_canvas.Height), 96, 96, PixelFormats.Default);
			_canvas.Measure(_canvas.RenderSize);
			_canvas.Arrange(new Rect(_canvas.RenderSize));
			rtb.Render(_canvas);

			_canvas.Background = bgBrush;

			return rtb;
		}

		#endregion


		#region Annotation Manipulation

		/// <summary>
		/// Clears the old selection first. The hit-test callback stores its hit in
		/// elementSelectedForManipulation, and SetManipulationElement then adorns that element. A
		/// miss leaves nothing selected.
		/// </summary>
		private void SelectStandardAnnotation(Point canvasPoint) {
			RemoveAdorners(elementSelectedForManipulation);
			elementSelectedForManipulation = null;
			VisualTreeHelper.HitTest(
				_canvas,
				CanvasHitTestFilterCallback,
				CanvasHitTestResultCallback,
				new PointHitTestParameters(canvasPoint));

			SetManipulationElement(elementSelectedForManipulation);
		}

		/// <summary>
		/// Removes every adorner on the element. A null element, missing adorner layer or empty
		/// adorner list is a no-op.
		/// </summary>
		private static void RemoveAdorners(UIElement element) {
			if (element == null) {
				return;
			}

			// Remove any manipulation adorners
			AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(element);
			if (adornerLayer == null) {
				return;
			}
			Adorner[] adorners = adornerLayer.GetAdorners(element);
			if (adorners == null) {
				return;
			}
			for (int i = 0; i < adorners.Length; i++) {
				adornerLayer.Remove(adorners[i]);
			}
		}
		
		/// <summary>
		/// Lines, arrows, text boxes, ellipses and rectangles each get their adorner with the
		/// canvas's actual size. Elements of any other type become the selection with no adorner.
		/// </summary>
		private void AdornElementForManipulation([NotNull]UIElement element) {
			AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(element);

			if (element is Line) {
				adornerLayer.Add(new LineManipulationAdorner((Line)element, _canvas.ActualWidth, _canvas.ActualHeight));
			}
			else if(element is Arrow) {
				adornerLayer.Add(new ArrowManipulationAdorner((Arrow)element, _canvas.ActualWidth, _canvas.ActualHeight));
			}
			else if(element is TextBox) {
				adornerLayer.Add(new FrameworkManipulationAdorner((TextBox)element, _canvas.ActualWidth, _canvas.ActualHeight));
			}
			else if (element is Ellipse) {
				adornerLayer.Add(new FrameworkManipulationAdorner((Ellipse)element, _canvas.ActualWidth, _canvas.ActualHeight));
			}
			else if (element is Rectangle) {
				adornerLayer.Add(new FrameworkManipulationAdorner((Rectangle)element, _canvas.ActualWidth, _canvas.ActualHeight));
			}
		}

		/// <summary>
		/// WPF reports hits from the top down, so stopping at the first direct canvas child that is
		/// a Shape or TextBox selects the topmost mark.
		/// </summary>
		private HitTestResultBehavior CanvasHitTestResultCallback(HitTestResult result) {
			UIElement curUIElem = result.VisualHit as UIElement;
			if (curUIElem != null && _canvas.Children.Contains(curUIElem)) {
				if ((curUIElem is Shape) || curUIElem is TextBox) {
					elementSelectedForManipulation = curUIElem;
					return HitTestResultBehavior.Stop;
				}
			}
			return HitTestResultBehavior.Continue;
		}

		/// <summary>
		/// The canvas itself is not tested but its children are. Direct children are tested as
		/// whole elements, so a text box's inner visuals never count on their own. Image children
		/// (the earlier layer) and every other visual are skipped with their subtrees, so they can
		/// never be selected.
		/// </summary>
		private HitTestFilterBehavior CanvasHitTestFilterCallback(DependencyObject obj) {
			UIElement uiObj = obj as UIElement;
			if (uiObj != null) {
				if (uiObj is Canvas) {
					return HitTestFilterBehavior.ContinueSkipSelf;
				}

				if (_canvas.Children.Contains(uiObj)) {
					if (!(uiObj is Image)) {
						return HitTestFilterBehavior.ContinueSkipChildren;
					}
					else {
						return HitTestFilterBehavior.ContinueSkipSelfAndChildren;
					}
				}
			}
			return HitTestFilterBehavior.ContinueSkipSelfAndChildren;
		}

		/// <summary>
		/// Moves the adorner from the old element to the new one. Example: the first selection gets
		/// Z index 1 and the next gets 2, both above unselected marks at 0. Passing null only
		/// clears.
		/// </summary>
		private void SetManipulationElement(UIElement element) {
			if (elementSelectedForManipulation != null) {
				RemoveAdorners(elementSelectedForManipulation);
			}
			elementSelectedForManipulation = element;
			if (elementSelectedForManipulation != null) {
				AdornElementForManipulation(elementSelectedForManipulation);
				Panel.SetZIndex(element, ++_curMaxZIndex);
			}
		}

		/// <summary>
		/// Asks the presenter to delete the selection, then clears the selection and its adorner.
		/// Nothing happens when no element is selected.
		/// </summary>
		private void TrashSelectedItem() {
			if (elementSelectedForManipulation != null) {
				_presenter.DeleteAnnotationRequested(elementSelectedForManipulation);
				SetManipulationElement(null);
			}
		}

		/// <summary>
		/// Wired to PreviewMouseDown. Marking the event handled in select mode keeps the box from
		/// taking a caret and stops the bubbling mouse down from reaching the canvas handler, which
		/// would run a second hit test.
		/// </summary>
		private void TextBoxMouseDown(object sender, MouseButtonEventArgs e) {
			if (SelectMode) {
				e.Handled = true;
				SetManipulationElement(sender as UIElement);
				if (DeleteOnSelect) {
					TrashSelectedItem();
				}
			}
		}

		private void TextBoxGotFocus(object sender, RoutedEventArgs e) {
			TextBox tBox = sender as TextBox;
			if (tBox == null) {
				return;
			}
			_selectedTextBox = tBox;
			tBox.Background = _partiallyTransparentBrush;
			tBox.BorderBrush = Brushes.Black;
		}

		/// <summary>
		/// _selectedTextBox is cleared on logical focus loss, not keyboard focus loss, so it can
		/// outlive keyboard focus.
		/// </summary>
		private void TextBoxLostLogicalFocus(object sender, RoutedEventArgs e) {
			_selectedTextBox = null;
		}

		/// <summary>
		/// Restores the background stored in Tag, hides the border, then finishes or discards the
		/// box through AddCompletedTextBox.
		/// </summary>
		private void TextBoxLostKeyboardFocus(object sender, RoutedEventArgs e) {
			TextBox tBox = sender as TextBox;
			if (tBox == null) {
				return;
			}
			Brush newBkgd = tBox.Tag as Brush;
			if (newBkgd != null) {
				tBox.Background = newBkgd;
			}
			tBox.BorderBrush = Brushes.Transparent;

			AddCompletedTextBox(tBox);
		}

		/// <summary>
		/// The arrow cursor is shown over text boxes only in select mode; in draw mode their own
		/// cursor is left alone.
		/// </summary>
		private void TextBoxMouseEnter(object sender, MouseEventArgs e) {
			TextBox tBox = sender as TextBox;
			if (tBox != null && SelectMode) {
				tBox.Cursor = Cursors.Arrow;
			}
		}

		private void TextBoxMouseLeave(object sender, MouseEventArgs e) {
			TextBox tBox = sender as TextBox;
			if (tBox != null && SelectMode) {
				tBox.Cursor = Cursors.IBeam;
			}
		}

		/// <summary>
		/// A non-empty box is handed to the presenter only while it is still the box being created.
		/// An empty box is always removed from the canvas and deleted through the presenter, even
		/// if it was added earlier.
		/// </summary>
		private void AddCompletedTextBox(TextBox box) {
			if(box == null) {
				return;
			}
			if(box.Text.Length > 0) {
				if(box == _curTextBox) {
					// Add it to the presenter
					_presenter.AddAnnotation(box, AnnotationDrawType.Text);
					_curTextBox = null;
				}
			}
			else {
				EraseAnnotation(box, AnnotationDrawType.Text);
				_presenter.DeleteAnnotationRequested(box);
				_selectedTextBox = null;
			}
		}

		/// <summary>
		/// Lists seven types, Highlight and Freehand among them; the mouse handlers here build
		/// elements only for arrow, ellipse, line, rectangle and text.
		/// </summary>
		private static AnnotationDrawType[] GetSupportedDrawTypes() {
			return new AnnotationDrawType[] {
				AnnotationDrawType.Arrow,
				AnnotationDrawType.Line,
				AnnotationDrawType.Highlight,
				AnnotationDrawType.Ellipse,
				AnnotationDrawType.DrawRect,
				AnnotationDrawType.Text,
				AnnotationDrawType.Freehand
			};
		}

		/// <summary>
		/// Arrows and lines move only their end point. Ellipses and rectangles are rebuilt from the
		/// normalized box, because Width and Height cannot be negative when dragging left or up.
		/// Other draw types are ignored.
		/// </summary>
		protected void ShapeAnnotationMoved(Point endPoint) {
			switch (_presenter.SelectedDrawType) {
				case AnnotationDrawType.Arrow:
					Arrow arrow = _curShape as Arrow;
					if (arrow != null) {
						arrow.ArrowTipPoint = endPoint;
					}
					break;
				case AnnotationDrawType.Ellipse:
					Ellipse ellipse = _curShape as Ellipse;
					if (ellipse != null) {
						var origPosSize = GetCanvasSizeAndCorner(_startPoint, endPoint);
						Canvas.SetLeft(ellipse, origPosSize.Key.X);
						Canvas.SetTop(ellipse, origPosSize.Key.Y);
						ellipse.Width = origPosSize.Value.Width;
						ellipse.Height = origPosSize.Value.Height;
					}
					break;
				case AnnotationDrawType.Line:
					Line line = _curShape as Line;
					if (line != null) {
						line.X2 = endPoint.X;
						line.Y2 = endPoint.Y;
					}
					break;
				case AnnotationDrawType.DrawRect:
					Rectangle rect = _curShape as Rectangle;
					if (rect != null) {
						var origPosSize = GetCanvasSizeAndCorner(_startPoint, endPoint);
						Canvas.SetLeft(rect, origPosSize.Key.X);
						Canvas.SetTop(rect, origPosSize.Key.Y);
						rect.Width = origPosSize.Value.Width;
						rect.Height = origPosSize.Value.Height;
					}
					break;
			}
		}

		/// <summary>
		/// Builds the box from the smaller coordinate and the absolute difference on each axis.
		/// Example: start (100,50) and end (40,80) give corner (40,50) and size 60x30.
		/// </summary>
		private static KeyValuePair<Point, Size> GetCanvasSizeAndCorner(Point startPoint, Point endPoint) {
			Point startCorner = new Point();
			Size size = new Size();
			if (startPoint.X > endPoint.X) {
				size.Width = startPoint.X - endPoint.X;
				startCorner.X = endPoint.X;
			}
			else {
				size.Width = endPoint.X - startPoint.X;
				startCorner.X = startPoint.X;
			}

			if (startPoint.Y > endPoint.Y) {
				size.Height = startPoint.Y - endPoint.Y;
				startCorner.Y = endPoint.Y;
			}
			else {
				size.Height = endPoint.Y - startPoint.Y;
				startCorner.Y = startPoint.Y;
			}
			return new KeyValuePair<Point, Size>(startCorner, size);
		}

		/// <summary>
		/// Cancels the drag in progress. A text box being sized is not removed here; it stays on
		/// the canvas unfocused.
		/// </summary>
		protected void RemoveCurrentShapeAnnotation() {
			if (_curShape != null) {
				_canvas.Children.Remove(_curShape);
				_curShape = null;
			}
			_drawing = false;
		}

		protected void AddAnnotation(object annotation, AnnotationDrawType annotationType) {
			_presenter.AddAnnotation(annotation, annotationType);
		}

		/// <summary>
		/// Only split and toggle buttons are changed; any other toolbar item keeps its state.
		/// </summary>
		protected void HighlightMenuButton([NotNull]FrameworkElement menuButton) {
			// Highlight the chosen button and turn off highlighting for the others
			foreach (object item in _toolBar.Items) {
				RadSplitButton splitBtn = item as RadSplitButton;
				RadToggleButton tglBtn = item as RadToggleButton;

				if (splitBtn != null) {
					splitBtn.IsChecked = (splitBtn == menuButton) ? true : false;
				}
				else if (tglBtn != null) {
					tglBtn.IsChecked = (tglBtn == menuButton) ? true : false;
				}
			}
		}

		#endregion

		/// <summary>
		/// Example: a font size of 12 gives 12 × 1.333 = 16, plus 5, so 21.
		/// </summary>
		private double GetMinTextboxHeight() {
			return FontSizeToDeviceIndependentUnits(_presenter.FontSize) + 5;
		}

		private static double FontSizeToDeviceIndependentUnits(double fontSize) {
			double dpiPerMillimeter = 1.333333333333;
			return fontSize * dpiPerMillimeter;
		}


		#region Event Handlers

		private void ShowCancelDialog(string message) {
			MessageBoxNew.YesNoCancelQuestion(this, message, CancelDialogClosedHandler);
		}

		private void CancelDialogClosedHandler(Result result, MessageBoxModel messageBoxModel) {
				_presenter.CancelDialogComplete(result);
		}
		
		/// <summary>
		/// Leaves select mode, drops the selection and makes Cancel the Escape button again. Only a
		/// split button whose Tag is a draw type changes the presenter's draw type and the
		/// highlighting.
		/// </summary>
		void AnnotationChangedHandler(object sender, RoutedEventArgs e) {
			SelectMode = false;
			_btnCancel.IsCancel = true;
			SetManipulationElement(null);
			_canvas.Cursor = Cursors.Cross;
			RadSplitButton splitBtn = sender as RadSplitButton;

			if (splitBtn == null) {
				return;
			}
			// Turn on highlighting for chosen Draw Type
			if (splitBtn.Tag is AnnotationDrawType) {
				_presenter.DrawTypeChanged((AnnotationDrawType)splitBtn.Tag);
				HighlightMenuButton(splitBtn);
			}
		}

		/// <summary>
		/// The previous text box is finished before anything else, so an empty one is discarded as
		/// soon as the user clicks elsewhere. The start point is read first because select mode
		/// hit-tests at it.
		/// </summary>
		private void _canvas_MouseDown(object sender, MouseButtonEventArgs e) {
			_startPoint = Mouse.GetPosition(_canvas);
			_curShape = null;
			if (_curTextBox != null) {
				AddCompletedTextBox(_curTextBox);
			}
			_curTextBox = null;
			if (SelectMode) {
				SelectStandardAnnotation(_startPoint);
				if (DeleteOnSelect) {
					TrashSelectedItem();
				}
				return;
			}
			_drawing = true;

			// Highlight, Freehand and any other unlisted type create nothing here, so _curShape
			// stays null through the drag.
			switch (_presenter.SelectedDrawType) {
				case AnnotationDrawType.Arrow:
					_curShape = new Arrow() { ArrowTailPoint = _startPoint, ArrowTipPoint = _startPoint, Stroke = _presenter.LineBrush, StrokeThickness = _presenter.LineThickness };
					break;
				case AnnotationDrawType.Ellipse:
					_curShape = new Ellipse() { Width = 0, Height = 0, Fill = _presenter.FillBrush, Stroke = _presenter.LineBrush, StrokeThickness = _presenter.EllipseBorderThickness };
					Canvas.SetLeft(_curShape, _startPoint.X);
					Canvas.SetTop(_curShape, _startPoint.Y);
					break;
				case AnnotationDrawType.Line:
					_curShape = new Line() { X1 = _startPoint.X, X2 = _startPoint.X, Y1 = _startPoint.Y, Y2 = _startPoint.Y, Stroke = _presenter.LineBrush, StrokeThickness = _presenter.LineThickness, Fill = _presenter.FillBrush };
					break;
				case AnnotationDrawType.DrawRect:
					_curShape = new Rectangle() { Width = 0, Height = 0, Fill = _presenter.FillBrush, Stroke = _presenter.LineBrush, StrokeThickness = _presenter.RectBorderThickness };
					Canvas.SetLeft(_curShape, _startPoint.X);
					Canvas.SetTop(_curShape, _startPoint.Y);
					break;
				case AnnotationDrawType.Text:
					// A text box is put on the canvas at once instead of through _curShape, so it
					// shows while it is sized. Tag keeps its starting background for
					// TextBoxLostKeyboardFocus to restore.
					_curTextBox = new TextBox();
					_curTextBox.AcceptsReturn = true;
					_curTextBox.FontFamily = new System.Windows.Media.FontFamily(_presenter.FontName);
					_curTextBox.FontSize = _presenter.FontSize;
					_curTextBox.Background = _presenter.FillBrush;
					_curTextBox.Foreground = _presenter.LineBrush;
					_curTextBox.VerticalContentAlignment = VerticalAlignment.Top;
					_curTextBox.PreviewMouseDown += TextBoxMouseDown;
					_curTextBox.GotKeyboardFocus += TextBoxGotFocus;
					_curTextBox.MouseEnter += TextBoxMouseEnter;
					_curTextBox.MouseLeave += TextBoxMouseLeave;
					_curTextBox.LostFocus += TextBoxLostLogicalFocus;
					_curTextBox.LostKeyboardFocus += TextBoxLostKeyboardFocus;
					_curTextBox.Tag = _curTextBox.Background;
					Canvas.SetLeft(_curTextBox, _startPoint.X);
					Canvas.SetTop(_curTextBox, _startPoint.Y);
					_canvas.Children.Add(_curTextBox);
					break;
			}
			if (_curShape != null) {
				_canvas.Children.Add(_curShape);
			}
		}
		/// <summary>
		/// Applies the final position before the element goes to the presenter. The event is marked
		/// handled, so it does not bubble past this handler.
		/// </summary>
		private void _canvas_MouseUp(object sender, MouseButtonEventArgs e) {
			if (_drawing) {
				_drawing = false;
				Point endPoint = Mouse.GetPosition(_canvas);
				ShapeAnnotationMoved(endPoint);
				AddAnnotation(_curShape, _presenter.SelectedDrawType);
				_curShape = null;
				e.Handled = true;
				if (_curTextBox != null) {
					// Escape must not trigger Cancel while the user types into the new box.
					_btnCancel.IsCancel = false;
					// A box dragged less than 15 wide returns to automatic width; a click with no
					// drag never set one. Example: a 12-unit drag gives max(12,10) = 12, which is
					// below 15, so the width becomes automatic.
					if (_curTextBox.Width < 15) {
						_curTextBox.Width = Double.NaN;
					}
					double minHeight = GetMinTextboxHeight();
					if (_curTextBox.Height < minHeight) {
						_curTextBox.Height = Double.NaN;
					}
					_curTextBox.Focus();
				}
			}
		}

		private void _canvas_MouseMove(object sender, MouseEventArgs e) {
			if (_drawing) {
				Point endPoint = Mouse.GetPosition(_canvas);
				if (_curTextBox == null) {
					ShapeAnnotationMoved(endPoint);
				}
				else {
					// Unlike shapes, a text box grows only right and down from the start point. A
					// leftward or upward drag is clamped to 10 wide and 20 high.
					_curTextBox.Width = Math.Max(endPoint.X - _startPoint.X, 10);
					_curTextBox.Height = Math.Max(endPoint.Y - _startPoint.Y, 20);
				}
				e.Handled = true;
			}
		}

		/// <summary>
		/// Leaving the canvas cancels the shape being dragged, so a drag cannot finish outside the
		/// image.
		/// </summary>
		private void _canvas_MouseLeave(object sender, MouseEventArgs e) {
			RemoveCurrentShapeAnnotation();
			e.Handled = true;
		}

		private void _btnOk_Click(object sender, RoutedEventArgs e) {
			_presenter.OKPressed();
		}

		private void _btnCancel_Click(object sender, RoutedEventArgs e) {
			e.Handled = true;
			_presenter.CancelPressed();
		}

		private void _clearButton_Click(object sender, RoutedEventArgs e) {
			_presenter.ClearPressed();
		}

		private void _undoButton_Click(object sender, RoutedEventArgs e) {
			_presenter.UndoPressed();
		}

		private void _redoButton_Click(object sender, RoutedEventArgs e) {
			_presenter.RedoPressed();
		}

		/// <summary>
		/// Shared by the plain select tool and the delete-on-select tool; DeleteOnSelect is true
		/// only for _delOnSelectBtn. Cancel stops being the Escape button in select mode.
		/// </summary>
		private void _selectButton_Click(object sender, RoutedEventArgs e) {
			SelectMode = true;
			_canvas.Cursor = Cursors.Arrow;

			RadToggleButton tglBtn = sender as RadToggleButton;
			DeleteOnSelect = (tglBtn == _delOnSelectBtn);

			if (tglBtn != null) {
				HighlightMenuButton(tglBtn);
			}
			_btnCancel.IsCancel = false;
		}

		/// <summary>
		/// The key is marked handled only when a selection was trashed, so Delete and Backspace
		/// otherwise still reach a text box being edited.
		/// </summary>
		private void Preview_WindowKeyDown(object sender, KeyEventArgs e) {
			bool trash = (Key.Delete == e.Key || Key.Back == e.Key);
			if (trash && elementSelectedForManipulation != null) {
				TrashSelectedItem();
				e.Handled = true;
			}
		}
		#endregion

	}
}
