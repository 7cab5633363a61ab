namespace Sketch.Interface
{
    /// <summary>
    /// Codes for commands and notifications passed between parts of the sketching tool. Every
    /// member after SKETCH_MESSAGE_START has no explicit value, so each one is one more than the
    /// member above it. Inserting, removing or reordering a member renumbers every member below it.
    /// Any stored or exchanged numeric value then points to a different command. New members are
    /// safest added just above SKE_MAX.
    /// </summary>
    public enum MESSAGE_ID
    {
        /// <summary>
        /// The base value places all plug-in codes in one block starting at 60000. SKE_SELECT is
        /// therefore 60001, SKE_SELECT_UNDERLAY 60002 and SKE_HAND 60003. Changing this base shifts
        /// every implicit code by the same amount.
        /// </summary>
        SKETCH_MESSAGE_START = 60000, // Start of the Plug-in messages

        // *************************************************************************
        // Selection tools
        // *************************************************************************
        SKE_SELECT, // Point tool
        SKE_SELECT_UNDERLAY, // Underlay Controls->Select Stuff
        SKE_HAND, // Pan (the hand tool)

        // *************************************************************************
        // Viewing
        // *************************************************************************
        SKE_ZOOM_IN, // Zoom In
        SKE_ZOOM_OUT, // Zoom Out
        SKE_ZOOM_SEL, // Zoom Window
        SKE_ZOOM_EXTENTS, // Zoom Extents
        SKE_ZOOM_TYPES, // Zoom To Types
        SKE_ZOOM, // View->Zoom menu
        SKE_ZOOM_MENU, // Zoom menu (not the one under 'View')
        SKE_ROOM, // Start SKETCHROOMMODE and add room
        SKE_EXTERIORSURFACE,
        SKE_WALL, // Also has Level Functionality
        SKE_SECTOR, // Damage  SKETCHSECTORMODE
        SKE_STAIRS,
        SKE_ROOF,
        SKE_BREAK, // Wall break
        SKE_ADD_VERTEX, // Add Vertex to the sketch
        SKE_ELEVATION_VIEW, // Set the current level/view to be in elevation
        SKE_MISSING_WALL,
        SKE_PHOTO, // Work On Photos
        SKE_ARC,
        SKE_REFRESH,
        SKE_LINE,
        SKE_ARROW,
        SKE_RECT,
        SKE_ELLIPSE,
        SKE_FREE_FORM,
        SKE_FILL, // Fill IN an object (display toggle)
        SKE_TEXT,
        SKE_COMBINE_ROOMS, // Combine two rooms (sharing the same subroom)
        SKE_SEPARATE_ROOMS, // Separate two rooms (sharing the same subroom)
        SKE_FLIP_HORIZ,
        SKE_FLIP_VERT,
        SKE_MEASUREMENT_MODE, // Select Measurements From the menu?
        SKE_ROTATE,
        /// <summary>
        /// A separate code from SKE_ROTATE, so a rotate request from outside the window message
        /// handler can be told apart from one inside it.
        /// </summary>
        SKE_DUMMY_ROTATE, // To handle ROTATING when invoked outside of the SKETCHWND_MSG_HANDLER
        SKE_MAKE_GRP,
        SKE_CUT,
        SKE_COPY,
        SKE_PASTE,
        SKE_DELETE,
        SKE_SHOW_GRID, // Show grid display toggle
        SKE_SHOW_GRID_3D,
        /// <summary>
        /// Each selective-view category is a parent code followed by its show, outline and hide
        /// codes, in that order. Code that steps from a parent to a child by offset depends on
        /// keeping each group of four together and ordered.
        /// </summary>
        SKE_SELECTIVE_VIEW, // Selective View
        SKE_SELECTIVE_VIEW_ROOFS, // Selective View Roofs
        SKE_SELECTIVE_VIEW_ROOFS_SHOW, // Selective View Roofs Show
        SKE_SELECTIVE_VIEW_ROOFS_OUTLINE, // Selective View Roofs Outline
        SKE_SELECTIVE_VIEW_ROOFS_HIDE, // Selective View Roofs Hide
        SKE_SELECTIVE_VIEW_ROOMS, // Selective View Rooms
        SKE_SELECTIVE_VIEW_ROOMS_SHOW, // Selective View Rooms Show
        SKE_SELECTIVE_VIEW_ROOMS_OUTLINE, // Selective View Rooms Outline
        SKE_SELECTIVE_VIEW_ROOMS_HIDE, // Selective View Rooms Hide
        SKE_SELECTIVE_VIEW_EXTERIORSURFACES, // Selective View ExteriorSurfaces
        SKE_SELECTIVE_VIEW_EXTERIORSURFACES_SHOW, // Selective View ExteriorSurfaces Show
        SKE_SELECTIVE_VIEW_EXTERIORSURFACES_OUTLINE, // Selective View ExteriorSurfaces Outline
        SKE_SELECTIVE_VIEW_EXTERIORSURFACES_HIDE, // Selective View ExteriorSurfaces Hide
        SKE_SELECTIVE_VIEW_AREAS, // Selective View Areas
        SKE_SELECTIVE_VIEW_AREAS_SHOW, // Selective View Areas Show
        SKE_SELECTIVE_VIEW_AREAS_OUTLINE, // Selective View Areas Outline
        SKE_SELECTIVE_VIEW_AREAS_HIDE, // Selective View Areas Hide
        SKE_SELECTIVE_VIEW_TREES, // Selective View Trees
        SKE_SELECTIVE_VIEW_TREES_SHOW, // Selective View Trees Show
        SKE_SELECTIVE_VIEW_TREES_OUTLINE, // Selective View Trees Outline
        SKE_SELECTIVE_VIEW_TREES_HIDE, // Selective View Trees Hide
        SKE_SNAP_TO_GRID, // Snap to grid display toggle
        SKE_UNDO, // Undo the last action
        SKE_REDO, // Re-do an undone action
        SKE_PLAN_VIEW, // Set the current level/view to be in plan mode
        SKE_CAMERA_VIEW, // Set the current level/view to be in camera mode
        SKE_STATIC_CAMERA_VIEW, // Set the current level/view to be in static camera mode
        SKE_DOORWAY, // Add doorway sketch object to a wall
        SKE_WINDOW, // Add windowway sketch object to a wall
        SKE_ORIENT, // Set north
        /// <summary>
        /// The three label modes are adjacent alternatives. Only one of them is expected to apply
        /// at a time.
        /// </summary>
        SKE_SUBLABEL_NAMES, // Show sub room labels as names
        SKE_SUBLABEL_NUMBERS, // Show sub room labels as numbers
        SKE_SUBLABEL_BOTH, // Show sub room labels as both
        SKE_SHOW_MSR, // Turn measurement display on and off
        SKE_HIDE_DIMENSION_LINES, // Turn the dimension lines off and on
        SKE_SHOW_IMPORTED_UNDERLAY, // Toggle the imported underlay display
        SKE_SHOW_UNDERLAY, //Toggle the underlay display
        SKE_SHOW_VALIDATION_ERRORS, // Turn validation error display on and off
        SKE_SHOW_ICE_WATER_BARRIER, // Toggle roof ice and water barrier boundary
        SKE_OUTLINE_ONLY, //  Level below only shows roof, roof wall, walls, corners and outlines
        SKE_ROOM_UNDER_FILTER, // Filter that shows section below only walls and outlines with area filled in, also deformat and clear all items of the below level.
        SKE_SHOW_TEXTURES_2D, // Only show textures in views and toggle on and off
        SKE_CEILING_SURFACES, //  Only show ceiling surfaces
        SKE_AUTO_UNDERLAY, // Show the Underlay for the specified Level
        SKE_ELEVATOR_SELECT, // Drag items to draw Elevator
        SKE_ELEVATOR_RESIZE, // Drag items to resize Elevator
        SKE_ELEVATION_RESIZE, // Drag items to resize Elevations
        /// <summary>
        /// The five face views are consecutive here. The four corner views are a separate run
        /// further down, after SKE_VIEW, so the two sets do not form one range.
        /// </summary>
        SKE_VIEW_FRONT,
        SKE_VIEW_BACK,
        SKE_VIEW_LEFT,
        SKE_VIEW_RIGHT,
        SKE_VIEW_TOP,
        SKE_VIEW_PIMODE_INIT,
        SKE_PLACEMENT_PTS,
        SKE_PLACEMENT_LINES,
        SKE_PLACEMENT_AREA,
        SKE_DEL_LEV, // Delete the current level
        SKE_VIEW_DETAIL, // Drop Down for viewing items, etc. (3d features too?)
        /// <summary>
        /// Normal, high and super detail are adjacent, ordered from least to most detail.
        /// </summary>
        SKE_NORMAL_DETAIL, // Normal Detail Mode
        SKE_HIGH_DETAIL, // High Detail Mode
        SKE_SUPER_DETAIL, // Super Detail Mode
        SKE_REF_OBJECT, // Reference Object Menu Item
        SKE_TEST_CODE, // Debugging code for any number of things!
        SKE_WOP_MISSING_WALL,
        SKE_WOP_DOORWAY,
        SKE_WOP_WINDOW,
        SKE_VIEW_LEVEL, // For the first curr view menu item
        SKE_UNDERLAY_LEVEL, // For the first underlay menu item
        SKE_SURFACE_TOGGLE, // For the multitool surface toggle
        SKE_WALK, // Start up walk-in mode (3-D)
        SKE_SHOW_OBJECT_LABELS, // For show object labels
        SKE_SYMBOL,
        SKE_SCOPE, // Add a library item that is flagged as invisible after placement and tie a scope structure to it.
        SKE_STUDY, // Change the current view to a study
        SKE_REF_POINT,
        /// <summary>
        /// The reference-point variants follow SKE_REF_POINT directly. The three vent subtypes
        /// follow their vent parent.
        /// </summary>
        SKE_REF_POINT_AC, // Same as ref point except for the library object placed is AC type.
        SKE_REF_POINT_VENT, // Same as ref point except for the library object placed is Vent type.
        SKE_REF_POINT_VENT_PIPEJACK, // Choose the pipejack subtype of vent
        SKE_REF_POINT_VENT_EXHAUST, // Choose the exhaust subtype of vent
        SKE_REF_POINT_VENT_ATTIC, // Choose the attic subtype of vent
        SKE_REF_POINT_SAT,
        SKE_REF_POINT_REF_TUBE,
        SKE_ZOOM_DEFAULT, // First sub-menu item for the zoom popup
        SKE_DISPLAY_ITEM_DEF, //Display item or line item def. submenu selections
        SKE_QUICK_EST, //For Turning On/Off Quick Estimate Mode
        SKE_SHOW_INVENTORY, //Show Inventory
        SKE_SHOW_ACTIVITIES, //Show Activities
        SKE_SHOW_LINE_ITEMS, //Show Line Items
        SKE_SHOW_ITEMS_IN_GROUP, //Show Items In Group
        SKE_SHOW_ANNOTATIONS, //Show Annotations
        SKE_NEXT_LEVEL, //Tell Sketch about the next level
        SKE_PREV_LEVEL, //Tell Sketch about the previous level
        SKE_SHOW_COMPASS, //Show Compass
        SKE_SHOW_ITEM_PROPS, //Show Item Properties Window
        SKE_CATALOG_PALETTE, // Show Catalog Palette
        SKE_CATALOG_FINE_TUNE, // Show Catalog Control
        SKE_POPS, // Place Point of Sale
        SKE_REF_LINE, // Add reference lines - for now, hip reference lines
        SKE_SHOW_FILTER, // Show Filter Window
        SKE_SNAP_LINE, // Snap Line
        SKE_SHOW_ROOF_ANNOTATION, // Show Roof Annotation
        SKE_OBJECT_BUILDER, // Show Object Builder
        /// <summary>
        /// This changes quantities and percentages for the whole selection in one step.
        /// </summary>
        SKE_DEMOLITION, // Set all quantities to 0, set all labor % to 0, Set removal and disposal % to 100, bring up override % window.
        SKE_DEBUG_REGRESS, // Just add some debugging code to this so we didnt have to add a new message for each item.
        SKE_DEBUG_IDS, // Show IDs in display
        SKE_DEBUG_VERT_POINTS, // Show Vertex Points in display
        SKE_DEBUG_POLYS, // Show Polygons in display
        SKE_MENU_DEBUG_VERTEX_SNAP,
        SKE_DEBUG_NORMALS, //Show Normals
        SKE_DEBUG_ATTACHED, //Show Attached Items
        SKE_SECTION_VIEW, // Need section editor
        SKE_SECTION_EDIT,
        SKE_DEBUG_LINE_ITEMS,
        SKE_COVERFLOOR_LAYDIRECTION, //Cover floor (laydirection able to change)
        SKE_SHOW_FLOORING_CUT_LINES, // Show the cut lines used for flooring layout.
        SKE_UPDATE_FLOORING, // Update current flooring
        /// <summary>
        /// The roof connection passes are listed as separate codes, one per connection category.
        /// </summary>
        SKE_ROOF2_INT_FLAGS, // Run through the roof interior and update all connections to valleys.
        SKE_ROOF2_VALLEY_FLAGS, // Run through the roof interior and update all valley connections to rake, eave, and hip/ridge.
        SKE_ROOF2_EXT_FLAGS, // Run through the exterior surfaces and update all roof connections to roof connections.
        SKE_ROOF2_SHR_FLAGS, // Run through the roof interior and update all silverhorizon roof connections.
        SKE_ROOF2_NONE_FLAGS, // Run through the roof interior and update all None listed roof connections.
        SKE_ROOF2_DRAW_ROOF_WALL_FLAG, // Draw a roof wall around the entire roof.
        SKE_SHOW_FRAMING, // Display framing - interior layer
        SKE_SHOW_FOOTINGS, // Display footings - interior layer
        SKE_SHOW_FLOORING, // Display flooring polygons - interior layer
        SKE_SHOW_FLOORING_OVERLAY, // Display flooring along with polygon overlay - interior layer
        SKE_FLOORING_CUT_PRINTOUT, // Print the selected objects flooring cuts. Applies to Room and Floor items.
        SKE_SHOW_FLOORING_CUT_PRINT_LINES, // Show the print lines used for flooring cutsheet generation.
        SKE_SHOW_ROOF_MSUR_LOCKS, // Show roof ridge and rake lines as a different color if the line is not movable.
        SKE_AUTO_ELE_PLACEMENT, // Show auto elevation placement line
        SKE_DEBUG_CULL_BACK, //Debug Culling Backface test.
        SKE_DEBUG_RECREATE, // Debug recreate of individual elements (face normals only right now)
        SKE_DORMER, // Dormer button
        SKE_BAY_ROOF, // Bay Roof button
        SKE_FAN_ROOF, // Fan Roof button
        SKE_IMPORT_UNDERLAY, // Import Underlay button
        SKE_DECK,
        /// <summary>
        /// The four auto-placement codes share one purpose comment but are separate codes for
        /// different item kinds.
        /// </summary>
        SKE_AUTO_PLACEMENT, // Used for Auto Placement
        SKE_AUTO_PLM_PLACEMENT, // Used for Auto Placement
        SKE_AUTO_INS_PLACEMENT, // Used for Auto Placement
        SKE_AUTO_HVAC_PLACEMENT, // Used for Auto Placement
        SKE_CALC_START, // Need to tell Scope to start a new calculation
        /// <summary>
        /// This also toggles areas already added, so sending it twice restores the earlier state.
        /// </summary>
        SKE_CALC_MODE, // Need to tell Scope about calc mode changes, this also toggles on and off areas weve already added
        SKE_ADD_ROOF, // Need to tell Scope to add one roof
        SKE_FENCE, // Fence Button
        SKE_RESET_ITEMS, // refresh items (development only)
        SKE_GATE, // Gate Button

        SKE_UPDATE_VIEW_BUTTONS, // 3D/2D, Plan Camera Toggle

        SKE_VIEW,
        /// <summary>
        /// Corner views that follow SKE_VIEW. Keep them apart from the face views above unless all
        /// later codes may shift.
        /// </summary>
        SKE_VIEW_FRONT_LEFT,
        SKE_VIEW_FRONT_RIGHT,
        SKE_VIEW_BACK_LEFT,
        SKE_VIEW_BACK_RIGHT,

        SKE_SCALE, //Scale (ctrl-Z for toggling)
        SKE_BEARING, // Pitch/Bearing submenu items
        SKE_SUBROOM_LABELING, //Need to tell Scope about the change
        SKE_LABEL_FONT, // Dummy code to put the font stuff on the menu
        SKE_MEASUREMENT_FONT, // Dummy code to put the measurement font stuff on the menu
        SKE_MEASUREMENT_ROUNDING, // Dummy code to put the measurement stuff on the menu
        SKE_ROOF_MEASUREMENT_ROUNDING,
        SKE_STAIRCASE_POLY_FLAGS,
        SKE_ROOF_SELECTION_BTN_PRESSED,
        SKE_VALBENIX_ITEMS, // ePlate Hover Box
        /// <summary>
        /// The enter and exit codes pair with SKE_VALBENIX_ITEMS as the mode's main code. The same
        /// enter/exit pattern is used for Skynet, correspondence and image modes.
        /// </summary>
        SKE_VALBENIX_ITEMS_ENTER, // entering Valbenix Item mode
        SKE_VALBENIX_ITEMS_EXIT, // exiting Valbenix Item mode
        SKE_VALBENIX_ITEMS_SHOW_DISABLED_QUESTIONS, // Toggle on/off local menu choice: showHiddenQuestions
        /// <summary>
        /// Highlighted and selected are separate states with separate codes. A highlight change
        /// does not imply a selection change.
        /// </summary>
        SKE_VALBENIX_ITEMS_HIGHLIGHTED, // ValbenixItems highlighted (NOT SELECTED) change
        SKE_VALBENIX_ITEMS_SELECTED, // tell Sketch certain ValbenixItems are now selected
        SKE_VALBENIX_ITEMS_ACTION_CHANGED, // action associated with an existing answer changed
        SKE_VALBENIX_ITEMS_ACTION_CONFLICT_ADD_SELECTION, // handle Action conflict by choose to ADD this ValbenixItem selection to Estimate
        SKE_VALBENIX_ITEMS_ACTION_CONFLICT_IGNORE, // handle Action conflict by choose to forget/ignore this ValbenixItem selection
        SKE_VALBENIX_ITEMS_ACTIONS_ITEMS_TOGGLE, // show/hide Valbenix Estimate Action List
        SKE_VALBENIX_ITEMS_ATTENTION_NEEDED,
        SKE_VALBENIX_ITEMS_SHOW_PROFILE_CTRL, // Show ValbenixItems Profile Control
        SKE_VALBENIX_ITEMS_SHOW_PROFILE_VERIFICATION_CTRL, // Show ValbenixItems Profile Verification
        SKE_VALBENIX_ITEMS_PROFILE_DEFAULTS_TAB_TOGGLE, // toggle show profile defaults tab
        SKE_VALBENIX_ITEMS_DISPLAY_ACTION_ITEMS, // open the ValbenixItems Action Control
        SKE_VALBENIX_ITEMS_DISPLAY_PROFILE_DEFAULTS, // open the ValbenixItems profile defaults Control
        SKE_VALBENIX_ITEMS_DISPLAY_ESTIMATE_DEFAULTS, // open the ValbenixItems estimat defaults Control
        SKE_VALBENIX_ITEMS_DISPLAY_USER_DEFAULTS, // open the ValbenixItems user defaults Control
        SKE_VALBENIX_ITEMS_UPDATE_USER_DEFS_FOR_CURR_FUTURE, // update Current and Future Estimates for selected items
        SKE_VALBENIX_ITEMS_UPDATE_USER_DEFS_FOR_FUTURE, // update Future Estimates for selected items
        SKE_VALBENIX_ITEMS_USER_DEF_CHANGED, // user default has changed
        SKE_VALBENIX_ITEMS_RESET_ALL_ANSWERS, // Reset all answers for every item on every level
        SKE_VALBENIX_ITEMS_RESET_ANS_SEL_OBJS, // Reset all answers only on selected items
        SKE_VALBENIX_SHOW_ANNOTATIONS, // Show the damage annotations within the area filter shapes
        SKE_VALBENIX_ITEMS_UPDATE_TIP_BOX, // force update of visible tip box
        SKE_VALBENIX_ITEMS_REDUCE_SEL,
        SKE_VALBENIX_ITEMS_PROPERTY_VIEWER, // open up ValbenixProperty dialog for debugging
        SKE_VALBENIX_ITEMS_ADD_ITEMS_TO_EST, // Add selected ValbenixItems to line item estimate
        /// <summary>
        /// The four action choices are adjacent and mutually exclusive selections.
        /// </summary>
        SKE_VALBENIX_ITEMS_ACT_REPAIR_SELECTION,
        SKE_VALBENIX_ITEMS_ACT_REPLACE_SELECTION,
        SKE_VALBENIX_ITEMS_ACT_UNKNOWN_SELECTION,
        SKE_VALBENIX_ITEMS_ACT_NONE_SELECTION,
        SKE_FILTER_ROOF_AND_ROOF_OBJS, // Fiter: Show Roofs and Roof Items Only

        SKE_FILTER_ROOF_AND_WALLS, // Filter: Show Roofs and layer 0 wall objects
        SKE_FILTER_WALLS_AND_EXT, // Filter: Show layer 0 100 smart doors and window items
        SKE_FILTER_SHOW_ALL, // Filter: Show All

        SKE_DEBUG_QUADTREE, // Show lists of quadtree contents

        SKE_DEBUG_WALLISSUES,
        SKE_DEBUG_CHECK_PRICELIST,

        /// <summary>
        /// The face-selection codes go north, south, east, west, then all faces.
        /// </summary>
        SKE_SELECT_NORTH_OBJS, // Select all front (north) objects
        SKE_SELECT_SOUTH_OBJS, // Select all back (south) objects
        SKE_SELECT_EAST_OBJS, // Select all right (east) objects
        SKE_SELECT_WEST_OBJS, // Select all left (west) objects
        SKE_SELECT_ALL_FACES, // Select all objects on all faces

        // *************************************************************************
        // Sub menus of the Sketch Menu
        // *************************************************************************
        SKE_INSERT, // Insert... menu
        SKE_EXPORT, // Export... menu
        SKE_IMPORT, // Import... menu
        SKE_GROUPING, // Grouping menu
        SKE_ESTIMATING_WINDOWS, //For showing the estimate window
        SKE_TOOLBARS, //For showing & hiding toolbars
        SKE_LOAD_VIEW_FLAG, // Flag for changing levels to save and restore the individual flags.
        SKE_RIBBON_BAR_STATE, // To control the ribbon bar state
        SKE_SHOW_ITEM_LIST, // To show the Item List window.
        SKE_SHOW_VALBENIX_ITEMS_ACTION, // To show the ValbenixItems Action dialog
        SKE_SHOW_IMAGE_INSPECTION, // To show the first principal image inspection dialog
        SKE_SHOW_SYMBOLS, // Shows the Symbol Window
        SKE_SHOW_STATIC_TEXT, // Show the static text dialog window.
        SKE_SHOW_CATALOG, // Show the Catalog dialog window.
        SKE_SHOW_PHOTOS, // Show the Photo Bin dialog window.
        SKE_RESET_DOCKING_TO_DEFAULT, // Reset docking windows to the default layout
        SKE_AUTO_HIDE_CONTENT, // Auto hide content panel and resize as needed when display mode is switched

        SKE_ADD_NEW_SKETCH, // Add a sketch to the saved sketches
        // Shortcuts Menu Items
        SKE_TOOLBAR_TOOLS, // Show hide the tools toolbar

        SKE_TOOLBAR_ANNOTATION, // Show hide the annotation toolbar
        SKE_TOGGLE_FULLSCREEN,
        SKE_ADD_LINE_ITEM,
        SKE_ATTACH_TO_HEADER, // Button press action for ValbenixItems attach to header

        SKE_ROOF_HEIGHT,
        SKE_ROOF_FACE_HEIGHT,

        // Utilities Menu items
        SKE_CONVERT_WIREFRAME_TO_ROOF,
        SKE_CREATE_EXTERIORSURFACES_FROM_ROOF,
        SKE_CUSTOM_ROOF_DLG,
        SKE_GENERATE_EXT_WALLS,
        SKE_GENERATE_ROOMS,
        SKE_CHANGE_EXTERIOR_WALL_WIDTH,

        // IMPORT_EXPORT Menu Items
        SKE_IMPORT_ROOF,
        SKE_DEBUG_IMPORT_FLOORPLAN, // ours
        SKE_DEBUG_EXPORT_FLOORPLAN, // Theirs
        SKE_EXPORT_ROOF,
        SKE_EXPORT_ROOF_ANNOTATION_TO_EXCEL,
        SKE_IMPORT_ROOF_AS_WIREFRAME,
        SKE_IMPORT_ROOF_AS_LINES,

        SKE_EXPORT_IMPORT_AS_LINES,

        SKE_EXPORT_IMPORT_ROOF_XML,
        SKE_EXPORT_IMPORT_ROOF_AS_LINES,

        SKE_IMPORT_SKYNET,
        SKE_IMPORT_ROOF_MEASUREMENTS,
        SKE_SKYNET_IMAGE_DOWNLOAD,
        SKE_ONLINE_TEMPLATE,
        SKE_PRINT_LEVEL,
        SKE_ABOUT,
        SKE_DEBUG_SHOW_GROUPING,

        SKE_GENERATE_SYM_IMAGE, // For image label symbols
        SKE_TEST_NEW_SYMBOL,
        SKE_DEBUG_DUMP_SYMBOLS,
        SKE_UIR_RECORD,
        SKE_SCRIPTOR_PLAYBACK,
        SKE_UIR_LOAD,
        SKE_UIR_RERECORD,
        SKE_DEBUG_RENUMBER_IDS,
        SKE_DEBUG_DUMP_ITEM_DEFS, // Uses SKETCH.EDI and CATALOG.EDI for item def dumping.

        // *************************************************************************
        // Sketch Level Bar
        // *************************************************************************
        SKE_ADD_LEV_ABOVE, // Add a new level above the current level
        SKE_ADD_LEV_BELOW, // Add a new level below the current level
        SKE_EDIT_LEV, // Edit the current level

        // *************************************************************************
        // Sketch Scaling Dialog
        // *************************************************************************
        SKE_COPY_EXISTING, // Copy Existing button on the Flopper
        /// <summary>
        /// Existing and proposed each have their own toggle code, although both comments describe
        /// the same switch.
        /// </summary>
        SKE_TOGGLE_EXISTING, // Toggle between existing and proposed
        SKE_TOGGLE_PROPOSED, // Toggle between existing and proposed

        SKE_SHOW_FLOORING_CUTS_WINDOW,
        // *************************************************************************
        // PRODUCTION BUILD ONLY
        // *************************************************************************
        SKE_RENAME, // Popup, alternate to the SKE_RENAME_SKETCH_DOC button
        SKE_RENAME_SKETCH_DOC, // The button on the Sketch/Item NameBar
        SKE_PROPERTIES, // Short cut used to not have to go thru the file menu
        // *************************************************************************

        // SKETCH Files Menu
        SKE_GLOBAL_EST_CHANGES, // Used for Global Estimate Changes

        //Sketch and Items Preferences
        SKE_DOC_PREFERENCES, // Document Preference
        SKE_USER_PREFERENCES, // User Preference

        /// <summary>
        /// A failure notification rather than a command.
        /// </summary>
        SKE_PDF_REPORT_FAILED, // PDFReport generation failed.

        SKE_WARNING_MESSAGE,

        SKE_EXPORT_XAML,
        SKE_EXPORT_BMP,
        SKE_EXPORT_DXF,

        SKE_SAVE_VIEW,
        SKE_VIEW_LIST,
        /// <summary>
        /// SKE_LOAD_VIEW_1 through SKE_LOAD_VIEW_10 are consecutive, so slot n is SKE_LOAD_VIEW_1 +
        /// (n - 1). For example, slot 4 is SKE_LOAD_VIEW_1 + 3. This holds only while nothing is
        /// inserted inside the run.
        /// </summary>
        SKE_LOAD_VIEW_1,
        SKE_LOAD_VIEW_2,
        SKE_LOAD_VIEW_3,
        SKE_LOAD_VIEW_4,
        SKE_LOAD_VIEW_5,
        SKE_LOAD_VIEW_6,
        SKE_LOAD_VIEW_7,
        SKE_LOAD_VIEW_8,
        SKE_LOAD_VIEW_9,
        SKE_LOAD_VIEW_10,
        /// <summary>
        /// This generic load code comes after the ten numbered slots, not before them, so it is not
        /// part of that consecutive run.
        /// </summary>
        SKE_LOAD_VIEW,
        SKE_VIEW_PROPERTIES, //shows static text properties window

        SKE_LOAD_TEMPLATE,
        SKE_SAVE_TEMPLATE,

        SKE_INSPECT,

        SKE_MACRO_SMARTLIST,
        SKE_MACRO_SAVE,

        SKE_SHOW_PROP_WIN, // To initialize the Item Properties window

        SKE_SKYNET,
        /// <summary>
        /// Enter and exit for the Skynet mode, following its main code.
        /// </summary>
        SKE_SKYNET_ENTER,
        SKE_SKYNET_EXIT,

        SKE_SKYNET_CREATE, // To create the Skynet wireframe from the Image Perimeter
        SKE_SKYNET_GO, // Activate the Skynet tool box and set it up
        SKE_SKYNET_ORIENTATION, // Matches web site corners to roofs cardinal points
        SKE_SKYNET_DRAW_LINES,
        SKE_SKYNET_ROTATE, // Rotates the Skyview Image

        // Toolbox Skynet buttons
        SKE_AREA_VIEW_TYPE,
        SKE_AREA_DRAW_LINE,
        SKE_SKYNET_CROP, // Crops the Skyview image
        SKE_SKYNET_PERIMETER,
        SKE_SKYNET_INTERIOR_LINES,
        /// <summary>
        /// These line types each have their own code rather than one code with a parameter. Merging
        /// them would remove members and renumber everything below.
        /// </summary>
        SKE_SKYNET_LINE_TYPE_EDGE, // need different Skynet messages because ESRI Toolbarcontrol
        SKE_SKYNET_LINE_TYPE_FLAT_RIDGE, // only allows Tool id's from 1 to 14 :(
        SKE_SKYNET_LINE_TYPE_HIP_RIDGE,
        SKE_SKYNET_LINE_TYPE_VALLEY,
        SKE_SKYNET_LINE_TYPE_AUTO,
        SKE_SKYNET_DRAW_VALLEY,
        SKE_SELECT_SEGMENTS, // Select different attributes of the lines in Skynet

        // Correspondence Buttons
        SKE_SKYNET_CORRESPOND,
        /// <summary>
        /// Enter and exit for correspondence mode, following its main code.
        /// </summary>
        SKE_SKYNET_CORRESPOND_ENTER,
        SKE_SKYNET_CORRESPOND_EXIT,

        /// <summary>
        /// Sent after correspondence succeeds, despite the name describing a reset.
        /// </summary>
        SKE_SKYNET_CORRESPONDENCE_RESET, // Success Handler

        /// <summary>
        /// Sent after a new Skyview image has been set, not to request one.
        /// </summary>
        SKE_SKYNET_CORRESPONDENCE_IMAGE_CHANGED, // called when a new Skyview image is set

        // Exterior surface slice buttons
        SKE_EXTERIOR_LEVEL_SLICE, //Draws a new level if needed
        SKE_EXTERIOR_APPLY_SLICE, //Grabs WebGoTo info for the exterior surfaces
        SKE_SKYNET_EXTERIOR, //Grabs WebGoTo info for the exterior surfaces

        /// <summary>
        /// Sending this deletes the sketch, so it is not a display-only notification.
        /// </summary>
        SKE_SKETCH_DELETE, // this signal leads to the sketch being deleted
        SKE_SKETCH_RENAME, // Rename the current sketch
        SKE_SKETCH_SPLIT_HORIZONTAL, // To split the screen horizontally
        SKE_SKETCH_SPLIT_VERTICAL, // To split the screen vertically
        SKE_SKETCH_EXIT_SPLIT, // To exit split screen mode

        SKE_PEN_COLOR, // Changes the view preferences pen setting.
        SKE_LINE_WIDTH, // Changes the view preferences pen setting. - used for Items only
        SKE_FILL_COLOR, // Changes the view preferences Paint setting.
        SKE_GRAYSCALE_IMAGE, // Changes the images from color to grayscale
        SKE_INVERT_IMAGE, // Changes the images from color to inverted color
        SKE_DOUBLE_TAP_ZOOM, // Double tap zooms in just a little bit
        SKE_ENTER_FOREGROUND, // Set to SmartLayer foreground
        SKE_DISPLAY_TIP,

        // Ribbon Bar specific items
        SKE_MENU_SPECIAL_FONT, // font settings
        SKE_MENU_SPECIAL_MSR_ROUNDING,
        SKE_MENU_SPECIAL_SUBGROUP_LABEL,
        SKE_SHOW_RIBBON_BUTTON_TEXT,

        SKE_SAVE_ESTIMATE, // Save the estimate

        SKE_UI_RI_REGRESSION_TEST, // start either UI or noUI RI regression test.
        SKE_NOUI_RI_REGRESSION_TEST,
        SKE_ANIMATION,

        // shortcut keys
        SKE_MULTI_SELECT, // select multiple items
        SKE_COPY_MODE, // current selection gets copied to paste buffer
        /// <summary>
        /// The comment text continues onto the next line. Both lines belong to SKE_SHIFT, and the
        /// same applies to SKE_CTRL below.
        /// </summary>
        SKE_SHIFT, // key single seldtd items use with arrows for
        // bigger arrow length moves
        SKE_CTRL, // key single seldtd items use with arrows for
        // length unit moves
        SKE_ROTATE_STAIR_FLIGHT_CW, // rotate the seldtd stairflight cw 90 degrees
        SKE_ROTATE_STAIR_FLIGHT_CCW, // rotate the seldtd stairflight ccw 90 degrees
        SKE_ESCAPE, // key to delselect all items
        /// <summary>
        /// The four arrow codes are the nudge directions. The up and down codes change Y, and the
        /// left and right codes change X.
        /// </summary>
        SKE_ARROW_UP, // nudge Y amount for up arrow key
        SKE_ARROW_DOWN, // nudge Y amount for down arrow key
        SKE_ARROW_LEFT, // nudge X amount for left arrow key
        SKE_ARROW_RIGHT, // nudge X amount for right arrow key
        SKE_PAGEUP, // toggle to next level
        SKE_PAGEDOWN, // toggle to previous level
        SKE_SPACE, // key for sel item placement
        SKE_TAB, // key for seldtd item cycling placement
        /// <summary>
        /// Free-wall navigation codes follow the arrow key order down, left, right, up, not the up,
        /// down, left, right order used above.
        /// </summary>
        SKE_FREEWALL_DOWN, // toggle to next wall in selection list
        SKE_FREEWALL_LEFT, // toggle to prev wall in selection list
        SKE_FREEWALL_RIGHT, // toggle to prev wall in selection list
        SKE_FREEWALL_UP, // toggle to prev wall in selection list

        SKE_ADD_EXT_LEVEL, // add exterior surface for another level to the front exterior surface

        SKE_EXTERIOR_SURFACE_RESET, // To Create ExteriorSurfaces from Room and Roof Polygons
        SKE_EXTERIOR_SURFACE_DEBUG_ONLY_SELECTED, // To Debug ExteriorSurfaces and deleting existing ones only for those selected Room or Roof Polygons.
        SKE_EXTERIOR_SURFACE_DEBUG_NUKE_ALL, // To Debug ExteriorSurfaces and deleting all existing ones.

        SKE_DEBUG_SNAPPING_DISPLAY, // To Bring up the debug snapping display for unit testing.
        SKE_REGRESSION_TEST, // To Verify that all rooms have exterior surfaces and flooring.
        SKE_REGRESSION_VALIDATION, // To Verify roof items on valbenix backend server .
        SKE_REGRESSION_UTILITY_EXPORT, // To Verify roof items on valbenix backend server with utility export.

        SKE_REGRESSION_CORRUPTION_CHECK, // Check all available sketches so far for corruption

        SKE_IMAGE, // Image Functions

        /// <summary>
        /// Enter and exit for the image mode, following SKE_IMAGE.
        /// </summary>
        SKE_IMAGE_ENTER,
        SKE_IMAGE_EXIT,

        SKE_IMAGE_TEST_SQ, // Create a test Image Symbol Quad.
        SKE_IMAGE_HAIL,
        SKE_IMAGE_WIND,
        SKE_IMAGE_WIND_AREA,
        SKE_IMAGE_DAMAGE_ANNOTATION, // Pop up the damage annotation dialog

        /// <summary>
        /// Face, elevation and image navigation are each a next/previous pair, always listed next
        /// then previous.
        /// </summary>
        SKE_IMAGE_NEXT_FACE, // To Move to the next  face on which the current item/room/Roof
        SKE_IMAGE_PREV_FACE, // To Move to the previous  face on which the current item/room/Roof
        SKE_IMAGE_NEXT_ELEVATION, // To Move to the next  image on which the current item/room/Roof
        SKE_IMAGE_PREV_ELEVATION, // To Move to the previous  image on which the current item/room/Roof
        SKE_IMAGE_NEXT_IMAGE, // To Move to the next  image on which the current item/room/Roof
        SKE_IMAGE_PREV_IMAGE, // To Move to the previous  image on which the current item/room/Roof
        SKE_IMAGE_MARK_REPLACE,

        SKE_IMAGE_INSPECTION_IMG_SELECT,         // Single click on the thumbnail
        SKE_IMAGE_INSPECTION_IMG_DBL_CLICK,      // Double click on the thumbnail
        SKE_IMAGE_INSPECTION_PANE_FACE_SELECTION,// Select a new face in the right pane
        SKE_IMAGE_INSPECTION_PANE_VIEWED_TOGGLED, // Toggle viewed property for selected face
        SKE_IMAGE_FACE_CHANGE,           // Change of face (in pane and drawing window)
        SKE_IMAGE_FACE_MATERIAL_CHANGE, // Change of material selected in combo box (within a face)
        SKE_IMAGE_IMG_PANE_SINGLE_CLICK, // A single mouse click in the image area of the dialog
        SKE_IMAGE_IMG_PANE_DOUBLE_CLICK, // A double mouse click in the image area of the dialog
        SKE_IMAGE_SET_MODE,              // To Signal a change of mode

        SKE_IMAGE_ALIGNMENT_MANUAL, // Manual alignment button
        SKE_IMAGE_ALIGNMENT_POINT_TO_POINT, // Point to Point alignment button

        SKE_IMAGE_IMPORT_GROUND_FILES, // Import ground image files from a folder

        SKE_SHOW_TERRAIN_3D, //Show Terrain on 3d layer
        SKE_RESET_ENGINE, // to Reset Drawing Engine
        SKE_RESET_VIEW, // to Reset View (not the scope call) for window sizing
        SKE_SHOW_DEFAULT_TEXTURES,

        SKE_SHAPE,
        SKE_SPLIT,

        SKE_REF_LINE_RIDGE_VENT, //reference ridge vent
        SKE_REF_LINE_GUTTER, //Reference gutter

        SKE_ZOOM_FOR_PRINT, //zoom fit for print

        SKE_SELECT_ALL_MATERIAL_SHAPES, // Select all material shapes
        SKE_SELECT_FRONT_MATERIAL_SHAPES, // Select all material shapes FRONT
        SKE_SELECT_BACK_MATERIAL_SHAPES, // Select all material shapes BACK
        SKE_SELECT_RIGHT_MATERIAL_SHAPES, // Select all material shapes RIGHT
        SKE_SELECT_LEFT_MATERIAL_SHAPES, // Select all material shapes LEFT

        SKE_SELECT_ALL_DOORS, // Select all doors
        SKE_SELECT_ALL_WINDOWS, // Select all windows

        SKE_DEBUG_CORRUPTION_CHECK, // Scan DB for corruption, broken section loops, (also can be called from with in the pane code)

        SKE_VALBENIX_ITEMS_PROFILE_DEFAULTS_WRITE, // Options per user whether he or she wants to save the profile answers to user defaults.
        SKE_DEBUG_FIND_OBJECT, // Debug Find Object
        /// <summary>
        /// Notifications only, telling Sketch about the collapsed state. They do not collapse the
        /// filter themselves.
        /// </summary>
        SKE_VALBENIX_ITEMS_FILTER_COLLAPSED, // just let Sketch know that the filter is collapsed/un-collapsed
        SKE_VALBENIX_ITEMS_USER_DEF_FILTER_COLLAPSED, // just let Sketch know that the userDef filter is collapsed/un-collapsed

        /// <summary>
        /// Sent when importing of inspection files finishes.
        /// </summary>
        SKE_IMAGE_INSPECTION_IMAGE_FINISHED_IMPORTING, // when Inspection files start importing to finished.

        /// <summary>
        /// The point-to-point alignment actions follow the dialog's buttons. They are kept apart
        /// from the alignment mode codes above.
        /// </summary>
        SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_ADD,            // Add point button
        SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_DONE,           // Done 
        SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_RESET,          // Reset
        SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_CANCEL,         // close the p2p alignment dialog and cancel editing
        SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_UNDO,           // undo editing
        SKE_IMAGE_ALIGNMENT_POINT_TO_POINT_RETRIEVE_MODEL_POINTS, // continue editing, make and check ImageAlignment points to model points

        /// <summary>
        /// The custom report group actions are toggle, add, rename, select, delete, add selection
        /// and validate name. The water mitigation zone codes below reuse the same order.
        /// </summary>
        SKE_TOGGLE_CUSTOM_GROUP_MODE,                   // Enter/Exit Custom Report Group Mode
        SKE_ADD_CUSTOM_REPORT_GROUP,                    // Add Report Group
        SKE_RENAME_CUSTOM_REPORT_GROUP,                 // Rename Report Group
        SKE_SELECT_CUSTOM_REPORT_GROUP,                 // Select Report Group
        SKE_DELETE_CUSTOM_REPORT_GROUP,                 // Delete Report Group
        SKE_ADD_SELECTION_TO_CUSTOM_GROUP,              // Add item selections to Report Group
        SKE_VALIDATE_CUSTOM_GROUP_NAME,                 // Validate report group name

        SKE_ROOF_RWF,                                    // RWF Manipulation and connection

        SKE_VALBENIX_ITEMS_SELECTION,                     // Item seldtd state update

        SKE_REF_SKYLIGHT,
        SKE_REF_ROOF_PANEL,

        SKE_CONVERT_SECTOR_TO_SHAPES,
        SKE_ELEVATION_VIEW_3D,          // Sketch ELevation view Added for 3D               
        SKE_DEBUG_RESEQUENCE_IDS,       // Load the Original file, resequence IDs and save the file.

        SKE_3D_CAMERA_LOCK,             // Lock the 3d camera to rotate only not pan or zoom.
        SKE_INTERIOR_SENSING_IMPORT,    //Using the interior point cloud files or if not found, uses JSON file to create a sketch and go to detail level mode on the ground level. 

        // -------------------------------------
        // Messages For EnviroSketch
        // -------------------------------------
        SKE_SET_SCRIPT_TYPE,            // EnviroSketch(Mitigation) or EstimateDirect (Effected) 

        /// <summary>
        /// The skybox choices include none and debug at the end. A range check that takes every
        /// value from default to none would include the debug choice.
        /// </summary>
        SKE_SKYBOX_DEFAULT,
        SKE_SKYBOX_DRYFIELD,
        SKE_SKYBOX_KLOPP,
        SKE_SKYBOX_PARK,
        SKE_SKYBOX_STORM,
        SKE_SKYBOX_SUNSET,
        SKE_SKYBOX_DEBUG,
        SKE_SKYBOX_NONE,

        SKE_3D_ENGINE_CHANGE,

        SKE_AFFECTED_FLOOR_AREA,                     // Selected items in the selected drying area become affected in the Affected Area
        SKE_AFFECTED_AREA_CEILING_2D,                // Selected items in the selected drying area become affected in the Affected Area Ceiling 2D
        SKE_AFFECTED_WALL_AREA_3D_CUSTOM_SHAPE,      // Selected items in the selected drying area become affected in the Affected Wall Area 3D Custom Shape
        SKE_AFFECTED_AREA_FLOOD_LINE,                // To draw a flood line on the form
        SKE_AFFECTED_AREA_FLOOD_LINE_WALLSURFS,      // To draw a flood line on the wall surfaces
        /// <summary>
        /// These follow the same toggle, add, rename, select, delete and add-selection order as the
        /// custom report group codes.
        /// </summary>
        SKE_TOGGLE_WATER_MITIGATION_ZONE_MODE,       // Enter/Exit Water Mitigating Zone Mode
        SKE_ADD_WATER_MITIGATION_ZONE,               // Add Water Mitigation Zone
        SKE_RENAME_WATER_MITIGATION_ZONE,            // Rename Water Mitigation Zone
        SKE_SELECT_WATER_MITIGATION_ZONE,            // Select Water Mitigation Zone
        SKE_DELETE_WATER_MITIGATION_ZONE,            // Delete Water Mitigation Zone
        SKE_ADD_SELECTION_TO_WATER_MITIGATION_ZONE,  // Add item selections to Water Mitigation Zone
        SKE_SELECT_WATER_MITIGATION_ZONE_ROOMS,      // Select Rooms for Water Mitigation Zone

        /// <summary>
        /// Sector equipment codes. The mobile set below repeats the same four kinds in the same
        /// order, so one kind's mobile code is its sector code plus four. For example,
        /// SKE_MOBILE_SECTOR_DEHUMIDIFIER is SKE_SECTOR_DEHUMIDIFIER + 4.
        /// </summary>
        SKE_SECTOR_AIR_MOVER,
        SKE_SECTOR_DEHUMIDIFIER,
        SKE_SECTOR_AIR_SCRUBBER,
        SKE_SECTOR_MITIGATION_READINGS,

        /// <summary>
        /// A separate set of codes rather than a flag on the sector codes. It must stay in the same
        /// order as the four sector codes above.
        /// </summary>
        SKE_MOBILE_SECTOR_AIR_MOVER,                 // added to resolve the dryout package drawing issue.
        SKE_MOBILE_SECTOR_DEHUMIDIFIER,
        SKE_MOBILE_SECTOR_AIR_SCRUBBER,
        SKE_MOBILE_SECTOR_MITIGATION_READINGS,

        // Interior First Trial
        SKE_INTERIOR_ITEM_BATHROOM,
        SKE_INTERIOR_ITEM_KITCHEN,
        SKE_INTERIOR_ITEM_APPLIANCES,
        SKE_INTERIOR_ITEM_LAUNDRY,
        SKE_INTERIOR_ITEM_ELECTRICAL,

        SKE_CONVERT_LEVEL_ROOF_TO_ROOFWIREFRAME,
        SKE_IMPORT_POINT_CLOUD,

        SKE_DEBUG_EXPORT_VARS_JSON,

        SKE_DEBUG_RENDER_ASSETS_UPLOAD,

        SKE_VALBENIX_ITEMS_DISPLAY_UPDATE_SCRIPTS, // Show the list of update scripts
        /// <summary>
        /// The last implicit code in the list, and the one closest to SKE_MAX.
        /// </summary>
        SKE_ORIENT_EXTERIOR_SURFACES, // Currently used for EnviroSketch

        /// <summary>
        /// An explicit upper bound, not the next value in sequence. The implicit values above must
        /// stay below 60535 for a range check against SKE_MAX to hold. Adding enough members to
        /// reach 60535 would give two names the same value with no compiler error.
        /// </summary>
        SKE_MAX = 60535,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        DEFAULT_OBJECTS_FLOOR_DRAIN,
        DEFAULT_OBJECTS_PORTO_POT,
        DEFAULT_OBJECTS_BATHTUB,
        // Named by 283/284 (Sketch.Busi) (DocLoader's default objects), which no version of the enum held; added at the end, no number moved.
        CMD_NOTCH,
        CMD_SUN_ROOM,
        CMD_OMU,
        CMD_BISPORCH,
        CMD_UPPER,
        CMD_ROOF_WIREFRAME_GROUP,
        CMD_REFPT_DOT_OPEN,
        CMD_REFPT_DOT_FILLED,
        CMD_REFPT_HOLLOW,
        CMD_REFPT_FILLED,
        CMD_REFPT_SQUARE_FILLED,
        CMD_REFPT_CIRCLE,
        CMD_REFPT_CIRCLE_FILLED,
        CMD_REFPT_DIAMOND,
        CMD_REFPT_DIAMOND_FILLED,
        CMD_3DREFPT,
        CMD_REFPT_RESULT,
        CMD_HEXAGON,
        CMD_OCTAGON,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // Select the roof faces facing east, north, south, west (kept contiguous: WorkspaceController.SelectionFilters tests the range).
        SELEAVESEASTOBJS,
        SELEAVESNORTHOBJS,
        SELEAVESSOUTHOBJS,
        SELEAVESWESTOBJS,
        MASS_SELECTION,
        // Named by 020 (Sketch.MP), which no version of the enum held; added at the end, no number moved.
        // The items-profile verification dialog sends the entered code to the workspace with it.
        Msg_PAGECMD_THEMECMD_LOADSTRCS_AS_SHORTCUTS,
        // Named by 082 (Sketch.Busi.Render2D), which no version of the enum held; added at the end, no number moved.
        // The 3D picture print tells the workspace it starts (with the focus flag) and ends.
        SOL_PRINT_PICT_3D,
        SOL_PICT_RDR_COMPLETE,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        // Keys, shortcuts, camera, 3D placement and aerial-underlay commands of the workspace controller and its edit ops.
        CMD_ADD_3DLINE,
        CMD_ADD_3DRECTANGULAR_PRISM,
        CMD_ADD_ELEMENT3D,
        CMD_PALCE_3DCUSTOMSHAPE,
        CMD_SWITCH_OPENING,
        COMMAND_DONE,
        IDM_SKYLINE_ROOF_TYPE,
        IMAGE_INSPECTION_MODE,
        IMAGE_INSPECTION_MODE_ACTION_FIX_FACES,
        MESSAGE_ID_F1,
        MSG_CAMERA_FLYGAUGE,
        MSG_SHIFT_ROTATE,
        M_INPUT_INCREMENT_PERIOD,
        SKETCH_ROOF_MODE_D_BLEND,
        SksMsgActionRotateCw,
        SksMsgActionRotateIccw,
        SksMsgDeselectAll,
        SksMsgFlagKeyupShift,
        SksMsgGenerateOpenings,
        SksMsgSelectNone,
        SksMsgSetModeDraw,
        SksMsgSetNav3DOp,
        SksMsgSetShowSelectPoints,
        SksMsgShortcutAutoSpan,
        SksMsgShortcutClearSelection,
        SksMsgShortcutResetView,
        SksMsgShortcutResetViewVert,
        SksMsgShortcutScrollPageDown,
        SksMsgShortcutScrollPageUp,
        SksMsgShortcutScrollViewDown,
        SksMsgShortcutScrollViewUp,
        SksMsgShortcutShowSelectPoints,
        SksMsgSwitchEditingMode,
        SksMsgToggleShowLabels,
        kAddBoatDockMsg,
        kAddDrivewayMsg,
        kAddImportedObjMsg,
        kAddNeighboringWindowMsg,
        kAddOutdoorPoolMsg,
        kAddOutdoorRuinMsg,
        kAddPatioMsg,
        kAddTreeMsg,
        kAerialUnderlay,
        kAerialUnderlay_Contract,
        kAerialUnderlay_CreateSocomImagesFromAerialImageBorders,
        kAerialUnderlay_ExpandZoomInfo,
        kAerialUnderlay_Export,
        kAerialUnderlay_FixAerialUnderlayImages,
        kAerialUnderlay_Folder,
        kAerialUnderlay_Import,
        kAerialUnderlay_PhotoCaptureMsg,
        kAerialUnderlay_Refresh,
        kAerialUnderlay_ShowAsConstructionImage,
        kAerialUnderlay_SocomMatch,
        kAescoEscoMsg,
        kAlignLeftMsg,
        kAlignRightMsg,
        kApplyRoofTextureMask,
        kAttachMsg,
        kAutoRoofMsg,
        kBackupSketchMsg,
        kBringToFrontMsg,
        kCaptureTextureWithRoofTextureMask,
        kChangeEscoMsg,
        kCleanAllRoofFacesMsg,
        kClearRoofTextureMask,
        kColinearAdjustmentsMsg,
        kConsolidateForMLM,
        kConvertFaceEdgeToLineMsg,
        kConvertFaceEdgeToRoofContourLineMsg,
        kConvertFaceEdgeToRoofLineMsg,
        kConvertFaceEdgeToUserLineMsg,
        kConvertFaceToRoof,
        kConvertFaceToSlabQuadrilateral,
        kConvertRoofLineToFaceEdgeMsg,
        kConvertToRoofLine,
        kConvertToSlabMsg,
        kCreateRoofPerimeterRailsMsg,
        kCreateRoofPerimeterWallsMsg,
        kDeleteVertexMsg,
        kDemoAerialUnderlay,
        kDemoAerialUnderlay3D,
        kDetachMsg,
        kDrawRoofLineMsg,
        kEditRestoreMsg,
        kEmailSketchMsg,
        kExplodeMsg,
        kExportImageMsg,
        kExportPdfMsg,
        kExtendMsg,
        kExtractRoof,
        kFileExit,
        kFinishMultipleRoofLineDrawingMsg,
        kFixFlippedRoofsMsg,
        kFixGlitchesMsg,
        kHideLineLengthsMsg,
        kHideRoofAreasMsg,
        kHideRoofFlatSurfacesMsg,
        kHideRoofPitchesMsg,
        kHideWallHeightsMsg,
        kImportSketchMsg,
        kImportSketch_AsTablet,
        kInsertColumnMsg,
        kInsertPassDoorMsg,
        kJoinLinesMsg,
        kLockMsg,
        kMergeRoofsMsg,
        kMirrorMsg,
        kOffsetMsg,
        kOpenSketchMsg,
        kOpenSketch_AsTablet,
        kPasteInToSelectedObjectMsg,
        kPlaceCompassMsg,
        kProSketchVersion,
        kRecalculateRoofPitchesMsg,
        kRedoValbenixItems,
        kRoofPickupFlatSurfacesMsg,
        kRotateLeftMsg,
        kRotateRightMsg,
        kRunGlitchCheckerOnLevelMsg,
        kRunGlitchCheckerOnSketchMsg,
        kSavbrimeRelMsg,
        kSavbrimeRel_WithRoofTextureMask,
        kSelectAllAescoLinesMsg,
        kSelectAllAnnotationsMsg,
        kSelectAllCompassObjsMsg,
        kSelectAllCompassRailsMsg,
        kSelectAllCompassRoof2sMsg,
        kSelectAllCompassRoofsMsg,
        kSelectAllCompassWallsMsg,
        kSelectAllCompassesMsg,
        kSelectAllCompassesWallsMsg,
        kSelectAllConnectedEntitiesMsg,
        kSelectAllDimensionsMsg,
        kSelectAllEscoLinesMsg,
        kSelectAllFaceEdgesMsg,
        kSelectAllLabelsMsg,
        kSelectAllLinesMsg,
        kSelectAllMatchedEntitiesMsg,
        kSelectAllRailsMsg,
        kSelectAllRoofLinesMsg,
        kSelectAllRoofsMsg,
        kSelectAllRoomsMsg,
        kSelectAllSenseBarsMsg,
        kSelectAllShapesMsg,
        kSelectAllSubstructuresMsg,
        kSelectAllSymbolsMsg,
        kSelectAllTextBoxesMsg,
        kSelectAllWallOpeningsMsg,
        kSelectAllWallsMsg,
        kSelectMaterialShapeGroupAsColorMsg,
        kSelectMaterialShapeGroupAsLineColorMsg,
        kSelectMaterialShapeGroupAsLineTextureMsg,
        kSelectMaterialShapeGroupAsProductMsg,
        kSelectMaterialShapeGroupAsTextureMsg,
        kSelectMultipleObjectsMsg,
        kSelectSimilarObjectsMsg,
        kSendToBackMsg,
        kShowLevelAttributesMsg,
        kShowLineLengthsMsg,
        kShowPlanAttributesMsg,
        kShowPrivateImageMsg,
        kShowRoofAreasMsg,
        kShowRoofAttributesMsg,
        kShowRoofFlatSurfacesMsg,
        kShowRoofPitchesMsg,
        kShowWallAttributesMsg,
        kShowWallHeightsMsg,
        kSnapToObjectMsg,
        kSplitRoofMsg,
        kStraightenWallsMsg,
        kSync3dSketchesMsg,
        kToggleNorthArrowMsg,
        kToggleRoofTextureMask,
        kTrimMsg,
        kUndoValbenixItems,
        kUngroupMsg,
        kUnlockMsg,
        kUpdateRoofTextureImagesMsg,
        kUpdateTexturePreviewImagesMsg,
        kUseCompassMsg,
        kValbenixItemsNoteMsg,
        kViewIsoMsg,
        kViewRoof3RidgeAnnotatationsMsg,
        kViewSideMsg,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        MSG_SHIFTKEYUP,
        OPM_EDIT_ONLINE_MODE,
        OPM_DONE_WITH_OPERATION,
        OPM_RBUTTONDOWN,
        IDM_INVALID,
        RBUTTONDOWN,
        IDC_FILE_PASTE,
        IDM_TRANSFORM_FLIP_H_SCREEN,
        IDM_TRANSFORM_FLIP_V_SCREEN,
        EVENT_WALL_MEASUREMENT_CONFIRM,
        EVENT_ROTATE,
        MESSAGE_ID_F9,
        SKM_RBUTTONDBLCLK,
        SKM_WHEELUP,
        SKM_WHEELDOWN,
        SKM_MENUSELECT,
        SKM_MENUCHAR,
        MSG_ID_KC_EXIT_EDIT,
        KM_CONTROLM_L,
        KM_I,
        WM_SYSKEYDOWN,
        SELWCLIPBOBJS,
        SELWTOTALMATSHPS,
        SELWNORTHELEV,
        SELWEASTELEV,
        SELWSOUTHELEV,
        SELWWESTELEV,
        MSG_STRETCH_MODE,
        MSG_SHIFT_MODE,
        MSG_PASTE_DOODAD_OP,
        MSG_FREE_WALL_OP,
        MSG_COUNTER_OP,
        MSG_LADDER_OP,
        MSG_NOTCH_CSG_OP,
        MSG_PASTE_TEMPLATE_OP,
        MSG_PASTE_OP,
        MSG_PLACE_GUIDE_MARK,
        MSG_ATTACH_REF_IMAGE,
        MSG_INIT_EAVE_PT_OP,
        MSG_PASTE_EDGE_PT_OP,
        MSG_PASTE_REFIMGPT,
        MSG_PASTE_BACKIMGPT,
        MSG_VIEW_LEFT3D,
        MSG_VIEW_RIGHT3D,
        MSG_CHANGE_POINT_INSPECTION_MODE,
        MSG_IMAGEFILE_SAVE,
        MSG_SPEC_DOODAD_OP,
        MSG_MISSING_WALL_OP,
        MSG_MISSING_WALL_OPENING,
        MSG_MISSING_WALL_CHIMNEY,
        MSG_MODIFY_OP,
        MSG_3D_HAND_OP,
        MSG_VERTEX_OP,
        MSG_WIREPOINT_OP,
        MSG_LINE_CKT_OP,
        MSG_PASTE_CHIMNEY_START_OP,
        MSG_DELETE_SEGMENT_OP,
        MSG_ANCHOR3D_OP,
        MSG_ANCHORBOLT_OP,
        MSG_ANGLED_CEILING_OP,
        MSG_DLG_SEGMENT_OP,
        MSG_INIT_WIRE_OP,
        MSG_ADD_LINE_OP,
        MSG_ASSIGN_ELEV_OVERRIDE_OP,
        MSG_UNION_OP,
        MSG_MERGE_OP,
        MSG_RESIZE_OP,
        MSG_SHOW_DIMENSIONS,
        MSG_SHOW_PLAN_NORTH_ARROW,
        MSG_HELPLINES,
        MSG_SHOW_OVERLAP_INDICATORS,
        MSG_UPDATE_ALGORITHM_SETTING,
        MSG_COVER_WALLS,
        MSG_BOXED_WALLS,
        MSG_FULLSIZE_WALLS,
        MSG_HALFSIZE_WALLS,
        MSG_SHOW_STUDS,
        MSG_THREE_COLOR,
        MSG_SURFACE_HIGHLIGHT,
        MSG_FPBORDER_ON,
        MSG_EXT_FPBORDER_ON,
        MSG_OPENING_OUTLINE_ON,
        MSG_DOODADS_ONLY,
        MSG_OPENING_SHADING_ON,
        MSG_DRAW_ALL_WALLS,
        MSG_HIDE_CEILINGS,
        MSG_WALLS_FROZEN,
        MSG_ROOF_CEIL_ONLY,
        MSG_NON_MANUAL_ROOFS_ONLY,
        MSG_MANUAL_ROOFS_ONLY,
        MSG_SHOW_ALL_FLOORS,
        MSG_SHOW_WALLS_ONLY,
        MSG_SHOW_FLOORS_ONLY,
        MSG_SHOW_WALLS_AND_FLOORS,
        MSG_SHOW_WOP_WIRE,
        MSG_DRAW_FLOOR,
        MSG_DRAW_UPPERLEVELS,
        MSG_SELF_AND_BELOW,
        MSG_TRUEPLAN_VIEW,
        MSG_3DTO2D_VIEW,
        MSG_THROUGH3D_VIEW,
        MSG_FILLIN3D_VIEW,
        MSG_PASTE_STAIR_OP,
        MSG_PASTE_WINDOW_OP,
        MSG_TAKE_IMAGE,
        MSG_EXTERIOR_TEXTURE_ON_OFF,
        MSG_WIRE_AREA_EDITOR_VERTEX_OP,
        MSG_DINING_PASTE_WALL,
        MSG_DINING_PASTE_ROTATE_SQUARE,
        MSG_DINING_PASTE_ROTATE_OCTAGON,
        MSG_WML_READ_ONLY,
        MSG_WIRE_AREA_EDITOR_3D_VIEW,
        MSG_WIRE_AREA_EDITOR_3D_OP,
        MSG_WIRE_AREA_EDITOR_LINE_START_END_OP,
        MSG_WIRE_AREA_EDITOR_UNION_OP,
        MSG_WIRE_AREA_EDITOR_MERGE_OP,
        MSG_IMAGE_ANGLE_VIEW_ON_OFF,
        MSG_NESTED_CHILDREN,
        MSG_VALID_NESTED_PARENTS,
        MSG_EXISTING_STRUCTURE,
        MSG_PROPOSED_STRUCTURE,
        MSG_WIRE_AREA_EDITOR_PATH_STYLE_SOLID,
        MSG_WIRE_AREA_EDITOR_PATH_STYLE_DASHED,
        MSG_WIRE_AREA_EDITOR_PATH_STYLE_DASH_DOT,
        MSG_WIRE_AREA_EDITOR_PATH_STYLE_DASH_DOUBLE_DOT,
        MSG_WIRE_AREA_EDITOR_PATH_STYLE_SOLID_DOUBLE_LINE,
        MSG_SELECT_ALL_WIRE_INVISIBLE,
        MSG_BACKGROUND,
        MSG_BACKGROUND_AND_LOWER_IMAGE,
        MSG_ELECTRICAL_FIXTURE_OP,
        MSG_CLASSIFICATION_VIEW,
        MSG_CLASSIFICATION_VIEW_FULL_WALL,
        MSG_CLASSIFICATION_VIEW_ONLY,
        MSG_SHOW_FIRST_FLOOR_EDGES_ONLY,
        MSG_SHOW_FIRST_FLOOR_EDGES,
        MSG_SHOW_ALL_FLOOR_EDGES,
        MSG_DOORS_VIEW,
        MSG_DOORS_VIEW_FULL,
        MSG_DOORS_VIEW_ONLY,
        MSG_OPENING_DIMENSIONS_VIEW,
        MSG_OPENING_DIMENSIONS_VIEW_FULL,
        MSG_OPENING_DIMENSIONS_VIEW_ONLY,
        MSG_WINDOWS_VIEW,
        MSG_WINDOWS_VIEW_FULL,
        MSG_WINDOWS_VIEW_ONLY,
        MSG_ROOMS_ON_OFF,
        MSG_CURRENT_STRUCTURE_AND_MERGESTOPS_ON_OFF,
        MSG_INTRA_ORIGINATOR_EDITING,
        MSG_BACKDROPS,
        MSG_CUSTOM_GROUPING,
        MSG_WM_ZONE,
        MSG_RECT_SELECT,
        MSG_DOORWAY_3D,
        MSG_CHIMNEY_3D,
        MSG_OPENING_3D,
        MSG_MOVE_FRONT_3D,
        MSG_MOVE_BACK_3D,
        MSG_FLIP_VERTICAL_3D,
        MSG_FLIP_HORIZONTLA_3D,
        MSG_PLACE_BACK_3D,
        MSG_PLACE_RIGHT_3D,
        MSG_PLACE_LEFT_3D,
        MSG_PLACE_FRONT_3D,
        MSG_PLACE_TOP_3D,
        MSG_PLACE_BOTTOM_3D,
        MSG_ROTATE_LEFT_3D,
        MSG_ROTATE_RIGHT_3D,
        MSG_HAND_OP_R2,
        MSG_HAND_OP_3D_R2,
        MSG_PASTE_NOTCH_CSG_FLOOR_CEILING_OP,
        MSG_CONCAVE_OP,
        MSG_AREA_SELECT_OP,
        MSG_AFFECTED_AREA_DELETE,
        MSG_AFFECTED_AREA_FORMAT,
        MSG_AFFECTED_AREA_CEILING_PIECE,
        MSG_AFFECTED_AREA_MOVE,
        MSG_AFFECTED_AREA_ROTATE,
        MSG_AFFECTED_AREA_LINEAR_COPY,
        MSG_AFFECTED_AREA_COPY,
        MSG_AFFECTED_AREA_PROPERTIES,
        MSG_CEILING_WALL_AREA_OP,
        MSG_CEILING_AREA_OP,
        MSG_AFFECTED_AREA_ADD_WALL_OP,
        MSG_AFFECTED_AREA_ADD_CEILING_OP,
        MSG_AREA_CUSTOM_SHAPE,
        MSG_SHOW_OUTSIDE_SKETCH_DEBUG_VALUES,
        MSG_WRITE_ROOF_DEBUG_FILES,
        MSG_WRITE_IMAGE_ALIGNMENT_DEBUG_FILES,
        MSG_SHOW_SKETCH_DEBUG_TOOL,
        MSG_ELECTRICAL_MODE,
        MSG_STAIR_EDITOR_MODE,
        MSG_LADDER_EDITOR_MODE,
        MSG_ITEMS,
        MSG_LIVING_AREA,
        MSG_WML_EDITOR_MODE,
        MSG_DINING_EDITOR_MODE,
        MSG_SAVE_DOC,
        MSG_IMAGE_ALIGNMENT_MODE,
        MSG_HOMES_ALIGMENT_OPERATION,
        MSG_SPLIT_MODE,
        MSG_3D_INTERIOR,
        IDM_VALBENIX_ITEMS_TAB_MODE,
        IDM_VALBENIX_IMAGE_INSPECTION_MODE,
        IDM_PLACE_OPENING,
        IDM_3D2D_VIEW,
        IDM_PERIMETER,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        // Commands and notifications of the workspace controller's message switch and its edit ops.
        ASV2_START_GRAB_CUT,
        CREATEAFFECTEDAREACUSTOM,
        ID_ENTER,
        ID_INVALID_PT,
        ID_KEYBOARD_ONLY,
        ID_NEXT_PT,
        ID_TOGGLE_AERIAL_ROTATE,
        KEYDNZOOMEXTOBJ,
        KEY_ADD_DOOR_SHORTCUT,
        KEY_ADD_FIXTURE_SHORTCUT,
        KEY_ADD_MATERIAL_SHORTCUT,
        KEY_ADD_WINDOW_SHORTCUT,
        KEY_GENERATE_ROOM_FROM_SELECTION,
        KEY_RETURN_KEY,
        KEY_VALBENIX_CYCLE_ACTIVE_PT,
        MESSAGE_AREAWIRE_ADD_WIRE_LINE,
        MESSAGE_AREAWIRE_AREA_ID,
        MESSAGE_AREAWIRE_EAVE_LINE,
        MESSAGE_AREAWIRE_RAKE_LINE,
        MESSAGE_AREAWIRE_REDRAW_LINES,
        MESSAGE_AREAWIRE_RIDGE_LINE,
        MESSAGE_AREAWIRE_SELECT_LINE,
        MESSAGE_AREAWIRE_SET_ROO_PSLOPE2,
        MESSAGE_AREAWIRE_STD_LINE,
        MESSAGE_AREAWIRE_VALLEY_LINE,
        MESSAGE_DELETE_ROOF_IDS,
        MESSAGE_EDIT_COPY,
        MESSAGE_EDIT_CUT,
        MESSAGE_IDENTIFY_AREAS,
        MESSAGE_IDENTIFY_INTERIOR_AREAS,
        MESSAGE_MEASURE_SELECT_CONVERT,
        MESSAGE_ORIENT_IMAGE,
        MESSAGE_ORIENT_IMAGE_EXIT,
        MESSAGE_REFIND_BOUNDING_POLYGON,
        MESSAGE_REFIND_PERIMETER,
        MESSAGE_REGENERATE_OBJECTS,
        MESSAGE_RESET_ROOF_WIRE_FRAME,
        MESSAGE_ROTATE_EXIT,
        MESSAGE_RUN_ALGORITHM,
        MESSAGE_SKETCH_MODIFIED,
        MESSAGE_TOGGLE_ADD_WIRE,
        MESSAGE_TOGGLE_DRAW_WIRE,
        MESSAGE_TOGGLE_EAVE_WIRE,
        MESSAGE_TOGGLE_FLIP_WIRE,
        MESSAGE_TOGGLE_RAKE_WIRE,
        MESSAGE_TOGGLE_RIDGE_WIRE,
        MESSAGE_TOGGLE_STANDARD_WIRE,
        MESSAGE_TOGGLE_VALLEY_WIRE,
        MESSAGE_UPDATE_CORRESPONDENCE,
        MESSAGE_UPDATE_ROOF_IDS,
        MESSAGE_VIEW_ORTHOGONAL,
        MODE_ON_ANNOTATION,
        MODE_ON_VALBENIX,
        MODE_ON_WIREFRAME_EDIT_ACTIVE,
        MODIM_AERIALTOOL,
        MODIM_IMAGE_INSPECTION_EDIT,
        MODIM_PASTE,
        MODIM_PLAN,
        MSG_1VALBENIX_ITEMS_ANSWER_CHANGED,
        MSG_1VALBENIX_ITEMS_COMPASS_SWITCHED_TO_OTHER_TAB,
        MSG_1VALBENIX_ITEMS_GROUP_CHANGED,
        MSG_1VALBENIX_ITEMS_ITEM_ADDED,
        MSG_1VALBENIX_ITEMS_ITEM_REMOVED,
        MSG_1VALBENIX_ITEMS_ITEM_SELECTED,
        MSG_1VALBENIX_ITEMS_LOAD_PROJECT_UI,
        MSG_1VALBENIX_ITEMS_NEW_SCRIPTER_TYPE_SELECTED,
        MSG_1VALBENIX_ITEMS_QUESTION_CHANGED,
        MSG_1VALBENIX_ITEMS_RECOMPUTE_MEASUREMENTS,
        MSG_1VALBENIX_ITEMS_REFRESHED,
        MSG_1VALBENIX_ITEMS_SAVE_PROJECT_UI,
        MSG_1VALBENIX_ITEMS_VALIDATED,
        MSG_1_ACTION_LINE_THE_INSIDE_OF_WALLS,
        MSG_ACTION_1_EXPORT_CWF2SKXML,
        MSG_ACTION_1_EXPORT_XML_PD,
        MSG_ACTION_1_FILE_CREATE,
        MSG_ACTION_2_ROOF_HEIGHT,
        MSG_ACTION_2_SHOW_UIR_BARCODES,
        MSG_ACTION_3_1_REIMPORT_ROOF_USING_BETA_3D_DATA,
        MSG_ACTION_3_6_EXPORT_ROOF_ANNOTATION_TO_PDF,
        MSG_ACTION_3_IMPORT_ROOF_ALPHA_3D_DATA,
        MSG_ACTION_3_IMPORT_ROOF_BETA_3D_DATA,
        MSG_ACTION_3_IMPORT_ROOF_ITEMS_3D_DATA,
        MSG_ACTION_3_REIMPORT_ROOF_USING_ALPHA_3D_DATA,
        MSG_ACTION_4_DERIVE_ROOF_STRUCTURES_FROM_EXTERIOR_SURFACES,
        MSG_ACTION_5_LAYER_PROPERTIES,
        MSG_ACTION_5_RENAME_DOC,
        MSG_ACTION_5_ROOF_UI_GEN_REGRESSION_TEST,
        MSG_ACTION_5_VIEW_XML,
        MSG_ACTION_6_CREATE_NEW_MACRO,
        MSG_ACTION_6_DESIGNED_PIECES,
        MSG_ACTION_6_ROOF_REGRESSION_TEST,
        MSG_ACTION_6_VIEW_PREFERENCES,
        MSG_ACTION_7_LOAD_VIEW_DEFAULT,
        MSG_ACTION_7_LOAD_VIEW_NORMAL,
        MSG_ACTION_8_LABEL,
        MSG_ACTION_9_LEVEL_PROPERTIES,
        MSG_ACTION_ADD_ITEMS_TO_ESTIMATE,
        MSG_ACTION_LINE_THE_INSIDE_OF_WALLS,
        MSG_ACTION_WALL_RAIN_GUTTER_WIRELINE,
        MSG_ACTION_WALL_ROOF_WIRELINE,
        MSG_ADD_CIRCLE_ROOM,
        MSG_ADD_COMPASS,
        MSG_ADD_FILL_AREA,
        MSG_ADD_IMAGE,
        MSG_ADD_PI_DAMAGED_AREA,
        MSG_ADD_PI_FLOOD_AREA,
        MSG_ADD_POLY_ROOM,
        MSG_ADD_RECTANGLE_ROOM,
        MSG_ADD_RECTANGLE_WALL,
        MSG_ADD_STAIR_FLIGHT,
        MSG_ADD_THIS_OBJECTS_EXISTING_CONDITION,
        MSG_ADD_TRIANGLE_ROOM,
        MSG_ADD_VALBENIX_COMPASS_ARROW,
        MSG_ADD_VALBENIX_COMPASS_BUTTON,
        MSG_ADD_VALBENIX_COMPASS_DIRECTION_BUTTONS,
        MSG_ADD_VALBENIX_COMPASS_ELEMENT_EAST,
        MSG_ADD_VALBENIX_COMPASS_ELEMENT_NORTH,
        MSG_ADD_VALBENIX_COMPASS_ELEMENT_NORTH_EAST,
        MSG_ADD_VALBENIX_COMPASS_ELEMENT_NORTH_WEST,
        MSG_ADD_VALBENIX_COMPASS_ELEMENT_SOUTH,
        MSG_ADD_VALBENIX_COMPASS_ELEMENT_SOUTH_EAST,
        MSG_ADD_VALBENIX_COMPASS_ELEMENT_SOUTH_WEST,
        MSG_ADD_VALBENIX_COMPASS_ELEMENT_WEST,
        MSG_ADD_VALBENIX_COMPASS_FULL,
        MSG_ADD_VALBENIX_COMPASS_LABEL,
        MSG_ADD_VALBENIX_COMPASS_NEEDLE,
        MSG_ADD_XGL_ITEM,
        MSG_ARC_WALL,
        MSG_ASSEMBLY_START,
        MSG_CANCEL_MODE,
        MSG_CHANGE_VIEW_PARAMETERS,
        MSG_CLEAR_SCRIPTER_ANSWERS,
        MSG_CLEAR_SCRIPTER_ANSWERS_SELECTED_ITEM,
        MSG_CREATE_ROOF,
        MSG_CUT_ROOM,
        MSG_DEBUG_CALC_INTERIOR_AREA,
        MSG_DEBUG_CG_DESC,
        MSG_DEBUG_CG_PROC,
        MSG_DEBUG_CG_THROUGH_OPS,
        MSG_DEBUG_CLEAR_ALL_GRAPHICS,
        MSG_DEBUG_DC_DESC,
        MSG_DEBUG_DC_PROC,
        MSG_DEBUG_DC_THROUGH_OPS,
        MSG_DEBUG_SHOW_BOUNDS,
        MSG_DEBUG_SHOW_CYCLES,
        MSG_DEBUG_SHOW_EXTERNAL_MEASUREMENTS,
        MSG_DISPLAY_INTERIOR_ROOF_TILES_FROM_SCOPE,
        MSG_DISPLAY_VALBENIX_ITEMS_ANNOTATION,
        MSG_DRAW_AB,
        MSG_DRAW_AREA_OPENINGS,
        MSG_DRAW_FLOOR_TEXTURES,
        MSG_DRAW_INTERNAL_ANGLE,
        MSG_DRAW_INTERNAL_COURSES,
        MSG_DRAW_ROOF_PITCH_ARROWS,
        MSG_DRAW_TRIANGLES,
        MSG_EDIT_OP_MODIFIED,
        MSG_EMAIL_ERROR,
        MSG_ENTER_VALBENIX_ITEMS_ACTION_MODE,
        MSG_EXTERIOR_SURFACE_FLIP,
        MSG_EXTERIOR_SURFACE_MERGE,
        MSG_EXTERIOR_SURFACE_SPLIT,
        MSG_GE_GET_ROOF_ANNOTATIONS,
        MSG_GE_IMAGE_INSPECTION_FACE_EDIT_MARK,
        MSG_GE_IMAGE_INSPECTION_ODI_SELECT,
        MSG_GE_IMAGE_INSPECTION_POPUP_IMAGE_SELECT,
        MSG_GE_IMAGE_INSPECTION_SELECT_FACE_IN_PLAN,
        MSG_GE_IMAGE_INSPECTION_SHOW_ODI,
        MSG_GE_SET_ROOF_ANNOTATIONS,
        MSG_ID_ASSIGN_RAPID_ESTIMATE_AERIAL_IMAGES,
        MSG_ID_PASTE_OR_CUT_PASTE_ATTRIBUTES,
        MSG_INSERT_ITEM,
        MSG_LABEL_MODE_AREA,
        MSG_LABEL_MODE_NONE,
        MSG_LABEL_MODE_PERIMETER,
        MSG_MEASURE_EXT,
        MSG_MEASURE_INT,
        MSG_MEASURE_MODE_BOTH,
        MSG_MEASURE_MODE_INSIDE,
        MSG_MEASURE_MODE_OUTSIDE,
        MSG_MEASURE_SHOW_ALL,
        MSG_MODE_ADD_AFFECTED_AREA_CUSTOM,
        MSG_MODE_ADD_AFFECTED_AREA_POLY,
        MSG_MODE_ADD_AFFECTED_AREA_RECT,
        MSG_MODE_ADD_DAMAGED_AREA_CONTAINMENT,
        MSG_MODE_ADD_DAMAGED_AREA_FLOOD_LINE,
        MSG_MODE_ADD_FLOOD_LINE_BACKGROUND_IMAGE,
        MSG_MODE_ADD_MARK,
        MSG_MODE_ADD_OPENING_SYMBOL,
        MSG_MODE_ADD_RAINGUTTER,
        MSG_MODE_ADD_ROOF_VENT,
        MSG_MODE_ADD_WALL_OPENING,
        MSG_MODE_ADD_WALL_OPENING_HORIZONTALLY,
        MSG_MODE_ADD_WALL_OPENING_VERTICALLY,
        MSG_MODE_IMAGE_INSPECTION_IMAGE_SAVE_TO_STORE,
        MSG_MODE_IMAGE_VIEW,
        MSG_MODE_MEASURE,
        MSG_MODE_PASTE_FROM_CLIPBOARD,
        MSG_MODE_STAND_ON_ROOM,
        MSG_MODE_SUPPLY_MSR_TEXT,
        MSG_MODE_UPDATE_ALGORITHM,
        MSG_MOUSE_RIGHT,
        MSG_NAV_ORBIT2,
        MSG_NAV_PAN2,
        MSG_PASTE_ONLY_ITEM_FROM_CLIPBOARD,
        MSG_PASTE_STAIR,
        MSG_PASTE_TO_TYPE_ARROW,
        MSG_PASTE_TO_TYPE_BEAM,
        MSG_PASTE_TO_TYPE_COLUMN,
        MSG_PASTE_TO_TYPE_DIVIDER,
        MSG_PASTE_TO_TYPE_ELEVATOR_SHAFT,
        MSG_PASTE_TO_TYPE_FLOOD_LINE,
        MSG_PASTE_TO_TYPE_LINE,
        MSG_PASTE_TO_TYPE_ROOF_WALL,
        MSG_PASTE_TO_TYPE_ROOM,
        MSG_PASTE_TO_TYPE_SHEET_BREAK,
        MSG_PASTE_TO_TYPE_SKETCH_ATTACHMENT,
        MSG_PASTE_TO_TYPE_STAIR,
        MSG_PASTE_TO_TYPE_WALL,
        MSG_PLACE_MAKE_AS_3D_POINTS_EXT_SURFACE_PATCH,
        MSG_PLACE_MAKE_AS_4_POINTS_PATCH,
        MSG_PLACE_WALL_L_SHAPE_FREE_WALL_DOUBLED,
        MSG_PLOT_START,
        MSG_REFRESH_SELECTION,
        MSG_REGENERATE_PIS,
        MSG_REPORT_ERROR,
        MSG_REVERSE_ELEVATION,
        MSG_ROTATE_TO_0_DEGREES,
        MSG_ROTATE_TO_90_DEGREES,
        MSG_RUN_ALGORITHMS,
        MSG_SCRIPTER_TIP_NEW_TIP_VERSION_AVAILABLE,
        MSG_SCRIPTER_TIP_WRITE_GROUP_VALUES,
        MSG_SELECT_MATERIAL_SHAPE_GROUP_BY_SHINGLE,
        MSG_SELECT_MATERIAL_SHAPE_GROUP_BY_SIDING,
        MSG_SELECT_MATERIAL_SHAPE_GROUP_BY_SOFFIT,
        MSG_SELECT_MATERIAL_SHAPE_GROUP_BY_TILE,
        MSG_SELECT_MATERIAL_SHAPE_GROUP_BY_WALL_OPENING,
        MSG_SELECT_OBJECT_BY_COMPASS_NONE,
        MSG_SELECT_ROOF_BY_NAME,
        MSG_SET_MOVING_SKYNET_MODE,
        MSG_SET_ROOF_FONT_SIZE,
        MSG_SHOW_3D_DATA_PD_ACTION_WALL_ROOF_WIRELINE_TO_EXT,
        MSG_SHOW_3D_DATA_PD_ACTION_WALL_ROOF_WIRELINE_TO_VERTICES,
        MSG_SHOW_ALL_LEVELS_AND_FRAMING,
        MSG_SHOW_DOORS_AND_WINDOWS,
        MSG_SHOW_EDGE,
        MSG_SHOW_EDIT_HANDLES,
        MSG_SHOW_FLOOR_DIRECTION,
        MSG_SHOW_FLOOR_TAGS_AND_PLAN_ANNOTATIONS,
        MSG_SHOW_GLOBAL_ESTIMATE_VALUES,
        MSG_SHOW_HIPS_VALLEYS_AND_RIDGES,
        MSG_SHOW_IMAGE_FOR_DEBUG,
        MSG_SHOW_INTERNAL_MEASUREMENTS,
        MSG_SHOW_ITEM_NAMES,
        MSG_SHOW_ONLY_CUSTOM,
        MSG_SHOW_ONLY_DOORS,
        MSG_SHOW_ONLY_FLOOR_FRAMING,
        MSG_SHOW_ONLY_FLOOR_PLAN,
        MSG_SHOW_ONLY_FLOOR_TAGS,
        MSG_SHOW_ONLY_HIP_VALLEY,
        MSG_SHOW_ONLY_PLAN_ANNOTATIONS,
        MSG_SHOW_ONLY_RIDGES,
        MSG_SHOW_ONLY_ROOF_FRAMING,
        MSG_SHOW_ONLY_ROOMS_AND_STAIRS,
        MSG_SHOW_ONLY_ROOMS_TAGS,
        MSG_SHOW_ONLY_WALLS_AND_STAIRS,
        MSG_SHOW_ONLY_WALLS_TAGS,
        MSG_SHOW_ONLY_WINDOWS,
        MSG_SHOW_ROOF_PITCH,
        MSG_SHOW_ROOM_EDGE,
        MSG_SHOW_ROOM_PERIMETER,
        MSG_SHOW_WALLS_AND_ROOMS_TAGS,
        MSG_SHOW_WALL_HEIGHTS,
        MSG_SKETCH_RESET,
        MSG_STDROOF_TO_RWF_CONVERT_WARNING,
        MSG_SUBTRACT_WALL,
        MSG_TOGGLE_PROXIMITY_WARNING,
        MSG_TOGGLE_VALIDATIONS,
        MSG_TOGGLE_WALL_3D_DISPLAY,
        MSG_UPDATE_SUPER_DETAILED_ORIENTATION,
        MSG_UPDATE_TOOLBARS,
        MSG_VALBENIX_ITEMS_ACTIONS_CTRL_PLUS_BUTTON_CLICK,
        MSG_VALBENIX_ITEMS_DETAIL_LEVEL_,
        MSG_VALBENIX_ITEMS_INSIDE_VALUES_POPUP,
        MSG_VALBENIX_ITEMS_TIP_CLICK,
        MSG_WOP_TYPE_OPENING,
        MSG_ZOOM_TO_SETTING,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        MSG_EWDCMD_AERIALIMAGE_DOWNLOAD,
        MSG_EWDCMD_AERIALIMAGE_IMPORT,
        MSG_EWDCMD_RUNALGORITHM,
        MSG_EWDCMD_SKETCHWINDOW_PINALL,
        MSG_EWDCMD_SKETCHWINDOW_RESET,
        MSG_EWDCMD_SKETCHWINDOW_SHOW_PHOTOS_PALETTE,
        MSG_EWDCMD_SKETCHWINDOW_SHOW_PRICELIST,
        MSG_EWDCMD_SKETCHWINDOW_SHOW_SEARCH_PALETTE,
        MSG_EWDCMD_SKETCHWINDOW_SHOW_SYMBOLS_PALETTE,
        MSG_VALBENIX_ITEMS_COMPLETE,
        MSG_VALBENIX_ITEMS_DIALOG_FILTER_COLLAPSED,
        MSG_VALBENIX_ITEMS_DIALOG_RESPONSE,
        MSG_VALBENIX_ITEMS_UPDATE_HIGHLIGHT,
        MSG_VALBENIX_ITEMS_UPDATE_SELECTION,
        SK_MSG_ID_EWD_APPLY_CONFLICTING_OVERLAPPING_ESTIMATE_CONSEQUENCES,
        SK_MSG_ID_EWD_DONT_APPLY_CONFLICTING_OVERLAPPING_ESTIMATE_CONSEQUENCES,
        SK_MSG_ID_EWD_USE_PROFILE_DEFAULTS_SELECTED,
        SK_MSG_ID_FLOAT_WINDOW_CHOOSE_REDUCED_SELECTED_OBJECTS,
        SK_MSG_ID_SCRIPTER_ANSWER_CHANGED,
        SK_MSG_ID_SCRIPTER_FILTER_COLLAPSE_CHANGED,
        // Named by 042 (Sketch.UI), which no version of the enum held; added at the end, no number moved.
        ADD_FASCIA,
        ADD_SOFFIT,
        AERIAL_SKETCH_DETAIL_MODE,
        AERIAL_SKETCH_MODE,
        AddMeasurement,
        AddRoofLineFromCalc,
        AerialImageDownloadCurrent,
        AerialImageDownloadVisible,
        AutoDimOnOff,
        CPN_RENDER,
        DoorStylesDropDown,
        DrawAutoDimOnOff,
        DrawColorDrop,
        DrawFillColorDrop,
        DrawHiddenLn,
        DrawHiddenRoofLn,
        DrawLn,
        DrawLnWidthDrop,
        DrawMacroHierarchical,
        DrawMacroSymbol,
        DrawPaint,
        DrawRmPlanLn,
        DrawRmStepLn,
        DrawRoofLn,
        DrawShapeDropDown,
        DrawSoffitLn,
        ESTIMATE_WINDOW_SHOW_OPTIONS,
        EST_IMPORT_EXPORT,
        EXIT_AERIAL_SKETCH,
        LABEL_ENGLISH_POINT_SIZE,
        MEASUREMENT_ENGLISH_POINT_SIZE,
        MsgDeleteDocument,
        MsgExportLevel,
        MsgMakeDocumentExisting,
        MsgMakeDocumentProposed,
        MsgOneDocViewScreen,
        MsgRenameDocument,
        MsgShowBearingWall,
        MsgShowCarpetWindow,
        MsgShowControlPoints,
        MsgShowDirectionsInView,
        MsgShowFooting,
        MsgShowLegend,
        MsgShowNoUnderlay,
        MsgShowRoofAnnotations,
        MsgShowRoofCeilingSurface,
        MsgShowTipBox,
        MsgShowUnderlayRooms,
        MsgStudyAerialView,
        MsgStudyStart,
        MsgTwoDocViewHorzSplit,
        MsgTwoDocViewVertSplit,
        MsgView2D,
        MsgView2DElevation,
        MsgView3D,
        MsgZoomAll,
        MsgZoomSelection,
        OrthogAndElevViewsVisible,
        OrthogAndElevViewsVisibleOff,
        OrthogAndElevViewsVisibleOn,
        PhotoPlacementBasicVis,
        PhotoVideoDrawing,
        PhotoVideoInsertSymbol,
        PhotoVideoMacroSymbol,
        PhotoVideoSelectionMacroSymbol,
        ROOF_PITCH,
        SHOW_CATLOG,
        SHOW_ITEM,
        SHOW_PHOTOS,
        SHOW_SYMBOL,
        SKETCH_COLORS,
        SKETCH_FONT_SIZE,
        SKETCH_MACRO,
        SKETCH_MEASUREMENT_ROUNDING,
        SKETCH_OPENING,
        SKETCH_TEMPLATE,
        SKT_BACK_COLOR,
        SKT_CIRCLE,
        SKT_COMMIT,
        SKT_DXF_SAVE,
        SKT_RECTANGLE,
        SKT_XAML_SAVE,
        SUBGROUP_LABEL_ENG,
        ShapeDropDown,
        ShowItemWindow,
        ShowLevelsWindow,
        ShowPhotoWindow,
        ShowPropertiesWindow,
        ShowSearchWindow,
        ShowSymbolWindow,
        StandardWallsReadOnly,
        ToggleAerialSketchRibbon,
        ToggleAutoContinueWalls,
        VIEW,
        WindowShapeDropDown,
        WindowsStylesDropDown,
        // Named by 275 (the Android app's sketch screens), which no version of the enum held; added at the end, no number moved.
        // The built workspace controller handles none of them (SendSketchMessage answers false).
        MSG_SHOW_ROOMS_BELOW,
        MSG_ELS_GET_INFO,
        MSG_TOGGLE_OPPOSITE_WALL_LINES,
        LOCK_MEASUREMENTS,
        SET_VIEW_DETAIL_TYPE_WIREFRAME,
        ROOMS_BELOW_STAIRS,
        RENDER_ROOF_CEILINGS,
        COMMON_AREA_CREATION,
        sknMsgINCREASE_OBJECT_VALUE,
        sknMsgDECREASE_OBJECT_VALUE,
        sknMsgCENTER_SELS_HORIZONTAL,
        sknMsgCENTER_SELS_VERTICAL,
        sknMsgOPENING_ADJUST,
        sknMsgOPENING_MULTI_ADJUST,
        sknMsgPERIMETER_TO_OK,
        sknMsgSELECTION_CLEAR,
        sknMsgSHOW_OBJ_PROPERTIES,
        EDIT_BULK_AREA,
        EDIT_BULK_VOLUME,
        ADD_SHAPE_TYPE,
        brimeRelMessage_BreakWallAndAddPoint,
        brimeRelMessage_ReferenceTool_AddArea,
        brimeRelMessage_ReferenceTool_AddVolume,
        brimeRelMessage_EndActivbrimeRelTool,
        CORE_ENDCURRENTEDITOP,
        CORE_SETCURRENTOP,
    }
}
