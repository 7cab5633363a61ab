/*
 * Collects FactorTypeDoc children and offers lookups between enum values and display names. Each
 * lookup is a linear scan over the children in order, and the first match wins.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project;

namespace Ixrerio.Data
{
    public class FactorTypesDoc : XactDocContainer<FactorTypeDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FACTOR_TYPES");

        public FactorTypesDoc() : base(TAG_NAME) { }
        public FactorTypesDoc(XactDoc parent) : base(parent, TAG_NAME) { }
        public FactorTypesDoc([NotNull] FactorTypesDoc peer) : base(peer) { }

        /// <summary>
        /// Returns null when no child has IsDefault set; if several have it set, the earliest one
        /// is returned.
        /// </summary>
        [CanBeNull]
        public FactorTypeDoc GetDefault()
        {
            return this.FirstOrDefault(child => child.IsDefault);
        }

        public string GetNameFromValue(FactorTypeEnum val, [CanBeNull] string culture)
        {
            var value = this.FirstOrDefault(child => child.EnumType == val);
            if (value != null)
            {
                return value.GetName(culture);
            }
            return string.Empty;
        }

        /// <summary>
        /// Names are compared with ==, so matching is exact and case-sensitive. With no match the
        /// result is default(FactorTypeEnum), which cannot be told apart from a child whose value
        /// is that default.
        /// </summary>
        public FactorTypeEnum GetValueFromName([NotNull] string name, [CanBeNull] string culture)
        {
            var value = this.FirstOrDefault(child => child.GetName(culture) == name);
            if (value != null)
            {
                return value.EnumType;
            }
            return default(FactorTypeEnum);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if two children share an EnumType.
        /// </summary>
        public Dictionary<FactorTypeEnum, string> GetFactorList([CanBeNull] string culture)
        {
            Dictionary<FactorTypeEnum, string> factorsList = new Dictionary<FactorTypeEnum, string>();
            foreach(FactorTypeDoc doc in this)
            {
                factorsList.Add(doc.EnumType, doc.GetName(culture));
            }
            return factorsList;
        }
    }
}
