/*
 * Maps each claim type to its localized description for display.
 */
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi
{
    public static class LANNERAClaimTypeExtensions
    {
        public static string GetDescription(this LANNERAClaimType claimType, string profileCode)
        {
            switch (claimType)
            {
                case LANNERAClaimType.Cat:
                {
                        // "2T" is the only profile code that selects the services wording for Cat.
                        // Any other code, including null, gets the plain Cat text.
                        if (profileCode == "2T")
                            return RS.LANNERA_CLAIM_TYPE_CAT_SERVICES;
                        else
                            return RS.LANNERA_CLAIM_TYPE_CAT;
                    }

                case LANNERAClaimType.Fire:
                {
                        return RS.LANNERA_CLAIM_TYPE_FIRE;
                    }

                case LANNERAClaimType.Other:
                {
                        return RS.OTHER;
                    }

                case LANNERAClaimType.Water:
                {
                        return RS.LANNERA_CLAIM_TYPE_WATER;
                    }

                // Values outside the four handled ones yield an empty string rather than an
                // exception.
                default:
                    {
                        return string.Empty;
                    }
            }
        }
    }
}
