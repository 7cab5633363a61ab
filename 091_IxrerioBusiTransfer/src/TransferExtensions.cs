/*
 * Helpers that fill in and convert transfer items. MiscItem stamps an item as a one-quantity
 * miscellaneous entry, then lets the caller's delegate finish it once action and taxability are
 * set. Two formatters turn the item's OPable, tax, homeowner and coverage flags either into a
 * four-character code or into a joined list of resource strings. GetSumItemFromTransferItem copies
 * an item, plus data taken from its container, into a new SumItemDoc, and
 * GetSumActivityFromTransferActivity does the same for a single activity.
 */
using Core.Sys;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.Transfer
{
    public static class TransferExtensions
    {
        /// <summary>
        /// fills in the xTransfer item
        /// with some basic info and
        /// then runs your assignment delegate
        /// that would fill and people specific updates
        /// in the passed in xfItem
        /// </summary>
        /// <param name="trItem"></param>
        /// <param name="translator"></param>
        /// <param name="user"></param>
        /// <param name="owner"></param>
        /// <param name="fillMiscItemDelegate"></param>
        /// <param name="pl"></param>
        /// <param name="cat"></param>
        /// <param name="sel"></param>
        public static void MiscItem( [Core.Sys.NoRes.NotNull] this TransferItemDoc trItem,
            ITranslator translator, string user, string owner,
            System.Action<TransferItemDoc> fillMiscItemDelegate,
            PriceList pl, [Core.Sys.NoRes.NotNull] string cat = "", [Core.Sys.NoRes.NotNull] string sel = "" )
        {
            // Only the empty string triggers the fallback to the user-defined category for the
            // price list's language; sel below also treats null as empty.
            if (cat == "") cat = translator.GetUserDefinedCategory( pl.NonEnglishBasedPL() );
            trItem.User = user;
            trItem.LastPriceModifiedUser = trItem.User;
            // RecievedStamp takes the value just stored in DateTimeStamp, so both hold the same
            // UTC moment.
            trItem.DateTimeStamp = new XWDateTime(System.DateTime.UtcNow);
            trItem.RecievedStamp = trItem.DateTimeStamp;
            trItem.RawOPable = true;
            trItem.Owner = owner;
            trItem.Cat = cat;
            // A null or empty selector becomes the misc selector for the price list's language.
            trItem.Sel = sel.IsNullOrEmpty() ? translator.GetMiscSelector( pl.NonEnglishBasedPL() ) : sel;
            trItem.Act = "+";
            // Act is set to "+" before SetActList runs against the item's container. Both steps
            // come before the delegate, which per the note below may depend on them.
            trItem.SetActList( trItem.Container );
            // Taxable is true when the category is the user-defined one or there is no price list;
            // otherwise the category doc's own Taxable decides, and that branch already looks up
            // or creates the category doc. Example: a cat left empty becomes the user-defined
            // category, so the item is taxable without the category doc being touched here.
            trItem.Taxable = cat == translator.GetUserDefinedCategory( pl.NonEnglishBasedPL() ) ||
                pl == null || trItem.GetOrCreateCatDoc( pl ).Taxable;
            trItem.Qty = 1;
            // With a price list the description is that list's description for cat; without one it
            // falls back to MiscStrings.MILCategoryDesc.
            trItem.Desc = pl != null ? pl.GetCategoryDescription( cat, null ) : MiscStrings.MILCategoryDesc;


            // watch out for the fact that the act
            // has to be set and the taxable has to
            // be set as well when firing off the
            // fill misc item delegate.  Some values
            // in that delegate will be a function of
            // those pieces of info
            fillMiscItemDelegate?.Invoke( trItem );

            // this adds to transfer container
            trItem.GetOrCreateCatDoc( pl );
        }

        /// <summary>
        /// Builds a four-character code in this order: OPable flag, tax, homeowner or contractor,
        /// coverage. Example: an OPable, taxable contractor item with Structural coverage and
        /// marginAndMarkup false gives "OTCD"; a homeowner item that is exempt with Contents
        /// coverage gives "NEHC". The length is always four, because an unknown coverage still adds
        /// a space.
        /// </summary>
        public static string GetPriceAttrStringShort( this TransferItemDoc trItem, bool marginAndMarkup )
        {
            string attrs = "";

            //OPable status
            if( trItem.Homeowner ) {
                attrs += "N";
            } else if( marginAndMarkup ) {
                attrs += (trItem.IsOPable() ? 'M' : 'N');
            } else {
                attrs += (trItem.IsOPable() ? 'O' : 'N');
            }

            attrs += ( trItem.Taxable ? 'T' : 'E' );
            attrs += ( trItem.Homeowner ? 'H' : 'C' );

            // CoverageBaseType is read through the ITransferItemDoc interface rather than through
            // the class.
            switch( ((ITransferItemDoc)trItem).CoverageBaseType ) {
                case Jalterel.Core.Pricelist.CovBaseType.Contents:
                    attrs += "C";
                    break;
                case Jalterel.Core.Pricelist.CovBaseType.Structural:
                    attrs += "D";
                    break;
                case Jalterel.Core.Pricelist.CovBaseType.OtherStructures:
                    attrs += "O";
                    break;
                default:
                    attrs += " ";
                    break;
            }
            return attrs;
        }

        /// <summary>
        /// Long form of the same attributes, in the same order, as resource strings joined by
        /// separator. Unlike the short form, a non-OPable contractor item with marginAndMarkup true
        /// adds nothing for the first attribute, so the result then has three parts instead of
        /// four.
        /// </summary>
        public static string GetPriceAttrString( this TransferItemDoc trItem, string separator, bool marginAndMarkup )
        {
            System.Collections.Generic.List<string> attrs = new System.Collections.Generic.List<string>();

            //OPable status
            if( trItem.Homeowner ) {
                attrs.Add( RS.IXRERIO_XFR_NON_OP );
            } else if( marginAndMarkup ) {
                if( trItem.IsOPable() ) attrs.Add( RS.IXRERIO_XFR_MARGIN_MARKUP );
            } else {
                attrs.Add( trItem.IsOPable() ? RS.IXRERIO_XFR_OP : RS.IXRERIO_XFR_NON_OP );
            }

            attrs.Add( trItem.Taxable ? RS.IXRERIO_XFR_TAXABLE : RS.IXRERIO_XFR_EXEMPT );
            attrs.Add( trItem.Homeowner ? RS.IXRERIO_XFR_HOMEOWNER : RS.IXRERIO_XFR_CONTRACTOR );

            switch( ((ITransferItemDoc)trItem).CoverageBaseType ) {
                case Jalterel.Core.Pricelist.CovBaseType.Contents:
                    attrs.Add( RS.IXRERIO_XFR_CONTENTS );
                    break;
                case Jalterel.Core.Pricelist.CovBaseType.Structural:
                    attrs.Add( RS.IXRERIO_XFR_DWELLING );
                    break;
                case Jalterel.Core.Pricelist.CovBaseType.OtherStructures:
                    attrs.Add( RS.IXRERIO_XFR_OTHER );
                    break;
                default:
                    // An unknown coverage still adds a single space as its own part, so the joined
                    // string ends with the separator followed by a space.
                    attrs.Add( " " );
                    break;
            }

            return string.Join( separator, attrs.ToArray() );
        }

        /// <summary>
        /// Wraps the item with its container through ToContainer and calls the overload below,
        /// which needs the container for the minimum, the category and the division.
        /// </summary>
        public static SumItemDoc GetSumItemFromTransferItem( this  TransferItemDoc trItem, int sumID )
        {
            return trItem.ToContainer().GetSumItemFromTransferItem( sumID );
        }

        /// <summary>
        /// Builds a new SumItemDoc with the given ID by copying the item's fields one by one.
        /// Values that need the container come from trContainer, and the source item is not
        /// changed.
        /// </summary>
        public static SumItemDoc GetSumItemFromTransferItem( this ITransferContainerWithItem trContainer, int sumID )
        {
            ITransferItemDoc trItem = trContainer.Item;

            SumItemDoc item = new SumItemDoc();
            item.ID = sumID;
            var min = trContainer.GetItemMinimum();
            // 0 stands for no labor minimum.
            item.LaborMinimumID  = min != null ? min.RefID : 0;
            item.ApplyFactor = trItem.ApplyFactor;
            item.Cat = trItem.Cat;
            var cat = trContainer.GetItemCategory();
            // CatId keeps SumItemDoc's default when no category is found.
            if(cat!=null)
                item.CatId = cat.CatId;
            item.ItemId = trItem.PricelistEvolutionItemId;
            item.Sel = trItem.Sel;
            item.Act = trItem.Act;
            item.Sku = trItem.SKU;
            item.Desc = trItem.Desc;
            item.Unit = trItem.Unit;
            item.SketchTags = new Core.Data.TagCollection( trItem.PLItemTags );
            item.FromComponent = trItem.FromComponent;
            item.Div = trItem.GetDiv( trContainer.Container );
            item.SearchResultItem = (Core.Data.SearchResultItem)trItem.SearchResultItem;
            item.MILRetiredInfo = (Core.Data.SearchResultItem)trItem.MILRetiredInfo;
            item.CustomItemID = trItem.CustomItemID;
            item.LanneraID = trItem.LanneraID;
            // A max depreciation percent equal to zero, as judged by CompareDoubles, becomes 100.
            // For example 0 gives 100, while 40 stays 40.
            item.DepreciationMaxPercent = Jalterel.Core.Calculations.SysMath.CompareDoubles( trItem.MaxDeprecPercent, 0 ) == 0 ? 100 : trItem.MaxDeprecPercent;
            item.LifeExpectancy = trItem.LifeExpectancy;
            item.PaidIfIncurred = trItem.PaidIfIncurred;
            item.PriceNote = trItem.PriceNote;
            item.XactInfoID = trItem.XactInfoID;
            item.WebURL = trItem.WebURL;
            item.Source = (Core.Data.SearchResultItem.SourceEnum)trItem.Source;
            item.ItemAddedSource = trItem.ItemAddedSource;
            item.OriginalVendor = trItem.OriginalVendor;
            // SourceDescription is copied only when it is non-empty; otherwise it keeps
            // SumItemDoc's default.
            if( !string.IsNullOrEmpty( trItem.SourceDescription ) ) {
                item.Source = (Core.Data.SearchResultItem.SourceEnum)trItem.Source;
                item.SourceDescription = trItem.SourceDescription;
            }
            item.ImageURL = trItem.ImageURL;
            item.Vendor = trItem.Vendor;
            item.ReportedCost = trItem.ReportedCost;
            item.CoverageID = trItem.KnownCoverageID;
            item.SublimitCoverage = trItem.KnownSubLimitCoverageID;
            item.Taxable = trItem.Taxable;
            item.TaxJobType = trItem.TaxJobType;
            // OPable takes the stored RawOPable value, not the IsOPable() result that the
            // attribute formatters use.
            item.OPable = trItem.RawOPable;
            item.BSCDontApply = trItem.DontApplyBSC;
            item.IsHomeowner = trItem.Homeowner;
            item.IsCredit = trItem.CreditItem;
            item.IsSubContractor = trItem.SubContractor;
            item.IsGreen = trItem.Green;
            item.XVACV = trItem.XVACV;
            item.ShowPrefix = trItem.ShowPrefix;
            item.SketchClass = trItem.SketchClass;
            item.SketchGroup = trItem.SketchGroup;
            item.DescModified = trItem.DescModified;
            item.UnitModified = trItem.UnitModified;
            item.EnteredThruConversion = trItem.EnteredThruConversion;
            item.WrittenBackToPL = trItem.WrittenBackToPL;
            item.SketchAlgorithmType = trItem.SketchAlgorithmType;
            item.OldSketchCreated = trItem.OldSketchCreated;
            item.ManagementInformationReviewed = trItem.ManagementInformationReviewed;
            item.TaskProjectGUID = trItem.TaskProjectGUID;
            item.Owner = trItem.Owner;
            item.Skipped = trItem.Skipped;
            item.SkippedUser = trItem.SkippedUser;
            item.CorrosionMititgationRemoveRC = trItem.CorrosionMititgationRemoveRC;
            item.CorrosionMititgationReplaceRC = trItem.CorrosionMititgationReplaceRC;
            item.BidItem = trItem.BidItem;

            // Only Split entries of the item's history carry over. Each one is copied into a new
            // entry created by the target history and then added to it.
            foreach( var history in trItem.History.Items ) {
                if( history.ModificationType == Jalterel.Core.Project.ModificationTypeEnum.Split ) {
                    var val = item.History.CreateItem();
                    history.CopyTo( val );
                    item.History.Items.Add( val );
                }
            }

            return item;
        }


        /// <summary>
        /// Copies one activity's pricing fields into a new SumActivityDoc. The target names differ
        /// for equipment (Equ), market conditions (Mkt) and homeowner adjustment (HomeAdj).
        /// </summary>
        public static SumActivityDoc GetSumActivityFromTransferActivity( this ITransferItemActivityDoc itemAct )
        {
            var sa = new SumActivityDoc();
            sa.Act = itemAct.Act;
            sa.Factor = itemAct.Factor;
            sa.LabBase = itemAct.LabBase;
            sa.LabMarkup = itemAct.LabMarkup;
            sa.LabBurden = itemAct.LabBurden;
            sa.MatCS = itemAct.MatCS;
            sa.MatNCS = itemAct.MatNCS;
            sa.Equ = itemAct.Equipment;
            sa.Mkt = itemAct.MarketConditions;
            sa.HomeAdj = itemAct.HomeownerAdjustment;
            sa.PhaseID = itemAct.PhaseID;
            sa.UnitPriceModified = itemAct.UnitPriceModified;
            sa.SoftCostsModified = itemAct.SoftCostsModified;
            sa.TradeModified = itemAct.TradeModified;
            sa.Tags = itemAct.Tags;
            return sa;
        }
       
    }//end static class
}
