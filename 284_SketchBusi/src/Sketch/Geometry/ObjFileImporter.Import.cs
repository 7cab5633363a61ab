/*
 * Turns OBJ text into segments, faces and a bounding cube, reading it one line at a time and
 * keeping positions, texture coordinates and normals in lists that later face and line records
 * index into. The current material is switched by usemtl and is looked up only among materials
 * that mtllib lines earlier in the file have already loaded through ReadMtlFile. The bounding cube
 * grows only from vertices that faces and lines actually use, not from every v line. TryGet turns
 * each OBJ index into a list position.
 */
namespace Sketch.Geometry
{
    public partial class ObjFileImporter
    {
        /// <summary>
        /// Reads the vertices (v), texture coordinates (vt), normals (vn), faces (f) and polylines
        /// (l) of an OBJ file; mtllib files are read through readResourceFunc and returned as
        /// dependencies with their textures. Faces and lines take the diffuse colour (Kd) of the
        /// material in use; a material the file does not define draws in Material.Error. Indices
        /// count from 1, negative ones from the end of the list read so far.
        /// </summary>
        internal override ExternalGeometryImportData Import(string fileName, byte[] fileData, Func<string, string, (string, byte[])> readResourceFunc)
        {
            // Empty or missing data gives import data with null geometry and null dependencies,
            // and no parsing is done.
            if (fileData == null || fileData.Length == 0)
                return new ExternalGeometryImportData(null, null);

            var dependencies = new Dictionary<string, byte[]>();
            var materials = new Dictionary<string, (Material, int)>();
            var points = new List<PointD>();
            var texCoords = new List<TextureCoord>();
            var normals = new List<PointD>();
            var lines = new List<Segment>();
            var faces = new List<Face>();
            BoundingCube boundingCube = BoundingCube.Empty;
            // Faces and lines that appear before any usemtl take the Kd of this unnamed material.
            Material current = new Material("");
            // Only the first material that is used and has texture data is kept here, and it is
            // passed on to ObjFile.
            Material textured = null;

            using (var objFile = new StreamParser(fileName, fileData))
            {
                while (!objFile.EndOfStream)
                {
                    LineParser line = objFile.NextLine();
                    // Keywords not handled below, such as comments or groups, leave the line
                    // ignored.
                    var id = line.NextValue();

                    if (id == "v")
                    {
                        line.NextValue(out double x);
                        line.NextValue(out double y);
                        line.NextValue(out double z);
                        points.Add(new PointD(x, y, z));
                    }
                    else if (id == "vt")
                    {
                        line.NextValue(out double u);
                        line.NextValue(out double v);
                        texCoords.Add(new TextureCoord(u, v));
                    }
                    else if (id == "vn")
                    {
                        line.NextValue(out double x);
                        line.NextValue(out double y);
                        line.NextValue(out double z);
                        normals.Add(new PointD(x, y, z));
                    }
                    else if (id == "mtllib")
                    {
                        // Remaining takes the rest of the line, so a file name with spaces stays
                        // whole.
                        string mtlName = line.Remaining();
                        (string resourceName, byte[] mtlData) = readResourceFunc(fileName, mtlName);
                        if (mtlData != null)
                        {
                            // The dependency is keyed by the name as written in the OBJ file, even
                            // when readResourceFunc resolves it to another resource name.
                            dependencies[mtlName] = mtlData;
                            using (var mtlFile = new StreamParser(resourceName ?? mtlName, mtlData))
                            {
                                ReadMtlFile(mtlFile, readResourceFunc, ref dependencies, ref materials);
                            }
                        }
                    }
                    else if (id == "usemtl")
                    {
                        string name = line.Remaining();
                        // A name that no earlier mtllib defined falls back to Material.Error.
                        current = materials.TryGetValue(name, out var found) ? found.Item1 : Material.Error;
                        if (current.TextureData != null && textured == null)
                            textured = current;
                    }
                    else if (id == "f" || id == "l")
                    {
                        var facePoints = new List<PointD>();
                        var faceTex = new List<TextureCoord>();
                        var faceNormals = new List<PointD>();
                        // The loop stops at the first empty value NextValue returns.
                        for (string vertex = line.NextValue(); vertex.Length > 0; vertex = line.NextValue())
                        {
                            string[] refs = vertex.Split('/');
                            // A vertex whose position index is missing or out of range is skipped
                            // whole. For example, "f 1 2 9" with only three points keeps two
                            // vertices, so the face is then dropped.
                            if (!TryGet(points, refs[0], out PointD point))
                                continue;
                            facePoints.Add(point);
                            boundingCube += point;
                            // A missing texture coordinate is padded with (0, 0), so faceTex stays
                            // the same length as facePoints.
                            faceTex.Add(refs.Length > 1 && TryGet(texCoords, refs[1], out TextureCoord tex) ? tex : new TextureCoord(0f, 0f));
                            // Normals are not padded, so their count can fall short of the point
                            // count.
                            if (refs.Length > 2 && TryGet(normals, refs[2], out PointD normal))
                                faceNormals.Add(normal);
                        }

                        if (id == "l")
                        {
                            // A polyline of n points gives n − 1 segments: "l 1 2 3" gives 1–2 and
                            // 2–3, and a single point gives none.
                            for (int i = 1; i < facePoints.Count; i++)
                                lines.Add(new Segment(facePoints[i - 1], facePoints[i], current.Kd));
                        }
                        else if (facePoints.Count >= 3)
                        {
                            // Normals are kept only when every vertex names one.
                            faces.Add(new Face(new Polygon(facePoints), current.Kd, faceTex,
                                faceNormals.Count == facePoints.Count ? faceNormals : null));
                        }
                    }
                }
            }

            var objFileGeometry = new ObjFile(fileName, lines, faces, boundingCube, textured);
            return new ExternalGeometryImportData(objFileGeometry, dependencies);
        }

        /// <summary>
        /// The entry an OBJ index names; false when it names none.
        /// </summary>
        private static bool TryGet<T>(List<T> list, string index, out T item)
        {
            // On failure the caller gets the default value of T.
            item = default;
            if (!int.TryParse(index, out int i))
                return false;
            // With 5 entries, "1" maps to 0, "5" to 4, "-1" to 4 and "-5" to 0, while "0" maps to
            // -1 and is rejected below.
            i = i < 0 ? list.Count + i : i - 1;
            if (i < 0 || i >= list.Count)
                return false;
            item = list[i];
            return true;
        }
    }
}
