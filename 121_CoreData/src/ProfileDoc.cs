/*
 * XML root of a profile that stores owner company types as a comma-separated attribute and holds a
 * features list and a products list as child documents. Both child wrappers are created on first
 * access, bound to this document, and dropped by DestroySubElements. CheckConvert turns a document
 * whose root is the features tag into a profile that wraps those features.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Data.Enums;

namespace Core.Data
{
    [DataContract]
    public class ProfileDoc : XactDoc
    {
        #region Static

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Profile");
        private static readonly XMLTag ATTR_OWNER_COMPANY_TYPES = XMLTagStrings.GetTag("ownerCompanyTypes");


        #endregion

        public ProfileDoc()
            : base(TAG_ID)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// The getter splits on commas, drops empty and non-integer parts, and returns an empty
        /// array when the attribute is missing; for example, "3,,x,7" gives [3, 7]. The setter
        /// writes [3, 7] as "3,7", and null as an empty string.
        /// </summary>
        public int[] OwnerCompanyTypes
        {
            get
            {
                string val = ReadString(ATTR_OWNER_COMPANY_TYPES);
                if (string.IsNullOrEmpty(val)) return new int[0];
                List<int> cts = new List<int>();
                string[] parts = val.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                foreach (string part in parts)
                {
                    int ct;
                    if (int.TryParse(part, out ct))
                    {
                        cts.Add(ct);
                    }
                }

                return cts.ToArray();
            }
            set
            {
                List<string> cts = new List<string>();
                if (value != null)
                {
                    foreach (int ct in value)
                    {
                        cts.Add(ct.ToString());
                    }
                }
                Write(ATTR_OWNER_COMPANY_TYPES, string.Join(",", cts.ToArray()));
            }
        }

        /// <summary>
        /// Cached wrapper over this document's features child; it is reset to null by
        /// DestroySubElements.
        /// </summary>
        private FeaturesDoc _features;

        public FeaturesDoc Features {
            get {
                if (_features == null)
                {
                    _features = new FeaturesDoc(this);
                }
                return _features;
            }
            // Creates the owned wrapper if needed and passes value to its Assign, rather than
            // storing the given reference.
            set 
            {
                if (_features == null)
                {
                    _features = new FeaturesDoc(this);
                }
                _features.Assign(value);
            }
        }

        /// <summary>
        /// Cached wrapper over this document's products child, created lazily like _features.
        /// </summary>
        private ProfileProductsDoc _products;

        public ProfileProductsDoc Products
        {
            get
            {
                if (_products == null)
                {
                    _products = new ProfileProductsDoc(this);
                }
                return _products;
            }
            set
            {
                if (_products == null)
                {
                    _products = new ProfileProductsDoc(this);
                }
                _products.Assign(value);
            }
        }


        /// <summary>
        /// Clearing the cached wrappers makes the next property access build new ones against the
        /// document's current content.
        /// </summary>
        protected override void DestroySubElements()
        {
            _features = null;
            _products = null;
        }

        /// <summary>
        /// Copies this document into a FeaturesDoc before overwriting it with the new profile's
        /// content, so the features survive the change of root. Returns true whether or not a
        /// conversion happened.
        /// </summary>
        protected override bool CheckConvert()
        {
            // Here so that if a bare features doc is given instead of a profile doc, it will
            // automatically convert
            if (DocTag == FeaturesDoc.TAG_ID)
            {
                var featuresDoc = new FeaturesDoc();
                featuresDoc.CloneReferenceFrom(this);
                var profileDoc = new ProfileDoc();
                profileDoc.Features = featuresDoc;
                CloneReferenceFrom(profileDoc);
            }
            return true;
        }
    }
}
