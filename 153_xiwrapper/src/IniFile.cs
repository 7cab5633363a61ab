/*
 * Reads and writes simple INI text files made of section headers in square brackets followed by
 * key=value lines. An IniFile holds a sorted list of Section objects, and each Section holds a
 * sorted list of SectionValue entries. Both lists are indexed by a lowercased Key, so lookups
 * ignore case. Load or LoadFromLines must fill the section list before Save, which rewrites the
 * whole file from memory in sorted order. The instance GetValue and SetValue load the file on
 * first use, and the static helpers build a fresh instance for each call, so each of them rereads
 * the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using XiWrapper.Res;

namespace xiwrapper
{
  internal class IniFile
  {
    /// <summary>
    /// Full path used by every Load and Save; it is fixed for the lifetime of the instance.
    /// </summary>
    private readonly string _filename;
    /// <summary>
    /// Null until a load succeeds, and set back to null at the start of Load, so a failed load
    /// leaves the instance unloaded and the next GetValue or SetValue tries to load again.
    /// </summary>
    private SortedList<Key, Section> _sections;

    
    /// <summary>
    /// Keeps the key as first spelled so it can be written back that way, while the lowercased Key
    /// in the owning list is used for lookup.
    /// </summary>
    internal class SectionValue
    {
      internal SectionValue(string key, string value)
      {
        Key = key;
        Text = value;
      }
      internal string Key { get; set; }
      internal string Text { get; set; }
    }

    internal class Section
    {
      /// <summary>
      /// Ordered by lowercased key, so values are written back alphabetically rather than in the
      /// order they had in the file.
      /// </summary>
      private readonly SortedList<Key, SectionValue> _values =
        new SortedList<Key, SectionValue>();
      internal Section(string name)
      {
        Name = name;
      }
      internal string Name { get; set; }
      internal SortedList<Key, SectionValue> SectionValues
      {
        get
        {
          return _values;
        }
      }
      /// <summary>
      /// Returns null when the key is absent, which lets callers tell a missing key from an empty
      /// value.
      /// </summary>
      internal string GetValue(string key)
      {
        var key2 = new Key (key);
        if (_values.ContainsKey(key2))
        {
          return _values[key2].Text;
        }
        return null;
      }

      /// <summary>
      /// A null value deletes the key. Updating an existing key changes only its text, so the
      /// spelling from when the key was first stored is kept: setting "path" after "Path" still
      /// writes "Path=...".
      /// </summary>
      internal void SetValue(
        [Core.Sys.NotNull] string key, string value)
      {
        var key2 = new Key(key);
        if (value == null)
        {
          _values.Remove(key2);
          return;
        }
        if (_values.ContainsKey(key2))
        {
          _values[key2].Text = value;
        }
        else
        {
          _values.Add(key2, new SectionValue(key, value));
        }
      }
    }

    /// <summary>
    /// Lowercases on construction, so "Setup" and "SETUP" are the same key; the string passed in
    /// must not be null, because ToLower is called on it.
    /// </summary>
    internal class Key : IComparable
    {
      private readonly string _key;
      internal Key(string key)
      {
        _key = key.ToLower();
      }
      /// <summary>
      /// SortedList's default comparer calls this method. A Key is compared by its already
      /// lowercased text, a plain string is lowercased first, and any other type throws.
      /// </summary>
      public int CompareTo(object obj)
      {
        if (obj is Key)
        {
          return _key.CompareTo(obj.ToString());
        }
        if (obj is string)
        {
          return _key.CompareTo(obj.ToString().ToLower());
        }

        throw new Exception("object is not a Key or string");
      }
      public override string ToString()
      {
        return _key;
      }
    }

    internal IniFile(string filename)
    {
      _filename = filename;
    }

    /// <summary>
    /// Null before a successful load; otherwise the sections in sorted order.
    /// </summary>
    internal IList<Section> Sections
    {
      get
      {
        return _sections == null ? null : _sections.Values;
      }
    }

    /// <summary>
    /// Maps each byte to the char with the same code, so every byte from 0 to 255 round-trips as
    /// one character.
    /// </summary>
    internal static string ByteArrayToString(byte[] b)
    {
      int count = b.Length;
      char[] chars = new char[count];
      for (int i = 0; i < count; i++)
      {
        chars[i] = (char)b[i];
      }
      return new string(chars);
    }

    /// <summary>
    /// Reverses ByteArrayToString for chars up to 255; any higher char, such as code 256, becomes
    /// the byte for '?' (63).
    /// </summary>
    internal static byte[] StringToByteArray(string str)
    {
      int count = str.Length;
      byte[] bytes = new byte[count];
      for (int i = 0; i < count; i++)
      {
        char c = str[i];
        bytes[i] = c > 255 ? (byte)'?' : Convert.ToByte(c);
      }
      return bytes;
    }
    
    /// <summary>
    /// Rebuilds the section list from scratch. Lines before the first header, and lines with no '='
    /// after their first character, are ignored, so Save never writes them back.
    /// </summary>
    internal bool LoadFromLines(string[] lines, out string reason)
    {
      try
      {
        _sections = new SortedList<Key, Section>();
        Section section = null;
        foreach (string sharedLine in lines)
        {
          // A header must fill the whole line, so leading or trailing spaces make it an ordinary
          // line. A repeated section header is not added again, and lines after it go into the
          // section that already exists.
          if (sharedLine.StartsWith("[") && sharedLine.EndsWith("]"))
          {
            string name = sharedLine.Substring(1, sharedLine.Length - 2);
            if (!_sections.TryGetValue(new Key(name), out section))
            {
              section = new Section(name);
              _sections.Add(new Key(section.Name), section);
            }
          }
          else if ((section != null))
          {
            int index = sharedLine.IndexOf('=');
            // index > 0 skips lines that start with '=' and so have an empty key. Splitting at the
            // first '=' keeps any later ones in the value: "a=b=c" gives key "a" and value "b=c".
            // Neither part is trimmed, and when a key repeats, its last value is kept.
            if (index > 0)
            {
              section.SetValue(sharedLine.Substring(0, index), sharedLine.Substring(index + 1, sharedLine.Length - index - 1));
            }
          }
        }

        reason = null;
        return true;
      }
      catch (Exception ex)
      {
        // Any failure is logged and reported through reason instead of being thrown.
        Program.LogException(ex);
        reason = ex.Message;
        return false;
      }

    }

    internal bool Load(out string reason)
    {
      return Load(out reason, false);
    }

    internal bool Load(out string reason, bool create)
    {
      _sections = null;
      try
      {
        // With create set, a missing file is first written empty, so the load succeeds with no
        // sections.
        if (!File.Exists(_filename) && create)
        {
          File.WriteAllText(_filename, string.Empty);
        }

        // Without create, a missing file counts as a failure rather than an empty result.
        if (!File.Exists(_filename) && (!create))
        {
          reason = "Ini file doesn't exist.";
          return false;
        }
        string[] lines = File.ReadAllLines(_filename);
        return LoadFromLines(lines, out reason);
      }
      catch (Exception ex)
      {
        Program.LogException(ex);
        reason = ex.Message;
        return false;
      }
    }

    /// <summary>
    /// Writes each section as its header, then its key=value lines, then a blank line; _sections
    /// must already be loaded.
    /// </summary>
    private List<string> GetLines()
    {
      var lines = new List<string>();
      foreach (Section section in _sections.Values)
      {
        lines.Add(string.Format("[{0}]", section.Name));
        foreach (SectionValue sectionValue in section.SectionValues.Values)
        {
          lines.Add(string.Format("{0}={1}", sectionValue.Key, sectionValue.Text));
        }
        lines.Add(string.Empty);
      }
      return lines;
    }

    /// <summary>
    /// Overwrites the whole file with what is in memory. If this runs before any load, _sections is
    /// null, and the resulting exception is caught and reported as a failure.
    /// </summary>
    internal bool Save( out string reason)
    {
      try
      {
        File.WriteAllLines(_filename, GetLines().ToArray());
      }
      catch (Exception ex)
      {
        Program.LogException(ex);
        reason = ex.Message;
        return false;
      }
      reason = null;
      return true;
    }

    /// <summary>
    /// Each static call creates, loads and discards its own instance, so the file is reread every
    /// time.
    /// </summary>
    internal static bool GetValue(string filename, string section, string key, ref string value, out string reason)
    {
      var iniFile = new IniFile(filename);
      return iniFile.GetValue(section, key, ref value, out reason);
    }

    /// <summary>
    /// Loads the file, creating it if it is missing, sets the value and saves at once.
    /// </summary>
    internal static bool SetValue(string filename, string section, string key, string value, out string reason)
    {
      var iniFile = new IniFile(filename);
      return iniFile.SetValue(section, key, value, out reason);
    }

    /// <summary>
    /// value changes only on success, so a default the caller put there survives a missing file,
    /// section or key; in those cases reason explains the failure.
    /// </summary>
    internal bool GetValue(string section, string key, ref string value, out string reason)
    {
      if (_sections == null)
      {
        if (!Load(out reason))
        {
          return false;
        }
      }

      if (_sections == null)
      {
        reason = string.Format(RC.GetStr("INI_FILE_SECTION_NOT_FOUND"), section);
      }
      else
      {
        var key2 = new Key(section);
        Section section2;
        if (_sections.TryGetValue(key2, out section2))
        {
          string key3 = section2.GetValue(key);
          if (key3 != null)
          {
            value = key3;
            reason = null;
            return true;
          }
          reason = string.Format(RC.GetStr(
              "INI_FILE_KEY_NOT_FOUND_IN_SECTION"), key);
        }
        else
        {
          reason = string.Format(RC.GetStr(
            "INI_FILE_SECTION_NOT_FOUND"), section);
        }
      }
      return false;
    }

    internal bool SetValue(string section, string key, string value, out string reason)
    {
      return SetValue(section, key, value, true, out reason);
    }

    // used to NOT save right away.
    internal bool SetValue(string section, string key, string value, bool flush, out string reason)
    {
      // Unlike GetValue, a missing file is created here, so the first SetValue on a new path can
      // succeed.
      if (_sections == null)
      {
        if (!Load(out reason, true))
        {
          return false;
        }
      }

      if (_sections == null)
      {
        reason = string.Format(RC.GetStr(
            "INI_FILE_SECTION_NOT_FOUND"), section);
        return false;
      }

      var key2 = new Key(section);
      Section section2;
      if (_sections.TryGetValue(key2, out section2))
      {
        // A null key removes the whole section; a null value with a key removes only that key.
        if (key == null)
        {
          _sections.Remove(key2);
        }
        else
        {
          section2.SetValue(key, value);
        }
      }
      else if (key != null)
      {
        // A missing section is created only when a key is given. With a null value the new section
        // stays empty, but it is still written out as a bare header.
        Section section3 = new Section(section);
        _sections.Add(new Key(section3.Name), section3);
        section3.SetValue(key, value);
      }

      // With flush false the change stays in memory until Save, so callers can batch several
      // writes into one file write.
      if (flush)
      {
        return Save(out reason);
      }
      reason = null;
      return true;
    }
  }
}
