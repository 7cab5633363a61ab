using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using Sketch.CoreEnumerations;

namespace Sketch.CoreInterface
{
    /// <summary>
    /// Subclasses mark the properties to save with PersistAs, and this class reads and writes them
    /// by reflection.
    /// </summary>
    public class Preferences
    {
        /// <summary>
        /// A saved string looks like "key:value;key:value".
        /// </summary>
        private const char KEYVAL_SEPARATOR = ':';
        private const char ITEM_SEPARATOR = ';';

        #region Preference Interface Methods

        /// <summary>
        /// Gets a dictionary of name/value pairs that represents the current state of this object.
        /// </summary>
        /// <param name="saveValAsString">Returns the dictionary where the values are saved as strings</param>
        public virtual Dictionary<string, object> GetAll(bool saveValAsString)
        {
            Dictionary<string, object> prefs = new Dictionary<string, object>();

            PropertyInfo[] publicProps = GetType().GetProperties();
            foreach (PropertyInfo pi in publicProps)
            {
                object[] attribs = pi.GetCustomAttributes(typeof(PersistAsAttribute), false);
                // A property is persisted only when it carries exactly one PersistAs attribute.
                if (attribs.Length == 1)
                {
                    PersistAsAttribute persistAsAttrib = attribs[0] as PersistAsAttribute;
                    if (persistAsAttrib != null && pi.CanRead)
                    {
                        object val = pi.GetValue(this, null);

                        AddPropValue(prefs, persistAsAttrib.FieldName, val, saveValAsString);
                    }
                }
            }

            return prefs;
        }

        /// <summary>
        /// Determines how the values in the dictionary are added. For all "integer types", we'll save the integer
        /// as a string. For enums we may save it as a string as well since we convert them to an int first. Doubles
        /// will also be converted to a string.
        /// </summary>
        /// <param name="hs"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <param name="saveValAsString"></param>
        protected static void AddPropValue(Dictionary<string, object> hs, string key, object val, bool saveValAsString)
        {
            // Null values are left out completely, so on load they keep whatever the property
            // already holds.
            if (val == null)
                return;

            // Enums are stored as their int value, which assumes an int-backed enum; any other
            // underlying type would make the cast throw.
            if (val is Enum ||
                val is int)
            {
                if (saveValAsString)
                    hs[key] = ((int)val).ToString();
                else
                    hs[key] = (int)val;
            }
            else if (saveValAsString && val is double)
                hs[key] = ((double)val).ToString();
            else if (saveValAsString && val is bool)
            {
                if ((bool)val)
                    hs[key] = "1";
                else
                    hs[key] = "0";
            }
            else if (saveValAsString && val is string[])
            {
                // Every element gets a leading '^', so {"a","b"} becomes "^a^b".
                string csvStr = "";
                foreach (string str in val as string[])
                    csvStr = csvStr + "^" + str;
                hs[key] = csvStr;
            }
            else if (saveValAsString && !(val is string))
                throw new Exception(key + " - " + val.ToString() + " : unrecognized object type being saved - not converted to a string - DocumentPreferences.cs");
            else
                hs[key] = val;
        }

        /// <summary>
        /// Sets all the properties of this object to the values specified in the prefs dictionary. The
        /// values are converted to their proper types.
        /// </summary>
        /// <param name="prefs"></param>
        /// <exception cref="System.Exception">Thrown if the value is the wrong type and is not simple type that we can convert.</exception>
        public virtual void SetAll(Dictionary<string, object> prefs)
        {
            PropertyInfo[] props = GetType().GetProperties();
            foreach (PropertyInfo pi in props)
            {
                object[] attribs = pi.GetCustomAttributes(typeof(PersistAsAttribute), false);
                if (attribs.Length == 1)
                {
                    PersistAsAttribute persistAsAttrib = attribs[0] as PersistAsAttribute;
                    if (persistAsAttrib != null)
                    {
                        string key = persistAsAttrib.FieldName;
                        object val;
                        // Keys that are missing from prefs leave the property unchanged.
                        if (prefs.TryGetValue(key, out val))
                        {
                            // get the type of the prop
                            // ok, this is a little lame - since we'll kind of have to
                            // check all the different types that we need to process
                            Type propType = pi.PropertyType;

                            // When the stored type already matches exactly, the value is assigned
                            // with no conversion.
                            if (val.GetType() == propType)
                            {
                                // the value is the right type
                                pi.SetValue(this, val, null);
                            }
                            // figure out what we've been passed in
                            // see what type it and figure how to handle it
                            else if (propType.IsEnum)
                            {
                                object valToPass = val;

                                //handle some cases of enums a little different
                                //they may be saved as numbers, or bools
                                if (valToPass is bool)
                                    valToPass = (bool)valToPass ? 1 : 0;
                                //or they may be saved as strings
                                else if (valToPass is string)
                                {
                                    int numVal;
                                    //if not an integer, can't be an enum, just continue
                                    if (!int.TryParse((string)valToPass, out numVal))
                                        continue;
                                    else
                                        valToPass = numVal;
                                }

                                //lets try to convert it
                                object enumVal = Enum.ToObject(propType, valToPass);

                                pi.SetValue(this, enumVal, null);
                            }
                            else
                            {
                                switch(propType.FullName)
                                {
                                    case "System.Double":
                                        double dVal;
                                        // A Coord is converted to double through its explicit
                                        // conversion.
                                        if (val is Coord)
                                            dVal = (double)(Coord)val;
                                        else if (val is string)
                                        {
                                            double buffer;

                                            // Parsing uses the current culture, so a value saved
                                            // under one decimal separator may fail under another
                                            // and be skipped.
                                            if (!double.TryParse((string)val, out buffer))
                                                continue;

                                            dVal = buffer;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Unboxing only succeeds for a boxed double; a boxed
                                                // int or float lands in the catch and the property
                                                // is skipped.
                                                dVal = (double)val;
                                            }
                                            catch
                                            {
                                                continue;
                                            }
                                        }

                                        pi.SetValue(this, dVal, null);

                                        break;
                                    case "System.Int32":
                                        if(val is string)
                                        {
                                            int buffer;

                                            if (!int.TryParse((string)val, out buffer))
                                                continue;

                                            val = buffer;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Only a boxed int unboxes here; any other numeric
                                                // type is skipped.
                                                val = (int)val;
                                            }
                                            catch
                                            {
                                                continue;
                                            }
                                        }

                                            pi.SetValue(this, val, null);
                                        break;
                                    case "System.Boolean":
                                        bool boolVal;
                                        if (val is string)
                                        {
                                            string strVal = val as string;
                                            // "0", "1", "true" and "false" are checked before the
                                            // general parse, because saving writes bools as "1" or
                                            // "0".
                                            if (strVal == "0" || string.Compare(strVal, "false", StringComparison.CurrentCultureIgnoreCase) == 0)
                                                boolVal = false;
                                            else if (strVal == "1" || string.Compare(strVal, "true", StringComparison.CurrentCultureIgnoreCase) == 0)
                                                boolVal = true;
                                            else if (!bool.TryParse(strVal, out boolVal))
                                                continue;
                                        }
                                        else if (val is int)
                                        {
                                            // Any nonzero int counts as true.
                                            boolVal = (int)val == 0 ? false : true;
                                        }
                                        else if (val is bool)
                                        {
                                            boolVal = (bool)val;
                                        }
                                        else
                                            continue;

                                        pi.SetValue(this, boolVal, null);

                                        break;
                                    case "System.String[]":
                                        // This assumes the value is a string. Saving adds a
                                        // leading '^', which is dropped before splitting, so
                                        // "^a^b" yields {"a", "b"}.
                                        string strArrVal = (string)val;
                                        string[] strListVal = strArrVal.StartsWith("^") ? strArrVal.Substring(1).Split('^') : strArrVal.Split('^');
                                        
                                        pi.SetValue(this, strListVal, null);

                                        break;
                                    // Property types not listed here are silently not restored.
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// This function should be overloaded and call SetAll(GetDictFromNameValObj(nameValuePairList) - 
        /// then apply any custom logic that is needed - for example, forcing a deserialized prefsObject
        /// to be sub-set of a primary (quote) prefsObject
        /// </summary>
        /// <param name="nameValuePairList"></param>
        public virtual void Deserialize(string nameValuePairList)
        {
            SetAll(GetDictFromNameValObj(nameValuePairList));
        }

        /// <summary>
        /// This function should be overloaded and call GetNameValStrFromDictionaryEnumerator(GetAll(true).GetEnumerator()) - 
        /// then apply any custom logic that is needed - for example, forcing only a sub-set of prefsObjects to be saved -
        /// or specifically choosing a subset that is saved and which rules are applied inside this function
        /// </summary>
        public virtual string SerializeToList()
        {
            return GetNameValStrFromDictionaryEnumerator(GetAll(true).GetEnumerator());
        }

        /// <summary>
        /// Converts a name value pair list that is a string to a dictionary
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static Dictionary<string, object> GetDictFromNameValObj(string str)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();

            if (!string.IsNullOrEmpty(str))
            {
                // The values are never escaped, so a ';' inside a value splits it into separate
                // items.
                foreach (string prefStr in str.Split(ITEM_SEPARATOR))
                {
                    if (!string.IsNullOrEmpty(prefStr))
                    {
                        // Splitting stops at the first ':', so values can contain ':' but keys
                        // cannot.
                        string[] splitName = prefStr.Split(new char[] { KEYVAL_SEPARATOR }, 2);

                        // An item without ':' is dropped, and a repeated key keeps its last value.
                        if (splitName.Length > 1)
                        {
                            // Every value is loaded as a string, and SetAll converts it to the
                            // property type.
                            dict[splitName[0]] = splitName[1];
                        }
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Converts an enumerator to a single string, in the form of a name value pair list, for storage
        /// </summary>
        /// <param name="iter"></param>
        /// <returns></returns>
        private static string GetNameValStrFromDictionaryEnumerator(IDictionaryEnumerator iter)
        {
            string strNameValList = "";

            while (iter.MoveNext())
                strNameValList += (iter.Key.ToString() + KEYVAL_SEPARATOR + ((iter.Value != null)?iter.Value.ToString():"") + ITEM_SEPARATOR);

            //Remove trailing separator
            //We know the string is non-zero length if the while loop is entered
            if (strNameValList.Length > 0)
                strNameValList = strNameValList.Remove(strNameValList.Length - 1, 1);

            return strNameValList;
        }
    }
}
