/*
 * Parses delimited rule text into lookup tables and decides whether a category and selector pair
 * falls under a rule. ContentsCodes holds five ContentsSublimitsCodes sets built from fixed rule
 * strings. The other classes split their input on ProjMasterInspectDataNew's bracket, pipe, colon
 * and comma constants, then match selectors against filter entries where a leading "!" marks an
 * exception and a trailing "*" a wildcard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Busi;
using Core.Data;

namespace Ixrerio.Busi
{
    public class ContentsCodes
    {
        public ContentsCodes()
        {
            // Firearms, Jewelry, Documents and Property share the same text after "||", so only
            // their category differs; an entry such as "61:6F" becomes TolCodes key 61 with
            // selector 6F.
            Firearms = new ContentsSublimitsCodes("GUN||THEFT|Employee Theft|60|60A|60B|61:6F|61A|61B|65D|65E|66:6F|48|12|31:71|43|111-THEFT-|112-THEFT|9XX-EMP TH|120-BURGL|BURGLARY|BRG");
            Jewelry = new ContentsSublimitsCodes("JWL||THEFT|Employee Theft|60|60A|60B|61:6F|61A|61B|65D|65E|66:6F|48|12|31:71|43|111-THEFT-|112-THEFT|9XX-EMP TH|120-BURGL|BURGLARY|BRG");
            // "CAS||" yields CatSelCodes {CAS: empty list} and an empty TolCodes.
            Money = new ContentsSublimitsCodes("CAS||");
            Documents = new ContentsSublimitsCodes("DOC||THEFT|Employee Theft|60|60A|60B|61:6F|61A|61B|65D|65E|66:6F|48|12|31:71|43|111-THEFT-|112-THEFT|9XX-EMP TH|120-BURGL|BURGLARY|BRG");
            Property = new ContentsSublimitsCodes("BGE||THEFT|Employee Theft|60|60A|60B|61:6F|61A|61B|65D|65E|66:6F|48|12|31:71|43|111-THEFT-|112-THEFT|9XX-EMP TH|120-BURGL|BURGLARY|BRG");
        }

        public ContentsSublimitsCodes Firearms { get; private set; }

        public ContentsSublimitsCodes Jewelry  { get; private set; }

        public ContentsSublimitsCodes Money { get; private set; }

        public ContentsSublimitsCodes Documents { get; private set; }

        public ContentsSublimitsCodes Property { get; private set; }
    }

    public class InspectMinChargeCatCodeThing : Dictionary<string, Thing>
    {
        public InspectMinChargeCatCodeThing(string str)
        {
            // Each chunk must hold a category, LEFT_BRACKET and a Thing body; a chunk lacking the
            // body throws on catToItems[1], and a repeated category throws from Add.
            string[] items = str.Split(ProjMasterInspectDataNew.RIGHT_BRACKET, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in items)
            {
                string[] catToItems = item.Split(ProjMasterInspectDataNew.LEFT_BRACKET, StringSplitOptions.RemoveEmptyEntries);
                Add(catToItems[0], new Thing(catToItems[1]));
            }
        }

        public bool IsMN_ItemInRule(string cat, string sel)
        {
            // Thing keys carry the category prefix, so a selector is looked up as cat + sel.
            return ContainsKey(cat) && this[cat].ContainsKey(cat + sel);
        }

        /// <summary>
        /// False when the category is unknown or cat + sel is itself a key, with mnItem left empty;
        /// otherwise mnItem gets the first key, in dictionary order, whose filter list has any
        /// entry matching sel.
        /// </summary>
        public bool ItemIsPartOfRule(string cat, string sel, out string mnItem)
        {
            mnItem = "";
            if (!ContainsKey(cat))
            {
                return false;
            }

            var thing = this[cat];
            if (thing.ContainsKey(cat + sel))
            {
                return false;
            }

            var itemFilters = thing.Keys.Select(key => new { key, filterItems = thing[key] })
                                        .Where(b => b.filterItems.Any(filterItem => IsMatch(filterItem, sel)))
                                        .Select(b => b.key);

            foreach (var freeItem in itemFilters)
            {
                mnItem = freeItem;
                return true;
            }

            return false;

        }

        /// <summary>
        /// For example "DRY*" matches "DRYWALL", "!DRY*" and "!DRY" match nothing, and "*" matches
        /// every selector; because Replace strips every "!" and "*", an exception filter only fails
        /// to match and cannot veto another matching filter under Any.
        /// </summary>
        private bool IsMatch(string itemFilter, string sel)
        {
            if (itemFilter == sel)
            {
                return true;
            }

            bool isException = itemFilter.StartsWith("!");
            bool isWC = itemFilter.EndsWith("*");
            string fItemNoMods = itemFilter.Replace("!", "").Replace("*", "");
            if (fItemNoMods == sel)
            {
                return !isException;
            }
            if (String.IsNullOrEmpty(fItemNoMods))
            {
                if (isWC)
                {
                    return !isException;
                }
            }
            return !String.IsNullOrEmpty(fItemNoMods) && sel.Contains(fItemNoMods) && (isWC != false) && !isException;
        }
    }

    /// <summary>
    /// Parses PIPE-separated "key:values" entries, splitting values on COMMA and dropping empty
    /// ones; an entry without COLON throws on catAndRange[1].
    /// </summary>
    public class Thing : Dictionary<string, string[]>
    {
        public Thing(string str)
        {
            string[] items = str.Split(ProjMasterInspectDataNew.PIPE, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in items)
            {
                string[] catAndRange = item.Split(ProjMasterInspectDataNew.COLON);
                Add(catAndRange[0], catAndRange[1].Split(ProjMasterInspectDataNew.COMMA, StringSplitOptions.RemoveEmptyEntries));
            }
        }
    }

    public class InspectFemaBasementLookupTable : Dictionary<string, List<string>>
    {
        public InspectFemaBasementLookupTable(string str)
        {
            string[] items = str.Split(ProjMasterInspectDataNew.RIGHT_BRACKET, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in items)
            {
                string[] catToItems = item.Split(ProjMasterInspectDataNew.LEFT_BRACKET, StringSplitOptions.RemoveEmptyEntries);
                // Unlike Thing, empty pieces are kept, so a doubled PIPE adds an empty entry.
                this.Add(catToItems[0], new List<string>(catToItems[1].Split(ProjMasterInspectDataNew.PIPE)));
            }
        }

        /// <summary>
        /// Scans in order and stops at the first deciding entry: "*" allows, the first plain entry
        /// decides by whether the whole list contains sel, and a matching "!" or "*" entry returns
        /// its sign. With ["!ATTIC*", "*"], "ATTIC FAN" is refused at once while "DRYER" reaches
        /// "*" and is allowed.
        /// </summary>
        public bool ItemIsAllowedInBasement(string cat, string sel)
        {
            if (!ContainsKey(cat))
            {
                return false;
            }

            var basementItems = this[cat];
            foreach (var item in basementItems)
            {
                if (item == "*")
                {
                    return true;
                }

                bool isException = item.StartsWith("!");
                bool isWC = item.EndsWith("*");
                if (!isException && !isWC)
                {
                    return basementItems.Contains(sel);
                }

                string itemNoMods = item.Replace("!", "").Replace("*", "");
                if (isWC ? sel.Contains(itemNoMods) : sel == itemNoMods)
                {
                    return !isException;
                }
            }

            return false;
        }
    }
}
