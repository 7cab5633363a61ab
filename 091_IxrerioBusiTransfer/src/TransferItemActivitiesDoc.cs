/*
 * Keeps the activity children of a transfer item, each identified by its Act code, and provides
 * lookup, creation, removal, comparison and pricing over them. Every walk goes through
 * GetFirst/GetNext, which wrap the base-class child walk in fresh TransferItemActivityDoc objects,
 * and Get, Match, AddConnectedData and the loaders are all built on that walk. The code "&"
 * selects the pair "+" and "-" together, and a price-list activity "M" or "I" with no activity of
 * its own is loaded into the "+" activity. Loading from a price list, a component or a summary
 * price first finds or creates the target activity and then hands the detailed work to that
 * activity doc.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using ItemDoc = Ixrerio.Data.PLDoc.ItemDoc;
using ComponentDoc = Ixrerio.Data.PLDoc.ComponentDoc;

namespace Ixrerio.Busi.Transfer
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class TransferItemActivitiesDoc : XactDoc, System.Collections.IEnumerable, VelroFenDocGetFirst<TransferItemActivityDoc>
    {
        /// <summary>
        /// Element tag for this container, returned by EleTag and passed to the fresh and parented
        /// constructors.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEM_ACTS");

        #region ctors
        /// <summary>
        /// The constructors are internal, so only this assembly creates containers directly;
        /// callers elsewhere get them from their owning docs.
        /// </summary>
        internal TransferItemActivitiesDoc()
            : base(TAG_ID)
        { }

        internal TransferItemActivitiesDoc([NotNull] TransferItemActivitiesDoc peer)
            : base(peer)
        { }

        internal TransferItemActivitiesDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        { }
        #endregion ctors

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Match compares this count first, so activity lists of different lengths fail before any
        /// per-activity check.
        /// </summary>
        public int Count
        {
            get { return GetChildCount(); }
        }

        /// <summary>
        /// AddConnectedData walks this container's own children, so it runs after base.Assign so
        /// that the walk sees the children as assigned.
        /// </summary>
        public void Assign([NotNull] TransferItemActivitiesDoc peer)
        {
            base.Assign(peer);
            AddConnectedData(peer);
        }

        /// <summary>
        /// Pairs activities by position, not by Act code, and stops as soon as either list runs
        /// out. For example, with three activities here and two in the peer, only the first two
        /// pairs are processed. Nothing happens if either side is empty.
        /// </summary>
        internal void AddConnectedData([NotNull] TransferItemActivitiesDoc peer)
        {
            TransferItemActivityDoc mine;
            if (GetFirst(out mine))
            {
                TransferItemActivityDoc theirs;

                if (peer.GetFirst(out theirs))
                {
                    do
                    {
                        mine.AddConnectedData(theirs);
                    } while (GetNext(ref mine) && peer.GetNext(ref theirs));
                }
            }
        }

        /// <summary>
        /// Appends without checking for an existing activity with the same code, so duplicates are
        /// possible and Get will only ever return the first.
        /// </summary>
        [NotNull]
        public TransferItemActivityDoc CreateNewActivity(string act)
        {
            var doc = new TransferItemActivityDoc {Act = act};
            Add(doc);
            return doc;
        }

        internal void Add([NotNull] TransferItemActivityDoc newDoc)
        {
            AppendChild(newDoc);
        }

        /// <summary>
        /// The copy is added here before AddConnectedData runs, so it is already a child of this
        /// container while its connected data are processed.
        /// </summary>
        public void AddFromOtherContainer([NotNull] TransferItemActivityDoc itemAct)
        {
            var myDoc = new TransferItemActivityDoc(itemAct);
            Add(myDoc);
            myDoc.AddConnectedData(itemAct);
        }

        public void Remove(TransferItemActivityDoc doc)
        {
            RemoveChild(doc, null);
        }

        /// <summary>
        /// Removes only the first activity with this code and does nothing if there is none.
        /// </summary>
        public void Remove(string act)
        {
            TransferItemActivityDoc doc;
            if (Get(act, out doc))
            {
                Remove(doc);
            }
        }

        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        /// <summary>
        /// Linear scan with exact string equality that returns the first match. When nothing
        /// matches, the final GetNext leaves doc null, so callers get null together with false.
        /// </summary>
        public bool Get(string act, out TransferItemActivityDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.Act == act)
                        return true;
                } while (GetNext(ref doc));
            }
            return false;
        }

        /// <summary>
        /// Returns false with a null doc when the container has no children.
        /// </summary>
        public bool GetFirst(out TransferItemActivityDoc doc)
        {
            var trDoc = new TransferItemActivityDoc(0);
            if (GetFirstChild(trDoc))
            {
                doc = trDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetNext([NotNull] TransferItemActivityDoc doc, out TransferItemActivityDoc nextDoc)
        {
            var trDoc = new TransferItemActivityDoc(0);
            if (GetNextChild(doc, trDoc))
            {
                nextDoc = trDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }

        /// <summary>
        /// Reuses the caller's variable and sets it to null at the end, which is what ends the
        /// do/while loops in this class.
        /// </summary>
        public bool GetNext(ref TransferItemActivityDoc doc)
        {
            return GetNext(doc, out doc);
        }

        /// <summary>
        /// A null actCode compares the whole list, "&amp;" compares "+" and then "-", and any other
        /// code compares just that activity. A count difference or a missing activity returns the
        /// incoming flags with Quantity and Activities cleared. For example,
        /// Quantity|Activities|Components yields Components. Otherwise the first non-MatchOK result
        /// from an activity-level Match is returned.
        /// </summary>
        public ItemFlags Match([NotNull] TransferItemActivitiesDoc peer, string actCode, ItemFlags flags, bool homeowner)
        {
            if (actCode == null)
            {
                if (Count != peer.Count)
                {
                    return flags & ~(ItemFlags.Quantity | ItemFlags.Activities);
                }
                TransferItemActivityDoc mine;
                if (GetFirst(out mine))
                {
                    do
                    {
                        TransferItemActivityDoc theirs;
                        // Pairs by Act code rather than by position, so the same activities in a
                        // different order still match.
                        if (!peer.Get(mine.Act, out theirs))
                            return flags & ~(ItemFlags.Quantity | ItemFlags.Activities);
                        var mismatch = mine.Match(theirs, flags, homeowner);
                        if (mismatch != ItemFlags.MatchOK)
                            return mismatch;
                    } while (GetNext(ref mine));
                }
            }
            else if (actCode == "&")
            {
                // Both halves must match, and the "+" result takes precedence when both differ.
                var mismatch = Match(peer, "+", flags, homeowner);
                if (mismatch != ItemFlags.MatchOK)
                    return mismatch;
                mismatch = Match(peer, "-", flags, homeowner);
                if (mismatch != ItemFlags.MatchOK)
                    return mismatch;
            }
            else
            {
                TransferItemActivityDoc mine, theirs;
                // An activity missing on either side is a mismatch, even if it is missing on both.
                if (!Get(actCode, out mine) || !peer.Get(actCode, out theirs))
                    return flags & ~(ItemFlags.Quantity | ItemFlags.Activities);
                var mismatch = mine.Match(theirs, flags, homeowner);
                if (mismatch != ItemFlags.MatchOK)
                    return mismatch;
            }
            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// An empty act loads every activity the price-list item lists and stops at the first
        /// error. "&amp;" loads both "+" and "-". Here ItemActNotFound on one half does not stop
        /// the other half, but it is still reported after both have been tried. For example, if "+"
        /// is found and "-" is not, "+" is loaded and ItemActNotFound is returned. Any other error
        /// is returned at once.
        /// </summary>
        public ErrorStatus GetFromPL([NotNull] PriceList pl, [NotNull] ItemDoc item, string act, ItemFlags flags, LaborEfficienciesType laborEffType)
        {
            if (string.IsNullOrEmpty(act))
            {
                ItemActivityDoc plDoc;
                if (item.GetFirst(out plDoc))
                {
                    do
                    {
                        var err = GetActivityFromPL(pl, item, plDoc.Act, flags, laborEffType);
                        if (err != ErrorStatus.Success)
                            return err;
                    } while (item.GetNext(ref plDoc));
                }
            }
            else if (act == "&")
            {
                var err1 = GetActivityFromPL(pl, item, "+", flags, laborEffType);
                if (err1 != ErrorStatus.Success && err1 != ErrorStatus.ItemActNotFound)
                    return err1;
                var err2 = GetActivityFromPL(pl, item, "-", flags, laborEffType);
                if (err2 != ErrorStatus.Success && err2 != ErrorStatus.ItemActNotFound)
                    return err2;
                if (err1 == ErrorStatus.ItemActNotFound || err2 == ErrorStatus.ItemActNotFound)
                    return ErrorStatus.ItemActNotFound;
            }
            else
            {
                return GetActivityFromPL(pl, item, act, flags, laborEffType);
            }
            return ErrorStatus.Success;
        }

        public ErrorStatus GetActivityFromPL([NotNull] PriceList pl, ItemDoc item, string act, ItemFlags flags, LaborEfficienciesType laborEffType)
        {
            // When the price list has no such activity, the method returns before touching this
            // container, so no empty activity is created.
            var plAct = pl.GetActInstance(item, act);
            if (plAct == null)
                return ErrorStatus.ItemActNotFound;

            TransferItemActivityDoc doc;
            if (!Get(act, out doc))
            {
                // "M" and "I" have no activity of their own here, so they load into "+", which is
                // created if needed. An existing "M" or "I" activity is still used directly.
                if (act == "M" || act == "I")
                {
                    if (!Get("+", out doc))
                    {
                        doc = new TransferItemActivityDoc { Act = "+" };
                        Add(doc);
                    }
                }
                else
                {
                    doc = new TransferItemActivityDoc() { Act = act };
                    Add(doc);
                }
            }

            doc.GetFromPL(pl, plAct, flags, laborEffType);

            // is corr factors applied?
            if ((flags & ItemFlags.CorrFactors) > 0)
            {
                if (act == "M" || act == "I")
                {
                    doc.ReduceActivity(act);
                }
            }

            return ErrorStatus.Success;
        }

        /// <summary>
        /// Registers the component in the owning container's component list chosen by division: "M"
        /// goes to material, "L" and "H" go to labor with the efficiency type, and "E" goes to
        /// equipment. Any other division, or a negative ID from the list, returns
        /// ComponentNotFound. The "+" activity is then rebuilt around that single component.
        /// CustomData must be the owning TransferContainerDoc for the casts to succeed.
        /// </summary>
        public ErrorStatus GetActivityFromComponent([NotNull] PriceList pl, [NotNull] ComponentDoc cmp, LaborEfficienciesType laborEffType,
            int numUnitPriceDecPlaces)
        {
            int cmpID;
            switch (cmp.Div)
            {
                case "M":
                    cmpID = ((TransferContainerDoc)CustomData).Components.MaterialComponents.Add(pl, cmp.Code);
                    break;
                case "L":
                case "H":
                    cmpID = ((TransferContainerDoc)CustomData).Components.LaborComponents.Add(pl, cmp.Code, laborEffType);
                    break;
                case "E":
                    cmpID = ((TransferContainerDoc)CustomData).Components.EquipmentComponents.Add(pl, cmp.Code);
                    break;
                default:
                    return ErrorStatus.ComponentNotFound;
            }
            if (cmpID < 0)
                return ErrorStatus.ComponentNotFound;

            TransferItemActivityDoc doc;
            if (Get("+", out doc))
            {
                // Existing assemblies are cleared so that the "+" activity is priced from this
                // component alone.
                doc.ItemAssemblies.RemoveAll();
            }
            else
            {
                doc = new TransferItemActivityDoc { Act = "+" };
                Add(doc);
            }

            // A direct yield of 1 ties the activity one-to-one to the component.
            var cmpAssyDoc = new TransferItemAssemblyDoc { CmpID = cmpID, DirectYield = 1 };
            doc.ItemAssemblies.Add(cmpAssyDoc);

            // Repricing runs only after the assembly is in place, so the new component is
            // included.
            doc.RepriceFromComponents(numUnitPriceDecPlaces);

            return ErrorStatus.Success;
        }

        public TransferItemActivityDoc FindActivityCreateIfNeeded(string act)
        {
            TransferItemActivityDoc doc;
            if (!Get(act, out doc))
            {
                doc = new TransferItemActivityDoc { Act = act };
                Add(doc);
            }
            return doc;
        }

        /// <summary>
        /// Creates the summary's activity if this container lacks it, then lets that activity load
        /// itself from the summary price.
        /// </summary>
        public ErrorStatus GetSumSingleAct(ProjectDoc projDoc, [NotNull] SumActivityDoc sumAct, ItemFlags flags)
        {
            var actCode = sumAct.Act;
            var doc = FindActivityCreateIfNeeded(actCode);
            return doc.GetFromSumPrice(projDoc, sumAct, flags);
        }

        #region IEnumerable members

        /// <summary>
        /// Hides the base enumerator so that foreach yields TransferItemActivityDoc objects through
        /// the same first/next walk.
        /// </summary>
        public new System.Collections.IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<TransferItemActivityDoc>(this);
        }

        #endregion

        /// <summary>
        /// Returns null when GetNthChild finds no child at that position, rather than throwing.
        /// </summary>
        public TransferItemActivityDoc this[int n]
        {
            get
            {
                var item = new TransferItemActivityDoc();
                if (GetNthChild(n, item))
                    return item;
                return null;
            }
        }
    }
}
