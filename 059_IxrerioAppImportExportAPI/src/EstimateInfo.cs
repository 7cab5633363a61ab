/*
 * Holds optional estimate details; every field may be null, and the empty constructor leaves all
 * four unset.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.App.ImportExportAPI {
    public class EstimateInfo {

        [CanBeNull]
        public string InsuredName;

        [CanBeNull]
        public string Notes;

        [CanBeNull]
        public string Estimator;

        [CanBeNull]
        public LabelColor.ColorEnum? LabelColor;


        public EstimateInfo() {
        }

    }

}
