/*
 * Embedded price list held as a settable ADO.NET DataSet.
 */
using System.Data;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IEmbeddedPLDoc
    {
        DataSet DS { get; set; }
    }
}
