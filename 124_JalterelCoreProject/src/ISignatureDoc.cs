/*
 * Signature bytes with a last sync time and a use-by-default flag.
 */
using System;

namespace Jalterel.Core.Project
{
    public interface ISignatureDoc
    {
        byte[] Signature { get; set; }
        DateTime TimeLastSynced { get; set; }
        bool UseByDefault { get; set; }
    }
}
