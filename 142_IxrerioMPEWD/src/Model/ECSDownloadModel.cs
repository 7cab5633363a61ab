/*
 * Inspection model whose Initialize and OnChange both do nothing.
 */
using Core.Sys;

namespace Ixrerio.MP.EWD.Model
{
    public class ECSDownloadModel : IInspectionModel
    {
        public void Initialize()
        {
 
        }

        private void OnChange(string propertyName)
        {
        }
    }
}
