/*
 * Takes baselines of an estimate's Adm and Client sections when it is built, and later reports
 * whether either section has diverged from them while the estimate is eligible for an update.
 * CreateReducedXML builds a project document that carries only those two sections and the
 * estimate's version.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
    public class AutoUpdateData
    {
        readonly EstData _estData;
        readonly AdmDoc _admSave;
        readonly ClientDoc _clientSave;

        /// <summary>
        /// The baselines are built here only once, so UpdateNeeded always compares against the
        /// state seen at construction.
        /// </summary>
        public AutoUpdateData([NotNull] EstData estData)
        {
            _estData = estData;
            _admSave = new AdmDoc(estData.Adm);
            _clientSave = new ClientDoc(estData.Client);
        }

        /// <summary>
        /// Each guard returns false before any comparison: read-only estimates, Completed or
        /// waitingAssignment status, an empty transaction ID, and unassigned estimates.
        /// </summary>
        public bool UpdateNeeded
        {
            get
            {
                if (_estData.IsReadOnly())
                    return false;
                if ((_estData.Info.Status == ProjectStatus.Completed || _estData.Info.Status == ProjectStatus.waitingAssignment))
                    return false;
                if (_estData.XNetInfo.TransactionID.Length == 0)
                    return false;
                if (!_estData.Info.IsAsgn)
                {
                    return false;
                }
                if (!_estData.Client.Equals(_clientSave) || !_estData.Adm.Equals(_admSave))
                {
                    return true;
                }
                return false;
            }
        }

        [NotNull]
        public ProjectDoc CreateReducedXML()
        {
            // The nested Info initializer sets Version on the Info object that ProjectDoc already
            // holds; if that object were null, this would throw.
            return new ProjectDoc
                {
                    DoubleZip = false,
                    Adm = _estData.Adm,
                    Client = _estData.Client,
                    Info =
                        {
                            Version = _estData.Info.Version
                        }
                };
        }
    }
}
