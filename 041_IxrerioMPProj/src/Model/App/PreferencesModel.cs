namespace Ixrerio.MP.Proj.Model.App
{
    using Core.Sys;

    /// <summary>
    /// Defines Preferences Model Class
    /// </summary>
    public class PreferencesModel : IModel
    {
    }
}
