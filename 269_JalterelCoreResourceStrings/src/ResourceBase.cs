using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Jalterel.Core.ResourceStrings
{
  /// <summary>
  /// Wraps ResourceManager lookups for one base name; strings come from the
  /// "&lt;baseName&gt;.&lt;stringAssembly&gt;" resources.
  /// </summary>
  public class ResourceBase
  {
    //================================== FIELDS

    private readonly Assembly _assembly;
    /// <summary>
    /// This manager is built but every string lookup goes through _rmStrings.
    /// </summary>
    private readonly Tuple<ResourceManager, string> _rm = new Tuple<ResourceManager, string>(null, null);
    private Tuple<ResourceManager, string> _rmStrings = new Tuple<ResourceManager, string>(null, null);

    // events used for machine scope settings
    private static event EventHandler ShowTranslationPendingIndicatorChanged;

    private static bool _showTranslationPendingIndicator;

    private static string _lastUsedCultureName;
    private static CultureInfo _lastUsedResourceCulture;

    //================================== CONSTRUCTORS

    public ResourceBase(string baseName, Assembly resourceAssembly)
      : this(baseName, resourceAssembly, "strings")
    { }

    public ResourceBase(string baseName, Assembly resourceAssembly, string stringAssembly)
    {
      _rm = new Tuple<ResourceManager,string>(new ResourceManager(baseName, resourceAssembly), baseName);
      _assembly = resourceAssembly;
      SetRMStrings(baseName + "." + stringAssembly, resourceAssembly);
      // Subscribes to a static event, so every instance stays referenced by the event for the life
      // of the process.
      ShowTranslationPendingIndicatorChanged += ResourceBase_ShowTranslationPendingIndicatorChanged;
      BaseName = baseName;
    }

    //================================== PROPERTIES

    public string BaseName { get; private set; }

    // event used for machine scope setting
    public static bool ShowTranslationPendingIndicator
    {
      set
      {
        // The value is stored only when at least one instance has subscribed; with no instances,
        // setting it changes nothing.
        if (value != _showTranslationPendingIndicator)
        {
          var handler = ShowTranslationPendingIndicatorChanged;
          if (handler != null)
          {
            _showTranslationPendingIndicator = value;
            // Each instance rebuilds its strings manager with a new ResourceManager for the same
            // base name.
            handler(null, new EventArgs());
          }
        }
      }
    }

    //================================== PUBLIC METHODS

    /// <summary>
    /// Converts a culture code value to the culture code used for resource lookup.
    /// Returns 'en-US' if null value is provided or if no supported culture was found.
    /// </summary>
    /// <param name="culture">Culture code value</param>
    /// <returns>Resource culture code</returns>
    public static string CultureToResourceCulture(string culture)
    {
      // An unknown culture maps to "en-US"; known cultures map to their base culture, e.g. "en-CA"
      // gives "en-US".
      return SysLang.GetBaseCulture(culture ?? "en-US") ?? "en-US";
    }

    /// <summary>
    /// Retrieves culture info for a culture string. First checks the last
    /// entry, an optimization that increases performance for occassions
    /// when culture info is retrieved multiple times in a row.
    /// </summary>
    /// <param name="culture"></param>
    /// <returns></returns>
    private static CultureInfo GetResourceCultureInfo(string culture)
    {
      // Single-entry cache held in two static fields without locking; the name is written before
      // the CultureInfo, so concurrent callers may briefly pair them wrongly.
      var lastUsedCulture = _lastUsedResourceCulture;
      if (lastUsedCulture != null && _lastUsedCultureName != null && culture == _lastUsedCultureName)
        return lastUsedCulture;

      _lastUsedCultureName = culture;

      lastUsedCulture = new CultureInfo(CultureToResourceCulture(culture));
      _lastUsedResourceCulture = lastUsedCulture;
      return lastUsedCulture;
    }

    //================================== EVENT HANDLERS

    private void ResourceBase_ShowTranslationPendingIndicatorChanged(object sender, EventArgs e)
    {
      var baseName = _rmStrings.Item2;
      SetRMStrings(baseName, _assembly);
    }

    private void SetRMStrings(string baseName, Assembly assembly)
    {
      _rmStrings = new Tuple<ResourceManager, string>(new ResourceManager(baseName, assembly), baseName);
    }

    //================================== STATIC METHODS

    /// <summary>
    /// Returns a string resource value for the provided resource name and switches on escape characters ("\n" "\r" "\t").
    /// This is done because some culture .resource files return escape characters as a string literal ("\\n" "\\r" "\\t"), some return escape characters as themselves ("\n" "\r" "\t"), some return escape characters as themselves followed by the literal character (i.e. "\r\n" is a carriage return followed by a new line).
    /// The goal was just to get the character to the user and only have the character once.
    /// </summary>
    /// <param name="s">The locally generated "\\t" strings.</param>
    /// <returns>A culturally generated "\t" ripped up string.</returns>
    public static string ReplaceEscapeCharacters(string s)
    {
      // Each backslash escape becomes its real character, and "\\\\" becomes one backslash; an
      // unknown escape like "\\q" is left as is.
      var temp = s;
      var slashIndex = temp.IndexOf('\\');
      while(slashIndex >= 0)
      {
        if(slashIndex == temp.Length - 1) // last character in the string was a '\' ... do nothing
        {
          break;
        }

        var nextChar = temp[slashIndex + 1];
        var escapeChar = ' '; // ' ' is not an escape character, so there's a way to know if we found one or not
        switch(nextChar)
        {
          case 'n':
            escapeChar = '\n'; // new line character
            break;

          case 'a':
            escapeChar = '\a'; // alarm/bell character
            break;

          case 'b':
            escapeChar = '\b'; // backspace character
            break;

          case 't':
            escapeChar = '\t'; // tab character
            break;

          case 'r':
            escapeChar = '\r'; // carriage return character
            break;

          case 'v':
            escapeChar = '\v'; // vertical tab character
            break;

          case 'f':
            escapeChar = '\f'; // new page character
            break;

          case '\\':
            escapeChar = '\\'; // rip up the escaped backslash into a single backslash
            break;
        }

        if(escapeChar != ' ') // found one, so replace the escaped character and put it back into the string
        {
          // take into account where this specific escape character was found in the string
          if (slashIndex == temp.Length - 2) // second to last character in the string was a '\'
          {
            temp = temp.Substring(0, slashIndex) + escapeChar;
          }
          else // a '\' was in the middle of the string
          {
            temp = temp.Substring(0, slashIndex) + escapeChar + temp.Substring(slashIndex + 2);
          }
        }

        // find next '\' character starting from here
        slashIndex = temp.IndexOf('\\', slashIndex + 1);
      }

      // return whatever string we got back, even if the above operations didn't change anything
      return temp;
    }

    /// <summary>
    /// Gets a string resource.
    /// </summary>
    /// <param name="resourceName">The resource name to get from the resource file/assembly.</param>
    /// <returns>A string resource from the local culture.</returns>
    public string GetStringResource(string resourceName)
    {
      // Uses the current UI culture of the calling thread.
      return GetStringResource(resourceName, CultureInfo.CurrentUICulture.Name);
    }

    /// <summary>
    /// Gets a string resource.
    /// </summary>
    /// <param name="resourceName">The resource name to get from the resource file/assembly.</param>
    /// <param name="resourceString">The resulting string resource from the local culture.</param>
    /// <returns>True if the resource name resulted in a found resource, otherwise false.</returns>
    public bool TryGetStringResource(string resourceName, out string resourceString)
    {
      return TryGetStringResource(resourceName, CultureInfo.CurrentUICulture.Name, out resourceString);
    }

    /// <summary>
    /// Gets a string resource.
    /// </summary>
    /// <param name="resourceName">The resource name to get from the resource file/assembly.</param>
    /// <param name="overrideCultureCode">The culture code to override the local culture code with.</param>
    /// <returns>A string resource for the supplied culture.</returns>
    public string GetStringResource(string resourceName, string overrideCultureCode)
    {
      // A missing resource gives an empty string, not null.
      string s;
      TryGetStringResource(resourceName, overrideCultureCode, out s);
      return s;
    }

    /// <summary>
    /// Gets a string resource.
    /// </summary>
    /// <param name="resourceName">The resource name to get from the resource file/assembly.</param>
    /// <param name="overrideCultureCode">The culture code to override the local culture code with.</param>
    /// <param name="resourceString">The resulting string resource from the supplied culture.</param>
    /// <returns>True if the resource name resulted in a found resource, otherwise false.</returns>
    public bool TryGetStringResource(string resourceName, string overrideCultureCode, out string resourceString)
    {
      // The requested culture is first mapped to its base culture, so "en-CA" lookups read the
      // en-US resources.
      CultureInfo cultureInfo = GetResourceCultureInfo(overrideCultureCode);
      resourceString = _rmStrings.Item1.GetString(resourceName, cultureInfo);

      if (resourceString == null)
      {
        resourceString = "";
        return false;
      }

      // fix the escape characters before returning the string
      resourceString = ReplaceEscapeCharacters(resourceString);

      return true;
    }

    /// <summary>
    /// Reads the embedded resource "&lt;baseName&gt;.&lt;resourceName&gt;" (an image, for example) into bytes.
    /// </summary>
    public byte[] GetImageResource(string resourceName)
    {
      using (var stream = GetResourceStream(resourceName))
      using (var bytes = new MemoryStream())
      {
        stream.CopyTo(bytes);
        return bytes.ToArray();
      }
    }

    /// <summary>
    /// Opens the embedded resource "&lt;baseName&gt;.&lt;resourceName&gt;" of the resource assembly.
    /// </summary>
    public Stream GetResourceStream(string resourceName)
    {
      var manifestName = BaseName + "." + resourceName;
      var stream = _assembly.GetManifestResourceStream(manifestName);
      if (stream == null)
        throw new Exception("Unexpected null resource: " + manifestName);
      return stream;
    }
  }
}
