/*
 * Property bag for an export view: it holds the estimate data and state object given at
 * construction, plus category-selection values and progress fields that callers set.
 */
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;


namespace Ixrerio.MP.Print.Model
{
    public class ExportXmlModel : Core.Sys.IModel
    {
        public bool CatsAllChecked { get; set; }

        public bool CatsTextEnabled { get; set; }

        public string CatsText { get; set; }

        public IXm8State State { get; set; }

        public bool Printing { get; set; }

        public string GeneratingXml { get; set; }

        public EstData EstData
        {
            get;
            private set;
        }


        /// <summary>
        /// CatsAllChecked starts true while the other flags stay false and the strings null;
        /// EstData can only be assigned here because its setter is private.
        /// </summary>
        public ExportXmlModel(EstData estData, IXm8State state)
        {
            EstData         = estData;
            this.State      = state;
            CatsAllChecked  = true;
        }
    }
}
