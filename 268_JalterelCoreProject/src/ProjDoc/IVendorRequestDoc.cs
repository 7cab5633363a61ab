/*
 * Holds a get-only general info sub-document and settable created, received and cancel-sent times.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVendorRequestDoc
    {
        IGeneralInfoDoc GeneralInfoDoc { get; }
        DateTime TimeCreated { get; set; }
        DateTime TimeRecieved { get; set; }
        DateTime TimeCancelSent { get; set; }
    }
}
