/*
 * Copies a single document's Guid, file name, description, data and External flag onto another
 * document by assigning each property.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class DocumentDocExtensions
    {
        public static void CopyTo(this IDocumentDoc source, IDocumentDoc dest)
        {
            dest.Guid = source.Guid;
            dest.FileName = source.FileName;
            dest.Description = source.Description;
            dest.Data = source.Data;
            dest.External = source.External;
        }
    }
}
