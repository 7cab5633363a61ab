using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Sketch template key.
    /// </summary>
    public class SketchTemplateKeyItem
    {
        // Constants.
        
        public const string NAME = "name";
        
        // Public members.
        
        [NotNull]
        public string Name { get; set; }
    }
    
    /// <summary>
    /// Subset of the sketch template data.
    /// </summary>
    public class SketchTemplateSelectionItem
    {
        public string Name { get; set; }
        public bool IsSystem { get; set; }
    }
}
