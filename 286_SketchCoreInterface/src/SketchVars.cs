using System.Collections.Generic;
using System;

namespace Sketch.CoreInterface
{
    /// <summary>
    /// This is similar to the StateVariables structure. However, the Signular values will be 
    /// used to construct this structure.
    /// </summary>
    /// <remarks>
    /// This object has one state variable that can't be directly set. The order of the variables is set when they
    /// are added to the class via the indexer or Add()! The index is used to determine the order
    /// of the variable list.
    /// </remarks>
    public class SketchVars
    {
        #region Private Members
        /// <summary>
        /// Using a list of pairs instead of a dictionary keeps the insertion order, which fixes the
        /// order of the variables.
        /// </summary>
        private readonly List<KeyValuePair<string, double>> _internalList;
        #endregion

        #region Constructors
        public SketchVars() : this(20)
        {
        }

        public SketchVars(int intialCapacity)
        {
            _internalList = new List<KeyValuePair<string, double>>(intialCapacity);
        }

        /// <summary>
        /// The copy keeps copyVars' order, and copyVars must not be null.
        /// </summary>
        public SketchVars(SketchVars copyVars) : this(copyVars.Count)
        {
            this.AddRange(copyVars);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Acts like a dictionary - however you can't call Contains since objects are equatable and we are using structures (not objects)
        /// </summary>
        /// <param name="var"></param>
        /// <returns></returns>
        public double this[string var]
        {
            // A missing variable reads as 0 instead of throwing, because of the default pair
            // FindSketch returns.
            get { return _internalList.FindSketch(kvp => kvp.Key == var).Value; }
            set
            {
                int foundIndex;
                if ((foundIndex = FindIndexOfVar(var)) != -1)
                {
                    // Updating replaces the pair at the same position, so the order stays the
                    // same.
                    _internalList[foundIndex] = new KeyValuePair<string, double>(var, value);
                }
                else
                {
                    _internalList.Add(new KeyValuePair<string, double>(var, value));
                }
            }
        }

        public KeyValuePair<string, double> this[int index]
        {
            get
            {
                if (index < 0 || index >= _internalList.Count)
                {
                    // Out-of-range indexes throw IndexOutOfRangeException, not the list's
                    // ArgumentOutOfRangeException.
                    throw new IndexOutOfRangeException();
                }

                return _internalList[index];
            }
        }

        public int Count
        {
            get { return _internalList.Count; }
        }
        #endregion

        /// <summary>
        /// Add or update variable in list
        /// </summary>
        /// <param name="var"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public bool Add(string var, double val)
        {
            return Add(var, val, false);
        }

        /// <summary>
        /// Add or update variable in list
        /// </summary>
        /// <param name="var"></param>
        /// <param name="val"></param>
        /// <param name="sum">true to add val to existing var</param>
        /// <returns>currently this function always returns true</returns>
        public bool Add(string var, double val, bool sum)
        {
            // Summing into a missing variable starts from 0, so the result equals val and the
            // variable is added at the end.
            if (sum)
            {
                this[var] = this[var] + val;
            }
            else
            {
                int foundIndex;
                if ((foundIndex = FindIndexOfVar(var)) != -1)
                {
                    _internalList[foundIndex] = new KeyValuePair<string, double>(var, val);
                }
                else
                {
                    _internalList.Add(new KeyValuePair<string, double>(var, val));
                }
            }

            return true;
        }

        /// <summary>
        /// Add all values in 'newVars' to the object - this adds new values (in the given order) or updates existing(note - order of existing variables remains the same)
        /// </summary>
        /// <param name="newVars"></param>
        public void AddRange(SketchVars newVars)
        {
            AddRange(newVars, false);
        }

        /// <summary>
        /// Add all values in 'newVars' to the object - this adds new values (in the given order) or updates existing(note - order of existing variables remains the same)
        /// </summary>
        /// <param name="newVars"></param>
        /// <param name="sumVars"></param>
        public void AddRange(SketchVars newVars, bool sumVars)
        {
            // The count is read once, so adding a SketchVars to itself runs over only the original
            // entries.
            int cnt = newVars.Count;

            for (int i = 0; i < cnt; ++i)
            {
                Add(newVars.GetVar(i), newVars.GetValue(i), sumVars);
            }
        }

        public void Clear()
        {
            _internalList.Clear();
        }

        public int FindIndexOfVar(string var)
        {
            // Names are compared with ordinal, case-sensitive string equality.
            return _internalList.FindIndexSketch(kvp => kvp.Key == var);
        }

        public string GetVar(int index)
        {
            return this[index].Key;
        }

        public double GetValue(int index)
        {
            return this[index].Value;
        }
    }
}
