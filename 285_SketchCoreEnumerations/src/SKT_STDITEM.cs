namespace Sketch.CoreEnumerations
  {
  public enum SKT_STDITEM
    {
    /// <summary>
    /// The values are implicit, so a member inserted in the middle renumbers every member after it.
    /// </summary>
    STDITEM_NONE = 0,
    STDITEM_FLOOR_SYSTEM, // floor frame (Sketch Priv)
    STDITEM_SUBFLOOR,            // sub-floor sheathing (Sketch Priv)
    STDITEM_UNDERLAYMENT,  // underlayment under floor covering (Sketch Priv)
    /// <summary>
    /// Both this and the next member note covering and pad, but they remain separate values.
    /// </summary>
    STDITEM_FLOOR_PAD, // floor covering & pad (Sketch Priv)
    STDITEM_FLOOR_COVERING, // floor covering & pad (Sketch Priv)
    STDITEM_CEILING_SURFACE, // ceiling surface (Sketch Priv)
    STDITEM_CEILING_TEXTURE, // ceiling surface like orange peel, popcorn, etc. (Sketch Priv)
    STDITEM_CEILING_FINISH, // ceiling finish (Sketch priv)
    STDITEM_WALL_CONSTRUCTION, // frame or concrete (Sketch Priv)
    STDITEM_INSULATION, // Insulation for walls or ceilings (Sketch Priv)
    STDITEM_ROOF_SHEATHING, // Roof Sheathing (Sketch Priv)
    STDITEM_ROOF_COVERING, // shingles, tile, etc	 (Sketch Priv)
    STDITEM_FRAME, // opening frame	 (Sketch priv)
    /// <summary>
    /// The three casing members give inside, outside and both as distinct values, not flags.
    /// </summary>
    STDITEM_CASING_IN, // interior window / door trim (probably includes multiple items) (Sketch priv)
    STDITEM_CASING_OUT, // exterior window trim (includes multiple items) (Sketch priv)
    STDITEM_CASING_BOTH, // interior & exterior window trim (Sketch priv)
    STDITEM_OPENING_FINISH, // included with casings? (Sketch Priv)
    STDITEM_WINDOW, // Window unit (Sketch Priv)
    STDITEM_SILL, // window sill (Sketch Priv)
    STDITEM_DOOR, // Door unit (Sketch priv)
    STDITEM_LOCKSET, // lock / doorknob (Sketch Priv)
    STDITEM_THRESHOLD, // Threshold / saddle (Sketch Priv)
    STDITEM_WALL_SURFACE, // wall surface (Sketch priv)
    STDITEM_WALL_TEXTURE, // suface like orange peel, popcorn, etc. (Sketch Priv)
    STDITEM_WALL_FINISH, // Wall finish (sk2priv)
    STDITEM_WALL_COVERING, // wallpaper, flooring, etc (Sketch Priv)
    STDITEM_BASE_TRIM, // section of base trim suppressed by covering or flooring (Sketch Priv)
    STDITEM_CHAIR_RAIL, // "chair" rail in a 2-3/4" tall chair rail detail (Sketch Priv)
    STDITEM_CEILING_TRIM, // ceiling trim (Sketch Priv) 
    };
  }
