/*
 * Records whether and when the insured was advised, and whether they have an attorney and who it
 * is.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface ICOLInsuredDoc
    {
        bool Advised { get; set; }
        string Attorney { get; set; }
        DateTime DateAdvised { get; set; }
        bool HasAttorney { get; set; }
    }
}
