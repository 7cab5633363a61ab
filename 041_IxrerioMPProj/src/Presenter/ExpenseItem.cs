using System;
using System.ComponentModel;
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    /// Defines the expense item associated with an estimate row.
    /// </summary>
    public class ExpenseItem : INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        private string _hours;
        private string _amount;
        private string _code;
        /// <summary>
        /// All four values are kept as strings, so bound screens pass text through unparsed.
        /// </summary>
        private string _paidByEmployee;

        #region properties

        /// <summary>
        /// A visible property specifying the # hours that will be
        /// used for the cumulative calculations.
        /// </summary>
        public string Hours
        {
            get { return _hours; }
            set
            {
                // Every assignment raises a change, even when the value is unchanged.
                _hours = value;
                OnChange(() => Hours);
            }
        }

        /// <summary>
        /// A visible property specifying the dollar amount to
        /// use for cumulative calculations.
        /// </summary>
        public string Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                OnChange(() => Amount);
            }
        }

        // The payroll code, this drives whether the amount counts as
        // labor or expense as the Code column value is tied to the
        // payroll codes page.

        /// <summary>
        /// A hidden piece of data that drives whether the amount counts as
        /// labor or expense.  This relates to the payroll codes page.
        /// </summary>
        public string Code
        {
            get { return _code; }
            set
            {
                _code = value;
                OnChange(() => Code);
            }
        }

        /// <summary>
        /// True if PaidByEmployee, false otherwise.  Do not display this.
        /// </summary>
        public string PaidByEmployee
        {
            get { return _paidByEmployee; }
            set
            {
                _paidByEmployee = value;
                OnChange(() => PaidByEmployee);
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name; nothing happens when no handler is attached.
        /// </summary>
        public void OnChange(string propertyName)
        {
            // Copying the event to a local first means a handler removed by another thread between
            // the null check and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        
        #endregion

        #region INotifyPropertyChangedHandler Members

        /// <summary>
        /// The setters call this overload with a lambda such as () =&gt; Hours, so the property
        /// name stays correct after a rename.
        /// </summary>
        public void OnChange<T>(
            System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange<T>(this, propertyExpression);
        }

        #endregion
       
    }
}
