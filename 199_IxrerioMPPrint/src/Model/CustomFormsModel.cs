/*
 * Declares an empty model type for the custom-forms print screen, adding no members to its Model
 * base.
 */
namespace Ixrerio.MP.Print.Model
{
    using Core.Interface.ITables;
    using Core.Sys;
    using Core.Sys.Windows;
    using Jalterel.Core.Report;
    
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.CustomForms;
    using Ixrerio.Data.CustomForms.Json;

    public class CustomFormsModel : Model {
    }
}
