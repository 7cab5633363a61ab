/*
 * Adapts an IProgress<float> to IDynamicProgress by turning each Value set into a fraction of the
 * maximum given to Push. Pop always returns true, and Cancelled is always false.
 */
using Core.Sys;
using System;

namespace Shared
{
    public class DynamicProgressUsingProgress : IDynamicProgress
    {
        private IProgress<float> _progress;

        public DynamicProgressUsingProgress(IProgress<float> progress)
        {
            _progress = progress;
        }

        public void Push(string action, int maximum, AllowCancelEnum allowCancel)
        {
            _maximum = maximum;
        }

        public bool Pop()
        {
            return true;
        }

        public int CurrentIndex { get; private set; }

        public string Item
        {
            private get;
            set;
        }


        /// <summary>
        /// Zero until Push runs, so a Value set before Push reports infinity, or NaN for a value of
        /// 0.
        /// </summary>
        private float _maximum;
        public int Value
        {
            set
            {
                // Reports value divided by maximum, so a maximum of 100 and a value of 25 report
                // 0.25.
                _progress.Report(value / _maximum);
            }
        }

        public bool Cancelled
        {
            get
            {
                return false;
            }
        }
    }
}
