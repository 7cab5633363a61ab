/*
 * Wraps one COMPONENT_DISCOUNT XML element and exposes its attributes as typed, read-only values;
 * it is the item type held by StateComponentDiscountsDoc. Each property reads the element again on
 * every access rather than caching, and the code attribute serves as the entry's key.
 */
using Core.Sys.ScaledXML;
using Core.Sys;
using System;
using System.Linq;
using Jalterel.Core.Calculations;
using SysMath = Jalterel.Core.Calculations.SysMath;

namespace Ixrerio.Data.ComponentDiscounts
{
    public class ComponentDiscountDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = (XMLTagStrings.GetTag("COMPONENT_DISCOUNT"));
        
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_MATERIAL_CODE = XMLTagStrings.GetTag("material");
        private static readonly XMLTag ATTR_DISCOUNT_RATE = XMLTagStrings.GetTag("rate");
        private static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("note");
                
        public ComponentDiscountDoc()
            : base(TAG_ID)
        {
        }

        public override string GetKey()
        {
            return Code;
        }

        #region Data Properties
        
        public string Code => ReadString(ATTR_CODE);        
        public string[] MaterialCodes
        {
            get
            {
                string strValue = ReadString(ATTR_MATERIAL_CODE);
                // Splits on commas and trims each piece, so "A, B ,C" gives A, B and C; "A,,B"
                // keeps an empty string in the middle, and a null attribute string gives null
                // instead of an array.
                return strValue?.Split(',').Select(sValue => sValue.Trim()).ToArray();
            }
        }
        /// <summary>
        /// The stored rate goes through SysMath.Round with 4 places on every read.
        /// </summary>
        public double DiscountRate => SysMath.Round(ReadDouble(ATTR_DISCOUNT_RATE), 4);
        public string Note => ReadString(ATTR_NOTE);
        #endregion
    }
}
