/*
 * Copies one supporting event document into a read-only model with its code, description, rate and
 * a one-letter division code. The constructor picks the source by the document's runtime type.
 * Labor documents use the rate and description variant for the efficiency type, material documents
 * set DivTypeCode to "M", and any other document gets "E".
 */
using System;
using Ixrerio.Data.PLDoc;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
    public class SupportingEventModel : IModel
    {
        public string SupportEvent { get; set; }

        public double Rate { get; set; }

        public string Description { get; set; }

        public bool ReadOnly { get; private set; }

        internal IXm8State Xm8State { get; private set; }

        internal String DivTypeCode { get; private set; }

        public SupportingEventModel(SupportingEventDoc sptDoc, LaborEfficienciesType labEff, IXm8State xm8State)
        {            
            Xm8State = xm8State;
            // "L" is the starting value, so labor documents, which return from inside the switch,
            // keep it.
            DivTypeCode = "L";
            ReadOnly = true;

            // Labor documents return early, with their rate and description taken from the variant
            // that matches the efficiency type. Any value other than NewConstruction or
            // Restoration falls back to the total rate and description.
            if (sptDoc is LaborSupportingEventDoc)
            {
                LaborSupportingEventDoc sptCode = sptDoc as LaborSupportingEventDoc;

                SupportEvent = sptCode.Code;             

                switch (labEff)
                {
                    case LaborEfficienciesType.NewConstruction:
                        Rate = sptCode.Rate;
                        Description = sptCode.Desc;
                        return;

                    case LaborEfficienciesType.Restoration:
                        Rate = sptCode.RestRate;
                        Description = sptCode.RestDesc;
                        return;

                    default:
                        Rate = sptCode.TotalRate;
                        Description = sptCode.TotalDesc;
                        return;                    
                }
            }
            else if (sptDoc is MaterialSupportingEventDoc)
            {
                SupportEvent = sptDoc.Code;
                DivTypeCode ="M";
            }
            else
            {
                // A null sptDoc lands in this branch and throws NullReferenceException on
                // sptDoc.Code.
                SupportEvent = sptDoc.Code;
                DivTypeCode = "E";
            }
              
            // Only material and other non-labor documents reach these lines.
            Description = sptDoc.Desc;
            Rate = sptDoc.Rate;
        }
    }
}
