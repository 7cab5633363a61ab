#region

#endregion

namespace Jalterel.Core.Project.SystemDoc
{
    /// <summary>
    /// This interface represents a risk in the system documents (a.k.a. XTS) file. 
    /// See <WorkInProgress> element for a risk in context.
    /// </summary>
    public interface IPropertyRiskDoc
    {
        /// <summary>
        /// A named risk and whether it is present.
        /// </summary>
        string Name { get; set; }
        bool IsPresent { get; set; }
    }
}
