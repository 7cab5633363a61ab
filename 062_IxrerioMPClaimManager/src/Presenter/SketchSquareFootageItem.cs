/*
 * A bindable row holding a name, a square footage and a check box state. Setting AddBoolean
 * notifies bindings and then raises CheckChanged for an owner. Name and SquareFeet raise no
 * notifications.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Core.Rpt.Data;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class SketchSquareFootageItem : INotifyPropertyChanged
    {
        public string Name { get; set; }
        public double SquareFeet { get; set; }

        private bool _addBoolean;

        public bool AddBoolean
        {
            get
            {
                return _addBoolean;
            }
            set
            {
                _addBoolean = value;
                OnChange("AddBoolean");
                if (CheckChanged != null)
                {
                    CheckChanged();
                }
            }
        }

        public event Action CheckChanged;

        private void OnChange(string propertyName)
        {
            // The handler is copied first, so an unsubscribe between the null test and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
