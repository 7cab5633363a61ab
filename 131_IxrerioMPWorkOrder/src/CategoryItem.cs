/*
 * A bindable category row holding a code, description, checked state and percent, raising
 * PropertyChanged so bound views update. Checking an item gives it a percent and unchecking clears
 * it to zero. A sticky Changed flag records whether any edit ever altered a value.
 */
using System.ComponentModel;

namespace Ixrerio.MP.WorkOrder
{
    public class CategoryItem : INotifyPropertyChanged
    {
        private bool _checked;

        private double _percent;

        private bool _changed;

        public bool BlankMode { get; set; }
        public string Code { get; set; }

        public string Description { get; set; }

        public bool Changed
        {
            get
            {
                return _changed;
            }
            set
            {
                // OR-ing makes the flag sticky: once it is true, assigning false leaves it true.
                _changed = _changed || value;
            }
        }

        public double Percent
        {
            get
            {
                return _percent;
            }
            set
            {
                Changed = !_percent.Equals(value);

                _percent = value;

                OnChange("Percent");
            }
        }

        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                Changed = _checked != value;

                if (Changed)
                {
                    _checked = value;
                }

                if (_checked && !BlankMode)
                {
                    // Outside blank mode a checked item keeps a positive percent or gets 100. For
                    // example, checking an item at 0 sets 100, and checking one at 40 keeps 40.
                    // Blank mode or unchecking forces the percent to 0.
                    Percent = (Percent > 0) ? Percent : 100;
                }
                else
                {
                    Percent = 0;
                }

                OnChange("Checked");
            }
        }

        private void OnChange(string propertyName)
        {
            var changeHandler = PropertyChanged;

            if (changeHandler != null)
            {
                changeHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
