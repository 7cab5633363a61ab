/*
 * Holds the state for adding or renaming one phase: the name being typed, the original name when
 * editing (empty when adding), the phase list used for duplicate checks, and a flag that is set
 * when the user confirms.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.ProjMan.Model
{
    public class AddEditPhaseModel : IModel
    {
        public AddEditPhaseModel([NotNull] SimpleItemsDoc phases)
        {
            SaveChanges = false;
            EditingExisting = string.Empty;
            Name = "";

            Phases = phases;
        }

        /// <summary>
        /// SaveChanges is not assigned here, so it keeps its default of false until the presenter
        /// confirms.
        /// </summary>
        public AddEditPhaseModel([NotNull] string name, [NotNull] SimpleItemsDoc phases)
        {
            EditingExisting = name;
            Name = name;

            Phases = phases;
        }

        public bool SaveChanges { get; set; }
        public string EditingExisting { get; private set; }
        public string Name { get; set; }

        private SimpleItemsDoc _phases;
        public SimpleItemsDoc Phases
        {
            [NotNull]
            get { return _phases; }
            [NotNull]
            set { _phases = value; }
        }
    }
}
