namespace Ixrerio.MP.Global.Model.MergeWizard
{
    /// <summary>
    /// Current page in the wizard
    /// </summary>
    public enum MergeTask { Unknown, Instructions, Estimates };
}
