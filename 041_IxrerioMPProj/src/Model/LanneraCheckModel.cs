namespace Ixrerio.MP.Proj.Model
{
    using System.Collections.Generic;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjDoc;

    /// <summary>Model for the LANNERA usage check and error report window</summary>
    public class LanneraCheckModel : Core.Sys.IModel
    {
        /// <summary>Initializes a new instance of the <see cref="VM:LanneraCheckModel"/> class.</summary>
        /// <param name="estData">The estimate data of the current estimate.</param>
        public LanneraCheckModel(EstData estData)
        {
            this.EstData = estData;
            this.InitExceptions();
            this.InitLanneraItems();
        }

        /// <summary>List of item code exceptions which do not have to use ITELS</summary>
        private List<string> _exceptions;

        /// <summary>
        /// Gets list of all unique ITELs in summary page, mapped to if they use
        /// the LANNERA or not.
        /// </summary>
        public Dictionary<string, LanneraItem> LanneraItems { get; private set; }

        /// <summary>Gets the estimate data of the current IXRERIO/Proj estimate.</summary>
        public EstData EstData { get; private set; }

        /// <summary>Initializes the list of exceptions.</summary>
        private void InitExceptions()
        {
            // Item codes listed here are left out of the LANNERA check entirely.
            this._exceptions = new List<string>() { "FCCAVRS" };
        }

        /// <summary>Initializes the LANNERA item list</summary>
        private void InitLanneraItems()
        {
            this.LanneraItems = new Dictionary<string, LanneraItem>();

            SumItemsDoc sumItemsDoc = this.EstData.SumItems;

            // get all unique ITELs on the summary page
            foreach (SumItemDoc sumItem in sumItemsDoc)
            {
                // only use non-component items
                if (sumItem.FromComponent == false)
                {
                    // only use add, alt, or markup items
                    if (sumItem.Act == "+" || sumItem.Act == "&" || sumItem.Act == "M")
                    {
                        // check that this item code is not an exception so it does not have to use an LANNERA
                        if (this._exceptions.Contains(Core.Data.Item.BuildCode(sumItem.Cat, sumItem.Sel)) == false)
                        {
                            LANNERAItemSampleType sampleType = default(LANNERAItemSampleType);

                            // get the LANNERA sample type
                            if (this.EstData.GetLanneraItemSampleType(out sampleType, sumItem.SketchClass, sumItem.SketchGroup) == true)
                            {
                                // valid LANNERA sample type
                                bool usingLannera = sumItem.LanneraID > 0;
                                string sampleTypeDesc = CustomItemDoc.GetSampleTypeDesc(sampleType);

                                LanneraItem item;

                                // CONSOLIDATION: take result of using lannera across all items using
                                // that sampletype... this means (LANNERA + LANNERA + NoLANNERA)
                                // would result in NoLANNERA
                                if (this.LanneraItems.ContainsKey(sampleTypeDesc) == true)
                                {
                                    // The AND means one item without an LANNERA marks its whole
                                    // sample type as not using one; for example true, true, false
                                    // gives false.
                                    this.LanneraItems[sampleTypeDesc].UsingLannera &= usingLannera;
                                }
                                else
                                {
                                    // get it has a legit LANNERA reason
                                    LANNERAType lanneraType = default(LANNERAType);
                                    // The reason is taken only from the first item of each sample
                                    // type, and it falls back to the enum default when no LANNERA
                                    // type is found.
                                    LANNERAReasonEnum reason = (this.EstData.Info.LANNERATypes.Get(sampleType, out lanneraType) == true) ? lanneraType.LANNERAReason : default(LANNERAReasonEnum);

                                    // add to the collection
                                    item = new LanneraItem()
                                    {
                                        SampleType = sampleType,
                                        UsingLannera = usingLannera,
                                        Reason = reason
                                    };

                                    this.LanneraItems.Add(sampleTypeDesc, item);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>Very small model for the LANNERA-Sample Type tuple</summary>
    public class LanneraItem
    {
        /// <summary>sample type</summary>
        public LANNERAItemSampleType SampleType;

        /// <summary>is this sample type using an LANNERA?</summary>
        public bool UsingLannera;

        /// <summary>Used if not using LANNERA (so we can check in export)</summary>
        public LANNERAReasonEnum Reason;
    }
}
