
namespace Jalterel.Core.Report.HyperForms
{
    /// <summary>
    /// Adds named value assignment on top of rendering.
    /// </summary>
    public interface IReportTemplate : IRenderableTemplate
    {
        /// <summary>
        /// Assigns a value to a specific name in the template.
        /// </summary>
        /// <param name="name">The name of the template variable to assign</param>
        /// <param name="value">The value to assign; can be null if the template language supports it</param>
        void AddToTemplate(string name, object value);
    }
}
