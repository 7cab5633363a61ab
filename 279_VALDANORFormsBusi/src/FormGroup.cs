/*
 * Models one form group as an ordered list of instances: at most one for a plain group, any number
 * for a duplicatable one. Each instance is built from the group template and its stored responses.
 * For calculation, AddCalculations and AddTokens put each instance's code and tokens into a
 * FormsLangInput under the instance id. UpdateFieldsWithResults later reads the output back under
 * the same keys and applies group visibility, field visibility and calculated values.
 * AggregateCalculations and UpdateFormsLangResults must therefore build inner keys the same way,
 * through GenerateFormsLangUniqueId. Changes to instances, visibility and read-only state are
 * reported through PropertyChanged and the form-element change events.
 */
using Claims.Services.FormBuilder.Data;
using Claims.Services.FormBuilder.Data.Enums;
using VALDANOR.Forms.Busi.Calc.Programs;
using VALDANOR.Forms.Busi.Calc.Tokens.Model;
using VALDANOR.Forms.Busi.Calc.Tokens;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Busi.Fields;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Responses.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using VALDANOR.Forms.Busi.Calc;
using VALDANOR.Forms.Busi.Calc.Evaluation;
using System.ComponentModel;

namespace VALDANOR.Forms.Busi
{
    public class FormGroup : FormElement, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool _isShown;
        private readonly FormTemplateVersionGroupDTO groupTemplate;
        private readonly ITokenAggregator tokenAggregator;
        /// <summary>
        /// Turns a calculation result, together with the group's logic action, into the value for
        /// IsShown.
        /// </summary>
        private readonly IHideShowProgram hideShowProgram = new HideShowProgram();
        /// <summary>
        /// A template without a logic action gets the enum's default value. This value drives both
        /// the starting visibility and how hide-show results are read.
        /// </summary>
        private readonly LogicAction logicAction;

        /// <summary>
        /// Shared by every CreateInstance call on this group, so candidate ids keep advancing and
        /// earlier values are not tried again after an instance is removed.
        /// </summary>
        private IEnumerator<string> idSequence = SequenceGenerators.Numbers();

        public FormGroup(
            FormTemplateVersionGroupDTO groupTemplate,
            ResponseGroupDTO groupData,
            ITokenAggregator tokenAggregator,
            bool isReadOnly = false)
        {
            this.Instances = new List<FormGroupInstance>();
            this.logicAction = groupTemplate.LogicAction.GetValueOrDefault();
            this.tokenAggregator = tokenAggregator;
            this.groupTemplate = groupTemplate;
            this.Name = new TranslatableText(groupTemplate.Name);
            // Starts visible only when the action is Show; when response data exists,
            // InitializeFromResponseDTO replaces this with the stored flag.
            this._isShown = logicAction == LogicAction.Show;

            // Must run last: adding instances reads IsDuplicatable, and NextId reads Id, both from
            // groupTemplate, and both need Instances to exist.
            InitializeFromResponseDTO(groupData, isReadOnly);
        }

        public List<FormGroupInstance> Instances { get; private set; }

        public Form ParentForm { get; internal set; }

        public TranslatableText Name { get; private set; }

        public override FormElement Parent
        {
            get
            {
                return ParentForm;
            }
        }

        public bool CanRemoveInstances
        {
            get
            {
                // Requires more than one instance, so the last remaining instance can never be
                // removed through this flag.
                return this.IsDuplicatable && this.Instances.Count > 1 && !IsReadOnlyForm && !IsCompletedForm;
            }
        }

        public bool CanAddInstances
        {
            get
            {
                return this.IsDuplicatable && !IsReadOnlyForm && !IsCompletedForm;
            }
        }

        public string Id
        {
            get
            {
                return this.groupTemplate.Id;
            }
        }

        public bool IsInErrorState
        {
            get
            {
                return (this.ValidationErrors?.Count ?? 0) > 0;
            }
        }

        public bool IsDuplicatable
        {
            get
            {
                return this.groupTemplate.Duplicatable;
            }
        }

        public override List<ValidationError> ValidationErrors
        {
            get
            {
                // A hidden group reports no errors, so IsInErrorState is false while it is hidden,
                // whatever its fields hold.
                return this.IsShown ? Validation.AggregateValidationErrors(this.Instances?.Select(inst => inst.ValidationErrors)) : new List<ValidationError>();
            }
        }

        public string HideShowXLang
        {
            get
            {
                return this.groupTemplate.HideShowXLang;
            }
        }

        public bool HasHideShowXLang
        {
            get
            {
                return !string.IsNullOrEmpty(this.HideShowXLang);
            }
        }

        public bool IsShown
        {
            get
            {
                return this._isShown;
            }
            private set
            {
                // Raises the visibility event only on a real change; setting the same value again
                // does nothing.
                if (this._isShown != value)
                {
                    this._isShown = value;
                    this.NotifyFormElementChanged(new FormGroupVisibilityChanged(this));
                }
            }
        }

        public void RemoveInstance(FormGroupInstance groupInstance)
        {
            // The parent check runs after this, so a root that refuses changes stops the call
            // before any parent check.
            this.Root?.EnsureValuesCanBeAlteredByUserInput(nameof(FormGroup), this.Id);
            if (groupInstance.Parent != this)
            {
                throw new Exception("Can only remove GroupInstances where this group is the parent");
            }
            // Captured before removal so that the CanRemoveInstances notice fires only when the
            // flag flips; going from two instances to one turns it from true to false.
            var canRemoveInstancesBefore = this.CanRemoveInstances;
            this.Instances.Remove(groupInstance);
            // Detaching lets the instance be added again later, since
            // AddInstanceWithoutReadonlyCheck rejects any instance that still has a parent.
            groupInstance.ParentGroup = null;
            this.RaisePropertyChanged(nameof(this.Instances));
            if (canRemoveInstancesBefore != this.CanRemoveInstances)
            {
                this.RaisePropertyChanged(nameof(this.CanRemoveInstances));
            }

            this.NotifyFormElementChanged(new FormInstanceRemoved(this, groupInstance));
        }

        // Usually you want to use CreateInstance with calculate = true
        // When building the form, you want to hold off on calculations until everything is built.
        public FormGroupInstance CreateInstance(bool calculate = false)
        {
            // The new instance is built with an empty response carrying only a fresh id, so its
            // fields start with no stored answers.
            var newInstance = new FormGroupInstance(
                this.groupTemplate,
                new ResponseGroupInstanceDTO()
                {
                    Id = NextId(),
                });
            this.AddInstance(newInstance);
            if (calculate)
            {
                CalculateInstanceFields(newInstance);
            }

            // Raised whether or not calculation ran, after the instance is already in Instances.
            this.NotifyFormElementChanged(new FormInstanceAdded(this, newInstance));

            return newInstance;
        }

        private void CalculateInstanceFields(FormGroupInstance instance)
        {
            foreach (var f in instance.Fields)
            {
                // Only fields that carry hide-show or calculation code are recalculated; other
                // fields are left as built.
                if (!string.IsNullOrEmpty(f.HideShowXLang) || !string.IsNullOrEmpty(f.CalculationXLang))
                {
                    Root.CalculateSingleField(f.Id);
                }
                if (f is CheckboxField cbField)
                {
                    foreach (FieldOption option in cbField.Options)
                    {
                        if (!string.IsNullOrEmpty(option.SelectionXLang))
                        {
                            // Option keys join the field id and option id; field "f2" with option
                            // "o3" gives ".f2-o3".
                            Root.CalculateSingleField("." + f.Id + "-" + option.Id);
                        }
                    }
                }
            }
        }

        // When the form is built, this is called, and does not trigger recalculation
        public void AddInstance(FormGroupInstance instance)
        {
            // Unlike the path used during construction, this first asks the root whether values
            // may still be changed.
            this.Root?.EnsureValuesCanBeAlteredByUserInput(nameof(FormGroup), this.Id);
            this.AddInstanceWithoutReadonlyCheck(instance);
        }

        public ResponseGroupDTO ToDTO()
        {
            // GroupInstanceOrder keeps the list order, which the dictionary does not carry.
            // ToDictionary throws if two instances share an id.
            return new ResponseGroupDTO()
            {
                Id = this.Id,
                IsShown = this.IsShown,
                GroupInstances = this.Instances.Select(x => x.ToDTO()).ToDictionary(x => x.Id, x => x),
                GroupInstanceOrder = this.Instances.Select(x => x.Id).ToList()
            };
        }

        // When the form changes to be disabled, the event hooks
        // are lost so we need to explicitly trigger an event
        internal void AlertForReadOnlyChange()
        {
            // Each of these values depends on read-only state, so all three are raised before the
            // change is passed down to the instances.
            this.RaisePropertyChanged(nameof(this.IsReadOnlyForm));
            this.RaisePropertyChanged(nameof(this.CanAddInstances));
            this.RaisePropertyChanged(nameof(this.CanRemoveInstances));
            this.Instances.ForEach(inst => inst.AlertForReadOnlyChange());
        }

        internal void AddCalculations(FormsLangInput formsLangInput)
        {
            this.Root?.EnsureCanCalcuateForm(nameof(FormGroup), this.Id);
            this.Instances.ForEach(instance =>
            {
                // Each instance gets its own code set keyed by its id. NextId keeps the ids of
                // created instances distinct within the group.
                var groupKey = instance.Id;
                var aggregatedCalculations = AggregateCalculations(instance);

                formsLangInput.Code.Add(groupKey, aggregatedCalculations);
            });
        }

        internal void AddTokens(FormsLangInput formsLangInput)
        {
            Root?.EnsureCanCalcuateForm(nameof(FormGroup), Id);
            // An instance's IsDuplicatable mirrors this group's flag, so either every instance
            // gets its own token set or none does.
            Instances.Where(x => x.IsDuplicatable).ToList().ForEach(instance =>
            {
                string groupKey = instance.Id;
                // Each instance set starts from the base set, which must already be stored under
                // BaseTokensKey.
                var aggregatedTokens = GetInstanceTokens(formsLangInput.Tokens[FormsLangInput.BaseTokensKey], instance);

                // Assigning through the indexer replaces any set already stored for the same
                // instance id.
                formsLangInput.Tokens[groupKey] = aggregatedTokens;
            });
        }

        internal void AddTokens(Dictionary<string, FormsLangTokens> tokenSet)
        {
            Root?.EnsureCanCalcuateForm(nameof(FormGroup), Id);
            Instances.Where(x => x.IsDuplicatable).ToList().ForEach(instance =>
            {
                string groupKey = instance.Id;
                // Same as the overload above but works on a bare dictionary. A missing base entry
                // throws KeyNotFoundException.
                var aggregatedTokens = GetInstanceTokens(tokenSet[FormsLangInput.BaseTokensKey], instance);

                tokenSet[groupKey] = aggregatedTokens;
            });
        }

        public void UpdateFieldsWithResults(FormsLangOutput formsLangOutput)
        {
            // A null output leaves every instance unchanged.
            if (formsLangOutput != null)
            {
                this.Instances.ForEach(instance =>
                {
                    var results = formsLangOutput[instance.Id];
                    this.UpdateFormsLangResults(instance, results);
                });
            }
        }

        internal void SetBoundFields()
        {
            this.Instances.ForEach(i => i.SetBoundFields());
        }

        internal void UpdateHideShowResult(FormsLangResult formsLangResult)
        {
            // Applies a single hide-show result to the group directly, with no instance keys
            // involved.
            this.IsShown = hideShowProgram.EvaluateCalculationResult(formsLangResult, this.logicAction);
        }

        private void InitializeFromResponseDTO(ResponseGroupDTO groupData, bool isReadOnly)
        {
            // Rebuilds instances in GroupInstanceOrder order, so every id listed there must exist
            // in GroupInstances. Null groupData yields an empty list.
            var instances = groupData?.GroupInstanceOrder
                .Select((id, index) => new FormGroupInstance(this.groupTemplate, groupData.GroupInstances[id])).ToList() ??
                new List<FormGroupInstance>();
            // Stored instances are attached without the read-only check, so a read-only form can
            // still be loaded.
            instances.ForEach(inst => this.AddInstanceWithoutReadonlyCheck(inst));

            // An editable group with no stored instances gets one new instance, without running
            // calculation.
            if (!isReadOnly && this.Instances.Count == 0)
            {
                this.CreateInstance();
            }
            if (groupData != null)
            {
                // Written to the field rather than through IsShown, so no visibility event fires
                // during construction.
                this._isShown = groupData.IsShown;
            }
        }

        private void AddInstanceWithoutReadonlyCheck(FormGroupInstance instance)
        {
            // Enforces that a non-duplicatable group holds at most one instance.
            if (!this.IsDuplicatable && this.Instances.Count > 0)
            {
                throw new Exception("Cannot create a second instance of a non-Duplicatable group " + this.Id);
            }
            if (instance.Parent != null)
            {
                throw new Exception("Cannot add already attached instance");
            }
            this.Instances.Add(instance);
            instance.ParentGroup = this;
            this.RaisePropertyChanged(nameof(this.Instances));
        }

        /// <summary>
        /// Returns the group id, an underscore, then the next sequence value. It keeps drawing
        /// values until the result matches no existing instance id, so an id taken by a loaded
        /// instance is skipped.
        /// </summary>
        private string NextId()
        {
            string nextId = "";
            do
            {
                this.idSequence.MoveNext();
                nextId = this.Id + "_" + this.idSequence.Current;
            } while (!this.Instances.All(inst => inst.Id != nextId));

            return nextId;
        }

        private void RaisePropertyChanged(string memberName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(memberName));
        }

        protected override void NotifyFormElementChanged(FormChangeEvent @event)
        {
            if (@event.ShouldTriggerValidation)
            {
                // Events marked for validation also raise ValidationErrors, so bound error
                // displays refresh before the event goes up the tree.
                this.RaisePropertyChanged(nameof(this.ValidationErrors));
            }
            base.NotifyFormElementChanged(@event);
        }

        private void UpdateFormsLangResults(FormGroupInstance instance, Dictionary<string, FormsLangResult> calculationResults)
        {
            // Group visibility is evaluated once for each instance, and each result overwrites
            // IsShown, so with several instances the last instance's result stands.
            if (this.HasHideShowXLang)
            {
                var uniqueId = this.GenerateFormsLangUniqueId(instance.Id, null, isHideShow: true);
                // The key must match the one AggregateCalculations built; a missing result throws
                // KeyNotFoundException.
                var result = calculationResults[uniqueId];
                this.IsShown = hideShowProgram.EvaluateCalculationResult(result, this.logicAction);
            }

            instance.Fields.ForEach(field =>
            {
                if (field.HasHideShowXLang)
                {
                    var uniqueId = this.GenerateFormsLangUniqueId(instance.Id, field.Id, isHideShow: true);
                    var result = calculationResults[uniqueId];
                    field.SetFromCalculationIsShown(result);
                }

                // Fields without calculation code stop here. A checkbox's option selection results
                // are therefore applied only when the checkbox field itself also has calculation
                // code.
                if (!field.HasCalculationXLang)
                {
                    return;
                }

                var calculationUniqueId = this.GenerateFormsLangUniqueId(instance.Id, field.Id, isHideShow: false);
                var calculationResult = calculationResults[calculationUniqueId];

                // Field types not listed below keep their current value even when a calculation
                // result exists.
                switch (field)
                {
                    case DateField dateField:
                        dateField.Value = calculationResult.AsDateTime(dateField.Format);
                        break;
                    case NumberField numberField:
                        numberField.Value = calculationResult.AsDouble();
                        break;
                    case SingleOptionSelectField singleSelectField:
                        singleSelectField.Value = calculationResult.AsSingleSelectOption(
                            singleSelectField.Options,
                            this.Root.LogicCultureCode);
                        break;
                    case TextBoxField textBoxField:
                        if (calculationResult.Value is DateTime calculatedValue)
                        {
                            // Dates are written using the round-trip "o" pattern. Any other value
                            // uses its own text, and a null value clears the text.
                            textBoxField.Value = calculatedValue.ToString("o");
                        }
                        else
                        {
                            textBoxField.Value = calculationResult.Value?.ToString();
                        }
                        break;
                    case CheckboxField multiSelectField:
                        // The selection becomes exactly those options that have selection code and
                        // whose result reads as true; options without code are left out of the
                        // list.
                        var rawOptionsData = multiSelectField.Options
                            .Where(option =>
                            {
                                if (!option.HasSelectionXLang)
                                {
                                    return false;
                                }
                                var calcUiId = this.GenerateFormsLangUniqueId(instance.Id, field.Id + "-" + option.Id, isHideShow: false);
                                var calc = calculationResults[calcUiId];
                                var value = calc.AsBoolean();
                                return value;
                            }).ToList();

                        multiSelectField.SetSelectedFormsLangOptionsAndRaiseChanges(rawOptionsData);
                        break;
                }
            });
        }

        private FormsLangCode AggregateCalculations(FormGroupInstance instance)
        {
            // Keys made here must match those read back in UpdateFormsLangResults: one for group
            // hide-show, then per field its option selections, hide-show and calculation.
            var dic = new FormsLangCode();
            if (this.HasHideShowXLang)
            {
                var key = this.GenerateFormsLangUniqueId(instance.Id, fieldId: null, isHideShow: true);
                dic.Add(key, this.groupTemplate.HideShowXLang);
            }
            instance.Fields.ForEach(x =>
            {
                if (x is CheckboxField cbField)
                {
                    cbField.Options.Where(option => option.HasSelectionXLang).ToList().ForEach(option =>
                    {
                        // Option keys extend the field id with "-" and the option id, so they
                        // cannot collide with the field's own calculation key.
                        dic.Add(this.GenerateFormsLangUniqueId(instance.Id, x.Id + "-" + option.Id, isHideShow: false), option.SelectionXLang);
                    });
                }
                if (x.HasHideShowXLang)
                {
                    dic.Add(this.GenerateFormsLangUniqueId(instance.Id, x.Id, isHideShow: true), x.HideShowXLang);
                }
                if (x.HasCalculationXLang)
                {
                    dic.Add(this.GenerateFormsLangUniqueId(instance.Id, x.Id, isHideShow: false), x.CalculationXLang);
                }
            });
            return dic;
        }

        private string GenerateFormsLangUniqueId(string instanceId, string fieldId, bool isHideShow)
        {
            // Instance "g_1" and field "f2" give ".h.g_1f2" for hide-show and ".c.g_1f2" for
            // calculation; a null field id gives ".h.g_1", since concatenating null adds nothing.
            var leadingChar = isHideShow ? ".h." : ".c.";
            return leadingChar + instanceId + fieldId;
        }

        private FormsLangTokens GetInstanceTokens(FormsLangTokens tokens, FormGroupInstance instance)
        {
            var repeatTokens = new FormsLangTokens(tokens);
            // The fields entry is swapped for a new dictionary before merging, so adding instance
            // tokens leaves the base set's own fields dictionary untouched.
            repeatTokens[this.tokenAggregator.Fields] = new Dictionary<string, FormElementToken>(
                repeatTokens[this.tokenAggregator.Fields]);

            var instanceTokens = this.tokenAggregator.AggregateInstanceTokens(instance);
            // ToDictionary throws ArgumentException if an instance token key already exists among
            // the base field tokens.
            repeatTokens[this.tokenAggregator.Fields] = repeatTokens[this.tokenAggregator.Fields]
                .Concat(instanceTokens)
                .ToDictionary(x => x.Key, x => x.Value);

            return repeatTokens;
        }
    }
}
