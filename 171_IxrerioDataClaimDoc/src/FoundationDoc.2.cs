/*
 * Groups the four kinds of foundation data (other, piers, piles and walls) under one FOUNDATION
 * element. Each kind is a child document that is created on first access and cached in a field.
 * DestroySubElements clears those fields so the getters rebuild them. The explicit interface
 * members return the same cached children typed as interfaces.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.ClaimDoc;

namespace Ixrerio.Data.ClaimDoc
{
    public partial class FoundationDoc: XactDoc, IFoundationDoc
    {
        static FoundationDoc() {
            TAG_NAME = XMLTagStrings.GetTag("FOUNDATION");

            ATTR_DESC = XMLTagStrings.GetTag("desc");
        }

        public FoundationDoc(XactDoc parent): base(parent, TAG_NAME) { }

        /// <summary>
        /// Drops all four cached children. The getters rebuild each one on its next access, because
        /// each getter checks for null.
        /// </summary>
        protected override void DestroySubElements() {
            _otherDoc = null;
            _piersDoc = null;
            _pilesDoc = null;
            _wallsDoc = null;
        }

        /// <summary>
        /// These interface members forward to the public lazy getters, so both routes share one
        /// child instance.
        /// </summary>
        IFoundationOtherDoc IFoundationDoc.Other { get { return Other; } }
        IFoundationPiersDoc IFoundationDoc.Piers { get { return Piers; } }
        IFoundationPilesDoc IFoundationDoc.Piles { get { return Piles; } }
        IFoundationWallsDoc IFoundationDoc.Walls { get { return Walls; } }
        
        public FoundationOtherDoc Other {
            get { 
                if (_otherDoc == null) _otherDoc = new FoundationOtherDoc(this); 
                return _otherDoc; 
            }
        }

        public FoundationPiersDoc Piers { 
            get { 
                if (_piersDoc == null) _piersDoc = new FoundationPiersDoc(this); 
                return _piersDoc; 
            }
        }

        public FoundationPilesDoc Piles { 
            get { 
                if (_pilesDoc == null) _pilesDoc = new FoundationPilesDoc(this); 
                return _pilesDoc; 
            }
        }

        public FoundationWallsDoc Walls { 
            get { 
                if (_wallsDoc == null) _wallsDoc = new FoundationWallsDoc(this); 
                return _wallsDoc; 
            }
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
