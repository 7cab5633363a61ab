namespace Sketch.Sys
{
    ///<summary> constants that tell where screen text is positioned with respect to a point </summary>
    ///<exclude/>
    public enum SK_TEXT_JUSTIFY
    {
        /// <summary>
        /// Members take implicit values 0, 1 and 2, so inserting or reordering one changes the
        /// stored numbers.
        /// </summary>
        SK_TEXT_LEFT,
        SK_TEXT_CENTER,
        SK_TEXT_RIGHT
    }

    ///<summary> constants that tell where screen text is positioned with respect to a point </summary>
    ///<exclude/>
    public enum SK_TEXT_JUSTIFY_VERTICAL
    {
        /// <summary>
        /// Both text enums declare a CENTER member with the same value 1, but the two types cannot
        /// be assigned to each other without a cast.
        /// </summary>
        SK_TEXT_TOP,
        SK_TEXT_CENTER,
        SK_TEXT_BOTTOM
    }
}
