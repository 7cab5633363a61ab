/*
 * Supplies the fence material choices and the labor ID used with fence framing. The material list
 * is a property, not a field, so each read builds a new array. It picks one of two fixed lists
 * from HostSettings.IsGlobalProduct at the time of the call, so a caller that modifies the
 * returned array affects no other caller. Both lists begin with FRAMINGID_NONE at index 0, but
 * beyond that the same index names different materials: index 1 is FRAMINGID_FENBW in one list and
 * FRAMINGID_UK_FENCL12 in the other.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

#pragma warning disable SA1615 // Element return value should be documented.
namespace Sketch.Interface
{
    public static class FenceFramingEnums
    {
        /// <summary>
        /// An index only has meaning within the list for the current setting. The non-global list
        /// has 39 entries and the global one has 16, so an index chosen under one setting names a
        /// different material, or falls out of range, under the other. For example index 20 is
        /// FRAMINGID_FENPRS3 in the first list and past the end of the second.
        /// </summary>
        public static FRAME_MATERIAL_ID[] gblFRM_FENCE_MATERIAL
        {
            get
            {
                // The setting is read on every access rather than once, so two reads taken around
                // a change of HostSettings.IsGlobalProduct can return lists of different lengths.
                if (!HostSettings.IsGlobalProduct)
                {
                    // Variants sit next to their base ID: FRAMINGID_FENBW at index 1 is followed
                    // by FRAMINGID_FENBW_GT at index 2, and each FENWDF size is followed by its T
                    // form.
                    return new FRAME_MATERIAL_ID[] {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE,                           // NONE
                    FRAME_MATERIAL_ID.FRAMINGID_FENBW,                          // FENBW,
                    FRAME_MATERIAL_ID.FRAMINGID_FENBW_GT,                       // FENBW_GT,
                    FRAME_MATERIAL_ID.FRAMINGID_FENBWIRE,                       // FENBWIRE,
                    FRAME_MATERIAL_ID.FRAMINGID_FENBWIRE_GT,                    // FENBWIRE_GT,
                    FRAME_MATERIAL_ID.FRAMINGID_FENCL3,                         // FENCL3                 
                    FRAME_MATERIAL_ID.FRAMINGID_FENCL4,                       // FENCL4,                
                    FRAME_MATERIAL_ID.FRAMINGID_FENCL5,                       // FENCL5,                
                    FRAME_MATERIAL_ID.FRAMINGID_FENCL6,                       // FENCL6,                
                    FRAME_MATERIAL_ID.FRAMINGID_FENCL7,                       // FENCL7,                
                    FRAME_MATERIAL_ID.FRAMINGID_FENCLV3,                        // FENCLV3                
                    FRAME_MATERIAL_ID.FRAMINGID_FENCLV4,                      // FENCLV4,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENCLV5,                      // FENCLV5,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENCLV6,                      // FENCLV6,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENMESH,                        // FENMESH                
                    FRAME_MATERIAL_ID.FRAMINGID_FENP,                           // FENP
                    FRAME_MATERIAL_ID.FRAMINGID_FENP_GT,                        // FENP_GT
                   FRAME_MATERIAL_ID.FRAMINGID_FENPRD2,                      // FENPRD2,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENPRD3,                      // FENPRD3,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENPRS2,                      // FENPRS2,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENPRS3,                      // FENPRS3,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENVNL4,                      // FENVNL4,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENVNL6,                      // FENVNL6,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDF4,                      // FENWDF4,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDF4T,                       // FENWDF4T               
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDF6,                      // FENWDF6,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDF6T,                       // FENWDF6T               
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDF8,                      // FENWDF8,               
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDF8T,                     // FENWDF8T,              
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDFB4_PLS,                   // FENWDFB4_PLS           
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDFB4T_PLS,                  // FENWDFB4T_PLS          
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDFB6_PLS,                   // FENWDFB6_PLS           
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDFB6T_PLS,                  // FENWDFB6T_PLS          
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB4,                    // FENWDFBB4,             
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB4T,                   // FENWDFBB4T,            
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB6,                    // FENWDFBB6,             
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB6T,                   // FENWDFBB6T,            
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB8,                    // FENWDFBB8,             
                    FRAME_MATERIAL_ID.FRAMINGID_FENWDFBB8T,                   // FENWDFBB8T             
                    };
                }

                // Within each family of this list the sizes run 12, 18, 9, so the order is not by
                // size; for example indices 1 to 3 are FENCL12, FENCL18 and FENCL9.
                return new FRAME_MATERIAL_ID[] {
                    FRAME_MATERIAL_ID.FRAMINGID_NONE,                           // NONE
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENCL12,                     // FRAMINGID_UK_FENCL12	
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENCL18,                     // FRAMINGID_UK_FENCL18	
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENCL9,                      // FRAMINGID_UK_FENCL9	
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENCLFR12,                   // FRAMINGID_UK_FENCLFR12
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENCLFR18,                   // FRAMINGID_UK_FENCLFR18
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENCLFR9,                    // FRAMINGID_UK_FENCLFR9
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFBB12,                  // FRAMINGID_UK_FENWDFBB12
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFBB18,                  // FRAMINGID_UK_FENWDFBB18
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFBB9,                   // FRAMINGID_UK_FENWDFBB9
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFCP12,                  // FRAMINGID_UK_FENWDFCP12
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFCP18,                  // FRAMINGID_UK_FENWDFCP18
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFCP9,                   // FRAMINGID_UK_FENWDFCP9
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFTP12,                  // FRAMINGID_UK_FENWDFTP12
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFTP18,                  // FRAMINGID_UK_FENWDFTP18
                    FRAME_MATERIAL_ID.FRAMINGID_UK_FENWDFTP9,                   // FRAMINGID_UK_FENWDFTP9
                    };
            }
        }

        /// <summary>
        /// This field is public, static and not read-only, so an assignment here changes the labor
        /// ID for every reader. It holds the same value as RailFramingExteriorEnums.FRAMING_LABOR,
        /// but the two fields do not follow each other once either is assigned.
        /// </summary>
        public static FRAME_MATERIAL_ID FENCE_FRAMING_LABOR = FRAME_MATERIAL_ID.FRAMINGID_RAIL_LABOR;
    }
}
