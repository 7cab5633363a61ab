/*
 * Declares asynchronous lookup of a URL by kind and prefix, with the result delivered through a
 * callback.
 */
using Core.Data;
using System;

namespace Core.Busi {
	using Core.Data;
	using Core.Sys;
	using Core.Sys.NoRes;
	using Core.Sys.ScaledXML;
	using System;

	public interface IUrlAsync {
		void GetUrlAsync(UrlEnum urlType, UrlPrefixEnum prefix, Action<string> onComplete);
	}
}
