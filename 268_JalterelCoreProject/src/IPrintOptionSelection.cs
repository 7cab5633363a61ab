namespace Jalterel.Core.Project
{
    public interface IPrintOptionSelection
    {
        /// <summary>
        /// Gets or sets Desc
        /// </summary>
        string Desc { get; set; }
    }
}
