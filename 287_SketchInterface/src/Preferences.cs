using System;
using System.Collections.Generic;
using System.Reflection;
using Core.Data;
using Core.Sys;

namespace Sketch.Interface
{
    // Provide a simplified way to serialize Name Value types. Only public properties marked
    // with PersistAs are read and written; arrays of string are stored as ^item1^item2.

    public class Preferences
    {
        // 'saveValAsString=true' for serializing to nameValue string;
        // 'saveValAsString=false' for DB which allows things like dates and int ids to be stored as int
        public virtual Dictionary<string, object> GetAll(bool saveValAsString)
        {
            var settingsObjDict = new Dictionary<string, object>();

            Type type = this.GetType();       // reflect Preference derived class
            foreach (var prop in type.GetProperties())      // get all public properties
            {
                // get all attributes of this type = PersistAs
                var attr = prop.GetCustomAttributes(typeof(PersistAsAttribute), false);
                // we expect to find 1 attribute which is PersistAs or none at all
                if (attr.Length == 1)
                {
                    var persistAsAttr = attr[0] as PersistAsAttribute;
                    if (persistAsAttr != null)
                    {
                        // if we find a persistAs attribute, write it into the Name Value document as the
                        // attribute name
                        var settingVal = prop.GetValue(this, null);     // Read the current val
                        // If two properties share a field name, the one reflected later overwrites
                        // the earlier entry.
                        AddPropValue(settingsObjDict, persistAsAttr.FieldName, settingVal, saveValAsString);
                    }
                }
            }
            // return the Settings Name Value Document
            return settingsObjDict;
        }

        protected static void AddPropValue(Dictionary<string, object> hs, string key, object val, bool saveValAsString)
        {
            if (val == null)
            {
                //the key has no value do nothing, we're just not going to save it
                return;
            }
            else if (val is Enum || val is int)
            {
                // Enums are cast to int, so an enum with another underlying type, such as long,
                // throws here.
                if (saveValAsString)
                {
                    //for Name Value
                    hs[key] = SysConvert.IntToString((int)val);
                }
                else
                {
                    //for DB
                    hs[key] = (int)val;
                }
            }
            else if (saveValAsString && val is double)
            {
                // for Name Value
                hs[key] = SysConvert.DoubleToString((double)val);
            }
            else if (saveValAsString && val is bool)
            {
                //for Name Value
                hs[key] = (bool)val ? "1" : "0";
            }
            else if (saveValAsString && val is string[])
            {
                //for nameValue string
                string memberList = "";
                // An empty array is stored as an empty string, and an item that contains '^' is
                // split apart again on read.
                foreach (string member in (string[])(val))
                {
                    memberList += "^" + member;      // an array is stored as ^item1^item2
                }
                hs[key] = memberList;
            }
            else if (saveValAsString && !(val is string))
            {
                // for Namevalue, string is served as is, other types were handled
                // above, if we get any other type, it is unsupported
                return;
            }
            else
            {
                //a string for Name Value, or any value for DB, is stored as is.
                hs[key] = val;
            }
        }

        /// <summary>
        /// Keys that are missing, or values that cannot be converted, leave the property's current
        /// value unchanged, so defaults survive. A null value in the dictionary throws at GetType.
        /// </summary>
        public virtual void SetAll(Dictionary<string, object> prefs)
        {
            Type type = this.GetType();    // reflect Preference derived class
            foreach (var prop in type.GetProperties())  // get all public properties
            {
                // get all attributes of this type = PersistAs
                var attr = prop.GetCustomAttributes(typeof(PersistAsAttribute), false);
                // we expect to find 1 attribute which is PersistAs or none at all
                if (attr.Length == 1)
                {
                    var persistAsAttr = attr[0] as PersistAsAttribute;
                    if (persistAsAttr != null)
                    {
                        // if we find a persistAs attribute, look-up the NameValue has for the attribute
                        // value using the attribute name
                        string key = persistAsAttr.FieldName;
                        object val;
                        if (prefs.TryGetValue(key, out val))
                        {
                            var propType = prop.PropertyType;
                            // if the property type is a supported type, directly assign the value to it.
                            if (val.GetType() == propType)
                            {
                                prop.SetValue(this, val, null);
                            }
                            else if (propType.IsEnum)
                            {
                                // parse the enum depending on if we don't have an int or if we have a string
                                // representation of a number.
                                object scVal = val;
                                if (scVal is bool)
                                {
                                    // A bool maps to enum value 0 or 1, the same numbers GetAll
                                    // wrote for it.
                                    scVal = (bool)scVal ? 1 : 0;
                                }
                                else if (scVal is string)
                                {
                                    int intValue = 0;
                                    if (!SysConvert.StringToInt((string)scVal, ref intValue))
                                    {
                                        // if conversion to int failed, ignore this setting
                                        continue;
                                    }
                                    scVal = intValue;
                                }

                                // Enum.ToObject accepts numbers that are not defined members, so
                                // an unknown stored number still gets assigned.
                                object enumObj = Enum.ToObject(propType, scVal);
                                prop.SetValue(this, enumObj, null);
                            }
                            else
                            {
                                string sTypeFullName = propType.FullName;
                                switch (sTypeFullName)
                                {
                                    case "System.Double":
                                        double dVal;
                                        // A Coord value is turned into a double by its conversion
                                        // to double.
                                        if (val is Coord)
                                        {
                                            dVal = (Coord)val;
                                        }
                                        else if (prefs[key] is string)
                                        {
                                            double dTmp = 0;
                                            if (!SysConvert.StringToDouble((string)(val), out dTmp))        // converted to a string representation of double
                                            {
                                                // if conversion to double failed, ignore this setting
                                                continue;
                                            }

                                            dVal = dTmp;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Unboxing needs an exact double, so a boxed int or
                                                // float falls into the catch and the setting is
                                                // skipped.
                                                dVal = (double)val;
                                            }
                                            catch
                                            {
                                                continue;
                                            }
                                        }

                                        prop.SetValue(this, dVal, null);
                                        continue;

                                    case "System.Int32":
                                        int iVal = 0;
                                        // try to parsing int directly for DB case.
                                        if (val is string)
                                        {
                                            if (!SysConvert.StringToInt((string)val, ref iVal))   // converted to a string
                                            {
                                                // if conversion to int failed, ignore this setting
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // A boxed long or short from a database fails this
                                                // unboxing, and the setting is skipped.
                                                iVal = (int)val;
                                            }
                                            catch
                                            {
                                                continue;   // if conversion to int failed for DB case, ignore this setting
                                            }
                                        }

                                        prop.SetValue(this, iVal, null);
                                        continue;

                                    case "System.Boolean":
                                        // Lets parse some of the more common bool representations in string,
                                        // then if we don't have that, lets try to handle bool and int directly
                                        bool bVal = false;
                                        string sVal = val as string;
                                        if (sVal != null)
                                        {
                                            // "0", "1", "true" and "false" are accepted in any
                                            // letter case; any other text goes to bool.TryParse.
                                            if (sVal == "0" || string.Compare(sVal, "false", StringComparison.CurrentCultureIgnoreCase) == 0)
                                            {
                                                bVal = false;
                                            }
                                            else if (sVal == "1" || string.Compare(sVal, "true", StringComparison.CurrentCultureIgnoreCase) == 0)
                                            {
                                                bVal = true;
                                            }
                                            else if (!bool.TryParse(sVal, out bVal))
                                            {
                                                // if attempt to convert to bool failed, ignore this setting
                                                continue;
                                            }
                                        }
                                        else if (val is int)
                                        {
                                            bVal = ((int)val == 0) ? false : true;
                                        }
                                        else if (val is bool)
                                        {
                                            bVal = (bool)val;
                                        }
                                        else
                                        {
                                            // if the types in the if-else didn't match what we are expecting,
                                            // ignore this setting
                                            continue;
                                        }

                                        prop.SetValue(this, bVal, null);
                                        continue;

                                    case "System.String[]":
                                        // "^a^b" splits into "", "a", "b". The leading empty item
                                        // is dropped, so the array read back matches the one
                                        // saved. A value that is not a string throws here.
                                        string[] arrString = ((string)val).Split('^');     // an array is stored as ^item1^item2
                                        // running Split('^') produces a leading empty string
                                        if (arrString.Length > 0 && arrString[0].Length == 0)
                                        {
                                            string[] trimmed = new string[arrString.Length - 1];
                                            Array.Copy(arrString, 1, trimmed, 0, trimmed.Length);
                                            arrString = trimmed;
                                        }
                                        prop.SetValue(this, arrString, null);
                                        continue;
                                }
                            }
                        }
                    }
                }
            }
        }

        public virtual void Deserialize(string nameValuePairList)
        {
            // Values read from name-value text reach SetAll as strings, so the conversion branches
            // above handle them.
            SetAll((Dictionary<string, object>)XactDoc.GetDictFromNameValObj(nameValuePairList));
        }

        public virtual string SerializeToList()
        {
            // Writes everything as strings, so enums, ints, doubles and bools come back through
            // the string parsing paths.
            Dictionary<string, object> nvc = GetAll(true);
            return XactDoc.GetNameValStrFromDictionaryEnumerator(nvc.GetEnumerator());

        }

    }	// class Preferences
}
