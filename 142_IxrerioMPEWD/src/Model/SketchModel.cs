/*
 * Holds the state behind a sketch view: the sketch document, the EDPL it works against, the
 * visibility, pin and selection flags of its panes, and two sub-models built on demand. The
 * constructor creates empty category and transfer-item collections, which are later handed to the
 * QuickEntryModel along with the express-view flag. EDPL is set in the constructor before either
 * sub-model can be read, so both can rely on it.
 */
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;

namespace Ixrerio.MP.EWD.Model
{
    public class SketchModel : IModel
    {
        [CanBeNull]
        StaircasePropertyRefWinModel _stairRefWinModel;

        [NotNull]
        public Busi.EDPL.EDPL EDPL { get; private set; }

        [NotNull]
        public Sketch.CoreInterface.IDocument Doc { get; private set; }

        private QuickEntryModel _quickEntryModel;

        [CanBeNull]
        public LinPadDlgModel AddLineItemModel { get; set; }

        public bool IsItemPaneVisible { get; set; }

        public bool IsSearchPaneVisible { get; set; }

        public bool IsPhotosPaneVisible { get; set; }

        public bool IsSymbolsPaneVisible { get; set; }

        public bool IsItemPanePinned { get; set; }

        public bool IsSearchPanePinned { get; set; }

        public bool IsPhotosPanePinned { get; set; }

        public bool IsSymbolsPanePinned { get; set; }

        public bool IsSearchPaneSelected { get; set; }

        public bool IsPhotosPaneSelected { get; set; }

        public bool IsSymbolsPaneSelected { get; set; }

        private bool _isExpressView;

        private BatchObservableCollection<CategoryInfo> _categoryCollection;

        BatchObservableCollection<IQuickEntryRow> _transferItemCollection;

        internal BatchObservableCollection<CategoryInfo> CategoryCollection
        {
            get { return _categoryCollection; }
            private set { _categoryCollection = value; }
        }

        public SketchModel([NotNull] Sketch.CoreInterface.IDocument doc, [NotNull] Busi.EDPL.EDPL edpl, bool isExpressView)
        {
            EDPL = edpl;
            Doc = doc;
            // Created here rather than inside QuickEntryModel, so CategoryCollection returns the
            // same instance that is later passed to it.
            CategoryCollection = new BatchObservableCollection<CategoryInfo>();
            _transferItemCollection = new BatchObservableCollection<IQuickEntryRow>();
            _isExpressView = isExpressView;
        }

        [NotNull]
        public StaircasePropertyRefWinModel StairRefWinModel
        {
            get
            {
                // The staircase model is created and initialized against EDPL on the first read
                // only; later reads return the cached instance.
                if (_stairRefWinModel == null)
                {
                    _stairRefWinModel = new StaircasePropertyRefWinModel();
                    _stairRefWinModel.Initialize(EDPL);
                }
                return _stairRefWinModel;
            }
        }

        public QuickEntryModel QuickEntryModel
        {
            get
            {
                // Built once on first read; the line data and collections captured here are not
                // rebuilt on later reads.
                if (_quickEntryModel == null)
                {
                    // A read-only estimate makes the quick-entry line data read-only; otherwise no
                    // flags are set.
                    LinFlags flags = EDPL.ED.IsReadOnlyStatus() ? LinFlags.READONLY : LinFlags.NONE;
					LineItemData data = new LineItemData(EDPL)
					{
						Flags = flags, 
						ItemEditMode = EditMode.Insert, 
						StartingTransferItem = Busi.Transfer.TransferItemDoc.Create()
					};
                    // The working TransferItem comes from Clone() rather than sharing the
                    // StartingTransferItem reference.
                    data.TransferItem = data.StartingTransferItem.Clone();

                    data.GroupMarks = EDPL.ED.EstItemsGroupMarks;
                    _quickEntryModel = new QuickEntryModel(data, _categoryCollection, _transferItemCollection, _isExpressView);
                }

                return _quickEntryModel;
            }
        }
    }
}
