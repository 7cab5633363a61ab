using System;

namespace Ixrerio.Busi.EstimateData
{
    [Serializable]
    public enum RequiredInputStatus
    {
        /// <summary>
        /// Only OK allows moving on; every other value names why input is rejected.
        /// </summary>
        OK,			//continue only if all required info OK
        EMPTY,
        CU_EMPTY,	// focus on CU if empty
        INCOMPLETE,
        INCOMPLETE_ADDRESS,
        INVALID,
        NOT_FOUND,
        OUT_OF_SEQ,
        FUTURE_DATE,
        SA_EMPTY,
        TIME_EMPTY,
        DATE_OVER_TEN_YEARS_OLD,
        UNANSWERED,
        // Named by 010 (XV), which no version of the enum held; added at the end, no number moved.
        Missing,
        // Named by 062 (Ixrerio.MP.ClaimManager: the flood final report's required-input markers), which no version of the enum held; added at the end, no number moved.
        UNSAT,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        MISSINGREQUIREDOPT,
        NOTNEEDED,
        None,
        Removed,
        // Named by 074 (XV.UI: the valuation writer's owner, property, parameter and writer pages), which no version of the enum held; added at the end, no number moved.
        SERVER_REQUIRED,
        ECS_REQUIRED,
        ECS_MASKED,
    }
}
