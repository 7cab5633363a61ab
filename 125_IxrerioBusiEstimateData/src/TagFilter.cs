/*
 * Describes a filter on a named tag: the comparison, which starts as Ignore, and up to two operand
 * values. Only FirstValue changes raise PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Core.Data;

namespace Ixrerio.Busi.EstimateData
{
    public class TagFilter : INotifyPropertyChanged 
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private object _firstValue;
        public TagFilter(string tagName, TagTypeEnum tagType)
        {
            TagName = tagName;
            TagType = tagType;
            Comparison = ComparisonEnum.Ignore;

            // Only PickList tags get a starting value, an empty list of strings; other types leave
            // FirstValue null.
            switch (tagType)
            {
                case TagTypeEnum.PickList:
                    FirstValue = new List<string>();
                    break;
            }
        }

        public string TagName { get; set; }
        public TagTypeEnum TagType { get; set; }
        public ComparisonEnum Comparison { get; set; }

        public object FirstValue
        {
            get { return _firstValue; }
            set
            {
                _firstValue = value;
                OnChange("FirstValue");
            }
        }
        /// <summary>
        /// SecondValue and the other auto-properties raise no change notification.
        /// </summary>
        public object SecondValue { get; set; }

        private void OnChange(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
    }

}
