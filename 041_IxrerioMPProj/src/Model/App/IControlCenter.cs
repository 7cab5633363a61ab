namespace Ixrerio.MP.Proj.Model.App
{
    /// <summary>
    /// Marks the model of the control center's main window (written for this build: the tree lacks it; JalterelModel
    /// implements it and nothing is called through it).
    /// </summary>
    public interface IControlCenter
    {
    }
}
