using Core.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    public class QrResultsRow : INotifyPropertyChanged
    {
        /// <summary>
        /// type of row, used to loooksup parent child relationship
        /// </summary>
        public QRDataResultType Type { get; set; }

        /// <summary>
        /// ID of row, used to loooksup parent child relationship
        /// </summary>
        public String Id { get; set; }

        /// <summary>
        /// Display label for row
        /// </summary>
        public String GroupName { get; set; }

        /// <summary>
        /// rcv value
        /// </summary>
        public String Rcv { get; set; }

        /// <summary>
        /// acv value
        /// </summary>
        public String Acv { get; set; }

        /// <summary>
        /// Depreciation value
        /// </summary>
        public String Depreciation { get; set; }

        /// <summary>
        /// Whether text on row should be bold
        /// </summary>
        public bool IsBold{ get; set; }

        /// <summary>
        /// Whether reason -SELECT- box should be locked - can not be changed
        /// </summary>
        public bool IsReadOnly { get { return ReasonsOptions.Count <= 1; } }

        /// <summary>
        /// parent group row for child line item rows
        /// </summary>
        public QrResultsRow ParentGroup { get; set; }

        /// <summary>
        /// all the child line item rows under this group
        /// </summary>
        private ObservableCollection<QrResultsRow> _subItems = new ObservableCollection<QrResultsRow>();
        public ObservableCollection<QrResultsRow> SubItems
        {
            get { return _subItems; }
            set { _subItems = value; }
        }
   
        public ObservableCollection<KeyValuePair<int, string>> ReasonsOptions { get; set; }

        /// <summary>
        /// selected reason
        /// use KeyValuePair due to easy tying to list box with codekeys and Rule ID
        /// </summary>
        private KeyValuePair<int, string> _selectedReason;
        public KeyValuePair<int, string> SelectedReason
        {
            get { return _selectedReason; }
            set
            {
                // Compares the text only, so two reasons with different keys but the same text
                // count as no change and raise nothing.
                if (_selectedReason.Value != value.Value)   //want to change notification anytime data changes
                {
                    _selectedReason = value;

                    // An empty text, such as a default pair, updates the field without running the
                    // validation callback.
                    if(!String.IsNullOrEmpty(value.Value))
                        SysAction.RunAction(ReasonValidation, this);

                    OnChange("SelectedReason");
                }
            }
        }

        /// <summary>
        /// for highlighting rows with errors
        /// </summary>
        private SolidColorBrush _backgroundColor;
        public SolidColorBrush BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                _backgroundColor = value;
                OnChange("BackgroundColor");
            }
        }

        public String IconImageString { get; set; }

        public Action<QrResultsRow> ReasonValidation;
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
