/*
 * Holds the product restriction list of a profile: each child stores a base minor number. A
 * profile is allowed in a product whose base minor is in the list, and an empty list allows every
 * product.
 */
using Core.Data;
using Core.Data.Enums;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    public class ProfileProductsDoc : XactDocContainer<ProfileProductDoc> 
    {
    #region Static

        private static readonly XMLTag TAG_ID = 
            XMLTagStrings.GetTag("Products");

    #endregion

        public ProfileProductsDoc()
    		: base(TAG_ID)
        {
        }

		public ProfileProductsDoc([NotNull] ProfileProductsDoc peer) : base(peer)
		{
		}

		public ProfileProductsDoc([NotNull] XactDoc parent) 
            : base(parent, TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Gets the product's base minor as text from ResourceBuildInfo; text that does not parse
        /// as an int means the product is allowed. For example, "12" is checked as 12.
        /// </summary>
        public bool AllowedInProduct(BuildProductEnum product)
        {
            // Figure out the minor for the given product
            var resInfo = new ResourceBuildInfo(product);
            var baseMinorStr = resInfo.BaseMinorVersion;
            int baseMinor;
            if (!int.TryParse(baseMinorStr, out baseMinor))
            {
                return true;
            }

            // Make sure the base minor is in our list
            return AllowedInBaseMinor(baseMinor);
        }

        /// <summary>
        /// Returns true when there are no children; otherwise returns true only if some child's
        /// BaseMinor equals baseMinor. For example, a list {3, 5} with 4 gives false.
        /// </summary>
        internal bool AllowedInBaseMinor(int baseMinor)
        {
            ProfileProductDoc doc;
            if (!GetFirst(out doc))
                return true;

            var found = false;
            do
            {
                if (doc.BaseMinor == baseMinor)
                {
                    found = true;
                    break;
                }
            } while (GetNext(ref doc));

            return found;
        }
    }

    public sealed class ProfileProductDoc : XactDocContained
    {
        #region Static

        private static readonly XMLTag TAG_ID =
            XMLTagStrings.GetTag("Product");
        private static readonly XMLTag ATTR_BASE_MINOR =
            XMLTagStrings.GetTag("baseMinor");

        #endregion

        public ProfileProductDoc()
            : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Reads and writes the baseMinor attribute as an int through ReadInt and Write.
        /// </summary>
        public int BaseMinor
        {
            get { return ReadInt(ATTR_BASE_MINOR); }
            set { Write(ATTR_BASE_MINOR, value); }
        }
    }

}
