/*
 * Tracks which general-preference settings have been edited, keeping one flag object per settings
 * area plus a list of per-tag flag objects. Each group-level bool reads true when that group's
 * inherited AnyChanged reports a set flag. Writing true marks one representative flag, and writing
 * false clears the whole group through ResetFlags. The group objects are built once in the
 * constructor and exposed get-only, so callers change their flags in place rather than replacing
 * them. Tags starts empty, and callers must add a TagChanged for each tag they track.
 */
using static Core.Data.PreferenceChanges;
using System.Collections.Generic;
using System.Linq;

namespace Ixrerio.MP.ControlCenter.Data.Preferences.General
{
    public class GeneralPreferencesChanged:ChangeFlagsBase<GeneralPreferencesChanged>
    {
        public GeneralPreferencesChanged() : base()
        {
            this.EcsSettings=new GenPrefEcsSettingsChanged();
            this.ProjDefaults=new GenPrefProjDefsChanged();
            this.RecycleBin=new GenPrefRecycleBinChanged();
            this.Signature=new GenPrefSignChanged();
            this.Tags=new List<TagChanged>();
            this.UserPrefs=new GenPrefUserPrefsChanged();
        }

        public GenPrefEcsSettingsChanged EcsSettings { get; }
        public bool EcsSettingsChanged
        {
            // Setting true marks only EcsUrlChanged, which is enough for the getter to read true.
            // Setting false clears every flag in the group, so a false followed by a true does not
            // restore the earlier flags.
            set
            {
                if(value)
                    this.EcsSettings.EcsUrlChanged=value;
                else
                    EcsSettings.ResetFlags();
            }
            get=>EcsSettings?.AnyChanged()??false;
        }

        public GenPrefProjDefsChanged ProjDefaults { get; }
        public bool ProjDefaultsChanged
        {
            set
            {
                if(value)
                    this.ProjDefaults.BackupIntervalChanged=value;
                else
                    ProjDefaults.ResetFlags();
            }
            get=>ProjDefaults?.AnyChanged()??false;
        }

        public GenPrefUserPrefsChanged UserPrefs { get; }
        public bool UserPrefsChanged
        {
            set
            {
                if(value)
                    this.UserPrefs.ProjectColumnSelectionChanged=value;
                else
                    UserPrefs.ResetFlags();
            }
            get=>UserPrefs?.AnyChanged()??false;
        }

        public GenPrefRecycleBinChanged RecycleBin { get; }
        public bool RecycleBinChanged
        {
            set
            {
                // As with the other groups, true marks only PathChanged and leaves NumDaysChanged
                // as it was.
                if(value)
                    RecycleBin.PathChanged=value;
                else
                    RecycleBin.ResetFlags();
            }
            get=>RecycleBin?.AnyChanged()??false;
        }

        public GenPrefSignChanged Signature { get; }
        public bool SignatureChanged
        {
            set
            {
                if(value)
                    Signature.CanvasChanged=value;
                else
                    Signature.ResetFlags();
            }
            get=>Signature?.AnyChanged()??false;
        }

        public List<TagChanged> Tags { get; }
        public bool TagsChanged
        {
            set
            {
                if(value)
                {
                    // With no tags in the list, setting true does nothing, so TagsChanged still
                    // reads false afterwards. Otherwise only the first tag's NameChanged is
                    // marked.
                    if(this.Tags.Count>0)
                        this.Tags[0].NameChanged=true;
                }
                else
                {
                    foreach(var tag in this.Tags)
                       tag.ResetFlags();
                }
            }
            // Any is false on an empty list, so an empty Tags always reads as unchanged.
            get =>this.Tags.Any((tag) => tag.AnyChanged());
        }
    }
    public class GenPrefUserPrefsChanged:ChangeFlagsBase<GenPrefUserPrefsChanged>
    {
        public bool ProjectColumnSelectionChanged { get; set; }
        public bool UserOptionsChanged { get; set; }

    }
    public class GenPrefEcsSettingsChanged:ChangeFlagsBase<GenPrefEcsSettingsChanged>
    {
        public bool EcsUrlChanged { get; set; }
        public bool EcsUrlListAddedTo { get; set; }
        public bool EcsUrlListChanged
        {
            // True marks only the added-to flag. False clears both the added and removed flags, so
            // the getter then reads false.
            set
            {
                if(value)
                    EcsUrlListAddedTo=value;
                else
                    EcsUrlListAddedTo=EcsUrlListRemovedFrom=value;
            }
            get =>this.EcsUrlListAddedTo||this.EcsUrlListRemovedFrom;
        }

        public bool EcsUrlListRemovedFrom { get; set; }

    }
    public class GenPrefProjDefsChanged:ChangeFlagsBase<GenPrefProjDefsChanged>
    {
        public bool BackupIntervalChanged { get; set; }
    }
    public class GenPrefRecycleBinChanged:ChangeFlagsBase<GenPrefRecycleBinChanged>
    {
        public bool NumDaysChanged { get; set; }
        public bool PathChanged { get; set; }
    }
    public class GenPrefSignChanged:ChangeFlagsBase<GenPrefSignChanged>
    {
        public bool CanvasChanged { get; set; }
    }
    public class TagChanged:ChangeFlagsBase<TagChanged>
    {
        public bool ChoicesChanged { get; set; }
        public bool NameChanged { get; set; }
        public bool TypeChanged { get; set; }
    }
}
