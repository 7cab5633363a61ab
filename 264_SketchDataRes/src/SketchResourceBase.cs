using System;
using System.IO;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using Sketch.Data.Res.Extras;

namespace Sketch.Data.Res {
	/// <summary>
	/// A base class for fetching string resources.
	/// </summary>
	public class SketchResourceBase {
		
		private readonly Assembly _assembly;

		// --------------------------------
		/// <remark>
		/// In the normal way of constructing an assembly, the CultureInfo
		/// is determined by calling Thread.CurrentThread.CurrentUICulture.Name.
		/// The problem is that every time you call
		/// resourceManager.GetString(resourceName, ci) it does this check 
		/// to verify the assembly is the right thing. It is not cached.
		/// It goes and fetches an XML file off disk each and every time. 
		/// This is hardly a high throughput operation.
		/// </remark>
		private static string _lastUsedCultureName;

		// Record these so you do not need to recreate them every time.
		private static CultureInfo _lastUsedResourceCulture;

		// --------------------------------
		/// <remarks>
		/// I must do this loading of resources myself because the 
		/// build interface always chokes on Chinese and dont know
		/// how to find English. Therefore the language choice must
		/// be a custom, non automatic, operation.
		/// </remarks>
		public SketchResourceBase(
			string baseName
			, Assembly resourceAssembly
		) : this(baseName, resourceAssembly, "strings") {

		}

		// --------------------------------
		/// <summary>
		/// A table of the resource.
		/// </summary>
		private readonly Tuple<ResourceManager, string> _rm = new Tuple<ResourceManager, string>(null, null);

		/// <summary>
		/// Separate manager for the string table at baseName plus the string suffix, while _rm
		/// covers baseName itself for streams.
		/// </summary>
		private Tuple<ResourceManager,string> _rmStrings = new Tuple<ResourceManager, string>(null,null);

		// --------------------------------
		/// <remarks>
		/// baseName should be the containing namespace path
		/// of the resource file(s) to be loaded. To this,
		/// you should append the name of the resource type
		/// on the end (without the .resx extension). For
		/// example if you have a Resources.resx in the
		/// ShapeDLL namespace (and .csproj), the baseName
		/// should be ShapeDLL.Resources. 
		/// </remarks>
		/// <param name="baseName">RootNamespace of the resource file(s).</param>
		/// <param name="resourceAssembly">
		/// The calling assembly. Try System.Reflection.Assembly.GetExecutingAssembly
		/// within the calling resource assembly.
		/// </param>
		/// <param name="stringAssembly">Name of the string resource, appended to baseName.</param>
		public SketchResourceBase(
			string baseName
			, Assembly resourceAssembly
			, string stringAssembly
		) {
			_rm = new Tuple<ResourceManager, string>(
				  new ResourceManager(
					  baseName
					  , resourceAssembly)
				, baseName);
			_assembly = resourceAssembly;
			// String lookups use "baseName.stringAssembly", e.g. "Sketch.Data.Res.strings" for the
			// two-argument constructor.
			SetRMStrings(baseName + "." + stringAssembly,resourceAssembly);
			BaseName = baseName;
		}
		private string BaseName { set; get; }

		// --------------------------------
		/// <summary>
		/// Load a non-string resource.
		/// </summary>
		public Stream GetResourceStream(string resourceName) {
			// Manifest names are the base name plus a dot plus the given name, e.g.
			// "Sketch.Data.Res.icon.png" for "icon.png".
			string rname = _rm.Item2 + "." + resourceName;
			Stream imageStream = _assembly.GetManifestResourceStream(rname);
			if(imageStream == null) {
				throw new Exception("Unexpected null resource: " + rname);
			}
			return imageStream;
		}

		// --------------------------------
		/// <summary>
		/// Load a non-string resource. Returns null if no resource found.
		/// </summary>
		public Stream GetResourceStreamNoThrow(string resourceName) {
			string rname = $"{_rm.Item2}.{resourceName}";
			return _assembly.GetManifestResourceStream(rname);
		}

		// --------------------------------
		public static string EmptyString { get; } = "";
		
		// --------------------------------
		/// <summary>
		/// Returns a resource string based on the current language setting of the 
		/// system and the key given
		/// </summary>
		/// <param name="resourceName">A key that identifies the resource string</param>
		/// <returns>Localized resource string if found, an empty string otherwise</returns>
		public string GetStringResource(string resourceName) {
			// A missing key yields an empty string rather than null, so callers can format or
			// display the result directly.
			CultureInfo ci = GetResourceCultureInfo(Thread.CurrentThread.CurrentUICulture.Name);
			return ReplaceEscapeCharacters(_rmStrings.Item1.GetString(resourceName, ci) ?? EmptyString);
		}

		// --------------------------------
		/// <summary>
		/// Convert a standard culture name into one recognized by the XML resource system.
		/// </summary>
		private static string CultureToResourceCulture( string culture ) {
			// A null culture, or one the base-culture lookup returns null for, falls back to
			// en-US.
			return SktSysLang.GetBaseCulture(culture ?? "en-US") ?? "en-US";
		}

		// --------------------------------
		private static CultureInfo GetResourceCultureInfo( string culture ) {
			// The cache is static and shared by all instances, and it is keyed on the thread's raw
			// culture name, not the mapped resource culture name.
			CultureInfo ci  = _lastUsedResourceCulture;
			if(ci != null && _lastUsedCultureName != null && culture == _lastUsedCultureName) {
				return ci;
			}

			// The name is stored before the CultureInfo is built; if the constructor throws, the
			// name is recorded but the old CultureInfo stays cached.
			_lastUsedCultureName = culture;
			ci = new CultureInfo(CultureToResourceCulture( culture));
			_lastUsedResourceCulture = ci;
			return ci;
		}

		// --------------------------------
		private void SetRMStrings(string baseName,Assembly assembly) {
			_rmStrings = new Tuple<ResourceManager, string>(
				new ResourceManager(
					baseName
					, assembly)
				, baseName);
		}

		// --------------------------------
		/// <summary>
		/// Local processing for using escape characters in the resource files.
		/// </summary>
		/// <param name="s">The string to process.</param>
		/// <returns>A string with the escape sequences replaced with their
		/// associated characters.</returns>
		/// <remarks>Certain resource persistence formats (XML) mess with backslashes.
		/// So, instead of following the usual "\" with a character, we use the sequence
		/// "\\" with a character.</remarks>
		/// <example>ReplaceEscapeCharacters(@"foo\nBar") returns "foo\nBar"</example>
		private static string ReplaceEscapeCharacters(string s) {
			string rv = s;

			int indexOfBackSlash = rv.IndexOf('\\');
			while(indexOfBackSlash >= 0) {
				// A trailing lone backslash has no following character to pair with and is left as
				// is.
				if( indexOfBackSlash == rv.Length-1 ) {
					// No more characters. No processing possible.
					break;
				}

				char c = rv[indexOfBackSlash+1];
				// A space is used as the "not an escape" marker, so an unknown pair such as a
				// backslash followed by x stays unchanged.
				const char NO_REPLACEMENT = ' ';
				char replacement = NO_REPLACEMENT;

				switch(c) {
				case 'n':
					replacement = '\n';     // newline
					break;
				case 'a':
					replacement = (char)7;  // alert
					break;
				case 'b':
					replacement = (char)8;  // backspace
					break;
				case 't':
					replacement = '\t';     // tab
					break;
				case 'r':
					replacement = (char)13; // carriage return
					break;
				case 'v':
					replacement = (char)11; // vertical tab
					break;
				case 'f':
					replacement = (char)12; // form feed
					break;
				case '\\':
					replacement = '\\';     // backslash
					break;
				}

				if(replacement != NO_REPLACEMENT) {
					if(indexOfBackSlash == rv.Length-2) {
						// The pair is the last two characters, so there is no tail to append.
						rv = rv.Substring(0, indexOfBackSlash) + replacement.ToString();
					} else {
						rv = rv.Substring(0, indexOfBackSlash) + replacement.ToString() +
							rv.Substring(indexOfBackSlash+2);
                    }
				}
				// Searching from one past the replaced character means a backslash produced from a
				// doubled backslash is not read again as the start of another escape.
				indexOfBackSlash = rv.IndexOf ('\\', indexOfBackSlash + 1);
			}
			return rv;
		}
	}
}
