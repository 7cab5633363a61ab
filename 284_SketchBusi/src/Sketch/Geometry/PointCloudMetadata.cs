/*
 * Field-only description of a point cloud: its name, zone and blueprint, the payload entries with
 * their formats, and a file format giving a column count and a compression kind. All fields are
 * public and mutable, and the array fields start as null until they are set.
 */
namespace Sketch.Geometry
{
    internal class PointCloudMetadata
    {
        public enum PayloadFormat
        {
            RGB8, RGB16, E, AE, V1, V2, V3
        }

        public enum Compression
        {
            DEFLATE
        }

        public class Payload
        {
            public string name = string.Empty;
            public PayloadFormat format;
        }

        public class FileFormat
        {
            /// <summary>
            /// Number of values per row in the stored data.
            /// </summary>
            public int columns;
            public Compression compression;
        }

        public class RemapInfo
        {
        }

        public class PointCloudGenerationData
        {
        }

        public string name = string.Empty;
        public string utm_zone = string.Empty;
        public string blueprint = string.Empty;
        public Payload[] payload;
        public RemapInfo[] remapInfo;
        public PointCloudGenerationData pc_generation_data;
        public FileFormat file_format;
    }
}
