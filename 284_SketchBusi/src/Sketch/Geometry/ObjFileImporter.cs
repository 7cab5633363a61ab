/*
 * Importer for OBJ meshes. It appears in file filters only while the ObjFiles feature flag is on.
 * ReadMtlFile turns MTL text into named materials and loads each texture it names through the
 * resource callback.
 */
using Sketch.Data.Res;
using Sketch.Interface;

namespace Sketch.Geometry
{
    public partial class ObjFileImporter : ExternalGeometryImporterBase
    {
        private readonly string[] _extensions = new string[] { "*.obj" };

        internal override bool Enabled => Sketch.Interface.CoolNewFeatures.IsOn(CoolNewFeature.ObjFiles);

        internal override string[] Extensions => _extensions;

        internal override string Filter => RS.MESH_ONLY_FILE_FILTER;

        /// <summary>
        /// Each material is stored under its name with its index, which is the count at insertion
        /// time, so indexes run 0, 1, 2 in newmtl order.
        /// </summary>
        private void ReadMtlFile(StreamParser mtlFile, Func<string, string, (string, byte[])> readResourceFunc,
            ref Dictionary<string, byte[]> dependencies, ref Dictionary<string, (Material, int)> materials)

        {
            Material mtl = null;

            while (!mtlFile.EndOfStream)
            {
                LineParser line = mtlFile.NextLine();
                // Blank lines give an empty id, which matches no branch and is skipped.
                var id = line.NextValue();

                if (id.StartsWith("#")) // Comment
                    continue;

                if (id == "newmtl")
                {
                    if (mtl != null)
                    {
                        // A material is stored only when the next newmtl starts or the file ends.
                        // A repeated name makes Dictionary.Add throw.
                        materials.Add(mtl.Name, (mtl, materials.Count));
                    }

                    // Colour and map lines need a newmtl before them, since mtl is null until
                    // then.
                    mtl = new Material(line.NextValue());
                    continue;
                }

                if (id == "Ka")
                {
                    line.NextValue(out double r);
                    line.NextValue(out double g);
                    line.NextValue(out double b);
                    // Channels are scaled by 255 and truncated. Trace for Kd 1 0.5 0: 255, 127, 0
                    // gives 0xFF7F00. Missing numbers read as 0.
                    mtl.Ka = ((int)(r * 255) << 16) + ((int)(g * 255) << 8) + (int)(b * 255);
                    continue;
                }

                if (id == "Kd")
                {
                    line.NextValue(out double r);
                    line.NextValue(out double g);
                    line.NextValue(out double b);
                    mtl.Kd = ((int)(r * 255) << 16) + ((int)(g * 255) << 8) + (int)(b * 255);
                    continue;
                }

                if (id == "Ks")
                {
                    line.NextValue(out double r);
                    line.NextValue(out double g);
                    line.NextValue(out double b);
                    mtl.Ks = ((int)(r * 255) << 16) + ((int)(g * 255) << 8) + (int)(b * 255);
                    continue;
                }

                if (id == "Ke")
                {
                    line.NextValue(out double r);
                    line.NextValue(out double g);
                    line.NextValue(out double b);
                    mtl.Ke = ((int)(r * 255) << 16) + ((int)(g * 255) << 8) + (int)(b * 255);
                    continue;
                }

                // Texture Map Statement
                if (id == "map_Ka" || id == "map_Kd" || id == "map_Ks" || id == "map_Ns" ||
                    id == "map_d" || id == "map_bump" || id == "bump" || id == "disp" || id == "decal")
                {
                    // Read with quote handling, so quoted names with spaces work. Each map
                    // statement overwrites FileName, so the last one wins.
                    var tex = line.NextValue();
                    mtl.FileName = tex;

                    // A texture is fetched once per name. For a repeated name nothing is read, and
                    // this material's TextureData keeps its earlier value.
                    if (!dependencies.ContainsKey(tex))
                    {
                        // The callback receives the MTL file name and the texture name. The bytes
                        // may be null, and a null is cached as well, so a missing texture is not
                        // requested again.
                        byte[] fileData = readResourceFunc(mtlFile.FileName, tex).Item2;
                        dependencies[tex] = fileData;
                        mtl.TextureData = fileData;
                    }
                }
            }

            // Add mtl
            if (mtl != null)
            {
                // Stores the last material, which no following newmtl would otherwise commit.
                materials.Add(mtl.Name, (mtl, materials.Count));
            }
        }
    }
}
