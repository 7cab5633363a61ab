using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;

namespace Sketch.Interface
{
	/// <summary>
	/// Base for option sets. Public properties marked PersistAs are saved and restored by
	/// reflection, keyed by the attribute's field name, not the property name.
	/// </summary>
	public class SketchOpts
	{
		/// <summary>
		/// Set the defaults, from the PriceList when one is given
		/// </summary>
		/// <param name="pl">If not null, the defaults come from the PriceList</param>
		internal virtual void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
		{
		}

		/// <summary>
		/// Copies every readable PersistAs property into hs and overwrites existing keys. A null hs
		/// does nothing. Write-only legacy setters fail CanRead, so only current keys are written.
		/// </summary>
		public void GetAll(Dictionary<string, object> hs)
		{
			if (hs == null)
			{
				return;
			}

			PropertyInfo[] pis = GetType().GetProperties();
			foreach (var p in pis)
			{
				object[] atts = p.GetCustomAttributes(typeof(PersistAsAttribute), false);
				if (atts.Length == 1)
				{
					PersistAsAttribute pat = atts[0] as PersistAsAttribute;
					if (pat != null && p.CanRead)
					{
						// get the name
						// get the value
						// convert the enum to its int value
						object o = p.GetValue(this, null);
						if (o is Enum)
						{
							// Enums are stored as int. Unboxing assumes an int underlying type;
							// any other underlying type throws InvalidCastException.
							hs[pat.FieldName] = (int)o;
						}
						else
						{
							hs[pat.FieldName] = o;
						}
					}
				}
			}
		}

		/// <summary>
		/// Set the <see cref="SketchOpts"/> properties from a named value pair collection
		/// </summary>
		/// <param name="prefs">the opts store in where any retrieved properties come from</param>
		public virtual void SetAll(Dictionary<string, object> prefs)
		{
			// if prefs not valid then leave defaults in place
			if (prefs == null || prefs.Count == 0)
			{
				return;
			}

			PropertyInfo[] pis = GetType().GetProperties();
			foreach (var p in pis)
			{
				// find the attribute that triggers persistence
				object[] atts = p.GetCustomAttributes(typeof(PersistAsAttribute), false);
				if (atts.Length == 1)
				{
					PersistAsAttribute pat = atts[0] as PersistAsAttribute;
					if (pat != null)
					{
						// get the pref name
						string n = pat.FieldName;
						// lookup that named value
						object v;
						// The branch order matters: exact type match first, then int-to-bool,
						// int-to-string, enum, and last the per-type guesses.
						if (prefs.TryGetValue(n, out v))
						{
							Type t = p.PropertyType;
							// if the actual value is null, they pref was cleared
							if (v == null)
							{
								// For a value-type property, reflection stores the type's default
								// (0, false, first enum value) in place of null.
								p.SetValue(this, (object)null);
							}
							else if (v.GetType() == t)
							{   // perfect hit - put the value for that prop from the dictionary into the PI
								p.SetValue(this, v, null);
							}
							else if (v is Int32 && t.ToString() == "System.Boolean")
							{   // hook up values that are stored as ints for booleans - non zero signifies true
								// A stored 2 gives true and 0 gives false.
								bool b = ((int)v) != 0;
								p.SetValue(this, b, null);
							}
							else if (v is Int32 && t.ToString() == "System.String")
							{   // a pref stored as an int stands for its string value
								// A stored 7 becomes "7".
								string sv = v.ToString();
								if (sv != null)
								{
									p.SetValue(this, sv, null);
								}
							}
							else if (t.IsEnum)
							{   // enum stored as its underlying value
								Type e = t;
								Object se = v;
								// Enum.ToObject accepts only integral values, so a bool is turned
								// into 0 or 1 first. A string here throws ArgumentException.
								if (se is Boolean)
								{   // when saving preferences, bools become 0 or 1 - treat as enum
									se = ((bool)se) ? 1 : 0;
								}
								object an = Enum.ToObject(e, se);
								p.SetValue(this, an, null);
							}
							else
							{   // best guess in other cases
								// Only double properties are converted. Any other mismatch goes to
								// SetValue unchanged, which throws ArgumentException when the
								// types do not fit.
								switch (t.FullName)
								{
									case ("System.Double"):
										double cv;
										if (v is Coord)
										{
											cv = (double)(Coord)v;
										}
										else if (v is Int32)
										{
											cv = (Int32)v;
										}
										else
										{
											// Anything other than Coord or Int32 is unboxed as
											// double, so a boxed float or long throws
											// InvalidCastException.
											cv = (double)v;
										}

										p.SetValue(this, cv, null);

										break;

									default:
										p.SetValue(this, v, null);
										break;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Looks up the default code for a price-list list name. Calls on the same price list are
		/// serialized by locking it. Without a list it returns a NONE/AUTO tag where the list
		/// allows one, or an empty string.
		/// </summary>
		public string GetDefaultPersistName(IPriceList pl, string profileCode, ISketchTranslator translator, string listName)
		{
			if (pl != null)
			{
				lock (pl)
				{
					return pl.GetDefaultPersistName(listName, profileCode, translator);
				}
			}
			else if (SKDDTags.AddNoneOption(listName))
			{
				return "NONE_OPTION";
			}
			else if (SKDDTags.AddAutoOption(listName))
			{
				return "AUTO_OPTION";
			}
			return "";
		}
	}
}
