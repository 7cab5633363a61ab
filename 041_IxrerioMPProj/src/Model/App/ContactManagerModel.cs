namespace Ixrerio.MP.Proj.Model.App
{
    using Core.Sys;

    /// <summary>
    /// Defines Contact Manager Model Class
    /// </summary>
    public class ContactManagerModel : IModel
    {
    }
}
