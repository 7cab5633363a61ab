/*
 * Loads embedded resources from one assembly: raw streams, images and XML go through one
 * ResourceManager, and localized strings go through a second one whose base name carries a suffix.
 * Culture codes are mapped to a supported resource culture, and the last mapping is cached in
 * static fields that every instance shares. Changing a static flag raises a static event that
 * makes each subscribed instance rebuild its string manager, as a DebugResourceManager or a plain
 * ResourceManager. Instances subscribe in the constructor and unsubscribe in CleanUp. Backslash
 * escapes in string values are turned into control characters.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using JetBrains.Annotations;

namespace Core.Sys
{
	public class ResourceBase
	{
		[NotNull]
		readonly Assembly _assembly;
		[NotNull]
		readonly ResourceManager _rm;
		[NotNull]
		ResourceManager _rmStrings;
		static bool _showTranslationPendingIndicator;
		/// <summary>
		/// Cache key for GetResourceCultureInfo, stored next to the CultureInfo it produced.
		/// </summary>
		static string _lastUsedCultureName;
		static System.Globalization.CultureInfo _lastUsedResourceCulture;

		static event EventHandler ShowTranslationPendingIndicatorChanged;

		public ResourceBase([NotNull] string baseName, [NotNull] Assembly resourceAssembly)
			: this(baseName, resourceAssembly, "strings") { }

		public ResourceBase([NotNull] string baseName, [NotNull] Assembly resourceAssembly, string stringAssembly)
		{
			_rm = new ResourceManager(baseName, resourceAssembly);
			_assembly = resourceAssembly;
			// With baseName "App.Res" and the default suffix, strings come from "App.Res.strings".
			SetRMStrings(baseName + "." + stringAssembly, resourceAssembly);
			// The static event holds a delegate to this instance, so the instance stays referenced
			// until CleanUp removes the handler.
			ShowTranslationPendingIndicatorChanged += ResourceBase_ShowTranslationPendingIndicatorChanged;
			BaseName = baseName;
		}

		public string BaseName { get; private set; }

		public static bool ShowTranslationPendingIndicator
		{
			get { return _showTranslationPendingIndicator; }
			set
			{
				// The new value is stored only when at least one handler is subscribed. If no
				// instance has subscribed, the flag keeps its old value.
				if (value != _showTranslationPendingIndicator)
				{
					EventHandler handler = ShowTranslationPendingIndicatorChanged;
					if (handler != null)
					{
						_showTranslationPendingIndicator = value;
						handler(null, new EventArgs());
					}
				}
			}
		}

		public void CleanUp()
		{
			ShowTranslationPendingIndicatorChanged -= ResourceBase_ShowTranslationPendingIndicatorChanged;
		}

		/// <summary>
		/// Converts a valid culture code to a supported resource culture code
		/// </summary>
		[NotNull]
		public static string CultureToResourceCulture(string culture)
		{
			// Null falls back to "en-US", and so does a mapping that returns null, which keeps the
			// NotNull contract.
			return SysLang.GetBaseCulture(culture ?? "en-US") ?? "en-US";
		}

		[NotNull]
		private static System.Globalization.CultureInfo GetResourceCultureInfo([NotNull] string culture)
		{
			System.Globalization.CultureInfo rci = _lastUsedResourceCulture;
			// Only an identical culture string reuses the cached CultureInfo. Any other string
			// recomputes it and replaces both cache fields.
			if (rci != null && _lastUsedCultureName != null && culture == _lastUsedCultureName)
			{
				return rci;
			}
			_lastUsedCultureName = culture;
			rci = new System.Globalization.CultureInfo(CultureToResourceCulture(culture));
			_lastUsedResourceCulture = rci;
			return rci;
		}

		void ResourceBase_ShowTranslationPendingIndicatorChanged(object sender, EventArgs e)
		{
			// Reuses the current string manager's BaseName so the rebuilt manager reads the same
			// resources.
			SetRMStrings(_rmStrings.BaseName, _assembly);
		}

		void SetRMStrings([NotNull] string baseName, [NotNull] Assembly assembly)
		{
			// Reads the static flag at call time, so the constructor and later rebuilds both
			// follow its current value.
			_rmStrings = _showTranslationPendingIndicator ? new DebugResourceManager(baseName, assembly) : new ResourceManager(baseName, assembly);
		}

		/// <summary>
		/// Gets an embedded image based on the name (which is the image name without the extension).
		/// </summary>
		public byte[] GetImageResource(string resourceName)
		{
			byte[] result;
			using (var s = GetResourceStream(resourceName))
			{
				// The buffer is sized from the stream's Length and filled by one Read.
				result = new byte[s.Length];
				s.Read(result, 0, (int)s.Length);
			}

			return result;
		}

	    /// <summary>
	    /// Returns a resource stream as specified by the passed in resource name.  The stream must be disposed of by the caller.
	    /// </summary>
	    [NotNull]
		public Stream GetResourceStream(string resourceName)
		{
			// Uses the main manager's base name, not the strings one. For example, "App.Res" plus
			// "logo.png" gives "App.Res.logo.png".
			var qualifiedName = _rm.BaseName + "." + resourceName;
			var s = _assembly.GetManifestResourceStream(qualifiedName);
			if (s == null)
			{
				// Throwing here, rather than returning null, lets callers rely on the NotNull
				// result.
				throw new Exception($"Unexpected null resource: {qualifiedName}");
			}
			return s;
		}

		public Core.Sys.ScaledXML.Document GetXmlResource(string resourceName)
		{
			byte[] bytes;
			using (var s = GetResourceStream(resourceName))
			{
				bytes = new byte[s.Length];
				s.Read(bytes, 0, (int)s.Length);
			}

			var result = new Core.Sys.ScaledXML.Document();
			result.ReadFromBuffer(bytes, false);

			return result;
		}

		/// <summary>
		/// Retrieves a string resource based upon the current UI culture resource setting
		/// </summary>
		[NotNull]
		public string GetStringResource([NotNull] string resourceName)
		{
			return GetStringResource(resourceName, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
		}

		/// <summary>
		/// Retrieves a string resource based upon the specified override culture code
		/// </summary>
		/// <param name="overrideCultureCode">A valid culture string such as "en-US"</param>
		[NotNull]
		public string GetStringResource([NotNull] string resourceName, [NotNull] string overrideCultureCode)
		{
			// A missing key becomes an empty string before escape processing.
			var ci = GetResourceCultureInfo(overrideCultureCode);
			// ReSharper disable once AssignNullToNotNullAttribute
			return ReplaceEscapeCharacters(_rmStrings.GetString(resourceName, ci) ?? "");
		}

		public ResourceSet GetStringResourceSet([NotNull] string overrideCultureCode, bool createIfNotExists, bool tryParents)
		{
			var ci = GetResourceCultureInfo(overrideCultureCode);
			// Reads from the strings manager, while GetResourceSet reads from the main one.
			return _rmStrings.GetResourceSet(ci, createIfNotExists, tryParents);
		}

		public ResourceSet GetStringResourceSet(bool createIfNotExists, bool tryParents)
		{
			return GetStringResourceSet(System.Threading.Thread.CurrentThread.CurrentUICulture.Name, createIfNotExists, tryParents);
		}

		public ResourceSet GetResourceSet([NotNull] string overrideCultureCode, bool createIfNotExists, bool tryParents)
		{
			var ci = GetResourceCultureInfo(overrideCultureCode);
			return _rm.GetResourceSet(ci, createIfNotExists, tryParents);
		}

	    public ResourceSet GetResourceSet(bool createIfNotExists, bool tryParents)
	    {
	        return GetResourceSet(System.Threading.Thread.CurrentThread.CurrentUICulture.Name, createIfNotExists, tryParents);
	    }

	    [NotNull]
		internal static string ReplaceEscapeCharacters([NotNull] string s)
		{
			var source = s;
			var i = source.IndexOf('\\');
			while (i >= 0)
			{
				// A lone backslash at the very end is kept as is.
				if (i == source.Length - 1)
				{
					break;
				}
				var controlCharacter = source[i + 1];
				// A space marks "no known escape", so an unknown pair such as backslash then x is
				// left untouched, backslash included.
				var replacement = ' ';
				switch (controlCharacter)
				{
					case 'n' :
						replacement = '\n';
						break;
					case 'a' :
						replacement = '\a';
						break;
					case 'b' :
						replacement = '\b';
						break;
					case 't' :
						replacement = '\t';
						break;
					case 'r' :
						replacement = '\r';
						break;
					case 'v' :
						replacement = '\v';
						break;
					case 'f' :
						replacement = '\f';
						break;
					case '\\' :
						replacement = '\\';
						break;
				}

				if (replacement != ' ')
				{
					// need to replace control char, skip if no chars trailing escape
					if (i != source.Length - 2)
					{
						// assign trailing characters of string to source to operate on during the next iteration
						source = source.Substring(0, i) + replacement.ToString() + source.Substring(i + 2);
					}
					else
					{
						// there are no characters trailing this escape sequence
						source = source.Substring(0, i) + replacement.ToString();
					}
				}
				// The search resumes just past the inserted character, so it is never read again.
				// For example, backslash, backslash, n: the pair at 0 collapses to one backslash,
				// the next search starts at 1 and finds nothing, so the result is a literal
				// backslash followed by n rather than a newline.
				i = source.IndexOf('\\', i + 1);
			}
			return source;
		}
	}
}
