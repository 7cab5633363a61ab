/*
 * A tally of attached documents: counts of worksheets, narratives and photographs, two proof of
 * loss flags and two free-text other entries.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IDocumentsDoc
    {
        int BuildingWorksheets { get; set; }
        int ContentsWorksheets { get; set; }
        int Narratives { get; set; }
        string Other1 { get; set; }
        string Other2 { get; set; }
        int Photographs { get; set; }
        bool ProofOfLoss { get; set; }
        bool RCProof { get; set; }
    }
}
