/*
 * Turns a single item's attribute model into spinner field states for the attributes section and
 * publishes the super item name. When the user picks a value, it updates the model, announces the
 * new top-ranked item id, and reposts the attribute list.
 */
using System.Collections.Generic;
using System.Linq;
using EldeRex.AndroidShared.LiveData;
using Ixdalor.Helpers.States;
using Shared.Res;
using Shared.Project;
using Shared.Project.ItemEntry;

namespace EldeRex.Items.ItemDetails.ViewModels
{
    public class ItemAttributesViewModel
    {
        /// <summary>
        /// Identifier given to the hint text state below.
        /// </summary>
        public const string AttributesHelpTextId = "AttributesHelpText";

        private AbstractItemDetailModel _itemModel;
        private ItemAttributesModel _attributesModel;

        public ILiveData<string> SuperItemName => _superItemName;
        public ILiveData<IList<IState>> ItemAtttibutes => _attributes;
        public ILiveData<string> TopRankedItemIdChanged => _itemIdChanged;

        private readonly MutableLiveData<string> _superItemName = new MutableLiveData<string>();
        private readonly MutableLiveData<IList<IState>> _attributes = new MutableLiveData<IList<IState>>();
        private readonly SingleLiveEvent<string> _itemIdChanged = new SingleLiveEvent<string>();

        private readonly IState _helpText = new HintTextState(AttributesHelpTextId)
        {
            Title = RS.SUPER_ITEM_ATTRIBUTE_DISCLAIMER,
            Visible = true,
            ViewId = Resource.Id.itemView
        };

        /// <summary>
        /// For a bulk model, or an item without attributes, _attributesModel becomes null and
        /// nothing is posted, so the live data keep their previous values.
        /// </summary>
        public void UpdateItemModel(AbstractItemDetailModel itemModel)
        {
            _itemModel = itemModel;
            _attributesModel = (itemModel as ItemDetailModel)?.ItemAttributesModel;
            if (_attributesModel != null)
            {
                _superItemName.PostValue(_attributesModel.SuperItemName);
                PostAttributes();
            }
        }

        /// <summary>
        /// Needs an attributes model from an earlier UpdateItemModel call. The top-ranked id is
        /// posted before the attributes are rebuilt from the updated model.
        /// </summary>
        public void UpdateAttributeValue(string attributeId, string valueId)
        {
            _attributesModel.SetAttributeValue(attributeId, valueId);
            _itemIdChanged.PostValue(_attributesModel.TopRankedItemId);
            PostAttributes();
        }

        /// <summary>
        /// Builds one spinner per attribute, keyed by AttributeId, with options holding the display
        /// values in ValueIds order; OfType converts the list to the IState element type the live
        /// data expects.
        /// </summary>
        private void PostAttributes()
        {
            _attributes.PostValue(_attributesModel.ItemAttributes
                .Select(attribute => new SpinnerFieldState(attribute.AttributeId)
                {
                    Title = attribute.AttributeName,
                    Options = attribute.ValueIds.Select(valueId => attribute.GetDisplayValue(valueId)).ToList(),
                    ViewId = Resource.Id.itemView
                })
                .OfType<IState>()
                .ToList());
        }
    }
}
