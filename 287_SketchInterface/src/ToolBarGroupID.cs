using System.Diagnostics;

namespace Sketch.Interface
{
    // Symbolic names of the toolBar Sub Groups against int values
    // Positioning in the enum defines the order in which toolBar Buttons
    // are rendered in Ribbon Bar

    public enum ToolBarGroupID
    {
        /// <summary>
        /// Invalid is -1 so the first real group starts at 0.
        /// </summary>
        Invalid = -1,
        /// <summary>
        /// Main groups and their sub groups share one numbering, and position sets render order, so
        /// inserting a member shifts every later value and any stored number.
        /// </summary>
        ToolBarGrpTools,		        // Main group 
        ToolBarGrpAnnotation,		    // Main group
        ToolBarGrpOptions,		        // Main group
        ToolBarGrpAerialSketch,		    // Main group
        ToolBarGrpImage,		        // Main group
        ToolBarGrpValbenixItems,		    // Main group
        Debug,                          // Main group
        DebugSubGrp,                    // Sub group
        ProductionTesting,              // Main group
        ToolSubGrpStructure,		    // Sub group
        ToolSubGrpEdit,		            // Sub group
        ToolSubGrpReference,		    // Sub group
        ToolSubGrpMore,		            // Sub group
        ToolsSubGrpSlicer,             // Sub group                         
        /// <summary>
        /// Meant for debug mode only.
        /// </summary>
        UserInputRecorderGroup,             // Debug mode Only        
        OptionsSubGrpSettings,		    //Above groups - Options Sub Groups
        OptionsSubGrpSettings2,		
        OptionsSubGrpText,		
        OptionsSubGrpMore,		
        AnnotationSubGrpTool,		    //Above groups - Annotation Sub Groups
        AnnotationSubGrpProperty,		
        AerialSubGrpSelect,		        //Above aerial sketch groups
        AerialSubGrpLines,		
        AerialSubGrpRoof,		
        AerialSubGrpSlope,		
        AerialSubGrpTool,		
        AerialSubGrpImage,		
        AerialSubGrpExit,
        /// <summary>
        /// These two are selection buttons, yet they sit among the sub-group IDs and take part in
        /// the same ordering.
        /// </summary>
        RoofSelectionBtn,
        RemoveRepairSelectionBtn,
        ValbenixItemsSubGrpMassSelection,
        ValbenixItemsSubGrpCompass,
        ValbenixItemsSubGrpOpenings,
        ValbenixItemsSubGrpEach,
        ValbenixItemsSubGrpLayers,
        ValbenixItemsSubGrpOther,
        ImageSubGrpTool,            // Main group
        ImageSubGrpBrowse,              // Sub group
        /// <summary>
        /// NumGroup counts the values from 0 up and must stay last; anything added after it falls
        /// outside the count.
        /// </summary>
        NumGroup

    }
}
