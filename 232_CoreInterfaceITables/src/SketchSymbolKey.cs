namespace Core.Interface.ITables
{
    /// <summary>
    /// Defines the key of a non-standard Sketch symbol possibly used by an estimate.
    /// </summary>
    public class SketchSymbolKey
    {
        /// <summary>
        /// Parameterless constructor leaves both fields at zero.
        /// </summary>
        public SketchSymbolKey()
        {
        }

        /// <summary>
        /// Instance and ID together make the key.
        /// </summary>
        public SketchSymbolKey(int instance, int id)
        {
            Instance = instance;
            ID = id;
        }

        /// <summary>
        /// Gets or sets the symbol instance's instance.
        /// </summary>
        public int Instance { get; set; }
        
        /// <summary>
        /// Gets or sets the symbol intance's ID.
        /// </summary>
        public int ID { get; set; }
    }
}
