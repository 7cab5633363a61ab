/*
 * Keeps an editable working list of coverage documents for a limits dialog, apart from the
 * coverages stored in the estimate data. LoadData fills the list from the estimate's coverages.
 * UpdateLimitItem takes feature names and policy limits from item presenters. SaveData writes
 * named entries back by ID, adding entries the estimate lacks and updating entries that changed.
 * ValidateData rejects the list when two entries share a name and raises the warning event. New
 * entries get an ID one above the highest ID found in either the estimate or the list.
 */
namespace Ixrerio.MP.CovLoss.Presenter
{
    using System;
    using System.Collections.Generic;
    using Core.Sys;
    using Model;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;

    public class LimitsControlPresenter : PresenterDialog<LimitsControlModel>
    {
        public delegate void MessageDelegate(string message);

        /// <summary>
        /// Backing delegate for WarningMessage; only DuplicateFound raises it.
        /// </summary>
        private MessageDelegate _messageWarning;

        /// <summary>
        /// Backing delegate for EventShowMessage, invoked by ShowMessage.
        /// </summary>
        private Action<string> _showMessageAction;

        public event MessageDelegate WarningMessage
        {
            add { _messageWarning += value; }
            remove { _messageWarning -= value; }
        }

        public event Action<string> EventShowMessage
        {
            add { _showMessageAction += value; }
            remove { _showMessageAction -= value; }
        }

        public void ShowMessage(string msg)
        {
            // With no subscriber the message is silently dropped.
            if (_showMessageAction != null)
            {
                _showMessageAction(msg);
            }
        }

        public List<CoverageDoc> CoverageList
        {
            get
            {
                return _model.CoverageList;
            }
            set
            {
                _model.CoverageList = value;
            }
        }

        public Busi.EstimateData.EstData EstimateData
        {
            get
            {
                return _model.EstimateData;
            }
        }

        public int NextAvailCovID
        {
            get
            {
                // The estimate's next free ID minus one is taken as the highest ID already used
                // there. For example, NextAvailableID 5 and list IDs 2 and 7 give 7, so 8 is
                // returned; with an empty list, 5 is returned.
                int svrMaxId = EstimateData.Adm.CoverageLossInfo.Coverages.NextAvailableID - 1;
                foreach (var temp in CoverageList)
                {
                    int id = temp.ID;

                    if (id > svrMaxId)
                    {
                        svrMaxId = id;
                    }
                }

                return ++svrMaxId;
            }
        }

        public LimitsControlPresenter(LimitsControlModel model)
            : base(model)
        {
            // Balanced by the unsubscribe in CleanUpMemory.
            _model.OnChange += OnChange;
        }

        public override void Initialized()
        {
        }

        public override void CleanUpMemory()
        {
            _model.OnChange -= OnChange;
            base.CleanUpMemory();
        }

        public void LoadData()
        {
            var iCount = CoverageList.Count;

            // Empties the list in place, from the end, so the list object the model holds stays
            // the same instance.
            for (var i = iCount - 1; i >= 0; --i)
            {
                CoverageList.Remove(CoverageList[i]);
            }

            CoverageDoc covDoc;
            var covs = EstimateData.Adm.CoverageLossInfo.Coverages;

            // Walks the estimate's coverages with GetFirst/GetNext and adds a new CoverageDoc
            // built from each one, so the list holds its own entries that SaveData later matches
            // back by ID.
            if (covs.GetFirst(false, out covDoc))
            {
                do
                {
                    CoverageList.Add(new CoverageDoc(covDoc));
                }
                while (covs.GetNext(false, ref covDoc));
            }
        }

        public bool RemoveLimitItem(string name)
        {
            // Removes only the first entry with that name. The break is required because changing
            // the list inside foreach would throw on the next step. The result is always true.
            foreach (var temp in CoverageList)
            {
                if (temp.Name == name)
                {
                    CoverageList.Remove(temp);
                    break;
                }
            }

            return true;
        }

        public void UpdateLimitItem([NotNull] LimitItemPresenter itemPresenter)
        {
            // With an empty list and a non-empty feature, an entry with the item's ID is created
            // first, so the loop below finds it. Otherwise an ID with no match changes nothing.
            if (CoverageList.Count == 0 && itemPresenter.Feature.Length != 0)
            {
                AddCovDoc(itemPresenter.CoverageID);
            }

            foreach (var temp in CoverageList)
            {
                if (temp.ID == itemPresenter.CoverageID)
                {
                    temp.PolicyLimit = itemPresenter.PolicyLimit;
                    temp.Name = itemPresenter.Feature;
                    break;
                }
            }
        }

        public bool IsAddEnabled
        {
            get
            {
                return _model.IsAddEnabled;
            }
            set
            {
                _model.IsAddEnabled = value;
            }
        }

        public CoverageDoc AddCovDoc(int id)
        {
            var covDoc = new CoverageDoc();
            covDoc.ID = id;
            CoverageList.Add(covDoc);
            return covDoc;
        }

        public CoverageDoc AddCovDoc()
        {
            var covDoc = new CoverageDoc();
            // Takes its ID from NextAvailCovID, so each new entry gets an ID above all existing
            // ones.
            covDoc.ID = NextAvailCovID;
            CoverageList.Add(covDoc);
            return covDoc;
        }

        public bool DuplicateFound()
        {
            var c = CoverageList.Count;
            // Compares every ordered pair with i != j. Empty names count as well, so two unnamed
            // entries are reported as duplicates; names "A", "", "" return true.
            for (var i = 0; i < c; ++i)
            {
                for (var j = 0; j < c; ++j)
                {
                    if (i != j && CoverageList[i].Name == CoverageList[j].Name)
                    {
                        // The warning is raised once, at the first duplicate found.
                        if (_messageWarning != null)
                        {
                            _messageWarning(RS.GLOBAL_DUPLICATES_NOT_ALLOWED);
                        }

                        return true;
                    }
                }
            }

            return false;
        }

        public bool ValidateData()
        {
            var result = !DuplicateFound();
            return result;
        }

        public void SaveData()
        {
            var covsDoc = EstimateData.Adm.CoverageLossInfo.Coverages;
            CoverageDoc covDoc = null;

            foreach (var cov in CoverageList)
            {
                // Entries with empty names are not written. Only adds and updates happen here;
                // coverages missing from the list are left as they are in the estimate.
                if (cov.Name.Length != 0)
                {
                    // When the ID is unknown, a new CoverageDoc built from the entry is added;
                    // otherwise the stored document is changed only when its name or limit
                    // differs.
                    if (!covsDoc.GetByID(cov.ID, out covDoc))
                    {
                        var newDoc = new CoverageDoc(cov);
                        covsDoc.AddCoverage(null, newDoc);
                    }
                    else
                    {
                        if (covDoc.Name != cov.Name || covDoc.PolicyLimit != cov.PolicyLimit)
                        {
                            covDoc.Name = cov.Name;
                            covDoc.PolicyLimit = cov.PolicyLimit;
                        }
                    }
                }
            }
        }
    }
}
