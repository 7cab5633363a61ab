/*
 * A list of Reason values with linear lookups in both directions between ID and description.
 */
using System;
using System.Collections.Generic;

namespace Ixrerio.Data
{
    public class ReasonList : List<Reason>
    {
        public string GetText(int id)
        {
            foreach (Reason i in this)
            {
                if (i.ID == id)
                    return i.Description;
            }
            return String.Empty;
        }

        /// <summary>
        /// Returns the ID of the first reason whose description is exactly equal, or -1 when none
        /// matches; GetText returns an empty string in the same case.
        /// </summary>
        public int GetID(string description)
        {
            foreach (Reason i in this)
            {
                if (i.Description == description)
                    return i.ID;
            }
            return -1;
        }
    }
}
