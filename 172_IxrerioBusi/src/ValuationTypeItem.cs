/*
 * Pairs a ValuationType with display text taken from a project info document's valuation type
 * list. ToString shows that text, or the type name if it is null.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi
{
    public class ValuationTypeItem
    {
        public ValuationType Type { get; set; }
        
        public string Description { get; set; }

        public ValuationTypeItem(ValuationType type, string description)
        {
            Type = type;
            Description = description;
        }

        public static ValuationTypeItem FromValuationType(ValuationType type)
        {
            // A new ProjInfoDoc is created on each call only to read its ValuationTypeList.
            var doc = new ProjInfoDoc();
            var description = doc.ValuationTypeList.GetDisplayText(type);

            return new ValuationTypeItem(type, description);
        }

        public override string ToString()
        {
            return Description ?? base.ToString();
        }
    }
}
