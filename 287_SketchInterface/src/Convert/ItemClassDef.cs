using System;
using System.Collections.Generic;
using Sketch.CoreInterface;

namespace Sketch.Interface.Convert
{
    /// <summary>
    /// Class to encapsulate an item class def from XML.  Encloses:
    ///   -- attributes.
    /// </summary>
    internal class ItemClassDef : IComparable
    {
        public int _id;
        public string _uiName;
        public ItemDef _pItemDef;
        public List<ItemAttribDef> _attribs;

        /// <summary>
        /// Basic constructor.  Set defaults.
        /// </summary>
        public ItemClassDef()
        {
            _id         = 0;
            _uiName     = "";
            _pItemDef   = null;
            _attribs    = new List<ItemAttribDef>();
        }

        /// <summary>
        /// Lookup attribute by name whereever that's litterally defined.  Returns index to 'this' member or -1.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int LookupAttrib(string name)
        {
            // Returns the first match, comparing case-insensitively under the current culture; -1
            // when nothing matches, including an empty list.
            for (int a=0; a<_attribs.Count; a++)
            {
                string testName = _attribs[a].persistName;
                if (string.Compare(name, testName, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    return a;
                }
            }
            return -1;
        }

        /// <summary>
        /// Check if any attrib sets 'excl remove' activity.
        /// </summary>
        /// <returns></returns>
        public bool HasExcludeRemoveActAttrib()
        {
            bool retvalue = false;
            for (int a=0; a<_attribs.Count; a++)
            {
                if (_attribs[a].excludeRemoveAct)
                {
                    retvalue = true;
                    break;
                }
            }
            return retvalue;
        }

#region Interface Implementation - IComparable
        /// <summary>
        /// Interface Implementation - IComparable
        /// Orders class defs by id.
        /// </summary>
        /// <param name="pOther"></param>
        /// <returns></returns>
        public virtual int CompareTo(object pOther)
        {
            // Subtraction can overflow for ids far apart in sign, giving the wrong order; a
            // non-ItemClassDef argument throws InvalidCastException.
            return _id - ((ItemClassDef)pOther)._id;
        }
#endregion

    }  // class ItemClassDef
}
