/*
 * Walks the coverages of an ICoveragesDoc one at a time through the non-generic IEnumerator
 * interface; IncludeAdditionalCoverages chooses which list GetList returns. The only position kept
 * is the current coverage itself, where null means before the first item or past the last. Each
 * MoveNext fetches the list again and steps to the entry after the current one, so a change to
 * IncludeAdditionalCoverages takes effect on the next step.
 */
using Jalterel.Core.Project.ProjDoc;
using System;
using System.Collections;
using System.Linq;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public class CoverageEnumerator : IEnumerator
    {
        private ICoverageDoc _currentCoverage = null;
        private ICoveragesDoc _coverages = null;

        public object Current
        {
            get { return _currentCoverage; }
        }

        public CoverageEnumerator(ICoveragesDoc coverages, bool includeAdditionalCoverages = true)
        {
            if (coverages == null)
            {
                throw new ArgumentException("Don't pass a null coverages doc to the CoverageEnumerator constructor.");
            }
            _coverages = coverages;
            IncludeAdditionalCoverages = includeAdditionalCoverages;
        }

        public void Reset()
        {
            _currentCoverage = null;
        }

        /// <summary>
        /// Because the position is found with IndexOf, a duplicate reference sends the walk back to
        /// its first occurrence. After MoveNext returns false, the next call starts over at the
        /// first coverage.
        /// </summary>
        public bool MoveNext()
        {
            if (_currentCoverage == null)
            {
                _currentCoverage = _coverages.GetList(IncludeAdditionalCoverages).FirstOrDefault();
                return _currentCoverage != null;
            }
            else
            {
                var covList = _coverages.GetList(IncludeAdditionalCoverages);
                int index = covList.IndexOf(_currentCoverage);
                _currentCoverage = covList.ElementAtOrDefault(index + 1); //Returns default if next index is out of range, which returns null instead of throwing and exception.
                return _currentCoverage != null;
            }
        }

        public bool IncludeAdditionalCoverages { get; set; }
    }
}
