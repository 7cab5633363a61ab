/*
 * Holds one MTL material, with colors packed as 0xRRGGBB ints. The defaults are a dark grey
 * ambient, a white diffuse, and black specular and emissive colors.
 */
namespace Sketch.Geometry
{
    /// <summary>
    /// Represents a material read from an MTL file.
    /// </summary>
    public class Material
    {
        /// <summary>
        /// A single shared instance with a red diffuse color. Its setters are public, so changing
        /// it affects every user of Material.Error.
        /// </summary>
        private static readonly Material _errorMaterial = new Material("___error____") { Kd = 0xFF0000 };

        public Material(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public int Ka { get; set; } = 0x0F0F0F;
        public int Kd { get; set; } = 0xFFFFFF;
        public int Ks { get; set; }
        public int Ke { get; set; }
        public string FileName { get; set; }
        public byte[] TextureData { get; set; }

        public static Material Error => _errorMaterial;
    }
}
