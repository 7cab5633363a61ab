/*
 * Holds per-form settings for printing, uploading and the maximum allowed count. Two string-keyed
 * dictionaries give per-key boolean values, one for the print-only-selected-answers default and
 * one for row layout.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.CustomForms.Json
{
    public class CustomFormSettings : ICustomFormSettings
    {
        [DataMember]
        public bool CanPrint { get; set; }
        [DataMember]
        public bool CanUpload { get; set; }
        [DataMember]
        public int MaxAllowed { get; set; }
        [DataMember]
        public bool PrintOnlySelectedAnswersFormDefault { get; set; }
        [DataMember]
        public Dictionary<string, bool> ExceptionToThePrintOnlySelectedAnswersDefault { get; set; }
        [DataMember]
        public Dictionary<string, bool> UseRowLayout { get; set; }
    }
}
