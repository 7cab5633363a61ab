/*
 * Turns a completed-by value into display text, using localized strings for the fixed choices and
 * the caller's text for Other.
 */
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi
{
    public static class LANNERACompletedByExtensions
    {
        public static string GetDescription(this LANNERACompletedBy completedBy, string valueIfOther)
        {
            switch (completedBy)
            {
                case LANNERACompletedBy.Adjuster:
                    {
                        return RS.LANNERA_ADJUSTER;
                    }

                case LANNERACompletedBy.ThirdParty:
                    {
                        return RS.LANNERA_THIRD_PARTY;
                    }

                case LANNERACompletedBy.Other:
                    {
                        // The caller's text is returned unchanged, so a null argument gives null.
                        return valueIfOther;
                    }

                // Unhandled values give an empty string.
                default:
                    {
                        return string.Empty;
                    }
            }
        }
    }
}
