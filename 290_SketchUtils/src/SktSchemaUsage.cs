namespace Sketch.Utils
{
    public enum SktSchemaUsage
    {
        /// <summary>
        /// Schema spec isn't specified yet!
        /// </summary>
        Unknown,
        
        /// <summary>
        /// Lowercase names match the XML Schema use values.
        /// </summary>
        prohibited,
        optional,
        required
    }
}
