using System;
using System.Collections.Generic;
using Sketch.Interface;

namespace Sketch.Sys
{
    /// <summary>
    /// Texture bytes are kept in a static cache keyed by id and shared by all instances. Access
    /// goes through a lock because load callbacks may arrive on other threads.
    /// </summary>
    public class SketchTextureNew
    {
        private readonly IHost _iHost;
        private readonly string _id;

        private static readonly Dictionary<string, byte[]> _hash = new Dictionary<string, byte[]>();


        /// <summary>
        /// Initializes a new instance of the <see cref="SketchTextureNew" /> class.
        /// </summary>
        /// <param name="textureID">The identifier.</param>
        public SketchTextureNew(string textureID, IHost iHost)
        {
            _iHost = iHost;
            _id = textureID;
            Set(textureID, null);
        }

        public SketchTextureNew(string textureID, IHost iHost, Action<string, byte[]> onLoadComplete)
        {
            _iHost = iHost;
            _id = textureID;
            Set(textureID, onLoadComplete);
        }

        public static SketchTextureNew GetTexture(string textureID, IHost iHost,
            Action<string, byte[]> onLoadComplete)
        {
            return new SketchTextureNew(textureID, iHost, onLoadComplete);
        }

        /// <summary>
        /// Sets the specified identifier.
        /// </summary>
        /// <param name="textureID">The identifier.</param>
        /// <param name="onLoadComplete">optional callback. If one is provided, doesn't store stuff in static field</param>
        public void Set(string textureID, Action<string, byte[]> onLoadComplete)
        {
            // With a callback the data goes only to the caller and is never cached, so GetData
            // will not see it.
            if (onLoadComplete != null)
            {
                _iHost.GetTextureImageAsync(textureID, onLoadComplete); //User callback that gets called when loaded.
                return;
            }
            //No callback, set static data

            lock (_hash)
            {
                // A null entry means a load is in progress, so requesting the same id again starts
                // no second load.
                if (_hash.TryGetValue(textureID, out _))
                    return;

                _hash.Add(textureID, null);
            }

            _iHost.GetTextureImageAsync(textureID,
                LoadComplete);
        }

        public static void Remove(string id)
        {
            lock (_hash)
            {
                _hash.Remove(id);
            }
        }

        /// <summary>
        /// Loads the complete.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="data">The data.</param>
        private static void LoadComplete(string id, byte[] data)
        {
            lock (_hash)
            {
                // The indexer is used instead of Add because a null placeholder is already
                // present. If the entry was removed before the load finished, this adds it back.
                _hash[id] = data;
            }
        }

        /// <summary>
        /// Returns null both while a load is pending and when the id was never requested.
        /// </summary>
        public byte[] GetData()
        {
            lock (_hash)
            {
                if (!_hash.TryGetValue(_id, out byte[] ret))
                    return null;

                return ret;
            }
        }
    }
}
