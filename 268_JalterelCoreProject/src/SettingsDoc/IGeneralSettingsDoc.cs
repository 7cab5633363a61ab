using Sketch.CoreEnumerations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.SettingsDoc
{
    public interface IGeneralSettingsDoc
    {
        /// <summary>Gets or sets a value indicating whether this estimate contains Admin/Profit line items.</summary>
        bool ContainsLineItemAdminProfit { get; set; }
        
        /// <summary>
        /// Gets or sets the Mortgage Clause Image File Path.
        /// </summary>
        string MortgageClauseImage { get; set; }




    }
}
