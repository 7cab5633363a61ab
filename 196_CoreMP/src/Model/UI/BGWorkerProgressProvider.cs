/*
 * Adapts a BackgroundWorker to the progress-provider interface. SetM passes the maximum to the
 * worker as the user state of a zero-percent progress report. SetN turns a step count into a
 * percentage of that stored maximum. The display members do nothing, and EnableParent always
 * returns true.
 */
using System.ComponentModel;
using Core.Sys;
using System.Windows;
using System.Windows.Controls.Primitives;
using Core.Busi;

namespace Core.MP.Model.UI
{
    public class BGWorkerProgressProvider : IProgressProvider
    {
        [NotNull]
        private readonly object _bgWorker;
        private int _max;

        public BGWorkerProgressProvider([NotNull] BackgroundWorker bgw)
        {
            _bgWorker = bgw;
            _max = 0;
        }

        public void SetM(int m)
        {
            _max = m;

            // mora ovde da se zove ReportProgress zato sto to dovojstvuje
            // da se prosledi maximum progresbaru preko user state parametra
            BackgroundWorker bgw = _bgWorker as BackgroundWorker;
            if (bgw != null)
                bgw.ReportProgress(0, m);
        }

        /// <summary>
        /// The percentage is 100 divided by the stored maximum, multiplied by n, so SetM must first
        /// have set a nonzero maximum. For example, a maximum of 200 and n of 50 report 25. The
        /// checked cast throws if the result falls outside the int range.
        /// </summary>
        public void SetN(int n)
        {
            BackgroundWorker bgw = _bgWorker as BackgroundWorker;
            if (bgw != null)
                bgw.ReportProgress(checked((int)((100.0 / _max) * n)));
        }


        public bool EnableParent(bool enable)
        {
            return true;
        }

        public void Show()
        {
        }

        public void Close()
        {
        }

        public void Initialize([CanBeNull] string init)
        {
        }

        public void DisableCancel()
        {
        }

        public void SetAction([CanBeNull] string action)
        {
        }
    }
}
