/*
 * Shows a staircase reference picture whose hot spots drive a staircase options control. Hovering
 * a hot spot shows translated help text in a tooltip. Clicking one switches the control to the
 * matching tab, or focuses its field, applies a filter where the tag has one, outlines the region
 * and shows the item's price-list definition and graphic. Initialize must run first: it sets up
 * the EDPL, opens the profile's item hierarchy and picks the image doc, and SetDisplayImage then
 * sets the scale factor that maps between hot-spot pixels and the displayed image. Images reach
 * the view only as byte arrays on the presenter, and closing resets the option filters once.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Sketch.Interface;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Ink;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;
using Ixrerio.UI.WizardPrefs;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using ToolTip = System.Windows.Controls.ToolTip;


namespace Ixrerio.UI.WizardPrefs
{
	/// <summary>
	/// Interaction logic for ReferenceWindow.xaml
	/// </summary>
    public partial class ReferenceWindow : ReferenceWindowNewWrapper, IViewControl<StaircaseRefWinPresenter, StaircaseRefWinModel>
    {

        #region <<---------------- *** Private Members *** ---------------->>
        // maintained outside of presenter because unused elsewhere
        private System.Drawing.Image _baseImage;
        /// <summary>
        /// Ratio of displayed size to source image size, set by SetDisplayImage; 1 until an image
        /// loads. Hot-spot rectangles are in source pixels, so mouse positions are divided by it
        /// and highlight rectangles are multiplied by it.
        /// </summary>
        private double _scaleFactor = 1;
        private ItemHierarchy _itemHierarchy;
        /// <summary>
        /// Chooses which reference image is looked up: metric estimates use the "STAIRWAY" child,
        /// others "STAIRS".
        /// </summary>
        private bool _isMetricEstimate;
        /// <summary>
        /// Reference image and its hot-spot children; null when the lookup finds no image, which
        /// disables hot-spot hits and image display.
        /// </summary>
        private IHImageDoc _imageDoc;
        private IHBaseDoc _currentIHSearchDoc;
        /// <summary>
        /// Hot spot last clicked; GetStaircasePropertyFromHotSpot reads its tag, so it must be set
        /// before that call.
        /// </summary>
        private IHHotSpotDoc _hotSpot = null;
        /// <summary>
        /// Mouse position divided by the scale factor, written by the mouse-move handler and read
        /// by FindCurrentHotSpot on both hover and click.
        /// </summary>
        private int _mouseX;
        private int _mouseY;
        private SketchStaircaseOptsCtrl _skStairOptsCtrl;
        private RadTabItem _selectedTabClass;
        private ToolTip _toolTip;
        /// <summary>
        /// Guards the close cleanup so the filter resets on the options control run at most once.
        /// </summary>
        private bool _alreadyClosed;
        /// <summary>
        /// Screen position to restore; the default (0,0) point means none was given.
        /// </summary>
        private Point _prevPos;
        private PriceList _priceList;
        private EDPL _edpl;
        #endregion

        #region <<---------------- *** Constructors *** ---------------->>
        public ReferenceWindow()
		{
            InitializeComponent();
            // set window size to size of the content
            SizeToContent = SizeToContent.WidthAndHeight;
        }
        #endregion

        #region <<---------------- *** Public Methods *** ---------------->>
        /// <summary>
        /// Must be called once after construction and before showing the window. It binds the
        /// presenter, stores the owning control and the tab that was active when opened, and loads
        /// the reference image. A null price list leaves DisplayItemInfo inert.
        /// </summary>
        public void Initialize([NotNull]SketchStaircaseOptsCtrl skOptsCtrl, [NotNull]RadTabItem selectedTabClass, [CanBeNull]PriceList pl, [CanBeNull]EDPL edpl, [CanBeNull]Point prevPos)
        {
            DataContext = _presenter;
            _prevPos = prevPos;
            // hold onto a reference of whether it is active so we can change things
            // on the sketch staircase options control
            _skStairOptsCtrl = skOptsCtrl;
            _selectedTabClass = selectedTabClass;
            // if caller doesn't pass in an edpl, create one based on the priceList
            if (edpl == null)
            {
                // Builds an EDPL from fresh estimate data over the given price list, with the
                // metric flag taken from the global-version setting, so the image choice and
                // default activities still work without a caller-supplied EDPL.
                edpl = new EDPL(new EstData(_presenter.State), pl);
                edpl.ED.Info.IsMetric = _presenter.State.IsGlobalVersion;
            }

            _edpl = edpl;
            _isMetricEstimate = _edpl.ED.Info.IsMetric;
            _priceList = pl;
            _toolTip = new ToolTip();
            _alreadyClosed = false;
            // Manual placement lets OnCompleteLoadingData move the window to the previous
            // position.
            WindowStartupLocation = WindowStartupLocation.Manual;
            // Opens the item hierarchy for the current profile; its ReferenceDoc2 is the root
            // searched for the image and for the help headers.
            _itemHierarchy = ItemHierarchy.OpenCurrentProfileDatabase(_presenter.State.ProfileCode);
            // With no reference doc nothing loads, _imageDoc stays null and the window shows no
            // image.
            _currentIHSearchDoc = _itemHierarchy.ReferenceDoc2;
            if (_currentIHSearchDoc != null)
                OnCompleteLoadingData((IHMainReferenceDoc2)_currentIHSearchDoc);
        }
        #endregion

        #region <<---------------- *** Event Handlers / Callbacks *** ---------------->>
        /// <summary>
        /// Finds the stair image under the reference doc, prepares the scaled base image and moves
        /// the window. The cast on the FindChild result throws if the child with that key is not an
        /// image doc.
        /// </summary>
        private void OnCompleteLoadingData(IHMainReferenceDoc2 mainDoc)
        {
            string stringKey = _isMetricEstimate ? "STAIRWAY" : "STAIRS";
            _currentIHSearchDoc = mainDoc;
            _imageDoc = (IHImageDoc)_currentIHSearchDoc.FindChild(stringKey);
            // An image doc without image bytes is treated as missing so later code only needs to
            // check _imageDoc for null.
            if (_imageDoc == null || _imageDoc.Image == null)
                _imageDoc = null;
            SetDisplayImage();
            // Only a non-zero previous point moves the window; otherwise it stays where it opens.
            if (_prevPos != new Point())
            {
                Left = _prevPos.X;
                Top = _prevPos.Y;
            }
        }
        /// <summary>
        /// True when the tab that was active on opening is the staircase-construction tab; the
        /// value is fixed for this window's lifetime since _selectedTabClass is set only in
        /// Initialize.
        /// </summary>
        private bool StairConstrSelected
        {
            get { return _selectedTabClass == _skStairOptsCtrl.StairConstrutionRTI; }
        }

        private bool RailingConstrSelected
        {
            get { return _selectedTabClass == _skStairOptsCtrl.RailingConstructionRTI; }
        }

        /// <summary>
        /// Highlights specified hot spot and sets input focus to the corresponding control
        /// </summary>
        public bool HighlightAndSetGridFocus([NotNull]IHHotSpotDoc hotSpotDoc)
        {
            bool wasFocusTransferred = false;

            string tag = hotSpotDoc.SketchTag;
            // Tags map onto staircase-construction fields (stringers through skirt aprons) or
            // railing-construction fields (handrail onward); each branch checks the corresponding
            // tab.
            if (tag == SktRC.GetString("SKETCH_IH_TAG_STRINGERS"))
            {
                if (!StairConstrSelected)
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.STAIRCASE_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.STRINGERS);
			}
            else if (tag == SktRC.GetString("SKETCH_IH_TAG_ROUGH_RISERS"))
			{
				// Risers, newels, balusters, false cap treads and volutes carry a filter code that
				// narrows that control's options. Close undoes these filters with the ResetTo…
				// calls.
				if (StairConstrSelected)
					_skStairOptsCtrl.StaircaseConstrCtrl.FilterRisers("SKDDSRR");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.STAIRCASE_CONSTRUCTION, hotSpotDoc);
					return true;
				}

                wasFocusTransferred = SetFocus(StaircaseProperty.ROUGH_RISERS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_FINISHED_RISERS"))
			{
				if (StairConstrSelected)
					_skStairOptsCtrl.StaircaseConstrCtrl.FilterRisers("SKDDSFR");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.STAIRCASE_CONSTRUCTION, hotSpotDoc);
					return true;
				}

                wasFocusTransferred = SetFocus(StaircaseProperty.ROUGH_RISERS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_ROUGH_TREAD"))
			{
				if (!StairConstrSelected)
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.STAIRCASE_CONSTRUCTION, hotSpotDoc);
					return true;
				}

                wasFocusTransferred = SetFocus(StaircaseProperty.ROUGH_TREADS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_FINISH_TREAD"))
			{
				if (!StairConstrSelected)
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.STAIRCASE_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.FINISHED_TREADS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_STARTING_STEP"))
			{
				if (!StairConstrSelected)
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.STAIRCASE_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.STARTING_STEP);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_SKIRT_APRON_WALL_SIDE"))
			{
				if (!StairConstrSelected)
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.STAIRCASE_CONSTRUCTION, hotSpotDoc);
					return true;
				}

                wasFocusTransferred = SetFocus(StaircaseProperty.SKIRT_APRON_WALL_SIDE);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_SKIRT_APRON_OPEN_SIDE"))
			{
				if (!StairConstrSelected)
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.STAIRCASE_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.SKIRT_APRON_OPEN_SIDE);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_HANDRAIL"))
			{
				if (!RailingConstrSelected)
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}

                wasFocusTransferred = SetFocus(StaircaseProperty.HANDRAIL);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_NEWEL_POST_TO_POST"))
			{
				if (RailingConstrSelected)
					_skStairOptsCtrl.RailingConstrCtrl.FilterNewel("SKDDNPTP");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}

                wasFocusTransferred = SetFocus(StaircaseProperty.NEWELS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_NEWEL_BOX"))
			{
				if (RailingConstrSelected)
					_skStairOptsCtrl.RailingConstrCtrl.FilterNewel("SKDDNB");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}

                wasFocusTransferred = SetFocus(StaircaseProperty.NEWELS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_NEWEL_OVER_THE_POST"))
			{
				if (RailingConstrSelected)
					_skStairOptsCtrl.RailingConstrCtrl.FilterNewel("SKDDNOTP");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.NEWELS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_FITTING"))
			{
				if (!RailingConstrSelected)
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.FITTINGS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_BALUSTER_DOWEL"))
			{
				if (RailingConstrSelected)
					_skStairOptsCtrl.RailingConstrCtrl.FilterBaluster("SKDDSBD");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.BALUSTERS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_BALUSTER_METAL"))
			{
				if (RailingConstrSelected)
					_skStairOptsCtrl.RailingConstrCtrl.FilterBaluster("SKDDSBM");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.BALUSTERS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_BALUSTER_SQUARE"))
			{
				if (RailingConstrSelected)
					_skStairOptsCtrl.RailingConstrCtrl.FilterBaluster("SKDDSBS");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.BALUSTERS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_RAILING_SHOE"))
			{
				if (!RailingConstrSelected)
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}

                wasFocusTransferred = SetFocus(StaircaseProperty.RAILING_SHOE);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_FALSE_CAP_TREADS_NO_RETURN"))
			{
				if (RailingConstrSelected)
					_skStairOptsCtrl.RailingConstrCtrl.FilterFalseCapTreads("SKDDFCTNR");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.FALSE_CAP_TREADS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_FALSE_CAP_TREADS_WITH_RETURN"))
			{
				if (RailingConstrSelected)
					_skStairOptsCtrl.RailingConstrCtrl.FilterFalseCapTreads("SKDDFCTWR");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.FALSE_CAP_TREADS);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_RAILING_WALL_CAP"))
			{
				if (!RailingConstrSelected)
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}
                wasFocusTransferred = SetFocus(StaircaseProperty.RAILING_WALL_CAP);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_TURNOUT"))
			{
				if (RailingConstrSelected)
					_skStairOptsCtrl.RailingConstrCtrl.FilterVolutes("SKDDRTT");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}

                wasFocusTransferred = SetFocus(StaircaseProperty.VOLUTE);
			}
			else if (tag == SktRC.GetString("SKETCH_IH_TAG_VOLUTE"))
			{
				if (RailingConstrSelected)
					_skStairOptsCtrl.RailingConstrCtrl.FilterVolutes("SKDDRV");
				else
				{
					_skStairOptsCtrl.SelectTab(SketchStaircaseOptsCtrl.StaircaseTabs.RAILING_CONSTRUCTION, hotSpotDoc);
					return true;
				}

                wasFocusTransferred = SetFocus(StaircaseProperty.VOLUTE);
            }

            // No highlight is drawn unless a field actually received focus.
            if (!wasFocusTransferred)
                return false;

            // get image from the _baseImage so we don't accumulate selct rect paints
            if (_baseImage == null)
            {
                // Built lazily only if SetDisplayImage never produced a base image; the stream is
                // read into a new image here.
                MemoryStream ms = new MemoryStream(_imageDoc.Image, false);
                _baseImage = System.Drawing.Image.FromStream(ms);
                ms.Close();
            }
            // Each highlight is drawn on a fresh copy, so earlier outlines never persist.
            System.Drawing.Bitmap img = new System.Drawing.Bitmap(_baseImage);
            using (System.Drawing.Graphics G = System.Drawing.Graphics.FromImage(img))
            {
                // Semi-transparent red (alpha 150 of 255) so the picture shows through the
                // outline.
                using (System.Drawing.Pen P = new System.Drawing.Pen(System.Drawing.Color.FromArgb(150, 255, 0, 0)))
                {
                    // Hot-spot coordinates are scaled into base-image pixels; for example, with
                    // scale 0.5 a hot spot at Left 200 and Width 80 becomes l 100 and w 40. The
                    // checked casts throw OverflowException rather than wrapping.
                    int l = checked((int)((double)hotSpotDoc.Left * _scaleFactor));
                    int t = checked((int)((double)hotSpotDoc.Top * _scaleFactor));
                    int w = checked((int)((double)hotSpotDoc.Width * _scaleFactor));
                    int h = checked((int)((double)hotSpotDoc.Height * _scaleFactor));
                    G.DrawRectangle(P, new System.Drawing.Rectangle(l, t, w, h));
                    // A second rectangle one pixel larger on every side thickens the outline to
                    // two pixels.
                    G.DrawRectangle(P, new System.Drawing.Rectangle(checked(l - 1), checked(t - 1), checked(2 + w), checked(2 + h)));
                }
            }

            // draw new image
            {
                byte[] buffer;
                using (MemoryStream ms = new MemoryStream())
                {
                    // The highlighted image is encoded as BMP bytes, which the presenter exposes
                    // for display.
                    img.Save(ms, ImageFormat.Bmp);
                    buffer = ms.ToArray();
                }
                _presenter.StairImageBytes = buffer;
                return true;
            }
        }

        /// <summary>
        /// Walks the image doc's children in order and returns the first hot spot whose
        /// source-pixel rectangle contains the stored mouse position, after subtracting the image
        /// control's margin. It returns null with no image doc, no children or no hit, so
        /// overlapping hot spots resolve to the earliest child.
        /// </summary>
        [CanBeNull]
        private IHHotSpotDoc FindCurrentHotSpot()
        {
            IHBaseDoc child;
            if (_imageDoc != null && _imageDoc.GetFirst(out child))
            {
                do
                {
                   
                    if (child is IHHotSpotDoc)
                    {
                        IHHotSpotDoc curHotSpot = (IHHotSpotDoc)child;
                        Rect hotSpotRect = new Rect(curHotSpot.Left, curHotSpot.Top, curHotSpot.Width, curHotSpot.Height);
                        Point currentPoint = new Point(_mouseX - _stairImg.Margin.Left, _mouseY - _stairImg.Margin.Top);
                        if (hotSpotRect.Contains(currentPoint))
                            return curHotSpot;
                    }
                } while (_imageDoc.GetNext(ref child));
            }
            return null;
        }

        /// <summary>
        /// Delegates to the options control, whose result decides whether the highlight is drawn.
        /// </summary>
        private bool SetFocus(StaircaseProperty prop)
        {
            return _skStairOptsCtrl.SetFocus(prop);
        }

        /// <summary>
        /// Decodes the source image, computes the fit scale and keeps a resized copy as the base
        /// for highlights.
        /// </summary>
        private void SetDisplayImage()
        {
            // this function will build the image based on the size of the window display control that we have created.  The
            // only item unknown at this point is the image resolution, so if affects the scale factor so that we can project
            // the hot spots information onto the image that we are viewing from the image doc.
            if (_imageDoc != null && _imageDoc.Image != null)
            {
                MemoryStream ms = new MemoryStream(_imageDoc.Image, false);
                using (System.Drawing.Bitmap bitmapSrc = new System.Drawing.Bitmap(ms))
                {
                    int origWidth = bitmapSrc.Width;
                    int origHeight = bitmapSrc.Height;
                    double scaleHorz = _stairImg.Width / (double)origWidth;
                    double scaleVert = _stairImg.Height / (double)origHeight;
                    // Taking the smaller ratio keeps the aspect ratio while fitting both
                    // dimensions. For example, a 400×300 control and an 800×500 image give 0.5 and
                    // 0.6, so the scale is 0.5 and the base image is 400×250.
                    _scaleFactor = Math.Min(scaleHorz, scaleVert);
                    int newWidth = checked((int)((double)origWidth * _scaleFactor));
                    int newHeight = checked((int)((double)origHeight * _scaleFactor));
                    _baseImage = new System.Drawing.Bitmap(bitmapSrc, newWidth, newHeight);
                }
                ms.Close();
                // image automatically resizes in update image
                _presenter.StairImageBytes = _imageDoc.Image; 
            }
        }

        /// <summary>
        /// Reduces the clicked hot spot's tag to a property. Tags that share a grid field (the
        /// riser, newel, baluster, false cap tread and turnout/volute variants) collapse to one
        /// value. Unmatched tags give NONE, and _hotSpot must be non-null.
        /// </summary>
        private StaircaseProperty GetStaircasePropertyFromHotSpot()
        {
            string tag = _hotSpot.SketchTag;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_STRINGERS"))
                return StaircaseProperty.STRINGERS;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_ROUGH_RISERS") || tag == SktRC.GetString("SKETCH_IH_TAG_FINISHED_RISERS"))
                return StaircaseProperty.ROUGH_RISERS;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_ROUGH_TREAD"))
                return StaircaseProperty.ROUGH_TREADS;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_FINISH_TREAD"))
                return StaircaseProperty.FINISHED_TREADS;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_STARTING_STEP"))
                return StaircaseProperty.STARTING_STEP;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_SKIRT_APRON_WALL_SIDE"))
                return StaircaseProperty.SKIRT_APRON_WALL_SIDE;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_SKIRT_APRON_OPEN_SIDE"))
                return StaircaseProperty.SKIRT_APRON_OPEN_SIDE;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_HANDRAIL"))
                return StaircaseProperty.HANDRAIL;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_NEWEL_POST_TO_POST") || tag == SktRC.GetString("SKETCH_IH_TAG_NEWEL_BOX") || tag == SktRC.GetString("SKETCH_IH_TAG_NEWEL_OVER_THE_POST"))
                return StaircaseProperty.NEWELS;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_FITTING"))
                return StaircaseProperty.FITTINGS;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_BALUSTER_DOWEL") || tag == SktRC.GetString("SKETCH_IH_TAG_BALUSTER_METAL") || tag == SktRC.GetString("SKETCH_IH_TAG_BALUSTER_SQUARE"))
                return StaircaseProperty.BALUSTERS;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_RAILING_SHOE"))
                return StaircaseProperty.RAILING_SHOE;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_FALSE_CAP_TREADS_NO_RETURN") || tag == SktRC.GetString("SKETCH_IH_TAG_FALSE_CAP_TREADS_WITH_RETURN"))
                return StaircaseProperty.FALSE_CAP_TREADS;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_RAILING_WALL_CAP"))
                return StaircaseProperty.RAILING_WALL_CAP;
            if (tag == SktRC.GetString("SKETCH_IH_TAG_TURNOUT") || tag == SktRC.GetString("SKETCH_IH_TAG_VOLUTE"))
                return StaircaseProperty.VOLUTE;
            return StaircaseProperty.NONE;
        }

        /// <summary>
        /// Fills the info text and item graphic for a property. The property is turned into an item
        /// code, split into category and selection, given the EDPL's default activity, and looked
        /// up in the price list with definitions requested and no labor efficiencies.
        /// </summary>
        public void DisplayItemInfo(StaircaseProperty property)
        {
            // Without a price list there is nothing to look up, so the text and image stay as they
            // were.
            if (_priceList == null)
                return;

            TransferItemDoc td = TransferItemDoc.Create();
            string categoryCode;
            string selectionCode;
            GetCatSelCodeForItem(property, out categoryCode, out selectionCode);
            string actCode = _edpl.GetDefaultActivity(categoryCode, selectionCode);
            td.GetFromPriceList(_priceList, categoryCode, selectionCode, actCode, ItemFlags.Definitions, LaborEfficienciesType.DontApply);
            _itemInfoTbk.Text = td.GetItemDefinition(_edpl.Translator);
            // Converts bare line feeds to CR/LF so the text block shows the definition's line
            // breaks.
            _itemInfoTbk.Text = _itemInfoTbk.Text.Replace("\n", "\r\n");
            MemoryStream ms;
            // A named custom graphic comes from the price list's own graphics; otherwise the
            // definition graphic, or a default, is read from the shared tables.
            if (!string.IsNullOrEmpty(td.CustomGraphic))
            {
                CustomGraphic cg = _edpl.PL.PLDoc.PLInfo.CustomGraphics.GetCustomGraphic(td.CustomGraphic);
                ms = new MemoryStream(cg.Image);
            }
            else
                GraphicsInfo.GetGraphicOrDefault(_presenter.State.Xm8Tables, GraphicsInfo.TypeEnum.DEFINITION, td.DefinitionGraphic, out ms);

            // If no stream results, the previous item image stays on the presenter.
            if (ms != null)
            {
                var bytes = ms.ToArray();
                _presenter.ItemImageBytes = bytes;
                ms.Close();
            }
        }

        /// <summary>
        /// Splits the item code chosen on the relevant construction control into its category and
        /// selection parts.
        /// </summary>
        private void GetCatSelCodeForItem(StaircaseProperty property, out string catCode, out string selCode)
        {
            string itemCode = GetItemCodeFromStaircaseProperty(property);
            Item.ExtractCodePieces(itemCode, out catCode, out selCode);
        }

        /// <summary>
        /// Asks the control that owns the property for the currently selected item code. NONE and
        /// the count, height and include properties fall through to an empty string.
        /// </summary>
        [NotNull]
        private string GetItemCodeFromStaircaseProperty(StaircaseProperty property)
        {
            switch (property)
            {
                case StaircaseProperty.STRINGERS:
                case StaircaseProperty.ROUGH_RISERS:
                case StaircaseProperty.ROUGH_TREADS:
                case StaircaseProperty.FINISHED_TREADS:
                case StaircaseProperty.STARTING_STEP:
                case StaircaseProperty.SKIRT_APRON_WALL_SIDE:
                case StaircaseProperty.SKIRT_APRON_OPEN_SIDE:
                    return _skStairOptsCtrl.StaircaseConstrCtrl.GetItemCodeFromStaircaseProperty(property);
                case StaircaseProperty.HANDRAIL:
                case StaircaseProperty.NEWELS:
                case StaircaseProperty.FITTINGS:
                case StaircaseProperty.BALUSTERS:
                case StaircaseProperty.FALSE_CAP_TREADS:
                case StaircaseProperty.RAILING_SHOE:
                case StaircaseProperty.RAILING_WALL_CAP:
                case StaircaseProperty.VOLUTE:
                    return _skStairOptsCtrl.RailingConstrCtrl.GetItemCodeFromStaircaseProperty(property);
            }
            return String.Empty;
        }
        #endregion

        #region <<---------------- *** Private / Protected Methods *** ---------------->>
        /// <summary>
        /// Undoes the side effects of an open window on the options control: it hides and drops the
        /// tooltip, restores the camera image and resets the filters the hot spots may have applied
        /// on the active tab. The flag makes repeat calls do nothing.
        /// </summary>
        private void RefWindow_Closed(object sender, EventArgs e)
        {
            if (_alreadyClosed)
                return;
            if (_toolTip != null)
            {
                _toolTip.IsOpen = false;
                _toolTip.Visibility = System.Windows.Visibility.Collapsed;
                _toolTip = null;
            }
            _skStairOptsCtrl.CameraImg.Visibility = Visibility.Visible;
            if (RailingConstrSelected)
            {
                _skStairOptsCtrl.RailingConstrCtrl.ResetToAllBalusterOptions();
                _skStairOptsCtrl.RailingConstrCtrl.ResetToAllNewelOptions();
                _skStairOptsCtrl.RailingConstrCtrl.ResetToAllVolutesTurnouts();
                _skStairOptsCtrl.RailingConstrCtrl.ResetToAllFalseCapTreads();
            }
            if (StairConstrSelected)
                _skStairOptsCtrl.StaircaseConstrCtrl.ResetToAllRisers();
            _alreadyClosed = true;
        }

        /// <summary>
        /// Converts the pointer position to source-image pixels, for example 120 at scale 0.5
        /// becomes 240. It then shows the hot spot's header text, passed through the translator, as
        /// a tooltip at the pointer. It stops early when the header is missing or is not a header
        /// doc, leaving the tooltip as it was.
        /// </summary>
        private void _stairImg_MouseMove(object sender, [NotNull]MouseEventArgs e)
        {
            _mouseX = checked((int)((double)e.GetPosition(_stairImg).X / _scaleFactor));
            _mouseY = checked((int)((double)e.GetPosition(_stairImg).Y / _scaleFactor));
            // get current string based on hot spot -- check the image doc to see if there is a hot spot with our mouse
            // position -- get the header string stored in the hot spot to get our help string and then display it in the 
            // tooltip window.
            IHHotSpotDoc curHotSpot = FindCurrentHotSpot();
            if (curHotSpot != null)
            {
                var assocHeader = curHotSpot.AssociatedHeader;
                // The hot spot names its help header; the header is searched for under the whole
                // reference doc, not only under the image.
                IHBaseDoc hdrDoc = _currentIHSearchDoc.FindChild(assocHeader);
                if (hdrDoc == null || !(hdrDoc is IHHeaderDoc)) return;
                IHHeaderDoc hdrHelpDoc = (IHHeaderDoc)hdrDoc;
				var newHelpString = hdrHelpDoc.DisplayString;
                var helpString = _presenter.State.Translator.ReferenceSearchDescToDisplay(newHelpString);
                // set the tool tip in
                _toolTip.PlacementTarget = _stairImg;
                double x = e.GetPosition(_stairImg).X;
                double y = e.GetPosition(_stairImg).Y;
                _toolTip.VerticalOffset = y;
                _toolTip.HorizontalOffset = x;
                // Offsets are the pointer position within the image, so the tooltip sits just
                // above the cursor.
                _toolTip.Placement = PlacementMode.Top;
                ToolTipService.SetToolTip(_stairImg, _toolTip);
                _toolTip.Content = helpString;
                _toolTip.IsOpen = true;
                _toolTip.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Off any hot spot the tooltip is cleared and collapsed but stays attached to the
                // image.
                _toolTip.Content = String.Empty;
                _toolTip.Visibility = System.Windows.Visibility.Collapsed;
            }
            return;
        }

		/// <summary>
		/// Hides the tooltip, then runs the click through the same hit test as hover. The item info
		/// is shown only when HighlightAndSetGridFocus reports the click was handled, either by
		/// switching tabs or by focusing a field.
		/// </summary>
		private void _stairImg_Clicked(object sender, MouseButtonEventArgs e)
		{
			_toolTip.Content = String.Empty;
			_toolTip.Visibility = System.Windows.Visibility.Collapsed;
			_hotSpot = FindCurrentHotSpot();
			if (_hotSpot != null)
			{
				var wasClickTransferred = HighlightAndSetGridFocus(_hotSpot);
				if (!wasClickTransferred) return;
				StaircaseProperty prop = GetStaircasePropertyFromHotSpot();
				DisplayItemInfo(prop);
			}
		}
        #endregion
        #region <<---------------- *** Public Static Properties *** ---------------->>
        /// <summary>
        /// Grid fields of the staircase options. Hot spots map only to the item properties; NONE
        /// marks an unmatched tag, and the count, height and include values are never produced in
        /// this window.
        /// </summary>
        public enum StaircaseProperty
        {
            NONE,
            INCL_STAIRCASE_FRAMING,
            STRINGERS,
            NUMBER_OF_STRINGERS,
            ROUGH_RISERS,
            ROUGH_TREADS,
            FINISHED_TREADS,
            STARTING_STEP,
            SKIRT_APRON_WALL_SIDE,
            SKIRT_APRON_OPEN_SIDE,
            INCL_RAILING_CONSTRUCTION,
            HANDRAIL,
            HANDRAIL_HEIGHT,
            NEWELS,
            NUMBER_OF_NEWELS,
            NEWEL_HEIGHT,
            FITTINGS,
            BALUSTERS,
            FALSE_CAP_TREADS,
            RAILING_SHOE,
            RAILING_WALL_CAP,
            VOLUTE
        }
        #endregion
    }
}
