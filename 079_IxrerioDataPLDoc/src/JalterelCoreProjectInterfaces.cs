using System.Collections.Generic;
using Core.Sys;
using PL = Jalterel.Core.Pricelist;
using JCP = Jalterel.Core.Project;

namespace Ixrerio.Data.PLDoc
{
    // The price list's categories as the interfaces that the estimate code (Jalterel.Core.Project's
    // ICategoriesDoc: labor minimums, transfer) and the price-list rules (Jalterel.Core.Pricelist's
    // ICategoriesDoc) work through. Items is a live list over the container's CATEGORY elements;
    // CreateItem gives an unattached category to add to Items.

    public partial class CategoriesDoc : JCP.ICategoriesDoc, PL.ICategoriesDoc
    {
        IList<JCP.ICategoryDoc> PL.ICollectionDoc<JCP.ICategoryDoc>.Items => new XactDocList<JCP.ICategoryDoc, CategoryDoc>(this);
        JCP.ICategoryDoc PL.ICollectionDoc<JCP.ICategoryDoc>.CreateItem() => new CategoryDoc();

        IList<PL.ICategoryDoc> PL.ICollectionDoc<PL.ICategoryDoc>.Items => new XactDocList<PL.ICategoryDoc, CategoryDoc>(this);
        PL.ICategoryDoc PL.ICollectionDoc<PL.ICategoryDoc>.CreateItem() => new CategoryDoc();
    }

    // The interfaces name the code and the distribution percentages with setters (the class sets them
    // through SetCodeRaw and Set...DistPercentRaw) and hold three values the class had no attribute
    // for: the category id ("id"), the from-MIL flag ("fromMIL", as the estimate's CATEGORY has it)
    // and the raw tag string ("tags", as the price list's items and components keep theirs).
    public partial class CategoryDoc : JCP.ICategoryDoc, PL.ICategoryDoc
    {
        static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        static readonly XMLTag ATTR_FROM_MIL = XMLTagStrings.GetTag("fromMIL");
        static readonly XMLTag ATTR_TAGS = XMLTagStrings.GetTag("tags");

        string JCP.ICategoryDoc.CatId { get => ReadString(ATTR_ID); set => Write(ATTR_ID, value); }
        string PL.ICategoryDoc.Id { get => ReadString(ATTR_ID); set => Write(ATTR_ID, value); }

        string JCP.ICategoryDoc.Code { get => Code; set => SetCodeRaw(value); }
        string PL.ICategoryDoc.Code { get => Code; set => SetCodeRaw(value); }

        int JCP.ICategoryDoc.LabDist { get => LabDistPercent; set => SetLabDistPercentRaw(value); }
        int JCP.ICategoryDoc.MatDist { get => MatDistPercent; set => SetMatDistPercentRaw(value); }
        int JCP.ICategoryDoc.EquDist { get => EquDistPercent; set => SetEquDistPercentRaw(value); }
        int PL.ICategoryDoc.LabDistPercent { get => LabDistPercent; set => SetLabDistPercentRaw(value); }
        int PL.ICategoryDoc.MatDistPercent { get => MatDistPercent; set => SetMatDistPercentRaw(value); }
        int PL.ICategoryDoc.EquDistPercent { get => EquDistPercent; set => SetEquDistPercentRaw(value); }

        bool JCP.ICategoryDoc.FromMIL { get => ReadBool(ATTR_FROM_MIL); set => WriteEmptyIsSig(ATTR_FROM_MIL, value); }

        // IsContents is the contents coverage type (cv = 2): setting it sets that type; clearing it
        // clears the type only where it was contents.
        bool JCP.ICategoryDoc.IsContents
        {
            get => IsContents;
            set
            {
                if (value)
                    MiscCovType = CovBaseType.Contents;
                else if (IsContents)
                    MiscCovTypeEmpty = true;
            }
        }

        // No stored type reads as null; the two CovBaseType enums have the same members and numbers.
        PL.CovBaseType? JCP.ICategoryDoc.MiscCovType { get => GetMiscCovType(); set => SetMiscCovType(value); }
        PL.CovBaseType? PL.ICategoryDoc.MiscCovType { get => GetMiscCovType(); set => SetMiscCovType(value); }

        string JCP.ICategoryDoc.RawTags { get => ReadString(ATTR_TAGS); set => Write(ATTR_TAGS, value); }
        string PL.ICategoryDoc.RawTags { get => ReadString(ATTR_TAGS); set => Write(ATTR_TAGS, value); }

        PL.CovBaseType? GetMiscCovType() => MiscCovTypeEmpty ? (PL.CovBaseType?)null : (PL.CovBaseType)(int)MiscCovType;

        void SetMiscCovType(PL.CovBaseType? value)
        {
            if (value.HasValue)
                MiscCovType = (CovBaseType)(int)value.Value;
            else
                MiscCovTypeEmpty = true;
        }
    }

    // The price list's sales tax item lists: Items and CreateItem come from SalesTaxItemListsDocShared
    // (the same collection of ISalesTaxItemListDoc that Jalterel.Core.Project's transfer code reads).
    public partial class SalesTaxItemListsDoc : PL.ISalesTaxItemListsDoc { }
}
