/*
 * Validates container rooms on a temporary level against another level, a sector set and a
 * validation document.
 */
using System.Collections.Generic;
using Sketch.Data;
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface ISectorContainedAlgorithm
    {
        bool ValidateRooms(SktIDs cntnrRooms, Level tmpLevel, Level otherLevel,IEnumerable<Sector> sectors, Document validationDoc);
    }
}
