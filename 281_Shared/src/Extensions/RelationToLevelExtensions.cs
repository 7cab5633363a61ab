/*
 * Maps a level relation to its above or below label from Res.RS, and falls back to the enum
 * member's name for any other value.
 */
using Sketch.Sys;

namespace Shared.Extensions
{
    public static class RelationToLevelExtensions
    {
        public static string DisplayString(this RELATION_TO_LEVEL relation)
        {
            switch (relation)
            {
                case RELATION_TO_LEVEL.ABOVE:
                    return Res.RS.SKPROPDEF_RELATION_ABOVE;

                case RELATION_TO_LEVEL.BELOW:
                    return Res.RS.SKPROPDEF_RELATION_BELOW;

                default:
                    return relation.ToString();
            }
        }
    }
}
