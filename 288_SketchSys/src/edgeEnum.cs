namespace Sketch.Sys
{
    ///<summary> Edge type status/role. </summary>

    ///<exclude/>
    internal enum edgeEnum
    {
        /// <summary>
        /// Apart from None, members take implicit values, so inserting one renumbers every later
        /// member.
        /// </summary>
        None = 0,
        Divided,
        Int1,
        Int2,
        Colin,
        Added,
        Used
    } ;
}
