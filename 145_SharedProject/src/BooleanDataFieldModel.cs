/*
 * A nullable yes/no field with a label and flags. It starts as null and raises ValueChanged only
 * when a set actually changes the value.
 */
namespace Shared.Project
{
    using System;

    public class BooleanDataFieldModel
    {
        private bool? _booleanValue;

        public string Label { get; set; }

        public bool? BooleanValue
        {
            get
            {
                return _booleanValue;
            }

            set
            {
                // The comparison is lifted, so going from null to false counts as a change, while
                // setting the same value again raises nothing.
                if (value != _booleanValue)
                {
                    _booleanValue = value;
                    ValueChanged?.Invoke(value);
                }
            }
        }

        public bool Enabled { get; set; }

        public bool CanHaveNullValue { get; set; }

        public Action<bool?> ValueChanged;

        public BooleanDataFieldModel()
        {
            _booleanValue = null;
        }
    }
}
