/*
 * Declares read access to stored graphics by type and name, returned as a MemoryStream out
 * parameter, a byte array or an async byte array callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public interface IGraphics : IXm8BaseInstanceTable
    {
        bool SelectGraphic(GraphicsInfo.TypeEnum type, string name, out MemoryStream graphic);
		byte[] SelectGraphic(GraphicsInfo.TypeEnum type, string name);
		List<GraphicsSelectionItem> GetSelectionItems(GraphicsInfo.TypeEnum type);
		void SelectGraphicAsync(GraphicsInfo.TypeEnum type, string name, Action<byte[]> onComplete);
	}
}
