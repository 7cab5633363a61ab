/*
 * Models a version-selection step: a list of SPVersion entries, the chosen entry and the step's
 * buttons. Each SPVersion pairs a version string with display text, a selection flag and a
 * key-sorted profile map, whose values ProfileString joins into one display line.
 */
using System;
using System.Collections.Generic;
using Core.Busi;
using Core.Sys;
using Core.MP.ViewModel;
using Core.Sys.ButtonControllers;

namespace Ixrerio.MP.DataTransfer.Model
{
    public class SPSelectModel : Core.Sys.IModel
    {
        //-----------------------------------------------------------
        //  Properties
        //-----------------------------------------------------------
        public List<SPVersion> Versions { get; set; }

        public SPVersion SelectedVersion { get; set; }

        internal ButtonListModel Buttons { get; set; }

        internal ButtonController BackButton { get; set; }
        internal ButtonController NextButton { get; set; }
        internal ButtonController CancelButton { get; set; }

        //-----------------------------------------------------------
        //  Construction
        //-----------------------------------------------------------
        public SPSelectModel([NotNull] List<SPVersion> versions)
        {
            // The caller's list reference is stored as given; SelectedVersion and the three button
            // controllers stay null until someone assigns them.
            Versions = versions;
            Buttons = new ButtonListModel();
        }
    }

    //----------------------------------------------------
    // Embedded class
    //----------------------------------------------------
    public class SPVersion
    {
        public readonly string Version;
        public string DisplayText { get;  private set; }
        public bool Selected { get; set; }

        [NotNull]
        public string ProfileString
        {
            get
            {
                string temp = string.Empty;

                // Values come in key order because Profiles is a SortedList; the loop variable is
                // declared string, so each stored object is cast and must be a string.
                foreach (string p in Profiles.Values)
                {
                    temp = temp + p + ", ";
                }

                // Trim drops the last space and TrimEnd the last comma: values "A" and "B" build
                // "A, B, ", which becomes "A, B"; an empty map returns an empty string.
                string outVal = temp.Trim().TrimEnd(new char[] { ',' });

                return outVal;
            }
        }

        [NotNull]
        public readonly SortedList<string, object> Profiles = new SortedList<string, object>();

        public SPVersion([NotNull] string version , [NotNull] string displayText)
        {
            Version = version;
            DisplayText = displayText;
            Selected = false;
        }
    }
}
