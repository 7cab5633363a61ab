/*
 * Holds per-form print and upload flags plus a MaxAllowed count, each property tagged with
 * DataMember.
 */
using System.Runtime.Serialization;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.Forms
{
    public class FormSettings : IFormSettings
    {
        [DataMember]
        public bool CanPrint { get; set; }
        [DataMember]
        public bool CanUpload { get; set; }
        [DataMember]
        public int MaxAllowed { get; set; }
    }
}
