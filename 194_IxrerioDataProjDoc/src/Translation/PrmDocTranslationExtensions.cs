/*
 * Sets a jurisdiction and clears NoJurisdiction when the value is a real one; an empty, null or
 * none value leaves that flag unchanged rather than setting it.
 */
using Core.Data;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc.Translation
{
    public static class PrmDocTranslationExtensions
    {
        public static void SetJurisdiction(this IPrmDoc doc, string value)
        {
            doc.Jurisdiction = value;

            if (!string.IsNullOrEmpty(value) && value != Strings.NoneString)
            {
                doc.NoJurisdiction = false;
            }
        }
    }
}
