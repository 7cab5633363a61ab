/*
 * Parses INI-style text into sections of key/value pairs, lets callers read and change values, and
 * writes everything back. Load reads the file, drops carriage returns and splits on newlines
 * before LoadFromLines rebuilds _sections, and Save writes the lines built by SaveToLines. The
 * value accessors treat _sections as a cache: whichever accessor first finds it null loads the
 * file, and later calls work on the cached copy without rereading it. Section and key names go
 * through Key, which lowercases them.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Core.Sys
{
	public partial class IniFile
	{
		/// <summary>
		/// Name of the pseudo-section that holds key lines appearing before any header. Lines
		/// produced by LoadFromString never contain a newline, so no bracketed header can take this
		/// name. SaveToLines writes no header for it.
		/// </summary>
		public const string NoSection = "\n";

		private string _filename;
		private SysSortedList<Key, Section>	_sections;

		//-------------------------------------
		public IniFile(string filename)
		{
			_filename = filename;
		}

		public IList<Section> Sections
		{
			get
			{
				if (_sections != null)
				{
					return _sections.Values;
				}
				return null;
			}
		}

		public bool LoadFromBytes(byte[] bytes, out string reason, bool trim = false)
		{
			return LoadFromString(bytes == null ? null :SysConvert.ByteArrayToString(bytes), out reason, trim);
		}


		//-------------------------------------
		private bool LoadFromString(string text, out string reason, bool trim = false)
		{
			return LoadFromLines(text == null ? null : text.Replace("\r", "").Split(new char[] { '\n' }), out reason, trim);
		}

		//-------------------------------------
		public bool LoadFromLines(string[] lines, out string reason, bool trim = false)
		{
			// With trim off, "key = value" yields the key "key " and the value " value". Trimming
			// applies to the whole line, the header name, the key and the value.
			Func<string, string> trimIt = (str) => { return trim ? str.Trim() : str; };

			reason = null;
			try
			{
				// Each load discards the previous contents. If lines is null, the foreach throws,
				// the catch reports the message, and _sections is left empty rather than null.
				_sections = new SysSortedList<Key, Section>();
				Section section = new Section(NoSection);
				Section cursection = section;
				foreach (string _line in lines)
				{
					string line = trimIt(_line);
					if (line.StartsWith("[") && line.EndsWith("]"))
					{
						string value = trimIt(line.Substring(1, line.Length - 2));
						// A repeated header sets cursection to null, so every key line up to the
						// next new header is skipped and the first occurrence wins.
						if (_sections.ContainsKey(new Key(value)))
						{
							cursection = null;
						}
						else
						{
							cursection = new Section(value);
							_sections.Add(new Key(cursection.Name), cursection);
						}
					}
					else
					{
						if (cursection != null)
						{
							int i = line.IndexOf('=');
							// Requiring i > 0 skips blank lines, lines without '=' and lines
							// starting with '='. Such lines are not stored, so a later Save drops
							// them. A repeated key in one section overwrites the earlier value.
							if (i > 0)
							{
								string name = trimIt(line.Substring(0, i));
								string text = trimIt(line.Substring(i + 1, line.Length - i - 1));
								cursection.SetValue(name, text);
							}
						}
					}
					if (section.SectionValues.Count != 0)
					{
						_sections.AddIfNotExists(new Key(section.Name), section);
					}
				}
			}
			catch (Exception e)
			{
				reason = e.Message;
				return false;
			}
			return true;
		}

		//-------------------------------------
		public bool Load(out string reason)
		{
			return Load(out reason, false);
		}
		public bool Load(out string reason, bool create, bool trim = false)
		{
			// Clearing first means a missing or unreadable file leaves the instance unloaded, so
			// the next lazy accessor tries the file again.
			_sections = null;
			try
			{
				if (create && !File.Exists(_filename))
				{
					File.WriteAllText(_filename, string.Empty);
				}
				if (!File.Exists(_filename))
				{
					reason = "Could not find file '" + _filename + "'.";
					return false;
				}
				return LoadFromString(File.ReadAllText(_filename), out reason, trim);
			}
			catch (Exception e)
			{
				reason = e.Message;
				return false;
			}
			
		}

		internal string[] SaveToLines()
		{
			var ret = new List<string>();

			foreach (var section in _sections.Values)
			{
				// Each header is followed by its key=value lines, using the key spelling first
				// stored. The pseudo-section gets no header.
				if (section.Name != NoSection)
				{
					ret.Add(string.Format("[{0}]", section.Name));
				}

				foreach (var item in section.SectionValues.Values)
				{
					ret.Add(string.Format("{0}={1}", item.Key, item.Text));
				}
			}

			return ret.ToArray();
		}

		public bool Save(out string reason)
		{
			try
			{
				File.WriteAllLines(_filename, SaveToLines());
			}
			catch (Exception e)
			{
				reason = e.Message;
				return false;
			}
			reason = null;
			return true;
		}

		public class Key : IComparable
		{
			private string _key;

			//-------------------------------------
			public Key(string key)
			{
				// "Port" and "PORT" both become "port" here; a null name throws.
				_key = key.ToLower();
			}

			public int CompareTo(Object obj)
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

			public override String ToString()
			{
				return _key;
			}
		}

		//-------------------------------------
		public class SectionValue
		{
			public SectionValue(string key, string value)
			{
				Key = key;
				Text = value;
			}

			public String Key { get; set; }
			public string Text { get; set; }
		}

		//-------------------------------------
		public class Section
		{
			public Section(string name)
			{
				SectionValues = new SysSortedList<Key, SectionValue>();
				Name = name;
			}

			public String Name { get; set; }

			public SysSortedList<Key, SectionValue> SectionValues { get; private set; }

			public string GetValue(String key)
			{
				if (key != null)
				{
					Key k = new Key(key);
					SectionValue sectionValue;
					if ((SectionValues.TryGetValue(k, out sectionValue)) && (sectionValue != null))
					{
						return sectionValue.Text;
					}
				}
				return null;
			}
			/// <summary>
			/// Returns false only when an exception is caught, such as for a null key. A null value
			/// deletes the key if it is present, and otherwise does nothing but still returns true.
			/// </summary>
			public bool SetValue(string key, string value)
			{
				try
				{
					Key k = new Key(key);
					SectionValue sectionValue;
					if (SectionValues.TryGetValue(k, out sectionValue))
					{
						if (value == null)
						{
							SectionValues.Remove(k);
							return true;
						}
						sectionValue.Text = value;
						return true;
					}
					if (value == null)
					{
						return true;
					}
					SectionValues.Add(k, new SectionValue(key, value));
					return true;
				}
				catch
				{
				}
				return false;
			}
		}

		//-------------------------------------
		public bool GetSection([NotNull] string name, [CanBeNull] out Section section)
		{
			// Unlike GetValue and GetValueNames, this does not load on demand, so it relies on an
			// earlier Load.
			return _sections.TryGetValue(new Key(name), out section);
		}

		//-------------------------------------
		public bool GetValueNames([NotNull] string section, [CanBeNull] out string[] names, [CanBeNull] out string reason)
		{
			names = null;
			if (_sections == null)
			{
				if (!Load(out reason))
				{
					return false;
				}
			}
			Section ss;
			if (!_sections.TryGetValue(new Key(section), out ss))
			{
				reason = SysRS.INI_FILE_SECTION_NOT_FOUND(section);
				return false;
			}
			var list = new List<string>();
			foreach (var sv in ss.SectionValues)
			{
				list.Add(sv.Key.ToString());
			}
			names = list.ToArray();
			reason = null;
			return true;
		}

		//-------------------------------------
		public static bool GetValue(string filename, string section, string key, ref string value, out string reason)
		{
			// Each static call builds a fresh instance, so the file is read on every call. The
			// static SetValue also creates a missing file and saves at once.
			var inif = new IniFile(filename);
			return inif.GetValue(section, key, ref value, out reason);
		}
		public static bool SetValue(string filename, string section, string key, string value, out string reason)
		{
			var inif = new IniFile(filename);
			return inif.SetValue(section, key, value, out reason);
		}
		/// <summary>
		/// On any failure, value is left untouched, so a caller can preset a default. With value =
		/// "80" and the key absent, the call returns false with a key-not-found reason and value is
		/// still "80".
		/// </summary>
		public bool GetValue(string section, string key, ref string value, out string reason)
		{
			reason = null;
			if (_sections == null)
			{
				if (!Load(out reason))
				{
					return false;
				}
			}

			Key sk = new Key(section);
			Section sCon;
			if (_sections.TryGetValue(sk, out sCon))
			{
				string v = sCon.GetValue(key);
				if (v != null)
				{
					value = v;
					return true;
				}
				reason = SysRS.INI_FILE_KEY_NOT_FOUND_IN_SECTION(section, key);
				return false;
			}
			reason = SysRS.INI_FILE_SECTION_NOT_FOUND(section);
			return false;
		}

		public bool SetValue(string section, string key, string value, out string reason)
		{
			return SetValue(section, key, value, true, out reason);
		}

		public bool SetValue(string section, string key, string value, bool flush, out string reason)
		{
			reason = null;
			if (_sections == null)
			{
				// Loading with create set means that setting a value in a missing file creates the
				// file.
				if (!Load(out reason, true))
				{
					return false;
				}
			}

			Key sk = new Key(section);
			Section sCon;
			if (_sections.TryGetValue(sk, out sCon))
			{
				// A null key deletes the whole section. A key with a null value deletes just that
				// key through Section.SetValue.
				if (key == null)
				{
					_sections.Remove(sk);
				}
				else
				{
					sCon.SetValue(key, value);
				}
			}
			else if (key != null)
			{
				// The new section keeps the caller's spelling. With a null value it stays empty
				// but is still saved as a bare header.
				var ns = new Section(section);
				_sections.Add(new Key(ns.Name), ns);

				ns.SetValue(key, value);
			}

			// With flush off, the change lives only in _sections until Save is called.
			if (!flush)
			{
				return true;
			}

			return Save(out reason);
		}

	}
}
