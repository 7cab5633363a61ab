/*
 * Progress callback whose return value tells the download to run, pause or abort.
 */
namespace Core.Sys
{
    using JetBrains.Annotations;

    public delegate UpdateProgressAction HttpProgressEventHandler([NotNull] HttpProgressEventArgs e);
}
