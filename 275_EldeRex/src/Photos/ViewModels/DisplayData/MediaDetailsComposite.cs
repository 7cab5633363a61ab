using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixdalor.Helpers.Media;

namespace EldeRex.Photos.ViewModels.DisplayData
{
    /// <summary>
    /// The details of every media item being observed (keyed by album id and media id), shown as one:
    /// a field holds its value when all the items that have details agree on it and is empty otherwise;
    /// IsMultipleDate tells that their dates differ; the album can be changed only when it can for all of them.
    /// An item added with null details counts only once its details are set by UpdateMedia.
    /// </summary>
    public class MediaDetailsComposite : IMediaDetailsData
    {
        private readonly Dictionary<(string AlbumId, string MediaId), IMediaDetailsData> _media =
            new Dictionary<(string AlbumId, string MediaId), IMediaDetailsData>();

        public bool Contains((string AlbumId, string MediaId) key) => _media.ContainsKey(key);

        public void AddMedia((string AlbumId, string MediaId) key, IMediaDetailsData details) => _media[key] = details;

        public void UpdateMedia((string AlbumId, string MediaId) key, IMediaDetailsData details) => _media[key] = details;

        public void RemoveMedia((string AlbumId, string MediaId) key) => _media.Remove(key);

        public void ClearMedia() => _media.Clear();

        private IEnumerable<IMediaDetailsData> Details => _media.Values.Where(d => d != null);

        private string Common(System.Func<IMediaDetailsData, string> field)
        {
            var values = Details.Select(field).Distinct().ToList();
            return values.Count == 1 ? values[0] : string.Empty;
        }

        public string Name => Common(d => d.Name);

        public string TakenBy => Common(d => d.TakenBy);

        public string Description => Common(d => d.Description);

        public XWDateTime DateTaken => Details.Select(d => d.DateTaken).FirstOrDefault();

        public bool IsMultipleDate => Details.Select(d => d.DateTaken).Distinct().Count() > 1;

        public string AlbumName => Common(d => d.AlbumName);

        public bool AlbumEnabled => Details.Any() && Details.All(d => d.AlbumEnabled);
    }
}
