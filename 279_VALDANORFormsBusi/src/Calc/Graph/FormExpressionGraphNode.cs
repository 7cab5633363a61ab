/*
 * Forms one node of a dependency graph over a form's groups, fields and checkbox options. Traverse
 * runs this node's scripts, then recurses depth-first through Edges, so that dependents see the
 * updated values. Calculate collects the scripts of each group instance, keyed by instance id,
 * adds the form's aggregated tokens, and evaluates them in a single call to the shared evaluator.
 * Apply then routes each instance's results by the "h" and "c" keys, according to the node type,
 * into hide/show state, a calculated value or checkbox selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALDANOR.Forms.Busi.Calc.Evaluation;
using VALDANOR.Forms.Busi.Fields;

namespace VALDANOR.Forms.Busi.Calc.Graph
{
    /// <summary>
    /// A group, field or checkbox option of the template. Edges lead to the nodes whose scripts
    /// refer to this one, so they are run again after it.
    /// </summary>
    public class FormExpressionGraphNode
    {
        /// <summary>
        /// These keys name the scripts inside an instance's FormsLangCode; GetCode writes them and
        /// Apply reads them back. A checkbox option's selection script is stored under the
        /// calculation key.
        /// </summary>
        private const string HideShowKey = "h";
        private const string CalculationKey = "c";

        /// <summary>
        /// A single static evaluator is shared by every node.
        /// </summary>
        private static readonly IExpressionEvaluator expressionEvaluator = new ExpressionEvaluator();

        /// <summary>
        /// Being a set, it ignores a dependency id recorded more than once.
        /// </summary>
        private readonly HashSet<string> _dependencies = new HashSet<string>();

        public FormExpressionGraphNode(FormGraphNodeType nodeType, string groupId, string formControlId, string optionId)
        {
            NodeType = nodeType;
            GroupId = groupId;
            FormControlId = formControlId;
            OptionId = optionId;
            Edges = new List<FormExpressionGraphNode>();
        }

        public FormGraphNodeType NodeType { get; private set; }

        public string GroupId { get; private set; }

        public string FormControlId { get; private set; }

        public string OptionId { get; private set; }

        public List<FormExpressionGraphNode> Edges { get; private set; }

        /// <summary>
        /// A node is added once, however many of its scripts refer to this node.
        /// </summary>
        public void AddEdge(FormExpressionGraphNode node)
        {
            // The node type does not override Equals, so Contains compares references.
            if (!Edges.Contains(node))
            {
                Edges.Add(node);
            }
        }

        /// <summary>
        /// Records the id of a node this node's scripts refer to.
        /// </summary>
        public void AddDependency(string id)
        {
            _dependencies.Add(id);
        }

        /// <summary>
        /// Runs this node's scripts in every instance of its group and applies the results, then
        /// traverses every node that depends on it.
        /// </summary>
        public void Traverse(Form form)
        {
            // The calculation runs first, so the nodes reached through the edges see this node's
            // new values.
            Calculate(form);

            foreach (var edge in Edges)
            {
                // Nodes are visited in edge order and none is marked as visited. With edges A→B,
                // A→C and B→C, traversing A calculates C twice.
                edge.Traverse(form);
            }
        }

        private void Calculate(Form form)
        {
            var group = form.FindGroupById(GroupId);
            if (group == null)
            {
                // Only this node's own calculation is skipped; Traverse still follows the edges.
                return;
            }

            var input = new FormsLangInput();
            foreach (var instance in group.Instances)
            {
                var code = GetCode(group, instance);
                // Instances with no scripts are left out, so the evaluator receives only instances
                // that have something to run.
                if (code.Count > 0)
                {
                    input.Code[instance.Id] = code;
                }
            }
            if (input.Code.Count == 0)
            {
                return;
            }

            // These are tokens from the whole form, not only this group. Where two keys match, the
            // later value overwrites the earlier one.
            foreach (var tokens in form.AggregateTokens())
            {
                input.Tokens[tokens.Key] = tokens.Value;
            }

            var output = expressionEvaluator.GroupEvaluate(input);

            // The instances are copied to a list before applying results, so changes made while
            // applying cannot disturb the enumeration.
            foreach (var instance in group.Instances.Where(instance => output.ContainsKey(instance.Id)).ToList())
            {
                Apply(form, group, instance, output[instance.Id]);
            }
        }

        /// <summary>
        /// The scripts of this node in one instance: the hide/show script of a group or field, the
        /// calculation of a field, or the selection script of a checkbox option.
        /// </summary>
        private FormsLangCode GetCode(FormGroup group, FormGroupInstance instance)
        {
            var code = new FormsLangCode();
            switch (NodeType)
            {
                case FormGraphNodeType.Group:
                    if (group.HasHideShowXLang)
                    {
                        code.Add(HideShowKey, group.HideShowXLang);
                    }
                    break;

                case FormGraphNodeType.Field:
                    // The field is matched by FormControlId within this instance. An instance
                    // without that field contributes no code.
                    var field = FindField(instance);
                    if (field == null)
                    {
                        break;
                    }
                    if (field.HasHideShowXLang)
                    {
                        code.Add(HideShowKey, field.HideShowXLang);
                    }
                    // A checkbox is calculated through its options' nodes.
                    if (field.HasCalculationXLang && !(field is CheckboxField))
                    {
                        code.Add(CalculationKey, field.CalculationXLang);
                    }
                    break;

                case FormGraphNodeType.Option:
                    // An option is found only when the field is a CheckboxField; otherwise it is
                    // null and no code is added.
                    var option = FindOption(instance);
                    if (option != null && option.HasSelectionXLang)
                    {
                        code.Add(CalculationKey, option.SelectionXLang);
                    }
                    break;
            }
            return code;
        }

        private void Apply(Form form, FormGroup group, FormGroupInstance instance, Dictionary<string, FormsLangResult> results)
        {
            FormsLangResult result;
            switch (NodeType)
            {
                case FormGraphNodeType.Group:
                    if (results.TryGetValue(HideShowKey, out result))
                    {
                        // Each instance's result updates the same group object, so with several
                        // instances the group ends with the result applied last.
                        group.UpdateHideShowResult(result);
                    }
                    break;

                case FormGraphNodeType.Field:
                    var field = FindField(instance);
                    if (results.TryGetValue(HideShowKey, out result))
                    {
                        field.SetFromCalculationIsShown(result);
                    }
                    if (results.TryGetValue(CalculationKey, out result))
                    {
                        SetCalculatedValue(form, field, result);
                    }
                    break;

                case FormGraphNodeType.Option:
                    if (results.TryGetValue(CalculationKey, out result))
                    {
                        var checkbox = (CheckboxField)FindField(instance);
                        var option = FindOption(instance);
                        // Only a true bool selects the option; null, numbers and text deselect it.
                        var isSelected = result.AsBoolean();
                        // The setter runs only when the option's selected state has to change.
                        if (isSelected != checkbox.SelectedCheckBoxes.Contains(option))
                        {
                            // The checkbox takes the whole list of options its scripts select.
                            var selectedByScripts = checkbox.Options
                                .Where(o => o.HasSelectionXLang && (o == option ? isSelected : checkbox.SelectedCheckBoxes.Contains(o)))
                                .ToList();
                            // For example, take options A, B and C, where A and B have scripts,
                            // {A, C} is selected, and B's script gives true. The list passed is
                            // [A, B], and C is not in it because it has no script.
                            checkbox.SetSelectedFormsLangOptionsAndRaiseChanges(selectedByScripts);
                        }
                    }
                    break;
            }
        }

        private static void SetCalculatedValue(Form form, FormField field, FormsLangResult result)
        {
            switch (field)
            {
                case DateField dateField:
                    // The date format decides which parts of the date are dropped.
                    dateField.Value = result.AsDateTime(dateField.Format);
                    break;
                case NumberField numberField:
                    numberField.Value = result.AsDouble();
                    break;
                case SingleOptionSelectField singleSelectField:
                    // Text is compared with option names rendered in the form's logic culture.
                    singleSelectField.Value = result.AsSingleSelectOption(singleSelectField.Options, form.LogicCultureCode);
                    break;
                case TextBoxField textBoxField:
                    // A DateTime is written in round-trip "o" form and a null value clears the
                    // text. Other values use their own ToString, which for a double follows the
                    // current culture.
                    textBoxField.Value = result.Value is DateTime dateTime ? dateTime.ToString("o") : result.Value?.ToString();
                    break;
            }
        }

        private FormField FindField(FormGroupInstance instance)
        {
            // The first field in the instance with a matching id is used.
            return instance.Fields.FirstOrDefault(field => field.Id == FormControlId);
        }

        private FieldOption FindOption(FormGroupInstance instance)
        {
            return (FindField(instance) as CheckboxField)?.Options.FirstOrDefault(option => option.Id == OptionId);
        }
    }
}
