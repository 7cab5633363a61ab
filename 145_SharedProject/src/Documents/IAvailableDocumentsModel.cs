/*
 * Exposes a list of document entries, plus an asynchronous update that yields such a list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Project.Documents
{
    public interface IAvailableDocumentsModel
    {
        List<DocumentListElement> Documents { get; }

        Task<List<DocumentListElement>> UpdateAvailableDocumentsAsync();
    }
}
