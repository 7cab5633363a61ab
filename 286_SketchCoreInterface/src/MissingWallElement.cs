using System;

namespace Sketch.CoreInterface
{
    /// <summary>
    /// An opening in a room's outline, with where it leads and its size; the fields are public and
    /// have no checks.
    /// </summary>
    public class MissingWallElement
    {
        public string OpensInto;
        public string UIName;
        public double Length;
        public double Height;
        public bool OpensToCeil;
        public bool OpensToFloor; // an element will usually either opens to floor
        public bool OpensIntoExterior; //or opens into exterior, say on second level

        public int Type;


    }
}
