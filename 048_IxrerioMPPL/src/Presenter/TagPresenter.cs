/*
 * Edits one tag through buffered TagName and TagValue fields that reach the TagModel only when
 * TagChanged is called. Initialized prepares a selection dialog over the same price list. When
 * that dialog closes with chosen codes, they are appended to the value and committed at once. Each
 * committed change raises EventTagChanged.
 */
using System;
using Ixrerio.MP.PL.Model;
using Core.Sys;

namespace Ixrerio.MP.PL.Presenter
{
    public class TagPresenter : Presenter<TagModel>
    {
        public TagPresenter(TagModel model)
            : base(model)
        {
            // The buffers start from the model's current values, and the view is notified of each.
            _tagValue = _model.Value;
            OnChange("TagValue");
            _tagName = _model.Name;
            OnChange("TagName");
        }

        public override void Initialized()
        {
            // The dialog model is built and filled once here, so its rows show the price list as
            // it was at initialization.
            SelectPriceListItemsModel m = new SelectPriceListItemsModel(_model.PriceList);
            m.InitSmartList();
            SelectionPresenter = new SelectPriceListItemsPresenter(m);
            SelectionPresenter.WindowClosedEvent += new Presenter<SelectPriceListItemsModel>.ClosedAction(OnAddItemsDialogClosed);
        }        

        public SelectPriceListItemsPresenter SelectionPresenter { get; private set; }

        public event Action EventTagChanged;

        public bool IsEditable {
            get { return !_model.IsReadOnly; }
        }

        public bool IsReadOnly {
            get { return _model.IsReadOnly; }
        }
        
        public string TagName {
            get { return _tagName; }
            set {
                if (!IsReadOnly) {
                    _tagName = value;
                    OnChange("TagName");
                }
            }
        }

        public string TagValue {
            get { return _tagValue; }
            set {
                if (!IsReadOnly) {
                    _tagValue = value;
                    OnChange("TagValue");
                }
            }
        }

        public void TagChanged()
        {
            // Only a real difference is committed. After the model normalizes the name and value,
            // they are read back into the buffers so the view shows the stored form.
            if (_model.Name != _tagName || _model.Value != _tagValue) {
                _model.Name = _tagName;
                _model.Value = _tagValue;
                TagName = _model.Name;
                TagValue = _model.Value;
                if (EventTagChanged != null) {
                    EventTagChanged();
                }
            }
        }

        private void OnAddItemsDialogClosed(SelectPriceListItemsModel model)
        {
            if (model != null) {
                if(model.SelectedItemCodes != null && model.SelectedItemCodes.Count > 0) {
                    // Chosen codes are joined with commas and appended after any existing value;
                    // for example, value "A1" with picks B2 and C3 becomes "A1,B2,C3" before
                    // TagChanged normalizes it.
                    string itemCodeTagVal = String.Join(",", model.SelectedItemCodes.ToArray());
                    if(!string.IsNullOrEmpty(TagValue)) {
                        TagValue = TagValue + "," + itemCodeTagVal;
                    } else {
                        TagValue = itemCodeTagVal;
                    }
                    TagChanged();
                }
            }
        }

        private string _tagValue;
        private string _tagName;
    }
}
