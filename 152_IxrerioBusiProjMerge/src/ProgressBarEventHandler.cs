namespace Ixrerio.Busi.ProjMerge
{
    /// <summary>
    /// The handler of ProjMerge.UpdateProgress: it gets the merge and the progress arguments (the merge
    /// wizard's presenter subscribes with MergeUpdateProgress(object sender, UpdateProgressBarEventArgs e)).
    /// </summary>
    public delegate void ProgressBarEventHandler(object sender, UpdateProgressBarEventArgs e);
}
