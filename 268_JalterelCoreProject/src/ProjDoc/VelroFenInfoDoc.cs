/*
 * Groups greeting, warranty, warranties and sponsor sub-documents as get-only properties; the
 * greeting wraps one item image, and the warranty holds three settable dates.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface VelroFenInfoDoc
    {
        VelroFenInfoGreetingDoc CustomGreeting { get; }
        VelroFenInfoWarrantyDoc Warranty { get; }
        VelroFenInfoWarrantiesDoc Warranties { get; }
        VelroFenInfoSponsorDoc Sponsor { get; }
    }
    
    public interface VelroFenInfoGreetingDoc
    {
        IItemImageDoc ImageDoc { get; }
    }

    public interface VelroFenInfoWarrantyDoc
    {
        DateTime CRDate { get; set; }
        DateTime LMDate { get; set; }
        DateTime PurchaseDate { get; set; }
    }
}
