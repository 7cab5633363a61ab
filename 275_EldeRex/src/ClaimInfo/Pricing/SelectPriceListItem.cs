/*
 * Row model for the price list picker, holding a key, an accessibility content description and a
 * deletable flag. It derives from Java.Lang.Object so a BaseAdapter can return it from GetItem.
 * The copy constructor builds a new PriceListKey, so a copy does not share the original's key.
 */
using Java.Lang;
using Shared.Interfaces;
using EldeRex.AndroidShared.Interfaces;
using Ixrerio.Interface.ITables;

namespace EldeRex.ClaimInfo.Pricing
{
    public class SelectPriceListItem : Object, IContentDescriptor
    {
        public PriceListKey PLKey { get; set; } 
        public string ContentDescription { get; set; }
        public bool Deletable { get; set; }

        /// <summary>
        /// Deletable is left false.
        /// </summary>
        public SelectPriceListItem(PriceListKey plKey, string contentDescription = null)
        {
            this.PLKey = plKey;
            this.ContentDescription = contentDescription;
        }

        public SelectPriceListItem(PriceListKey plKey, bool deletable, string contentDescription = null)
        {
            this.PLKey = plKey;
            this.Deletable = deletable;
            this.ContentDescription = contentDescription;
        }

        public SelectPriceListItem(SelectPriceListItem original)
        {
            this.PLKey = original.PLKey == null ? null : new PriceListKey(original.PLKey);
            this.Deletable = original.Deletable;
            this.ContentDescription = original.ContentDescription;
        }
    }
}
