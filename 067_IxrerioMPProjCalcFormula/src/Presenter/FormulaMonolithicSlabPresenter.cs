/*
 * Connects a view to a monolithic slab model. It passes nine numeric properties and a name through
 * to FormulaMonolithicSlabModel and stores nothing in the presenter. The dimensions fall into
 * three groups of three: the overall slab (Length, Width, Thickness), the Per set (PerLength,
 * PerWidth, PerDepth) and the Interior set (InteriorLength, InteriorWidth, InteriorDepth). The
 * constructor subscribes to the model's PropertyChanged, and each reported property name goes to
 * the inherited OnChange.
 */
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    /// <summary>
    /// Monolithic Slab Formula Control Presenter
    /// </summary>
    public class FormulaMonolithicSlabPresenter : BaseFormulaControlPresenter
    {
        public FormulaMonolithicSlabPresenter([NotNull] FormulaMonolithicSlabModel model)
            : base(model)
        {
            // Subscribing in the constructor forwards the model's change notices from the start.
            model.PropertyChanged += OnChanged;
        }

        private void OnChanged([NotNull] string name)
        {
            OnChange(name);
        }

        /// <summary>
        /// The overall slab length, width and thickness map straight onto the model with no
        /// conversion or validation.
        /// </summary>
        public double Length
        {
            get { return ((FormulaMonolithicSlabModel) _model).Length; }
            set
            {
                ((FormulaMonolithicSlabModel) _model).Length = value;
            }
        }

        public double Width
        {
            get { return ((FormulaMonolithicSlabModel) _model).Width; }
            set
            {
                ((FormulaMonolithicSlabModel) _model).Width = value;
            }
        }

        public double Thickness
        {
            get { return ((FormulaMonolithicSlabModel) _model).Thickness; }
            set
            {
                ((FormulaMonolithicSlabModel) _model).Thickness = value;
            }
        }

        /// <summary>
        /// The Per group is a separate set of length, width and depth in the model, and each value
        /// passes through unchanged.
        /// </summary>
        public double PerLength
        {
            get { return ((FormulaMonolithicSlabModel) _model).PerLength; }
            set
            {
                ((FormulaMonolithicSlabModel) _model).PerLength = value;
            }
        }

        public double PerWidth
        {
            get { return ((FormulaMonolithicSlabModel) _model).PerWidth; }
            set
            {
                ((FormulaMonolithicSlabModel) _model).PerWidth = value;
            }
        }

        public double PerDepth
        {
            get { return ((FormulaMonolithicSlabModel) _model).PerDepth; }
            set
            {
                ((FormulaMonolithicSlabModel) _model).PerDepth = value;
            }
        }

        /// <summary>
        /// The Interior group is a third length, width and depth set, also passed straight through.
        /// </summary>
        public double InteriorLength
        {
            get { return ((FormulaMonolithicSlabModel)_model).InteriorLength; }
            set
            {
                ((FormulaMonolithicSlabModel) _model).InteriorLength = value;
            }
        }

        public double InteriorWidth
        {
            get { return ((FormulaMonolithicSlabModel) _model).InteriorWidth; }
            set
            {
                ((FormulaMonolithicSlabModel) _model).InteriorWidth = value;
            }
        }

        public double InteriorDepth
        {
            get { return ((FormulaMonolithicSlabModel) _model).InteriorDepth; }
            set
            {
                ((FormulaMonolithicSlabModel) _model).InteriorDepth = value;
            }
        }

        /// <summary>
        /// Name goes through the untyped _model, so it needs no cast, and it may be null.
        /// </summary>
        [CanBeNull]
        public string Name
        {
            get { return _model.Name; }
            set
            {
                _model.Name = value;
            }
        }
    }
}
