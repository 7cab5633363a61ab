/*
 * Runs an image annotation dialog. The stroke history lives in ImageAnnotationFormModel, and the
 * view is driven through delegates and properties it assigns. The model's AnnotationAdded,
 * AnnotationRemoved and UndoRedoChanged events become draw, erase and undo/redo-enable calls on
 * the view. A Clear entry erases the earlier strokes, and removing it redraws the strokes after
 * the last Clear still in the list. Initialized draws the stored history and sets the undo/redo
 * state, so the view's delegates must be assigned first. OKPressed, CancelPressed,
 * CancelDialogComplete and OnClosing share flags, so a close that was not started by OK or Cancel
 * is turned into a cancel that may prompt.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter.UI;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.MP.Global.Model;
using Colors = System.Windows.Media.Colors;
using System.Windows.Media.Imaging;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Presenter
{
    public class ImageAnnotationFormPresenter: PresenterDialog<ImageAnnotationFormModel>
    {
        /// <summary>
        /// Merged image captured by OKPressed. After Close it is what the model's
        /// GetMergedAnnotationsAsImageSource returns, and it stays null if OK was never pressed.
        /// </summary>
        private BitmapSource _finalAnnotationLayer;
    	/// <summary>
    	/// Number of Clear entries currently applied. Adding a Clear increments it and removing one
    	/// decrements it. ShowPreviousAnnotationLayer is true only while it is below 1.
    	/// </summary>
    	private int _clearCount;
        /// <summary>
        /// Stored on the model rather than here. Close later swaps it for GetFinalAnnotationLayer.
        /// </summary>
        public Func<BitmapSource> GetMergedAnnotationsAsImageSource
        {
            get { return _model.GetMergedAnnotationsAsImageSource; }
            set { _model.GetMergedAnnotationsAsImageSource = value; }
        }
        public ImageAnnotationFormModel.FontSettingsChangedDelegate FontSettingsChanged
        {
            get { return _model.FontSettingsChanged; }
            // The setter combines the value into the model's delegate with +=, so each assignment
            // adds a handler instead of replacing the earlier ones.
            set { _model.FontSettingsChanged += value; }
        }
        public Action<bool> ToggleUndoEnabledHandler;
        public Action<bool> ToggleRedoEnabledHandler;
        public Func<AnnotationDrawType[]> GetViewSupportedDrawTypes;
        public Action<string> ShowCancelWarning;
        /// <summary>
        /// True once OK or Cancel has started the close, so OnClosing does not run the cancel path
        /// again.
        /// </summary>
        private bool _okToClose;
        /// <summary>
        /// Set when the user cancels the cancel prompt. OnClosing returns its negation.
        /// </summary>
        private bool _preventClose;
        /// <summary>
        /// True only while OnClosing runs, so Close does not call CloseWindow for a window that is
        /// already closing.
        /// </summary>
        private bool _closing;
        /// <summary>
        /// Decision recorded by CancelDialogComplete. OnClosing copies it into _okToClose when it
        /// finishes.
        /// </summary>
        private bool _setOkToClose;

        public Action<object, AnnotationDrawType> DrawAnnotationHandler;
        public Action<object, AnnotationDrawType> EraseAnnotationHandler;
        public Action<bool> AnnotationLayerDisplayChanged;

        public ImageAnnotationFormPresenter(ImageAnnotationFormModel model) : base(model)
        {
            _clearCount = 0;
            model.UndoRedoChanged += UndoRedoChangedHandler;
            model.AnnotationAdded += AddAnnotationHandler;
            model.AnnotationRemoved += RemoveAnnotationHandler;
        }
        public override void Initialized()
        {
            TestEventList(new object[]
                                  {
                                  GetViewSupportedDrawTypes,
                                  ToggleUndoEnabledHandler,
                                  ToggleRedoEnabledHandler,
                                  GetMergedAnnotationsAsImageSource,
                                  DrawAnnotationHandler,
                                  EraseAnnotationHandler,
                                  AnnotationLayerDisplayChanged
                              });
            VerifyViewHandlesDrawTypes();
            var drawAnnotation = DrawAnnotationHandler;
            if (drawAnnotation != null)
            {
                // Stored entries go straight to the view rather than through AddAnnotationHandler.
                // Clear entries are therefore passed as they are and _clearCount is left
                // unchanged.
                foreach (var drawStroke in _model.AnnotationList)
                {
                    drawAnnotation(drawStroke.Annotation, drawStroke.AnnotationType);
                }
            }
            // Pushes the model's current CanUndo and CanRedo to the view once at start.
            UndoRedoChangedHandler();
        }

        private void VerifyViewHandlesDrawTypes()
        {
            
        }

        public AnnotationDrawType SelectedDrawType
        {
            get { return _model.CurrentDrawMode; }
        }

        public bool TransparentTextBackground
        {
            get { return _model.TransparentTextBackground;}
            set { _model.TransparentTextBackground = value; }
        }

        public SolidColorBrush FillBrush
        {
            get
            {
                // Ellipse and rectangle use their own fill colors. Text uses Transparent or White
                // depending on TransparentTextBackground. Any other mode fills with the line
                // color. A new brush is made on each read, except text, which returns a shared
                // Brushes value.
                switch (_model.CurrentDrawMode)
                {
                    case AnnotationDrawType.Ellipse:
                        return new SolidColorBrush(_model.EllipseFillColor);
                    case AnnotationDrawType.Rectangle:
                        return new SolidColorBrush(_model.RectFillColor);
                    case AnnotationDrawType.Text:
                        return _model.TransparentTextBackground ? System.Windows.Media.Brushes.Transparent : System.Windows.Media.Brushes.White;
                    default:
                        return new SolidColorBrush(_model.LineColor);
                }
            }
        }
        public System.Windows.Media.Color LineColor
        {
            get { return _model.LineColor; }
            set
            {
                _model.LineColor = value;
                OnChange("LineColor");
            }
        }

        public System.Windows.Media.Color TextColor
        {
            get { return _model.TextColor; }
            set
            {
                _model.TextColor = value;
                OnChange("TextColor");
                // A text color change also notifies font-settings listeners, passing the current
                // font name, size and background setting.
                FontSettingsChanged(FontName, FontSize, TransparentTextBackground);
            }
        }

        public Color EllipseBorderColor
        {
            get { return _model.EllipseBorderColor; }
            set { _model.EllipseBorderColor = value; OnChange("EllipseBorderColor"); }
        }
        public Color RectBorderColor
        {
            get { return _model.RectBorderColor; }
            set { _model.RectBorderColor = value; OnChange("RectBorderColor"); }
        }
        public Color EllipseFillColor
        {
            get { return _model.EllipseFillColor; }
            set { _model.EllipseFillColor = value; OnChange("EllipseFillColor"); }
        }
        public Color RectFillColor
        {
            get { return _model.RectFillColor; }
            set { _model.RectFillColor = value; OnChange("RectFillColor"); }
        }

        public SolidColorBrush LineBrush
        {
            get
            {
                // Outline color per mode: the ellipse or rectangle border color, the text color
                // for text, and the line color otherwise.
                switch (_model.CurrentDrawMode)
                {
                    case AnnotationDrawType.Ellipse:
                        return new SolidColorBrush(_model.EllipseBorderColor);
                    case AnnotationDrawType.Rectangle:
                        return new SolidColorBrush(_model.RectBorderColor);
                    case AnnotationDrawType.Text:
                        return new SolidColorBrush(_model.TextColor);
                    default:
                        return new SolidColorBrush(_model.LineColor);
                }
            }
        }
        public int LineThickness
        {
            get
            {
                return _model.LineWidth;
            }
            set
            {
                _model.LineWidth = value;
            }
        }
        public int EllipseBorderThickness
        {
            get { return _model.EllipseBorderThickness; }
            set { _model.EllipseBorderThickness = value; }
        }
        public int RectBorderThickness
        {
            get { return _model.RectBorderThickness; }
            set { _model.RectBorderThickness = value; }
        }

        public string FontName
        {
            get { return _model.FontName; }
            set { _model.FontName = value; }
        }

        public ReadOnlyCollection<string> AvailableFonts
        {
            get { return _model.AvailableFonts.AsReadOnly(); }
        }
        public int FontSize
        {
            get { return _model.FontSize; }
            set { _model.FontSize = value; }
        }

        /// <summary>
        /// Decides whether Line or Arrow is used when either is requested. It is held here, not in
        /// the model.
        /// </summary>
        private bool _lineIsArrow;

        public bool LineIsArrow
        {
            get { return _lineIsArrow; }
            set
            {
                _lineIsArrow = value;
                // Keeps the current mode in step with the flag. With Line selected, setting true
                // switches to Arrow. With Arrow selected, setting false switches to Line. Other
                // modes only store the flag.
                if (value && AnnotationDrawType.Line == SelectedDrawType)
                {
                    DrawTypeChanged(AnnotationDrawType.Arrow);
                }
                else if (!value && AnnotationDrawType.Arrow == SelectedDrawType)
                {
                    DrawTypeChanged(AnnotationDrawType.Line);
                }
            }
        }

        public ImageSource BackgroundImage
        {
            get
            {
                return _model.BackgroundImage;
            }
        }

        public ImageSource AnnotationLayerImage
        {
            get
            {
                return _model.AnnotationLayer;
            }
        }

        public bool ShowPreviousAnnotationLayer
        {
            get
            {
                // For example, one Clear followed by its undo brings the count back to 0, and the
                // earlier layer shows again.
                return _clearCount < 1;
            }
        }

        #region Event Handlers
        // View Event Handlers
        public void DrawTypeChanged(AnnotationDrawType newDrawType)
        {
            // The view may request either Line or Arrow, and the mode follows LineIsArrow. For
            // example, a request for Arrow while the flag is false becomes Line.
            if (AnnotationDrawType.Arrow == newDrawType && !_lineIsArrow)
            {
                newDrawType = AnnotationDrawType.Line;
            }
            else if (AnnotationDrawType.Line == newDrawType && _lineIsArrow)
            {
                newDrawType = AnnotationDrawType.Arrow;
            }
            _model.CurrentDrawMode = newDrawType;
        }

        public void AddAnnotation(object annotation, AnnotationDrawType annotationType)
        {
            _model.AddAnnotation(annotation, annotationType);
        }

        public void DeleteAnnotationRequested(object annotation)
        {
            _model.RemoveAnnotation(annotation);
        }

        public void OKPressed()
        {
            _okToClose = true;
            _preventClose = false;
            // The merged image is captured before Close replaces the model's merge delegate with
            // GetFinalAnnotationLayer.
            _finalAnnotationLayer = GetMergedAnnotationsAsImageSource();
            Close(true);
        }

        public void CancelPressed()
        {
            _okToClose = true;
            _preventClose = false;
            // Prompts only when something would be lost: any entry in the history, or an active
            // Clear. Otherwise it closes unaccepted at once.
            if (0 < _model.AnnotationList.Count || 0 < _clearCount)
            {
                SysAction.RunAction(ShowCancelWarning, RS.CANCEL_ANNOTATIONS_PROMPT);
            }
            else
            {
                Close(false);
            }
        }
        public void CancelDialogComplete(Result result)
        {
            // Yes keeps the work by taking the OK path. No closes unaccepted. Cancel keeps the
            // dialog open through _preventClose. Any other result changes nothing.
            if (Result.Yes == result)
            {
                _setOkToClose = true;
                OKPressed();
            }
            else if (Result.No == result)
            {
                _setOkToClose = true;
                Close(false);
            }
            else if (Result.Cancel == result)
            {
                _setOkToClose = false;
                _preventClose = true;
            }
        }

        public void ClearPressed()
        {
            _model.Clear();
        }

        public void UndoPressed()
        {
            _model.Undo();
        }

        public void RedoPressed()
        {
            _model.Redo();
        }

        // Separate from View Event Handlers
        private void Close(bool accept)
        {
            // Records the outcome and makes the model's merge delegate return the OK snapshot.
            // CloseWindow is skipped while OnClosing is running.
            _model.DialogAccepted = accept;
            _model.GetMergedAnnotationsAsImageSource = GetFinalAnnotationLayer;
            if (!_closing)
            {
                CloseWindow();
            }
        }
        public override bool OnClosing()
        {
            _closing = true;
            // A close that did not come from OK or Cancel, such as the window's own close button,
            // runs the cancel path, which may prompt.
            if (!_okToClose)
            {
                CancelPressed();
            }
            // Resets the flag from the recorded decision. After a Cancel answer it becomes false,
            // so a later close prompts again.
            _okToClose = _setOkToClose;
            _closing = false;

            return !_preventClose;
        }

        private void AddAnnotationHandler(DrawStrokeModel model)
        {
            var drawAnnotation = DrawAnnotationHandler;
            // A Clear increments _clearCount, erases every non-Clear stroke in the list from the
            // view and hides the previous annotation layer. Any other entry is drawn.
            if (AnnotationDrawType.Clear == model.AnnotationType)
            {
                ++_clearCount;
                foreach (var stroke in _model.AnnotationList)
                {
                    if (AnnotationDrawType.Clear != stroke.AnnotationType)
                    {
                        RemoveAnnotationHandler(stroke);
                    }
                }
                SysAction.RunAction(AnnotationLayerDisplayChanged, false);
            }
            else if (drawAnnotation != null)
            {
                drawAnnotation(model.Annotation, model.AnnotationType);
            }
        }

        private System.Collections.Generic.List<DrawStrokeModel> GetStrokesAfterClear()
        {
            var retVal = new System.Collections.Generic.List<DrawStrokeModel>();
            // Keeps only the strokes after the last Clear, without the Clear itself. For example,
            // [A, Clear, B, C] gives [B, C], and a list with no Clear gives every stroke.
            foreach (var stroke in _model.AnnotationList)
            {
                retVal.Add(stroke);
                if (AnnotationDrawType.Clear == stroke.AnnotationType)
                {
                    retVal.Clear();
                }
            }
            return retVal;
        }

        private void RemoveAnnotationHandler(DrawStrokeModel model)
        {
            var erase = EraseAnnotationHandler;
            // Removing a Clear decrements the count and redraws the strokes after the last Clear
            // in the model's list. The previous layer is shown again only when no Clear remains
            // applied.
            if (AnnotationDrawType.Clear == model.AnnotationType)
            {
                --_clearCount;
                var strokesAfterClear = GetStrokesAfterClear();
                foreach (var stroke in strokesAfterClear)
                {
                    AddAnnotationHandler(stroke);
                }
                SysAction.RunAction(AnnotationLayerDisplayChanged, ShowPreviousAnnotationLayer);
            }
            else if (erase != null)
            {
                erase(model.Annotation, model.AnnotationType);
            }
        }

        private void UndoRedoChangedHandler()
        {
            // Pushes the model's CanUndo and CanRedo to the view each time the model reports an
            // undo/redo change.
            SysAction.RunAction(ToggleUndoEnabledHandler, _model.CanUndo);
            SysAction.RunAction(ToggleRedoEnabledHandler, _model.CanRedo);
        }

        private BitmapSource GetFinalAnnotationLayer()
        {
            // Returns the snapshot taken in OKPressed, or null if OK was never pressed.
            return _finalAnnotationLayer;
        }
        #endregion
    }
}
