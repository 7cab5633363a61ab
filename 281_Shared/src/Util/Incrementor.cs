using System;
using System.Threading;

namespace Shared.Util
{
    /// <summary>
    /// This class provides a thread safe way to increment a value and execute a delegate on increment.
    /// Want to fire a delegate every time a number counter hits at a percentage of a number?
    /// This class does it for you.
    /// </summary>
    /// <typeparam name="T">The type used for multiplication.</typeparam>
    public class Incrementor<T>
    {
        protected T _maxValue;
        protected int _totalIncrements;
        protected T _incrementMultiplier;
        protected int _increments;
        private object _incrementorLock;
        private Action<T> _onIncrement;

        public Action<T> OnIncrement
        {
            get { return _onIncrement; }
            set
            {
                lock (_incrementorLock)
                {
                    _onIncrement = value;
                }
            }
        }

        /// <summary>
        /// This is the largest number to be used in calculating the percent in the Incrementor
        /// </summary>
        public T MaxValue
        {
            get { return _maxValue; }
            set 
            { 
                _maxValue = value; 
                ReCalcMultiplier();
            }
        }

        /// <summary>
        /// This is the number of places the Incrementor will execute the specified action.
        /// For example. If you set "TotalIncrements" to 2. The Incrementor will execute the action at 50% and at 100%.
        /// </summary>
        public int TotalIncrements
        {
            get { return _totalIncrements; }
            set 
            { 
                _totalIncrements = value;
                ReCalcMultiplier();
            }
        }

        /// <summary>
        /// This will return the current value of the incrementor (counter * MaxValue / TotalIncrements).
        /// </summary>
        public T CurrentValue
        {
            get { return GetCurrentValue(); }
        }

        public Incrementor()
        {
            _incrementorLock = new object();
            _totalIncrements = 100;
            ResetCounter();
            CoerceMaxValue(_totalIncrements);
        }

        public Incrementor(int numberOfIncrements, Action<T> onIncrement)
        {
            _incrementorLock = new object();
            _totalIncrements = numberOfIncrements;
            OnIncrement = onIncrement;
            ResetCounter();
            CoerceMaxValue(_totalIncrements);
        }
        
        public Incrementor(T maxValue, int numberOfIncrements, Action<T> onIncrement)
        {
            _incrementorLock = new object();
            _totalIncrements = numberOfIncrements;
            OnIncrement = onIncrement;
            MaxValue = maxValue;
            ResetCounter();
        }

        /// <summary>
        /// Wraps the call to the OnIncrement action and increments the counter. A "count" only occurs if a complete increment has occured and is thread safe.
        /// </summary>
        public void Increment()
        {
            Action<T> action;
            T val;
            lock (_incrementorLock)
            {
                if (_increments > _totalIncrements || _incrementMultiplier.Equals(0) || _incrementMultiplier.Equals(default(T)))
                    return;

                Interlocked.Increment(ref _increments);

                val = GetCurrentValue(); 
                action = OnIncrement;
            }

            if (action != null)
                action(val);
        }

        /// <summary>
        /// For those who want to reuse the same instance of the Incrementor, you can reset it.
        /// </summary>
        public void ResetCounter()
        {
            _increments = 0;
        }

        /// <summary>
        /// Converts the value to the type T and uses it as the MaxValue.
        /// </summary>
        /// <param name="value">Value that needs converting to the type T.</param>
        public void CoerceMaxValue(object value)
        {
            MaxValue = (T)Convert.ChangeType(value, typeof(T));
        }

        private void ReCalcMultiplier()
        {
            double dubMaxValue = (double)Convert.ChangeType(_maxValue, typeof(double));
            var multiplier = dubMaxValue / _totalIncrements;
            _incrementMultiplier = (T)Convert.ChangeType(multiplier, typeof(T));
            ResetCounter();
        }

        private T GetCurrentValue()
        {
            double dubMultiplier = (double)Convert.ChangeType(_incrementMultiplier, typeof(double));
            return (T)Convert.ChangeType(_increments * dubMultiplier, typeof(T));
        }
    }
}
