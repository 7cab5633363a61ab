/*
 * Reads a point cloud from raw file bytes for import. Import picks a parser from the first byte:
 * '{' leads to ImportSeldatraPointCloud, which reads a JSON metadata line and then rows of
 * integers, deflate-compressed or not, and anything else goes to ImportPLY. Each parser returns a
 * PointCloudData of points and named color palettes, or null when the input does not fit. Import
 * then shifts all points so the lowest Z is zero and builds a PointCloud from the palettes that
 * received colors.
 */
using Newtonsoft.Json;
using Sketch.Interface;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Sketch.Geometry
{
    public class PointCloudImporter : ExternalGeometryImporterBase
    {

        private readonly string[] _extensions;

        public PointCloudImporter() : base()
        {
            _extensions = new string[] {"*.ply", "*.vpc"};
        }

        /// <summary>
        /// The importer is offered only while the PointClouds feature switch is on.
        /// </summary>
        internal override bool Enabled { get => CoolNewFeatures.IsOn(CoolNewFeature.PointClouds);}
        internal override string [] Extensions => _extensions;

        internal override string Filter => Sketch.Data.Res.RS.POINT_CLOUD_ONLY_FILE_FILTER;

        internal override ExternalGeometryImportData Import(string fileName, byte[] fileData, Func<string, string, (string,byte[])> readResourceFunc)
        {
            // Empty input yields a result holding no geometry, whereas a parse failure below makes
            // Import return null itself.
            if (fileData.Length == 0)
                return new ExternalGeometryImportData(null, null);

            PointCloudData pcd = null;
            using (MemoryStream mem = new MemoryStream(fileData))
            {
                if (fileData[0] =='{')
                    pcd = ImportSeldatraPointCloud(mem);
                else
                    pcd = ImportPLY(mem);
            }
            if (pcd == null)
                return null;

            // Find the Z intercept and move the cloud appropriately
            var zIntercept = double.MaxValue;
            // fileSize holds the number of points, not a byte count, and is passed to PointCloud
            // as such.
            var fileSize = pcd.points.Count;
            foreach (var point in pcd.points)
            {
                if (point.Z < zIntercept)
                    zIntercept = point.Z;
            }
            // Shifting by the minimum puts the lowest point at Z = 0: for Z values -5, 0 and 12
            // the shift is +5, giving 0, 5 and 17. An empty cloud skips both loops.
            foreach (var point in pcd.points)
            {
                point.AddZ(-zIntercept);
            }

            var pointCloud = new PointCloud(fileSize, fileName, pcd.points);
            foreach (var palette in pcd.palettes)
            {
                // Palettes that received no colors are left out of the PointCloud.
                if (palette.color.Count > 0)
                {
                    pointCloud.AddPalette(palette.name, palette.color );
                }
            }

            return new ExternalGeometryImportData(pointCloud, null);
        }

        private PointCloudData ImportSeldatraPointCloud(Stream stream)
        {
            // first read line with the metadata
            string json = "";
            int currentChar;
            // Builds the metadata JSON from every byte up to the first newline, one char per byte.
            while ((currentChar = stream.ReadByte()) != -1 && currentChar != '\n')
            {
                json += (char)currentChar;
            }

            // next character must be '\n'
            if (currentChar != '\n')
                return null;
            // The metadata line must end in a newline and be followed by another newline; end of
            // stream or any other byte there fails the import.
            if (stream.ReadByte() != '\n')
                return null;

            // read metadata
            var metadata = JsonConvert.DeserializeObject<PointCloudMetadata>(json);

            // let's do some simple sanity checks about the data type
            if (metadata.file_format.compression == PointCloudMetadata.Compression.DEFLATE)
            {
                // In the deflate case four bytes are read and discarded, and the next two must
                // then be 'x' and 156 exactly or the import fails.
                stream.ReadByte();
                stream.ReadByte();
                stream.ReadByte();
                stream.ReadByte();
                if (stream.ReadByte() != 'x') return null;
                if (stream.ReadByte() != 156) return null;

                // we've read the header that is usually for the zlib format
                // now read straight compressed deflated stream
                // header: 2 bytes, data: ???, check sum 4 bytes
                // let's wrap the stream with the deflated stream reading
                stream = new DeflateStream(stream, CompressionMode.Decompress);
            }

            var result = new PointCloudData();

            // One palette is created per payload entry, in payload order, whatever its format;
            // only RGB payloads add colors below.
            foreach (var payload in metadata.payload)
            {
                result.palettes.Add(new Palette(payload.name));
            }

            bool firstPoint = true;
            long[] globalInt = new long[3];
            // The first three columns are always X, Y and Z, so fewer columns cannot hold a point.
            if (metadata.file_format.columns < 3)
                return null;

            foreach (var v in CompressedIntegerTable.DecompressData(stream, metadata.file_format.columns))
            {
                // Each row must have exactly the declared column count, otherwise the whole import
                // fails.
                if (v.Length != metadata.file_format.columns)
                    return null;
                // The first row becomes the origin: every point is stored relative to it and
                // scaled by 5, so with first row (100, 200, 300) a row (102, 200, 299) becomes
                // (10, 0, -5).
                if (firstPoint)
                {
                    globalInt[0] = v[0];
                    globalInt[1] = v[1];
                    globalInt[2] = v[2];
                    firstPoint = false;
                }

                result.points.Add(new PointD(5 * (v[0] - globalInt[0]), 5 * (v[1] - globalInt[1]), 5 * (v[2] - globalInt[2])));

                // Payload columns start at column 3; each case advances index by the columns its
                // payload occupies, and paletteIndex counts RGB payloads seen so far to pick the
                // palette.
                int index = 3;
                int paletteIndex = 0;
                foreach (var payload in metadata.payload)
                {
                    switch (payload.format)
                    {
                        case PointCloudMetadata.PayloadFormat.RGB8:
                        case PointCloudMetadata.PayloadFormat.RGB16:
                            {
                                // Colour channels are cast to int for the ARGB value, and RGB16
                                // values are first reduced to 8 bits.
                                int shift = payload.format == PointCloudMetadata.PayloadFormat.RGB16 ? 8 : 0;
                                // With the 8-bit shift 65535 becomes 255 and 32768 becomes 128;
                                // RGB8 values pass through as they are, and alpha is always 255.
                                var color = SysCore.MakeArgb(255, (int)(v[index] >> shift), (int)(v[index+1] >> shift), (int)(v[index+2] >> shift));
                                result.palettes[paletteIndex].color.Add(color);
                                ++paletteIndex;
                                index += 3;
                            }
                            break;
                        // These formats carry no color and are only skipped: one column for E, AE
                        // and V1, two for V2, three for V3. A format not listed advances nothing.
                        case PointCloudMetadata.PayloadFormat.E:
                        case PointCloudMetadata.PayloadFormat.AE:
                            ++index;
                            break;
                        case PointCloudMetadata.PayloadFormat.V1:
                            ++index;
                            break;
                        case PointCloudMetadata.PayloadFormat.V2:
                            index += 2;
                            break;
                        case PointCloudMetadata.PayloadFormat.V3:
                            index += 3;
                            break;
                    }
                }
            }

            if (metadata.file_format.compression == PointCloudMetadata.Compression.DEFLATE) {
                stream.Close();
            }

            return result;
        }

        private PointCloudData ImportPLY(Stream stream)
        {
            var plyFile = new PlyFile(stream);

            List<double> xCoords = new List<double>();
            List<double> yCoords = new List<double>();
            List<double> zCoords = new List<double>();
            List<byte> vColor = new List<byte>();
            List<byte> uColor = new List<byte>();
            List<byte> wColor = new List<byte>();

            // The six vertex properties are bound to lists first, and plyFile.Read is called
            // afterwards to fill them.
            plyFile.RequestPropertyFromElement("vertex", new[] { "x" },  xCoords);
            plyFile.RequestPropertyFromElement("vertex", new[] { "y" },  yCoords);
            plyFile.RequestPropertyFromElement("vertex", new[] { "z" },  zCoords);
            plyFile.RequestPropertyFromElement("vertex", new[] { "red" },  vColor);
            plyFile.RequestPropertyFromElement("vertex", new[] { "green" },  uColor);
            plyFile.RequestPropertyFromElement("vertex", new[] { "blue" },  wColor);

            plyFile.Read(stream);

            int nPoints = xCoords.Count;
            // All six lists must hold the same non-zero number of values; a missing color channel
            // or an empty vertex list rejects the file.
            if (nPoints == 0 || yCoords.Count != nPoints || zCoords.Count != nPoints ||
                vColor.Count != nPoints || uColor.Count != nPoints || wColor.Count != nPoints)
            {
                return null;
            }

            PointCloudData result = new PointCloudData();

            //by default, only one color set added as default ( Sequential )
            var paletteSequential = new Palette(PointCloud.RENDERING_MODE_DEFAULT);
            result.palettes.Add(paletteSequential);
            for (int i = 0; i < nPoints; i++)
            {
                // PLY coordinates are scaled by 5000 and not recentered on the first point, so x =
                // 0.002 becomes 10; the Z shift in Import still applies.
                result.points.Add(new PointD(5 * 1000 * xCoords[i], 5 * 1000 * yCoords[i], 1000 * 5 * zCoords[i]));
                var color = SysCore.MakeArgb(255, vColor[i], uColor[i], wColor[i]);
                paletteSequential.color.Add(color);
            }

            return result;
        }

    }
}
