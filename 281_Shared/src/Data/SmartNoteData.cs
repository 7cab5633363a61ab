/*
 * Serializable holder for a list of note strings, which the constructor starts empty rather than
 * null.
 */
using System;
using System.Collections.Generic;

namespace Shared.Data
{
    [Serializable]
    public class SmartNoteData
    {
        public SmartNoteData()
        {
            Notes = new List<string>();
        }

        public List<string> Notes { get; set; }
    }
}
