/*
 * Carries two settable booleans, NameChanged and ValueChanged, alongside whatever the generic
 * change-flag base supplies for this type.
 */
namespace Core.Data
{
    public class DefaultTagChangeFlags : Core.Data.PreferenceChanges.ChangeFlagsBase<Core.Data.DefaultTagChangeFlags>
    {
        public bool NameChanged
        {
            get;
            set;
        }

        public bool ValueChanged 
        { 
            get; 
            set; 
        }
        
        public DefaultTagChangeFlags(){ }
    }
}
