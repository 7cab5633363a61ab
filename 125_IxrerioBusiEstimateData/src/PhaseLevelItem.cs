/*
 * Represents one phase with its ID, first predecessor, predecessor list, level, labor hours,
 * description and a sort key. AppendKey builds the key from segments of exactly 30 characters,
 * each ended by KEY_DIVIDER, so a plain string comparison puts a phase after every phase whose key
 * prefixes its own. The parameterless constructor yields a ROOT_ID item, which PhaseLevelData uses
 * as a search probe.
 */
using System;
using System.Collections.Generic;

namespace Ixrerio.Busi.EstimateData
{
    public class PhaseLevelItem
    {
        const int APPEND_SIZE = 30;
        const char KEY_DIVIDER = '\x1';        
        internal const int ROOT_ID = -1;

        int _phaseID;
        int _predID;
        int _level;
        bool _levelCalculated;
        double _laborHours;
        double _totalLaborHours;
        string _szDesc;
        string _szKey;
        List<int> _preds = new List<int>();

        public PhaseLevelItem()
        {
            _phaseID = ROOT_ID;
            _predID = ROOT_ID;
            _level = 0;
            _levelCalculated = false;
            _laborHours = 0;
            _totalLaborHours = 0;
            _szDesc = null;
        }

        /// <summary>
        /// A ROOT_ID predecessor is left out of Preds, so a top-level phase's key comes only from
        /// its own Desc.
        /// </summary>
        public PhaseLevelItem(int phaseID, int predID, int level, bool levCalc,
                                double labHr, double totLabHr, string szDesc)
        {
            _phaseID = phaseID;
            _predID = predID;
            _level = level;
            _levelCalculated = levCalc;
            _laborHours = labHr;
            _totalLaborHours = totLabHr;
            _szDesc = szDesc;
            if (predID != ROOT_ID)
            {
                _preds.Add(predID);
            }
        }

        /// <summary>
        /// Preds is assigned by reference, so the copy and the source share one list, and a
        /// predecessor added to either shows in both.
        /// </summary>
        public PhaseLevelItem(PhaseLevelItem p)
        {
            _phaseID = p._phaseID;
            _predID = p._predID;
            _level = p._level;
            _levelCalculated = p._levelCalculated;
            _laborHours = p._laborHours;
            _totalLaborHours = p._totalLaborHours;
            _szDesc = p._szDesc;
            _szKey = p._szKey;
            _preds = p._preds;
        }

        /// <summary>
        /// Null or empty input appends nothing. Trailing spaces are trimmed first, so an already
        /// padded segment is not widened.
        /// </summary>
        public void AppendKey(string szExtra)
        {
            if (string.IsNullOrEmpty(szExtra) == true)
            {
                return;
            }

            string szDivide = "";
            szDivide += KEY_DIVIDER;

            //Remove extra spaces
            string szXtraMod = szExtra;
            szXtraMod = szXtraMod.TrimEnd(' ');

            //Ensure last extra is padded            
            int index = szXtraMod.LastIndexOf(szDivide);
            // With no divider the text is a single description, padded or cut to exactly 30
            // characters; for example, "Frame" becomes "Frame" plus 25 spaces.
            if (index < 0)
            {
                int len = szXtraMod.Length;
                
                if (len < APPEND_SIZE)
                {
                    szXtraMod = szXtraMod.PadRight(APPEND_SIZE);                   
                }
                else if (len > APPEND_SIZE)
                {
                    szXtraMod = szXtraMod.Remove(APPEND_SIZE);                   
                }                
            }
            else
            {
                // Input ending in the divider is an already built key, such as a predecessor's,
                // and is appended unchanged.
                if (szXtraMod.Length == (index + 1))
                {
                    //Last Element is divider
                    _szKey += szXtraMod;
                    return;
                }

                //Desc is after a divider - last pad
                int lastCount = szXtraMod.Length - (index + 1);
                // Only the text after the last divider is normalised to 30 characters: "A",
                // divider, "Frame" keeps "A" and the divider and pads "Frame".
                string lastDesc = szXtraMod.Substring(szXtraMod.Length - lastCount, lastCount);
                szXtraMod = szXtraMod.Remove(szXtraMod.Length - lastCount, lastCount);

                int len = lastDesc.Length;

                if (len < APPEND_SIZE && len != 0)
                {
                    lastDesc = lastDesc.PadRight(APPEND_SIZE);
                }
                else if (len > APPEND_SIZE)
                {
                    lastDesc = lastDesc.Remove(APPEND_SIZE);
                }

                szXtraMod += lastDesc;
            }


            // Every remaining path closes the segment with the divider. Appending to a null _szKey
            // behaves like appending to an empty string.
            szXtraMod += szDivide;
            _szKey += szXtraMod;
        }

        public int PhaseID
        {
            get { return _phaseID; }
            set { _phaseID = value; }
        }

        public int PredID
        {
            get { return _predID; }
            set { _predID = value; }
        }

        public List<int> Preds
        {
            get { return _preds; }
            set { _preds = value; }
        }

        public int Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public bool IsLevelCalculated
        {
            get { return _levelCalculated; }
            set { _levelCalculated = value; }
        }
        
        public double LaborHours
        {
            get { return _laborHours; }
            // Adds to the stored value instead of replacing it: assigning 3 and then 4 leaves
            // LaborHours at 7.
            set { _laborHours += value; }
        }

        public double TotalLaborHours
        {
            get { return _totalLaborHours; }
            set { _totalLaborHours = value; }
        }

        public string Desc
        {
            get { return _szDesc;  }
            set { _szDesc = value; }
        }

        public string Key
        {
            get { return _szKey; }
            set { _szKey = value; }
        }        
    }

}
