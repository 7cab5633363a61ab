/*
 * A PCA selection item that also carries its PCA document.
 */
using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project
{
    public interface IPCALinkRecord : IPCASelectionItem
    {
        IPCADoc Doc { get; }
    }
}
