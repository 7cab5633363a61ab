using System;

namespace RulesEngine.Interfaces
{
    /// <summary>
    /// Defines the context that a inspection is being run within used to date certain filters, and log certain details.
    /// </summary>
    [Flags]
    public enum InspectionRunMode
    {
        /// <summary>
        /// Indcated the inspection mode is unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Indcated the inspection was run as a result of printing a document
        /// </summary>
        RunOnPrint = 1,

        /// <summary>
        /// Indcated the inspection was run as a result of the estimate being complete
        /// </summary>
        RunOnComplete = 2,

        /// <summary>
        /// Indcated the inspection was run as a result of the estimate save
        /// </summary>
        RunOnSave = 4,

        /// <summary>
        /// Indcated the inspection was run as a result of an advance payment being sent
        /// </summary>
        RunOnAdvancePayment = 8,

        /// <summary>
        /// Indcated the inspection was run in realtime.
        /// </summary>
        RunRealTime = 16,

        /// <summary>
        /// Indcated the inspection was run as a result of a final FEMA payment being sent.
        /// </summary>
        RunOnFemaFinal = 32,

        /// <summary>
        /// Indcated the inspection was run as a result of a preliminary FEMA payment being sent.
        /// </summary>
        RunOnFemaPreliminary = 64,

        /// <summary>
        /// Indcated the inspection was run as a result of a proof of loss being sent.
        /// </summary>
        RunOnFemaProofOfLoss = 128,

        /// <summary>
        /// Indcated the inspection was run as a result of a FEMA adavance payment being sent.
        /// </summary>
        RunOnFemaAdvancePayment = 256
    }
}
