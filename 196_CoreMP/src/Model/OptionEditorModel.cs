/*
 * Holds settings and rows for an option editor list: the DataSource collection of OptionDataRow
 * starts empty in the constructor and is never replaced, so bound views keep the same instance.
 * UseMetric and the translator are fixed at construction, while the read-only and AllowNone flags
 * stay settable.
 */
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.MP.Model
{
    /// <summary>Model for the option editor</summary>
    public class OptionEditorModel : IModel
    {
        #region Properties

        public bool IsReadOnly { get; set; }

        public bool IgnoreRowReadOnly { get; set; }

        public bool AllowNone { get; set; }

        public bool UseMetric { get;  private set; }

        internal Translator Translator { get  { return _translator; } }
        protected readonly Translator _translator = null;

        #endregion

        /// <summary>CTOR</summary>
        public OptionEditorModel(bool useMetric, Translator translator)
        {
            DataSource = new ObservableCollection<OptionDataRow>();
            UseMetric  = useMetric;
            _translator= translator;
        }

        /// <summary>The DataSource for the OptionEditor ListView</summary>
        public ObservableCollection<OptionDataRow> DataSource { get; private set; }
    }
}
