namespace Ixrerio.MP.ProjMan.Model
{
    using Core.Sys;
    using Ixrerio.Data;

    /// <summary>
    ///     The estimate import model.
    /// </summary>
    public class EstimateImportModel : IModel
    {
        private bool _doImport;
        private ImportedEstDoc _importedEstimateDoc;
        private string _phaseName;
        /// <summary>
        ///     Initializes a new instance of the <see cref="EstimateImportModel"/> class.
        /// </summary>
        /// <param name="importedEstimateDoc">
        ///     The imported estimate.
        /// </param>
        /// <param name="phaseName">
        ///     The phase name.
        /// </param>
        public EstimateImportModel([NotNull] ImportedEstDoc importedEstimateDoc, [NotNull] string phaseName)
        {
            this.ImportedEstimateDoc = importedEstimateDoc;
            this.PhaseName = phaseName;
            // Import is selected by default, and the user can clear it.
            this.DoImport = true;
        }

        /// <summary>
        ///     Gets or sets a value indicating whether to import.
        /// </summary>
        public bool DoImport
        {
            get
            {
                return this._doImport;
            }

            set
            {
                this._doImport = value;
            }
        }

        /// <summary>
        /// The imported estimate document that the import acts on.
        /// </summary>
        [NotNull]
        public ImportedEstDoc ImportedEstimateDoc
        {
            get
            {
                return this._importedEstimateDoc;
            }

            set
            {
                this._importedEstimateDoc = value;
            }
        }

        /// <summary>
        ///     Gets or sets the Phase name.
        /// </summary>
        [NotNull]
        public string PhaseName
        {
            get
            {
                return this._phaseName;
            }

            set
            {
                this._phaseName = value;
            }
        }
    }
}
