/*
 * Wraps an item-assembly element that links an activity to one component, by CmpID, and optionally
 * one supporting event, by SptID, with a direct yield. Field access goes through a lazily fetched
 * TransferItemAssemblyCache. Component and SuppEvent resolve the stored IDs with GetDocFromID.
 * Their setters register the doc in the owning TransferContainerDoc, reached through CustomData,
 * and store the returned ID, or -1 for null. The pricing methods combine component base, labor
 * markup and labor burden with direct yield and supporting-event rate through
 * Calculate.AsmPricePerUnit, adding markup and burden only for labor divisions "L" and "H" when
 * the customer is not a homeowner.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.Transfer
{
    [ClassCertified(NoMonetaryCalculations = false)]
    public partial class TransferItemAssemblyDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ITEM_ASM");
        /// <summary>
        /// Null until the first Cache access, and reset to null by DestroySubElements.
        /// </summary>
        private TransferItemAssemblyCache _cache;

        #region ctors
        public TransferItemAssemblyDoc()
            : base(TAG_ID)
        { }

        internal TransferItemAssemblyDoc(TransferItemAssemblyDoc peer)
            : base(peer)
        { }

        internal TransferItemAssemblyDoc(XactDoc parent)
            : base(parent, TAG_ID)
        { }
        #endregion ctors

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Dropping the cache makes the next access fetch it again.
        /// </summary>
        protected override void DestroySubElements()
        {
            _cache = null;
        }
        /// <summary>
        /// Reuses the cache already attached to the element when there is one, otherwise makes a
        /// new one. The cast assumes any attached cache is of this type.
        /// </summary>
        private TransferItemAssemblyCache Cache
        {
            get
            {
                if (_cache == null)
                {
                    ElementCache ec = ElementCache;
                    if (ec == null)
                        ec = new TransferItemAssemblyCache(this);
                    _cache = (TransferItemAssemblyCache)ec;
                }
                return _cache;
            }
        }

        /// <summary>
        /// Builds a new container, item activity and assembly chain, so the returned assembly sits
        /// under an activity inside a container instead of standing alone.
        /// </summary>
        public static TransferItemAssemblyDoc Create()
        {
            var containerDoc = new TransferContainerDoc();
            var itemDoc = containerDoc.Item;
            var itemActDoc = new TransferItemActivityDoc();
            itemDoc.ItemActivities.Add(itemActDoc);
            var cmpAssyDoc = new TransferItemAssemblyDoc();
            itemActDoc.ItemAssemblies.Add(cmpAssyDoc);
            return cmpAssyDoc;
        }

        public int CmpID
        {
            get { return Cache.CmpID; }
            set { Cache.CmpID = value; }
        }

        public int SptID
        {
            get { return Cache.SptID; }
            set { Cache.SptID = value; }
        }

        public double DirectYield
        {
            get { return Cache.DirectYield; }
            set { Cache.DirectYield = value; }
        }

        public bool NotUsed
        {
            get { return Cache.NotUsed; }
            set
            {
                Cache.NotUsed = value;
            }
        }

        public bool Inherited
        {
            get { return Cache.Inherited; }
            set { Cache.Inherited = value; }
        }

        /// <summary>
        /// Looks the component up by its ID string and picks the typed doc from the found element's
        /// tag. Returns null if the ID is not found or the tag is not material, labor or equipment.
        /// </summary>
        public TransferComponentDoc Component
        {
            get
            {
                var cmpDoc = new XactDoc();
                if (!GetDocFromID(CmpID.ToString(), cmpDoc))
                    return null;

                XMLTag id = cmpDoc.DocTag;
                if (id == TransferMaterialComponentDoc.TAG_ID)
                {
                    var cmp = new TransferMaterialComponentDoc();
                    cmp.CloneReferenceFrom(cmpDoc);
                    return cmp;
                }
                
                if (id == TransferLaborComponentDoc.TAG_ID)
                {
                    var cmp = new TransferLaborComponentDoc();
                    cmp.CloneReferenceFrom(cmpDoc);
                    return cmp;
                }

                if (id == TransferEquipmentComponentDoc.TAG_ID)
                {
                    var cmp = new TransferEquipmentComponentDoc();
                    cmp.CloneReferenceFrom(cmpDoc);
                    return cmp;
                }
                return null;
            }
            // Null stores -1. Otherwise the component is added to the owning container and its
            // returned ID is stored.
            set
            {
                if (value == null)
                {
                    CmpID = -1;
                    return;
                }
                var containerDoc = (TransferContainerDoc)CustomData;
                CmpID = containerDoc.Components.AddTransferComponent(value);
            }
        }
        public TransferSupportingEventDoc SuppEvent
        {
            get
            {
                var suppEvtDoc = new TransferSupportingEventDoc();
                if (GetDocFromID(SptID.ToString(), suppEvtDoc))
                    return suppEvtDoc;
                //else
                return null;
            }
            set
            {
                if (value == null)
                {
                    SptID = -1;
                    return;
                }
                var containerDoc = (TransferContainerDoc)CustomData;
                SptID = containerDoc.SupportingEvents.AddTransferSupportingEvent(value);
            }
        }

        /// <summary>
        /// AddConnectedData runs after base.Assign so that the component and event are
        /// re-registered in this container.
        /// </summary>
        public void Assign(TransferItemAssemblyDoc peer)
        {
            base.Assign(peer);
            AddConnectedData(peer);
        }

        /// <summary>
        /// The peer's IDs refer to the peer's container, so its component and supporting event are
        /// copied into this container and the IDs are replaced by the ones returned here.
        /// </summary>
        internal void AddConnectedData(TransferItemAssemblyDoc peer)
        {
            var containerDoc = (TransferContainerDoc)CustomData;
            var theirCmp = peer.Component;
            CmpID = containerDoc.Components.AddFromOtherContainer(theirCmp);

            var theirSuppEvt = peer.SuppEvent;
            SptID = containerDoc.SupportingEvents.AddFromOtherContainer(theirSuppEvt);
        }

        /// <summary>
        /// Clones the whole activity found two levels up and returns the assembly in the copy. If
        /// the copy has more than one assembly, they are all removed and only a copy of this
        /// assembly is added. For example, an activity with three assemblies gives a copy holding
        /// one. With a single assembly, that one is returned.
        /// </summary>
        public TransferItemAssemblyDoc Clone()
        {
            var parentDoc = new XactDoc();
            GetParent(parentDoc, 2);
            var transferItemActivityDoc  = new TransferItemActivityDoc();
            transferItemActivityDoc.CloneReferenceFrom(parentDoc);
            var dupDoc = transferItemActivityDoc.Clone();
            if (dupDoc.ItemAssemblies.Count > 1)
            {
                dupDoc.ItemAssemblies.RemoveAll();
                TransferItemAssemblyDoc assyDoc = new TransferItemAssemblyDoc(this);
                dupDoc.ItemAssemblies.Add(assyDoc);
                return assyDoc;
            }
            //else
            TransferItemAssemblyDoc doc;
            dupDoc.ItemAssemblies.GetFirst(out doc);
            return doc;
        }

        /// <summary>
        /// With SuppEvts set the comparison is strict: yield, component presence, division, code,
        /// event code, description and rate, and for labor the RSR and new-construction values,
        /// each return Assemblies on a difference. Without SuppEvts, only component presence and
        /// division are checked, and a division change returns Components. For example, "M" against
        /// "E" without SuppEvts gives Components.
        /// </summary>
        public ItemFlags Match(TransferItemAssemblyDoc peer, ItemFlags flags)
        {
            if (((flags & ItemFlags.SuppEvts) > 0) && (SysMath.CompareDoubles(DirectYield, peer.DirectYield) != 0))
                return ItemFlags.Assemblies;

            var myCmp = Component;
            var peerCmp = peer.Component;
            // Stays empty when there is no component, which skips the labor-only event checks
            // below.
            var myDiv = "";
            if ((myCmp == null) != (peerCmp == null))
                return ItemFlags.Assemblies;
            if (myCmp != null)
            {
                myDiv = myCmp.Div;
                if (myDiv != peerCmp.Div)
                {
                    if (((flags & ItemFlags.SuppEvts) > 0))
                        return ItemFlags.Assemblies;
                    return ItemFlags.Components;
                }
                if (((flags & ItemFlags.SuppEvts) > 0) && (myCmp.Code != peerCmp.Code))
                    return ItemFlags.Assemblies;
            }

            if ((flags & ItemFlags.SuppEvts) > 0)
            {
                var mySptEvt = SuppEvent;
                var peerSptEvt = peer.SuppEvent;
                if ((mySptEvt == null) != (peerSptEvt == null))
                    return ItemFlags.Assemblies;
                if (mySptEvt != null)
                {
                    if (mySptEvt.Code.CompareTo(peerSptEvt.Code) != 0
                        || mySptEvt.Desc.CompareTo(peerSptEvt.Desc) != 0
                        || SysMath.CompareDoubles(mySptEvt.Rate, peerSptEvt.Rate) != 0)
                    {
                        return ItemFlags.Assemblies;
                    }
                    if ((myDiv == "L") || (myDiv == "H"))
                    {
                        if (mySptEvt.RSRBreakoutDesc != peerSptEvt.RSRBreakoutDesc
                            || SysMath.CompareDoubles(mySptEvt.RSRBreakoutRate, peerSptEvt.RSRBreakoutRate) != 0
                            || mySptEvt.NewConstructionDesc != peerSptEvt.NewConstructionDesc
                            || SysMath.CompareDoubles(mySptEvt.NewConstructionRate, peerSptEvt.NewConstructionRate) != 0)
                        {
                            return ItemFlags.Assemblies;
                        }
                    }
                }
            }
            // With PriceDetails, the final answer comes from the component-level comparison.
            if ((flags & ItemFlags.PriceDetails) > 0 && myCmp != null)
            {
                bool joMatch;
                return myCmp.Match(peerCmp, flags, out joMatch);
            }

            return ItemFlags.MatchOK;
        }

        /// <summary>
        /// Labor burden per unit of the item, converted with the direct yield and the event rate.
        /// It differs from ComputeLabBurUnrounded only in passing true rather than false as the
        /// fourth argument to AsmPricePerUnit.
        /// </summary>
        public double ComputeLabBur()
        {
            var cmp = Component;
            var laborCmp = new TransferLaborComponentDoc();
            laborCmp.CloneReferenceFrom(cmp);
            var labBur = TransferComponentDoc.ComputeLabBur(laborCmp);
            var sptrt = GetSptRate(cmp);
            var labBurPerUnit = Calculate.AsmPricePerUnit(labBur, DirectYield, sptrt, true, true);
            return labBurPerUnit;

        }

        internal double ComputeLabBurUnrounded()
        {
            var cmp = Component;
            var laborCmp = new TransferLaborComponentDoc();
            laborCmp.CloneReferenceFrom(cmp);
            var labBur = TransferComponentDoc.ComputeLabBur(laborCmp);
            var sptrt = GetSptRate(cmp);
            var labBurPerUnit = Calculate.AsmPricePerUnit(labBur, DirectYield, sptrt, false, true);
            return labBurPerUnit;
        }

        /// <remarks>Use of this method is certified if and only if PriceList used as input parameters are WorkingCopies</remarks>
        public double ComputeLabBur(PriceList pl)
        {
            var laborCmp = new TransferLaborComponentDoc();
            laborCmp.CloneReferenceFrom(Component);
            return ComputeLabBur(DirectYield, laborCmp, SuppEvent, pl);
        }

        [MethodCertified(Review = MethodReview.TR2332)]
        public double ComputePricePerUnit(PriceList pl, bool isHomeowner)
        {
            TransferComponentDoc cmp = Component;
            double sptRate = GetSptRate(cmp); 

            double pricePerUnit;
            double fieldMaterial = cmp.Base;
            if (cmp.Div == "L" || cmp.Div == "H")
            {
                pricePerUnit = Calculate.AsmPricePerUnit(fieldMaterial, DirectYield, sptRate, true, true);

                if (!isHomeowner)
                {
                    var laborCmp = new TransferLaborComponentDoc();
                    laborCmp.CloneReferenceFrom(Component);

                    double sg = laborCmp.Markup;
                    pricePerUnit += Calculate.AsmPricePerUnit(sg, DirectYield, sptRate, true, true);

                    double roundedUnitLabBur = SysMath.Round(TransferComponentDoc.ComputeLabBur(laborCmp, pl), 2);
                    pricePerUnit += Calculate.AsmPricePerUnit(roundedUnitLabBur, DirectYield, sptRate, true, true);
                }
            }
            else 
            {
                pricePerUnit = Calculate.AsmPricePerUnit(fieldMaterial, DirectYield, sptRate, true, false);
            }

            return pricePerUnit;
        }


        [MethodCertified(Review = MethodReview.TR2332)]
        public double ComputeUnitPrice(PriceList pl, bool isHomeowner)
        {
            TransferComponentDoc cmp = Component;
            GetSptRate(cmp);

            double unitPrice = cmp.Base;

            if (cmp.Div == "L" || cmp.Div == "H")
            {
                if (!isHomeowner)
                {
                    var laborCmp = new TransferLaborComponentDoc();
                    laborCmp.CloneReferenceFrom(Component);

                    double sg = laborCmp.Markup;
                    unitPrice += sg;

                    double roundedUnitLabBur = SysMath.Round(TransferComponentDoc.ComputeLabBur(laborCmp, pl), 2);
                    unitPrice += roundedUnitLabBur;
                }
            }

            return unitPrice;
        }

        [MethodCertified(Review = MethodReview.TR2332)]
        public double ComputePricePerUnit(bool isHomeowner)
        {
            var cmp = Component;
            double sptRate = GetSptRate(cmp);

            double pricePerUnit;
            double fieldMaterial = Component.Base;
            if (cmp.Div == "L" || cmp.Div == "H")
            {
                pricePerUnit = Calculate.AsmPricePerUnit(fieldMaterial, DirectYield, sptRate, true, true);

                if (!isHomeowner)
                {
                    var laborCmp = new TransferLaborComponentDoc();
                    laborCmp.CloneReferenceFrom(Component);

                    double sg = laborCmp.Markup;
                    pricePerUnit += Calculate.AsmPricePerUnit(sg, DirectYield, sptRate, true, true);

                    double roundedUnitLabBur = SysMath.Round(TransferComponentDoc.ComputeLabBur(laborCmp), 2);
                    pricePerUnit += Calculate.AsmPricePerUnit(roundedUnitLabBur, DirectYield, sptRate, true, true);
                }
            }
            else
            {
                pricePerUnit = Calculate.AsmPricePerUnit(fieldMaterial, DirectYield, sptRate, true, false);
            }

            return pricePerUnit;
        }

        [MethodCertified(Review = MethodReview.TR2332)]
        public double ComputeUnitPrice(bool isHomeowner)
        {
            var cmp = Component;
            GetSptRate(cmp);

            double unitPrice = Component.Base;

            if (cmp.Div == "L" || cmp.Div == "H")
            {
                if (!isHomeowner)
                {
                    var laborCmp = new TransferLaborComponentDoc();
                    laborCmp.CloneReferenceFrom(Component);

                    double sg = laborCmp.Markup;
                    unitPrice += sg;

                    double roundedUnitLabBur = SysMath.Round(TransferComponentDoc.ComputeLabBur(laborCmp), 2);
                    unitPrice += roundedUnitLabBur;
                }
            }

            return unitPrice;
        }

        /// <summary>
        /// The rate is 0 when no supporting event is attached.
        /// </summary>
        public double ComputeYield()
        {
            var sptRate = GetSptRate();
            return Calculate.Yield(DirectYield, sptRate);
        }

        /// <summary>
        /// The event is dereferenced here, so this overload needs a non-null spt, unlike the
        /// price-list overload below.
        /// </summary>
        public static double ComputeLabBur(double directYield, TransferLaborComponentDoc cmp, TransferSupportingEventDoc spt)
        {
            var labBur = TransferComponentDoc.ComputeLabBur(cmp);
            var sptRate = spt.GetRate(cmp);
            var labBurPerUnit = Calculate.AsmPricePerUnit(labBur, directYield, sptRate, true, true);
            return labBurPerUnit;
        }

        public static double ComputeLabBur(double directYield, TransferLaborComponentDoc cmp, TransferSupportingEventDoc spt, PriceList pl)
        {
            var labBur = TransferComponentDoc.ComputeLabBur(cmp, pl);
            double sptRate;
            if (spt == null)
                sptRate = 0;
            else
                sptRate = spt.GetRate(cmp);

            var labBurPerUnit = Calculate.AsmPricePerUnit(labBur, directYield, sptRate, true, true);
            return labBurPerUnit;
        }

        /// <summary>
        /// Component quantity for a line-item quantity, derived from direct yield and the
        /// supporting-event rate.
        /// </summary>
        public double GetQty(double lineItemQty)
        {
            return Calculate.CmpQty(lineItemQty, DirectYield, GetSptRate());
        }

        /// <summary>
        /// The rate depends on the component, and it is 0 when no event is attached.
        /// </summary>
        public double GetSptRate()
        {
            var sptEvt = SuppEvent;
            if (sptEvt != null)
                return sptEvt.GetRate(Component);

            return 0;
        }

        /// <summary>
        /// Takes a component the caller already holds, because each read of Component performs a
        /// new lookup.
        /// </summary>
        public double GetSptRate(TransferComponentDoc component)
        {
            var sptEvt = SuppEvent;
            if (sptEvt != null)
                return sptEvt.GetRate(component);

            return 0;
        }

        /// <summary>
        /// Returns an empty string when no supporting event is attached.
        /// </summary>
        public string GetSptCode()
        {
            var sptEvt = SuppEvent;
            if (sptEvt != null)
                return sptEvt.Code;

            return "";
        }

        /// <summary>
        /// The description depends on the component, and it is empty when no event is attached.
        /// </summary>
        public string GetSptDesc()
        {
            var sptEvt = SuppEvent;
            if (sptEvt != null)
                return sptEvt.GetDesc(Component);

            return "";
        }
    }
}
