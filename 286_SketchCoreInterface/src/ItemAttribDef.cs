using System.Linq;
using System.Collections.Generic;
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    /// <summary>
    /// This class is used to hold information about an item (and its options) that can be stored
    /// as an attribute of a SketchItem
    /// </summary>
    public class ItemAttribDef
    {
        /// <summary>
        /// The options list is created here so LookupOption and callers can use it without a null
        /// check.
        /// </summary>
        public ItemAttribDef() 
        {
            options = new List<ItemOptionDef>();
        }

        public string persistName = "";                     //The name that is saved in the Sketch file.
        public string uiName = "";                          //The name that will be shown in the UI
        public SKT_ATTRIB_TYPE type = SKT_ATTRIB_TYPE.ATTRIB_BOOLEAN;            //How we process this data in the software
        public bool isFeature = false;
        /// <summary>
        /// A value of -1 means no default option is chosen.
        /// </summary>
        public int defaultIndex = -1;
        public List<ItemOptionDef> options;
        public bool isUserProperty = false;
        /// <summary>
        /// Each of these stays at -1 unless a measurement sets it.
        /// </summary>
        public int minRange = -1, maxRange = -1, rangeIncr = -1, rangeDecr = -1;                    //Attributes that apply to measurements
        public int defaultUnits = -1;
        public bool itemEditable = false;
        public bool excludeRemoveAct = false;


        /// <summary>
        /// Lookup the option by the given ID
        /// </summary>
        /// <param name="id">The ID to search for</param>
        /// <returns>The index of the option in the options list, we can use this for lookup as well</returns>
        public int LookupOption(int id)
        {
            // This is a linear scan, and the first match wins if two options share an ID.
            for (int i = 0; i < this.options.Count; ++i)
            {
                if (this.options[i].id == id)
                    return i;
            }

            // Callers must check for -1 before using the result as an index into options.
            return -1;
        }
    }
}
