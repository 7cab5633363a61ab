using System;

namespace Jalterel.Rules.EvaluationObjects
{
    /// <summary>
    /// Indicates the meaning of inspection data fields to the rules engine.
    /// e.g.) a property with [InspectionTag("Ceiling height")] attrbitue is interpreted as Ceiling height in the rules engine
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class InspectionTagAttribute : Attribute
    {
        /// <summary>
        /// Stored unchanged; a null or empty tag is accepted as given.
        /// </summary>
        private readonly string tag;

        public InspectionTagAttribute(string tag)
        {
            this.tag = tag;
        }

        public string GetTag()
        {
            return tag;
        }
    }
}
