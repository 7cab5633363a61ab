/*
 * Loads embedded resources and localized strings from an assembly, and maps enum values to display
 * names. The base name stored in _rm prefixes manifest resource names for stream lookups, while
 * _rmStrings, built on "{baseName}.{stringAssembly}", serves strings. String lookup takes the
 * thread's UI culture through a static one-entry cache, then expands backslash escapes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using Sketch.CoreEnumerations;
using Sketch.Data.Res.Extras;

namespace Sketch.Data.Res
{
	public class SketchResourceBase
	{

		/// <summary>
		/// Stays null when the constructor receives a null assembly, yet the stream methods
		/// dereference it.
		/// </summary>
		readonly Assembly _assembly;
		/// <summary>
		/// Static one-entry cache shared by every instance: the last UI culture name seen and the
		/// CultureInfo built for it.
		/// </summary>
		static string _lastUsedCultureName;
		static CultureInfo _lastUsedResourceCulture;
		public SketchResourceBase(string baseName, Assembly resourceAssembly) : this(baseName, resourceAssembly, "strings")
		{ }

		readonly Tuple<ResourceManager, string> _rm = new Tuple<ResourceManager, string>(null, null);
		Tuple<ResourceManager, string> _rmStrings = new Tuple<ResourceManager, string>(null, null); // this._rm can't handle culture specific strings (eliminate kids), so this handles those special cases

		public SketchResourceBase(string baseName, Assembly resourceAssembly, string stringAssembly)
		{
			_rm = new Tuple<ResourceManager, string>(new ResourceManager(baseName, resourceAssembly), baseName);

			if (resourceAssembly != null)
				_assembly = resourceAssembly;

			// With the default "strings", base name "App.Res" gives a string table named
			// "App.Res.strings".
			this.SetRMStrings($"{baseName}.{stringAssembly}", resourceAssembly);

			this.BaseName = baseName;
		}

		public string BaseName { get; private set; }

		// experimental to address localization's use of externalcontent - can accept a manifest name
		public byte[] GetImageResource(string resourceName)
		{
			using (var reader = GetResourceStream(resourceName))
			{
				var bytes = new byte[reader.Length];
				reader.Read(bytes, 0, (int)reader.Length);
				return bytes;
			}
		}

		/// <summary>
		/// Builds the manifest name as base name plus resource name, e.g. "App.Res" and "logo.png"
		/// give "App.Res.logo.png", and throws if the assembly has no such resource.
		/// </summary>
		public Stream GetResourceStream(string resourceName)
		{
			var manifestName = $"{_rm.Item2}.{resourceName}";
			var stream = _assembly.GetManifestResourceStream(manifestName);

			if (stream == null)
				throw new Exception("Unexpected null resource: " + manifestName);

			return stream;
		}

		public Stream GetResourceStreamNoThrow(string resourceName)
		{
			var manifestName = $"{_rm.Item2}.{resourceName}";
			var stream = _assembly.GetManifestResourceStream(manifestName);
			return stream;
		}

		public static string EmptyString => string.Empty;

		public string GetStringResource(string resourceName)
		{
			var culture = GetResourceCultureInfo(Thread.CurrentThread.CurrentUICulture.Name);

			// A missing key yields the empty string rather than null, so escape expansion always
			// receives a string.
			var str = _rmStrings.Item1.GetString(resourceName, culture) ?? EmptyString;

			return ReplaceEscapeCharacters(str);
		}

		static string CultureToResourceCulture(string culture)
		{
			return SktSysLang.GetBaseCulture(culture ?? "en-US") ?? "en-US";
		}

		static CultureInfo GetResourceCultureInfo(string culture)
		{
			var result = _lastUsedResourceCulture;
			// Rebuilds only when nothing is cached or the requested name differs; switching from
			// "fr-FR" to "de-DE" creates a new CultureInfo, while repeating "de-DE" reuses it.
			if (result == null || (_lastUsedCultureName == null || (culture != _lastUsedCultureName)))
			{
				_lastUsedCultureName = culture;
				result = new CultureInfo(CultureToResourceCulture(culture));
				_lastUsedResourceCulture = result;
			}
			return result;
		}

		void SetRMStrings(string baseName, Assembly assembly)
		{
			_rmStrings = new Tuple<ResourceManager, string>(new ResourceManager(baseName, assembly), baseName);
		}

		/// <summary>
		/// Scans left to right for backslashes and replaces each recognized two-character escape
		/// with its single character; an unrecognized escape such as \x is left as is.
		/// </summary>
		static string ReplaceEscapeCharacters(string s)
		{
			var result = s;
			var i = result.IndexOf('\\');

			//escapes: \n = newline (U+A), \a = bell (U+7), \b = backspace (U+8), \t = tab (U+9), \r = carriage return (U+D), \v = vertical tab (U+B), \f = form feed (U+C), and \\=a single backslash character
			while (i >= 0)
			{
				if (i == result.Length - 1)
					break; // this is a backslash at the very end of the string - just ignore it

				// found escape
				var chNext = result[i + 1];
				var replace = ' ';
				switch (chNext)
				{
					case 'n':
						{
							replace = '\n';
							break;
						}
					case 'a':
						{
							replace = '\a';
							break;
						}
					case 'b':
						{
							replace = '\b';
							break;
						}
					case 't':
						{
							replace = '\t';
							break;
						}
					case 'r':
						{
							replace = '\r';
							break;
						}
					case 'v':
						{
							replace = '\v';
							break;
						}
					case 'f':
						{
							replace = '\f';
							break;
						}
					case '\\':
						{
							replace = '\\';
							break;
						}
				}
				if (replace != ' ')
				{
					if (i == result.Length - 2) // it ends in an escape, just do the replace and don't grab the substring
						result = $"{result.Substring(0, i)}{replace}";
					else
						result = $"{result.Substring(0, i)}{replace}{result.Substring(i + 2)}"; // they are equal lens by definition here. (i + 2 is start of rest of string.)
				}
				// Searching from i + 1 skips the character just inserted, so \\n becomes a literal
				// backslash followed by n, not a newline.
				i = result.IndexOf('\\', i + 1);
			}

			return result;
		}

	}

	public static class UiNameUtils
	{
		/// <summary>
		/// Returns the empty string when the member has no UiNameAttribute or e.ToString() names no
		/// single member, as with a combined flags value like "A, B".
		/// </summary>
		public static string GetUiName(Enum e)
		{
			var result = "";

			var t = e.GetType();

			UiResourceAttribute uiResAtr = null;
			var attributes = t.GetCustomAttributes(typeof(UiResourceAttribute), false);
			if (attributes?.Length > 0)
			{
				uiResAtr = attributes[0] as UiResourceAttribute;
			}

			MethodInfo mi = null;
			// When the enum type carries a UiResourceAttribute with a ResourceType, that type's
			// GetStr(string) is invoked with a null target instead of RC.GetStr.
			if (uiResAtr != null && uiResAtr.ResourceType != null)
			{
				mi = uiResAtr.ResourceType.GetMethod("GetStr", new[] { typeof(string) });
			}

			var memInfo = t.GetMember(e.ToString());

			if (memInfo?.Length == 1)
			{
				var attr = memInfo[0].GetCustomAttributes(typeof(UiNameAttribute), false);
				if (attr.Length == 1)
				{
					var atr = attr[0] as UiNameAttribute;
					if (mi == null)
					{
						result = RC.GetStr(atr.Name);
					}
					else
					{
						result = mi.Invoke(null, new object[] { atr.Name }) as string;
					}
				}
			}

			return result;
		}
	}
}
