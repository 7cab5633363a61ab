/*
 * Manages an editable list of resource vacations. Commands add a new blank vacation or remove an
 * existing one, and each entry's label is numbered by its position. Every read of
 * VacationCollection attaches the shared remove command to entries that lack one, so entries
 * supplied by the model become removable once they are read.
 */
using Core.Sys;
using System;
using System.ComponentModel;
using Ixrerio.Data;
using Ixrerio.MP.ProjMan.Model;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Globalization;
using Ixrerio.Data.Res;
using System.Collections.Generic;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class VacationsContainerPresenter : Presenter<VacationsContainerModel>
    {
        [NotNull]
        public ICommand AddVacationCommand { get; set; }
        [NotNull]
        public ICommand RemoveVacation { get; set; }

        [NotNull]
        public ObservableCollection<ResourceVacation> VacationCollection
        {
            get
            {
                foreach (ResourceVacation r in _model.VacationCollection)
                {
                    if (r.RemoveVacationCommand == null)
                        r.RemoveVacationCommand = RemoveVacation;
                }
                return _model.VacationCollection;
            }
            set
            {
                _model.VacationCollection = value;
                OnChange("VacationCollection");
            }
        }
        [NotNull]
        public Boolean ReadOnly
        {
            get { return _model.ReadOnly; }
        }

        public VacationsContainerPresenter([NotNull] VacationsContainerModel model) : base(model)
        {
        }

        /// <summary>
        /// Creates the commands before renumbering, because the collection getter copies
        /// RemoveVacation into each entry; labels are then numbered from 1.
        /// </summary>
        public override void Initialized()
        {
    
            AddVacationCommand = new RelayCommand(OnAddVacation);
            RemoveVacation = new RelayCommand<ResourceVacation>(OnRemoveVacation);
            UpdateLabelCounters();
        }
        /// <summary>
        /// The new entry is numbered from the current count plus one, so with three entries it gets
        /// 4; the existing entries keep their labels.
        /// </summary>
        void OnAddVacation()
        {
            var vacation = new ResourceVacation(new VacationDoc())
            {
                LabelCounter = String.Format(CultureInfo.InvariantCulture, RC.GetStr("TIME_OFF"), (VacationCollection.Count +1)),
                RemoveVacationCommand = RemoveVacation
            };
            VacationCollection.Add(vacation);
        }
        /// <summary>
        /// Renumbers after removal so the labels stay consecutive; removing the second of three
        /// entries makes the old third one number 2.
        /// </summary>
        void OnRemoveVacation([NotNull]ResourceVacation vacationResource)
        {
            VacationCollection.Remove(vacationResource);
            UpdateLabelCounters();
        }

        void UpdateLabelCounters()
        {
            int count = 1;
            foreach (ResourceVacation res in VacationCollection)
                res.LabelCounter = RS.TIME_OFF(count++);
        }
    }
}
