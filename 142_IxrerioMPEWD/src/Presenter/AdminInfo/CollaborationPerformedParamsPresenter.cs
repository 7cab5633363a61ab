/*
 * Presents the saved collaboration parameters for editing: a collaboration-performed flag and two
 * choices, collaborated estimates and estimation channel, each offered from a dictionary of id to
 * label. Each change to the flag, and each selection the params allow, is saved to the repository
 * at once. When a reinspection callback is supplied, the two related inspection rules are rerun
 * after such changes, and the resulting violations set the two not-valid flags. The selection
 * getters read the saved params, while the private selection fields only record the last value
 * assigned, for change detection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Ixrerio.Busi;
using Core.Sys;

namespace Ixrerio.MP.EWD.Presenter.AdminInfo
{
    public class CollaborationPerformedParamsPresenter : INotifyPropertyChangedHandler
    {
        private readonly CollaborationPerformedParams _params;
        private KeyValuePair<uint, string> _selectedCollaborated;
        private readonly Dictionary<uint, string> _collaboratedEstimates;
        private KeyValuePair<uint, string> _selectedChannel;
        private readonly Dictionary<uint, string> _estimationChannels;
        private readonly CollaborationPerformedParamsRepository _collaborationParamsRepo;
        private bool _canEdit = true;
        /// <summary>
        /// Stays null when no reinspectProject callback is given.
        /// </summary>
        private readonly Action _checkSelectionsValid;
        private bool _selectedCollaboratedNotValid;
        private bool _selectedChannelNotValid;

        public CollaborationPerformedParamsPresenter(CollaborationPerformedParamsRepository collaborationParamsRepo,
            Dictionary<uint, string> collaboratedEstimates, Dictionary<uint, string> estimationChannels,
            Func<List<string>, Action<List<Busi.Violation>>, bool> reinspectProject = null)
        {
            // Params are loaded first because the choice helpers and the initial selections below
            // read them.
            _params = collaborationParamsRepo.GetParams();
            _collaborationParamsRepo = collaborationParamsRepo;
            // The add-if-absent helpers add the saved value and then key 0 to the choices, so the
            // First lookup below finds a match. The caller's dictionary is copied rather than
            // changed.
            _collaboratedEstimates = collaboratedEstimates
                .Map(AddSelectedCollaboratedIfAbsent)
                .Map(AddNoSelectionIfAbsent);
            // The setter runs here, before _checkSelectionsValid is assigned, and can save params
            // when setting is allowed. For that reason the validity check is made explicitly once
            // the callback exists.
            SelectedCollaborated = _collaboratedEstimates.First(pair => pair.Key == _params.CollaboratedEstimates);
            _estimationChannels = estimationChannels
                .Map(AddSelectedChannelIfAbsent)
                .Map(AddNoSelectionIfAbsent);
            SelectedChannel = _estimationChannels.First(pair => pair.Key == _params.EstimationChannel);

            if (reinspectProject != null)
            {
                var rules = new List<string>
                {
                    // @formatter:off
                    "INSPECT_ADM_COLLABORATED_ESTIMATES",
                    "INSPECT_ADM_ESTIMATION_CHANNEL"
                    // @formatter:on
                };

                // A rule present in the violation list marks its selection not valid, and its
                // absence clears the flag, so each run replaces both flags.
                Action<List<Busi.Violation>> setValidity = violations =>
                {
                    var list = violations.Select(viola => viola.XnRuleId).ToList();

                    SelectedCollaboratedNotValid = list.Contains(2124);
                    SelectedChannelNotValid = list.Contains(2125);
                };

                // The bool returned by the callback is ignored.
                _checkSelectionsValid = () => reinspectProject.Invoke(rules, setValidity);

                _checkSelectionsValid();
            }
        }

        private Dictionary<uint, string> AddSelectedCollaboratedIfAbsent(Dictionary<uint, string> choices)
        {
            return AddSelectedIfAbsent(_params.CollaboratedEstimates, choices);
        }

        private Dictionary<uint, string> AddSelectedChannelIfAbsent(Dictionary<uint, string> choices)
        {
            return AddSelectedIfAbsent(_params.EstimationChannel, choices);
        }

        private Dictionary<uint, string> AddNoSelectionIfAbsent(Dictionary<uint, string> choices)
        {
            return AddSelectedIfAbsent(0, choices);
        }

        /// <summary>
        /// Example: choices {1:A, 2:B} with selected 5 yield a new dictionary {1:A, 2:B, 5:"Choice
        /// 5"}. A key that is already present returns the same instance.
        /// </summary>
        private Dictionary<uint, string> AddSelectedIfAbsent(uint selected, Dictionary<uint, string> choices)
        {
            if (!choices.ContainsKey(selected))
            {
                return new Dictionary<uint, string>(choices).Tee(copy =>
                {
                    copy.Add(selected, "Choice " + selected);
                });
            }

            return choices;
        }

        public bool CanEdit
        {
            get { return _canEdit; }
            // Notifies on every set, even when the value is unchanged.
            set
            {
                _canEdit = value;
                OnChange(() => CanEdit);
            }
        }

        public bool CollaborationPerformed
        {
            get { return _params.CollaborationPerformed; }
            set
            {
                if (value != _params.CollaborationPerformed)
                {
                    _params.CollaborationPerformed = value;
                    _collaborationParamsRepo.Save(_params);
                    // A null name tells bindings that any property may have changed.
                    OnChange(null);

                    _checkSelectionsValid.RunAction();
                }
            }
        }

        public Dictionary<uint, string> CollaboratedEstimates => _collaboratedEstimates;

        public KeyValuePair<uint, string> SelectedCollaborated
        {
            // This reads the saved params, not _selectedCollaborated. When
            // CanSetCollaboratedEstimates refuses a change, bindings still get the saved choice
            // after the notification. A key missing from the choices yields the default pair.
            get
            {
                return CollaboratedEstimates.FirstOrDefault(pair => pair.Key == _params.CollaboratedEstimates);
            }
            set
            {
                // The comparison is against the last value assigned, which can differ from the
                // saved one after a refused change.
                if (!value.Equals(_selectedCollaborated))
                {
                    if (_params.CanSetCollaboratedEstimates())
                    {
                        _params.CollaboratedEstimates = value.Key;
                        _collaborationParamsRepo.Save(_params);
                    }
                    _selectedCollaborated = value;
                    OnChange(() => SelectedCollaborated);

                    _checkSelectionsValid.RunAction();
                }
            }
        }

        public Dictionary<uint, string> EstimationChannels => _estimationChannels;

        public KeyValuePair<uint, string> SelectedChannel
        {
            get
            {
                // Same scheme as SelectedCollaborated, using the estimation channel and
                // CanSetEstimationChannel.
                return EstimationChannels.FirstOrDefault(pair => pair.Key == _params.EstimationChannel);
            }
            set
            {
                if (!value.Equals(_selectedChannel))
                {
                    if (_params.CanSetEstimationChannel())
                    {
                        _params.EstimationChannel = value.Key;
                        _collaborationParamsRepo.Save(_params);
                    }
                    _selectedChannel = value;
                    OnChange(() => SelectedChannel);

                    _checkSelectionsValid.RunAction();
                }
            }
        }

        public bool SelectedCollaboratedNotValid
        {
            get => _selectedCollaboratedNotValid;
            set
            {
                // Only real changes notify, since each validity run assigns both flags.
                if (value != _selectedCollaboratedNotValid)
                {
                    _selectedCollaboratedNotValid = value;
                    OnChange(() => SelectedCollaboratedNotValid);
                }
            }
        }

        public bool SelectedChannelNotValid
        {
            get => _selectedChannelNotValid;
            set
            {
                if (value != _selectedChannelNotValid)
                {
                    _selectedChannelNotValid = value;
                    OnChange(() => SelectedChannelNotValid);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange(string name)
        {
            // Copying the event to a local first means a handler removed on another thread between
            // the check and the call cannot cause a null invoke.
            var onChange = PropertyChanged;
            onChange?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// Lets setters name the property with a lambda such as () =&gt; CanEdit instead of a
        /// string.
        /// </summary>
        public void OnChange<T>(Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange((INotifyPropertyChangedHandler)this, propertyExpression);
        }
    }
}
