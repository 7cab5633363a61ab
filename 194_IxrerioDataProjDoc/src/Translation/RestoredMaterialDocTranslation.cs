/*
 * Gives a restored material document the description of its type by passing its Type to the shared
 * Translations lookup.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc.Translation
{
    public static class RestoredMaterialDocTranslation
    {
        public static string GetTypeDescription(this IRestoredMaterialDoc self)
        {
            return Translations.GetDescriptionsFromType(self.Type);
        }
    }
}
