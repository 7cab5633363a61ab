/*
 * Holds a construction region's name, translated name and description as bindable properties. Each
 * setter compares with the stored value using the null-safe static Equals and calls OnChange with
 * the property name only when the value differs.
 */
using Core.Sys.Windows;

namespace Ixrerio.MP.ControlCenter.Model
{
    public class ConstructionRegionInfo : NotifyingData
    {
        string _desc;
        string _name;
        string _transName;

        public string Desc
        {
            get { return _desc; }
            set
            {
                 if (Equals(_desc, value))
                    return;
                _desc = value;
                OnChange(nameof(Desc));
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (Equals(_name, value))
                    return;
                _name = value;
                OnChange(nameof(Name));
            }
        }

        public string TransName
        {
            get { return _transName; }
            set
            {
                if (Equals(_transName, value))
                    return;
                _transName = value;
                OnChange(nameof(TransName));
            }
        }

        /// <summary>
        /// Assigns through the setters, so each non-null argument also calls OnChange; null
        /// arguments match the unset fields and raise nothing.
        /// </summary>
        public ConstructionRegionInfo(string name, string transName, string desc)
        {
            Name = name;
            TransName = transName;
            Desc = desc;
        }
    }
}
