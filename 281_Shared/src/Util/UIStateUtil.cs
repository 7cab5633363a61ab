/*
 * Decides whether the client name and address fields of an estimate may be edited. Estimates whose
 * ProjectDoc info has IsAsgn false are always editable; assigned ones depend on which features the
 * estimate's Xm8 state reports available. EstimateDoc must be a ProjectDoc, since the as cast is
 * dereferenced at once.
 */
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Shared.Models;
using Shared.Managers;

namespace Shared.Util {
    public static class UIStateUtil {
        public static bool ClientNameModifiable(EstData estData) {
            IXm8State state = estData.Xm8State;
            if ( (estData.EstimateDoc as ProjectDoc).Info.IsAsgn 
                && ! state.IsAvailable( Core.Interface.ITables.AvailableEnum.FULL_CONTACT_INFO ) ) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true with zipEnabled true for unassigned estimates or unlocked address types;
        /// for a locked type on an assigned estimate, editing needs INSURED and the zip needs
        /// POL_DATA_OVERRIDE, checked separately.
        /// </summary>
        public static bool ClientAddressModifiable( EstData estData, string type, out bool zipEnabled ) {
            zipEnabled = true;
            IXm8State state = estData.Xm8State;

            if ( !( estData.EstimateDoc as ProjectDoc ).Info.IsAsgn ) {
                return true;
            }

            if ( !AddressDoc.isLockedAssignmentType( type )) {
                return true;
            }
            if ( !state.IsAvailable( Core.Interface.ITables.AvailableEnum.POL_DATA_OVERRIDE ) ) {
                zipEnabled = false;
            }

            return state.IsAvailable( Core.Interface.ITables.AvailableEnum.INSURED );
        }

        public static List<string> GetClientAddressModifiableList( EstData estData ) {
            List<string> allAddressTypes = AddressModel.AddressTypesTranslated;
            // Removal happens on this copy because removing from the list being enumerated would
            // throw; the zip flag is not used.
            List<string> editableTypes = new List<string>( allAddressTypes );
            
            bool zipEnabledDummy = false;

            foreach ( string addressType in allAddressTypes ) {
                if ( !ClientAddressModifiable( estData, addressType, out zipEnabledDummy ) ) {
                    editableTypes.Remove( addressType );
                }
            }
            return editableTypes;
        }
    }
}
