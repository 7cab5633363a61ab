/*
 * Holds one added note for display: its text, its internal flag, and whether internal notes are
 * available.
 */
using System;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class PVNoteModel : Core.Sys.IModel
    {
        [Core.Sys.NotNull]
        public String Note { get; internal set; }
        public Boolean InternalNote { get; internal set; }
        public Boolean InternalNoteAvailable { get; internal set; }
    }
}
