using System.Threading.Tasks;
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels;
using Shared.Project.Enum;

namespace Shared.Project.Documents
{
    /// <summary>
    /// Reports that can be generated for the project.
    /// </summary>
    public interface IAvailableDocumentsModel
    {
        /// <summary>
        /// All the available reports
        /// </summary>
        List<DocumentListElement> Documents { get; }

        /// <summary>
        /// Updates the documents list.
        /// </summary>
        Task<List<DocumentListElement>> UpdateAvailableDocumentsAsync();
    }
}
