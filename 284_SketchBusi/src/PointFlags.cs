namespace Sketch.Busi
{
    public enum PointFlags
    {
        /// <summary>
        /// Zero also means no bits are set, so it cannot be tested as a flag on its own.
        /// </summary>
        PTF_POINT_ATTACHED = 0,     // both lines attached at the vertex (arc property)
        PTF_EDGE_ATTACHED = 1,      // one line is masked
        /// <summary>
        /// Value 8 skips the bits between and can be combined with the values above.
        /// </summary>
        PTF_EDGE_CW = 8,		    // from this point,  line(s) are CW on this polygon 
    }
}
