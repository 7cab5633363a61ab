namespace Jalterel.Core.Project.ProjDoc
{
    using Jalterel.Core.Pricelist;

    /// <summary>
    /// LANNERA sample settings, with a free-text description for the other option.
    /// </summary>
    public interface IITELType
    {
        LANNERAItemSampleType LanneraType { get; set; }

        string OtherDesc { get; set; }

        bool UsingLANNERA { get; set; }

        LANNERAReasonEnum LANNERAReason { get; set; }
    }
}
