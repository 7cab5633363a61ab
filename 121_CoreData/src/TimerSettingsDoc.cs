/*
 * Holds the list of TimerSetting children under the TimerSettings root, keyed by each setting's
 * type, and upgrades older files to the current layout. Add keeps the type unique by removing any
 * existing setting of that type before appending, while Remove by type clears every match.
 * CheckConvert reads the version attribute and, when it is not current, runs DoConvert step by
 * step. Its single step, ConvertToVersionOne, rewrites a raw DOM that had operations, days and
 * start times directly under the root into one TimerSetting child of type xNet.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data
{
    public class TimerSettingsDoc : XactDoc
    {
        /// <summary>
        /// Setting type keys; XNET is also the type that ConvertToVersionOne gives the setting it
        /// builds from an old flat file.
        /// </summary>
        public const string XNET = "xNet";
        public const string BACKUP = "backup";

        /// <summary>
        /// The layout version that CheckConvert upgrades to and writes into the version attribute.
        /// </summary>
        public const int TimerSettingsCurrentVersion = 1;

        //
        // Private attributes.
        //
        private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");

        //
        // Private constants.
        //
        private static readonly XMLTag TAG_SETTINGS_ID = XMLTagStrings.GetTag("TimerSettings");

        /// <summary>
        /// Compared with Element.Name in ConvertToVersionOne, which works on raw elements rather
        /// than on XMLTag values.
        /// </summary>
        private const string TAG_NAME_TIMER_SETTINGS = "TimerSettings";

        //
        // Constructors.
        //

        public TimerSettingsDoc()
            : base(TAG_SETTINGS_ID)
        {
        }

        public TimerSettingsDoc(TimerSettingsDoc peer)
            : base(peer)
        {
        }

        public TimerSettingsDoc(XactDoc parent)
            : base(parent, TAG_SETTINGS_ID)
        {
        }

        //
        // Tag virtuals.
        //
        protected override XMLTag EleTag
        {
            get { return TAG_SETTINGS_ID; }
        }

        //
        // Public properties.
        //
        public int Version
        {
            get
            {
                return ReadInt(ATTR_VERSION);
            }
            set
            {
                Write(ATTR_VERSION, value);
            }
        }

        //
        // Public methods.
        //
        public void Assign(TimerSettingsDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Example: adding a setting of type "backup" when one already exists first removes the old
        /// one, so the list holds one "backup" setting, now at the end. A setting with an empty
        /// type skips the check and is always appended, so several untyped settings can sit side by
        /// side.
        /// </summary>
        public void Add(TimerSettingDoc settingDoc)
        {
            string settingType = settingDoc.SettingType;
            if (settingType.Length > 0 && Exists(settingType))
            {   // remove the existing setting to respect key constraint
                Remove(settingType);
            }

            AppendChild(settingDoc);
        }

        /// <summary>
        /// Loops until Get fails, so every setting of this type is removed, unlike the single-match
        /// Remove in the other timer collections.
        /// </summary>
        public void Remove(string code)
        {
            TimerSettingDoc doc;
            while (Get(code, out doc))
            {
                Remove(doc);
            }
        }

        public void Remove(TimerSettingDoc doc)
        {
            RemoveChild(doc);
        }

        public void RemoveAll()
        {
            RemoveAllChildren();
        }

        public bool Exists(string type)
        {
            TimerSettingDoc doc;
            return Get(type, out doc);
        }

        public bool Get(string type, out TimerSettingDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.SettingType == type)
                        return true;
                } while (GetNext(ref doc));
            }
            return false;
        }

        public bool GetFirst(out TimerSettingDoc doc)
        {
            TimerSettingDoc tmpDoc = new TimerSettingDoc();
            if (GetFirstChild(tmpDoc))
            {
                doc = tmpDoc;
                return true;
            }
            doc = null;
            return false;
        }

        public bool GetNext(TimerSettingDoc doc, out TimerSettingDoc nextDoc)
        {
            TimerSettingDoc tmpDoc = new TimerSettingDoc();
            if (GetNextChild(doc, tmpDoc))
            {
                nextDoc = tmpDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }

        public bool GetNext(ref TimerSettingDoc doc)
        {
            return GetNext(doc, out doc);
        }

        public int Count
        {
            get
            {
                return GetChildCount();
            }
        }

        /// <summary>
        /// Trace for a file at version 0: the switch takes default, DoConvert runs
        /// ConvertToVersionOne and sets version to 1, and the loop sees the current version, writes
        /// it and returns true. For a version DoConvert has no case for, such as 2, DoConvert
        /// returns false at once and CheckConvert returns false.
        /// </summary>
        protected override bool CheckConvert()
        {
            int version = this.Version;

            switch (version)
            {
                default:
                    // Each DoConvert call that returns true must move version forward, because
                    // only reaching the current version ends this loop with success.
                    while (DoConvert(ref version))
                    {
                        if (version == TimerSettingsCurrentVersion)
                        {
                            this.Version = TimerSettingsCurrentVersion;
                            return true;
                        }
                    }

                    break;
                case TimerSettingsCurrentVersion:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Applies one upgrade step to version and reports whether it succeeded; version 1 is
        /// returned unchanged.
        /// </summary>
        protected bool DoConvert(ref int version)
        {
            switch (version)
            {
                case 0:
                    {
                        if (!ConvertToVersionOne())
                        {
                            return false;
                        }
                        version = 1;
                    }
                    return true;

                case 1:
                    {
                        return true;
                    }

                default:
                    {
                        return false;
                    }
            }
        }

        private bool ConvertToVersionOne()
        {
            Document tmpDOM = this.GetDOM();

            Element settingsRootEle = tmpDOM.HeadElement;
            if (settingsRootEle == null)
            {
                return false;
            }

            // Only a head element named TimerSettings is rewritten; any other name falls through
            // to return true without changes.
            if (settingsRootEle.Name == TAG_NAME_TIMER_SETTINGS)
            {
                Element settingEle = tmpDOM.CreateElement(TimerSettingDoc.TAG_TIMER_SETTING);
                // The root's attributes must be copied here, before RemoveAllAttributes clears
                // them further down, or the new setting would lose the old values.
                settingEle.CloneAttributesFrom(settingsRootEle);
                settingEle.SetAttributeValue(TimerSettingDoc.ATTR_TYPE, XNET);
                settingsRootEle.AppendChild(settingEle);

                Element operationsEle = settingsRootEle.GetFirstChildByTag(TimerOperationsDoc.TAG_OPERATIONS);
                if (operationsEle != null)
                {
                    // Each group is rebuilt rather than moved: the new group and its children
                    // receive only their attributes, and only children with the matching tag are
                    // carried over.
                    Element newOperationsEle = tmpDOM.CreateElement(TimerOperationsDoc.TAG_OPERATIONS);
                    newOperationsEle.CloneAttributesFrom(operationsEle);

                    Element operationEle = operationsEle.GetFirstChildByTag(TimerOperationDoc.TAG_OPERATION);
                    while (operationEle != null)
                    {
                        Element newOperationEle = tmpDOM.CreateElement(TimerOperationDoc.TAG_OPERATION);
                        newOperationEle.CloneAttributesFrom(operationEle);
                        newOperationsEle.AppendChild(newOperationEle);

                        operationEle = operationEle.GetNextSibByTag(TimerOperationDoc.TAG_OPERATION);
                    }

                    settingEle.AppendChild(newOperationsEle);
                }

                Element daysEle = settingsRootEle.GetFirstChildByTag(TimerDaysDoc.TAG_DAYS);
                if (daysEle != null)
                {
                    Element newDaysEle = tmpDOM.CreateElement(TimerDaysDoc.TAG_DAYS);
                    newDaysEle.CloneAttributesFrom(daysEle);

                    Element dayEle = daysEle.GetFirstChildByTag(TimerDayDoc.TAG_DAY);
                    while (dayEle != null)
                    {
                        Element newDayEle = tmpDOM.CreateElement(TimerDayDoc.TAG_DAY);
                        newDayEle.CloneAttributesFrom(dayEle);
                        newDaysEle.AppendChild(newDayEle);

                        dayEle = dayEle.GetNextSibByTag(TimerDayDoc.TAG_DAY);
                    }

                    settingEle.AppendChild(newDaysEle);
                }

                Element startTimesEle = settingsRootEle.GetFirstChildByTag(TimerStartTimesDoc.TAG_START_TIMES);
                if (startTimesEle != null)
                {
                    Element newStartTimesEle = tmpDOM.CreateElement(TimerStartTimesDoc.TAG_START_TIMES);
                    newStartTimesEle.CloneAttributesFrom(startTimesEle);

                    Element startTimeEle = startTimesEle.GetFirstChildByTag(TimerStartTimeDoc.TAG_START_TIME);
                    while (startTimeEle != null)
                    {
                        Element newStartTimeEle = tmpDOM.CreateElement(TimerStartTimeDoc.TAG_START_TIME);
                        newStartTimeEle.CloneAttributesFrom(startTimeEle);
                        newStartTimesEle.AppendChild(newStartTimeEle);

                        startTimeEle = startTimeEle.GetNextSibByTag(TimerStartTimeDoc.TAG_START_TIME);
                    }

                    settingEle.AppendChild(newStartTimesEle);
                }

				// The old root attributes now live on the new setting; the root keeps only the
				// version written below.
				settingsRootEle.RemoveAllAttributes();

				// The old groups are dropped after their copies have been attached, so the only
				// copies left are those under the new setting.
				settingsRootEle.RemoveChild(operationsEle);
				settingsRootEle.RemoveChild(daysEle);
				settingsRootEle.RemoveChild(startTimesEle);

				// Written as a string on the raw element; CheckConvert also sets Version to 1
				// through the property after this step succeeds.
				settingsRootEle.SetAttributeValue(TimerSettingsDoc.ATTR_VERSION, "1");
            }

            return true;
        }
    }
}
