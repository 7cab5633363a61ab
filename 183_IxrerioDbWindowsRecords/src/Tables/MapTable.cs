// Written for the build: the table of cached map and street view images that 103's project preview reads and writes
// (PreviewMappingData): one Map record a project (its address and the GUIDs of its two images), the images by GUID
// (see WindowsKeyValueTable.cs). A record whose address no longer matches is dropped by the caller.
using System;
using Core.Sys.Windows.Interface;
using Ixrerio.Db.Windows.Records;

namespace Ixrerio.Db.Windows.Tables
{
    public class MapTable : WindowsKeyValueTable
    {
        private const char Separator = '\u001f';
        private readonly MapImageTable _images = new MapImageTable();

        /// <summary>
        /// The file interface is not used: records and images are kept in the local tables' database.
        /// </summary>
        public MapTable(IFileInterface fileInterface)
            : base("Map", "ProjectGuid", "MapRecord")
        {
        }

        public bool TryGetRecord(string projectGuid, out Map map)
        {
            map = null;
            if (!TryGetValue(projectGuid, out string value))
                return false;
            var parts = value.Split(Separator);
            map = new Map { ProjectGuid = projectGuid, Address = parts[0], StreetGuid = NullIfEmpty(parts, 1), MapGuid = NullIfEmpty(parts, 2) };
            return true;
        }

        /// <summary>
        /// Drops the project's record and both of its images.
        /// </summary>
        public bool TryDeleteRecord(string projectGuid)
        {
            if (!TryGetRecord(projectGuid, out Map map))
                return false;
            _images.Delete(map.StreetGuid);
            _images.Delete(map.MapGuid);
            return Remove(projectGuid);
        }

        public bool TryGetStreetViewImage(string projectGuid, out byte[] bytes)
        {
            bytes = null;
            return TryGetRecord(projectGuid, out Map map) && _images.TryGet(map.StreetGuid, out bytes);
        }

        public bool TryGetMapImage(string projectGuid, out byte[] bytes)
        {
            bytes = null;
            return TryGetRecord(projectGuid, out Map map) && _images.TryGet(map.MapGuid, out bytes);
        }

        /// <summary>
        /// Stores the street view image for the project at that address; a record for another address is replaced.
        /// </summary>
        public bool TryAddStreetViewImage(string projectGuid, string address, byte[] bytes)
        {
            var map = RecordFor(projectGuid, address);
            _images.Delete(map.StreetGuid);
            map.StreetGuid = Guid.NewGuid().ToString();
            return bytes != null && _images.Add(map.StreetGuid, bytes) && Write(map);
        }

        /// <summary>
        /// Stores the map image for the project at that address; a record for another address is replaced.
        /// </summary>
        public bool TryAddMapImage(string projectGuid, string address, byte[] bytes)
        {
            var map = RecordFor(projectGuid, address);
            _images.Delete(map.MapGuid);
            map.MapGuid = Guid.NewGuid().ToString();
            return bytes != null && _images.Add(map.MapGuid, bytes) && Write(map);
        }

        private Map RecordFor(string projectGuid, string address)
        {
            if (TryGetRecord(projectGuid, out Map map) && map.Address == address)
                return map;
            if (map != null)
                TryDeleteRecord(projectGuid);
            return new Map { ProjectGuid = projectGuid, Address = address };
        }

        private bool Write(Map map)
        {
            return AddOrUpdate(map.ProjectGuid, string.Join(Separator.ToString(), map.Address ?? "", map.StreetGuid ?? "", map.MapGuid ?? ""));
        }

        private static string NullIfEmpty(string[] parts, int index)
        {
            return parts.Length > index && parts[index].Length > 0 ? parts[index] : null;
        }

        private class MapImageTable : WindowsKeyValueTable
        {
            public MapImageTable()
                : base("MapImage", "ImageGuid", "ImageBase64")
            {
            }

            public bool TryGet(string imageGuid, out byte[] bytes)
            {
                bytes = null;
                if (imageGuid == null || !TryGetValue(imageGuid, out string value))
                    return false;
                bytes = Convert.FromBase64String(value);
                return true;
            }

            public bool Add(string imageGuid, byte[] bytes)
            {
                return AddOrUpdate(imageGuid, Convert.ToBase64String(bytes));
            }

            public void Delete(string imageGuid)
            {
                if (imageGuid != null)
                    Remove(imageGuid);
            }
        }
    }
}
