using System.Runtime.Serialization;
using Sketch.Interface;

namespace Ixrerio.Interface.ITables
{
    public class SketchTexturesSelectionItem
    {
        public int ID { get; set; }                      // individual ID for this texture
        public int Category { get; set; }                // Category ID for this texture
        public string Name { get; set; }                 // Texture Name
    }
    
    ///Since the ProtobufPlugin dependency and the Sketch AGDMaterial have different names for the same fields...
    public class SketchTextureRecord : SketchTexturesSelectionItem, ISerializable
    {
        public bool Internal { get; set; }           // Flag to tell if this is an original part of the program or if this is a Company added texture
        /// <summary>
        /// Width also sets the order in which the texture array is built, so changing it changes
        /// the sequence as well as the display size.
        /// </summary>
        public int Width { get; set; }                   // Display Width of Material, also acts as a flag in the Textures Table for setting the sequence that the Texture Array will be built.
        public int Height { get; set; }                  // Display Height of Material
        public int Ambient { get; set; }                 // RGB value of Ambient Material Color to influence how the color, reflects from Lights and if this sideis facing away from the scene how it'll act.
        public int Diffuse { get; set; }                 // RGB value of Diffuse Material Color to influence how the object will reflect color
        public int Specular { get; set; }                // RGB value of Specular Material Color to influence how the Highlights will be shown as a result of lighting.

        public double Shininess { get; set; }             // float value (0.0 to 1.0) on how shiny the highlights of the material is, works in conjunction with the Specular color heavily, not needed for non Specular colors.

        public int Emission { get; set; }                  // RGB value of Emission Material Color used to show objects that appear brighter, unrelated to the Light Color components and generally not used as a result of Shadows that form naturally.
        /// <summary>
        /// Valid values run from 0 to 3: no repeat, repeat on y, repeat on x, repeat on both.
        /// </summary>
        public int RepeatStyle { get; set; }               // integer flag (0-3) on how the picture should be repeated (no repeat, y-repeat, x-repeat, both-repeat)
        public byte[] Texture { get; set; }                    // Image data (a standard jpeg format) for the texture to apply.
        /// <summary>
        /// The bump image should match the texture's height and width, because it is applied
        /// through the texture's alpha channel.
        /// </summary>
        public byte[] Bump { get; set; }                       // Image data (a standard jpeg that should have the same height/width as the texture image) for the bump mapping to apply in the texture's alpha channel.

        public SketchTextureRecord()
        {
        }

        /// <summary>
        /// The byte arrays are assigned by reference, so the record and rec share the same image
        /// buffers.
        /// </summary>
        public SketchTextureRecord(SketchTexRec rec)
        {
            ID = rec.ID;
            Category = rec.Category;
            Name = rec.Name;
            Internal = rec.Internal;
            Width = rec.Width;
            Height = rec.Height;
            Ambient = rec.Ambient;
            Diffuse = rec.Diffuse;
            Specular = rec.Specular;
            Shininess = rec.Shininess;
            Emission = rec.Emission;
            RepeatStyle = rec.RepeatStyle;
            Texture = rec.Texture;
            Bump = rec.Bump;
        }

        /// <summary>
        /// The key names written here are the serialized field names; renaming any of them breaks
        /// data written earlier. No deserializing constructor exists in this class.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)            // Implement this method to serialize data. The method is called on serialization.
        {
            info.AddValue("id", ID);
            info.AddValue("category", Category);
            info.AddValue("internal", Internal);
            info.AddValue("name", Name); 
            info.AddValue("width", Width);
            info.AddValue("height", Height);
            info.AddValue("ambient", Ambient);
            info.AddValue("diffuse", Diffuse);
            info.AddValue("specular", Specular);
            info.AddValue("shininess", Shininess);
            info.AddValue("emission", Emission);
            info.AddValue("repeatStyle", RepeatStyle);
            info.AddValue("texture", Texture); 
            info.AddValue("bump", Bump);
        }

        /// <summary>
        /// Every field, including the image arrays, is passed across unchanged, so a round trip
        /// through the constructor gives an equal record.
        /// </summary>
        public SketchTexRec ConvertToTexRec()
        {
            var result = new SketchTexRec
            {
                ID = ID,
                Category = Category,
                Internal = Internal,
                Name = Name,
                Width = Width,
                Height = Height,
                Ambient = Ambient,
                Diffuse = Diffuse,
                Specular = Specular,
                Shininess = Shininess,
                Emission = Emission,
                RepeatStyle = RepeatStyle,
                Texture = Texture,
                Bump = Bump
            };
            return result;
        }
    }
}
