/*
 * Model for a profile dialog. Once Initialize receives the shared IXm8State, it queries the core
 * profile table for selection items filtered to the Jalterel application.
 */
namespace Ixrerio.MP.Proj.Model
{
    using System.Collections.Generic;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.Sys;
    using Interface.ITables;

    public class AddProfileDlgModel : IModel
    {
        //===========
        // Delegates
        //===========
        internal delegate void OnPropertyChangedDelegate(string propertyName);

        /// <summary>
        /// The owner supplies this callback for property-change notices; it is declared as a
        /// settable delegate property rather than an event.
        /// </summary>
        [NotNull]
        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        //================
        // public methods
        //================

        public void Initialize([NotNull] IXm8State xm8State)
        {
            // Xm8State must be assigned before InitProfiles runs, because the profile query reads
            // the core tables through it.
            Xm8State = xm8State;
            InitProfiles();
        }

        //=================
        // Private methods
        //=================
        private void InitProfiles()
        {
            // Jalterel is passed as the only application in the filter array.
            List<ProfilesSelectionItem> profiles = Xm8State.CoreTables.Profile
                .GetSelectionItems(new [] { ApplicationEnum.Jalterel });  // retrieve all standard profiles
        }

        //===============
        // Properties
        //===============
        [NotNull]
        private IXm8State Xm8State { get; set; }
    }
}
