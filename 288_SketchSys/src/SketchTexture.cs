/*
 * Resolves a texture ID to a record, first from a dictionary shared by all instances and otherwise
 * from the host, which is skipped in portal mode. Set can be called again to rebind an instance;
 * it ends by invoking the optional callback with this instance on the calling thread. Until a
 * record is found the accessors report 0 or null.
 */
using Sketch.Interface;
using System;
using System.Collections.Generic;

namespace Sketch.Sys
{
    public class SketchTexture
    {
        public SketchTexture(int textureID, IHost iHost, Action<SketchTexture> onLoadComplete)
        {
            _iHost = iHost;
            Set(textureID, onLoadComplete);
        }

        public void Set(int textureID, Action<SketchTexture> onLoadComplete)
        {
            // ID 0 marks no texture: no lookup is made and the instance becomes invalid.
            if (textureID == 0)
            {
                _validTex = false;
                if (onLoadComplete != null)
                    onLoadComplete(this);
                return;
            }

            bool foundInHash;
            // Lookups and the insert below are both locked.
            lock (_hash)
                foundInHash = _hash.TryGetValue(textureID, out _textureRecord);

            // A cached null record is not accepted; the host is asked again.
            if (foundInHash && (_textureRecord != null))
                _validTex = true;
            else if (!SysCore.IsPortalMode && _iHost.GetSketchTexture(textureID, false, out _textureRecord))
            {
                lock (_hash)
                    _hash[textureID] = _textureRecord;
                _validTex = true;
            }
            else
                _validTex = false;

            if (onLoadComplete != null)
                onLoadComplete.Invoke(this);
        }

        public int ID
        {
            get
            {
                if (!_validTex)
                    return 0;
                return _textureRecord.ID;
            }
        }

        public int Width
        {
            get
            {
                if (!_validTex)
                    return 0;
                return _textureRecord.Width;
            }
        }

        public int Height
        {
            get
            {
                if (!_validTex)
                    return 0;
                return _textureRecord.Height;
            }
        }

        /// <summary>
        /// The record's texture image (encoded bitmap bytes); null for an invalid texture.
        /// </summary>
        public byte[] Texture
        {
            get { return _validTex ? _textureRecord.Texture : null; }
        }

        /// <summary>
        /// The record's bump map, which the OpenGL engines load as the texture's normal map; null
        /// for an invalid texture.
        /// </summary>
        public byte[] NormalMap
        {
            get { return _validTex ? _textureRecord.Bump : null; }
        }

        /// <summary>
        /// Process-wide cache keyed by texture ID, filled only after a successful host fetch.
        /// </summary>
        static readonly Dictionary<int, SketchTexRec> _hash = new Dictionary<int, SketchTexRec>();
        
        private SketchTexRec _textureRecord;
        private readonly IHost _iHost;

        /// <summary>
        /// Set by each call to Set; the accessors read the record only when it is true.
        /// </summary>
        private bool _validTex;
    }
}
