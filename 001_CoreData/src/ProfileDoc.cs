/*
 * Profile XML document holding a lazily created FeaturesDoc and an ownerCompanyTypes attribute
 * that is read as integers. CheckConvert upgrades a document whose element is the features element
 * by wrapping it inside a new profile. DestroySubElements drops the cached child wrappers so they
 * are rebuilt on next access.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    [DataContract]
    public partial class ProfileDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Profile");
        private FeaturesDoc _features;
        protected override XMLTag EleTag => TAG_ID;
        private static readonly XMLTag ATTR_OWNER_COMPANY_TYPES = XMLTagStrings.GetTag("ownerCompanyTypes");

        public int[] OwnerCompanyTypes
        {
            get
            {
                // Splits the attribute on commas and skips empty parts and parts that do not parse
                // as integers. For example, "3,,x,7" yields [3, 7], and a missing or empty
                // attribute yields an empty array.
                string ownerCompanyTypes = ReadString(ATTR_OWNER_COMPANY_TYPES);
                if (string.IsNullOrEmpty(ownerCompanyTypes))
                    return new int[0];
                List<int> ret = new List<int>();
                string[] parts = ownerCompanyTypes.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in parts)
                {
                    if(int.TryParse(s, out int x))
                        ret.Add(x);
                }
                return ret.ToArray();
            }
        }

        public ProfileDoc() : base(TAG_ID) { }

        public FeaturesDoc Features
        {
            get => _features ?? (_features = new FeaturesDoc(this));
            // Copies value into the existing FeaturesDoc through Assign instead of replacing the
            // instance, so the features object stays created with this profile as parent.
            set
            {
                if (_features == null)
                    _features = new FeaturesDoc(this);
                _features.Assign(value);
            }
        }

        protected override void DestroySubElements()
        {
            _features = null;
            _products = null;
        }

        protected override bool CheckConvert()
        {
            //	this makes a profile to add our Features doc as a 
            //	subelement, so we don't lose the MSV data that 
            //	groud does handle
            XactDoc oldDoc = DocTag == FeaturesDoc.TAG_ID ? this : null;
            if(oldDoc != null)
            {
                FeaturesDoc features = new FeaturesDoc();
                features.CloneReferenceFrom(oldDoc);
                ProfileDoc newDoc = new ProfileDoc{Features = features};
                CloneReferenceFrom(newDoc);
            }
            // Returns true whether or not a conversion took place.
            return true;
        }
    }
}
