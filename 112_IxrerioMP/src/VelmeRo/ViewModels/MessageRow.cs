/*
 * Defines the rows shown in the messages grid. The base row raises PropertyChanged by property
 * name and implements the paged list row interface. Its CompareTo returns 0 for any object, so all
 * rows compare as equal. MessageRow holds one message's fields, and each of its setters stores the
 * value and then raises a notification for that property, even when the value has not changed.
 */
using Core.Sys;
using System;
using System.ComponentModel;

namespace Ixrerio.MP.VelmeRo.ViewModels
{
    public abstract class VelmeRoGridRow : Core.Data.IPagedSmartListRow
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnChange(string name)
        {
            // The handler is copied to a local first. This way, a subscriber removed between the
            // null check and the call cannot leave a null delegate to invoke.
            var evt = PropertyChanged;
            if (evt != null)
            {
                evt(this, new PropertyChangedEventArgs(name));
            }
        }

        #region Implementation of ISmartListRow

        /// <summary>
        /// Returns 0 for every argument, including null. Any ordering of rows must therefore come
        /// from the data handler's query, not from this comparison.
        /// </summary>
        public int CompareTo(object obj)
        {
            return 0;
        }

        public int TypeInt { get; set; }

        #endregion
    }

    public class MessageRow : VelmeRoGridRow
    {
        private XWDateTime _date;
        private string _from;
        private bool _inbox;
        private string _name;
        private string _status;
        private string _subject;
        private string _to;

        public XWDateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                OnChange("Date");
            }
        }

        public string From
        {
            get { return _from; }
            set
            {
                _from = value;
                OnChange("From");
            }
        }

        public bool Inbox
        {
            get { return _inbox; }
            set
            {
                _inbox = value;
                OnChange("Inbox");
            }
        }

        [NotNull]
        public string Name
        {
            get
            {
                // A null or empty backing field both read back as String.Empty, so the getter
                // never returns null. Delete, resend and view all read Name.
                if (!String.IsNullOrEmpty(_name))
                {
                    return _name;
                }
                return String.Empty;
            }
            set
            {
                _name = value;
                OnChange("Name");
            }
        }

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnChange("Status");
            }
        }

        public string Subject
        {
            get { return _subject; }
            set
            {
                _subject = value;
                OnChange("Subject");
            }
        }

        public string To
        {
            get { return _to; }
            set
            {
                _to = value;
                OnChange("To");
            }
        }
    }
}
