/*
 * Builds the calculation graph from a template's groups in two passes. The first pass creates a
 * node for every group and control, and for each option that has a selection expression. It also
 * records group and control ids as the tokens expressions may mention, and marks controls without
 * a calculation as entry nodes. The second pass scans every hide/show, calculation and option
 * selection expression for those tokens. It then adds an edge from each referenced node to the
 * node whose expression uses it.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Claims.Services.FormBuilder.Data;

namespace VALDANOR.Forms.Busi.Calc.Graph
{
    public class FormExpressionGraphDataFactory
    {
        /// <summary>
        /// Nodes must all exist before dependencies are wired, because PopulateNodeDependencies
        /// looks each one up by id and the dictionary indexer throws KeyNotFoundException for a
        /// missing key.
        /// </summary>
        public FormExpressionGraphData Initialize(Dictionary<string, FormTemplateVersionGroupDTO> groups)
        {
            var formGraphData = InitializeNodes(groups);
            PopulateDependencies(formGraphData, groups);
            return formGraphData;
        }

        internal  FormExpressionGraphData InitializeNodes(Dictionary<string, FormTemplateVersionGroupDTO> groups)
        {
            var result = new FormExpressionGraphData();

            foreach (var group in groups)
            {
                result.PossibleTokens.Add(group.Key);
                FormExpressionGraphNode groupNode = new FormExpressionGraphNode(
                    FormGraphNodeType.Group, group.Key, null, null);
                // Nodes.Add throws ArgumentException for a repeated key, so group keys, control
                // keys and option ids must be unique across the whole form.
                result.Nodes.Add(group.Key, groupNode);

                foreach (var controlKvp in group.Value.Controls)
                {
                    // The token recorded is the control's Id while the node is keyed by the
                    // dictionary key; later lookups use the Id, so the two must match.
                    result.PossibleTokens.Add(controlKvp.Value.Id);
                    FormExpressionGraphNode controlNode = new FormExpressionGraphNode(
                        FormGraphNodeType.Field, group.Key, controlKvp.Key, null);
                    result.Nodes.Add(controlKvp.Key, controlNode);

                    if (string.IsNullOrEmpty(controlKvp.Value.CalculationXLang))
                    {
                        result.EntryNodes.Add(controlNode);
                    }

                    if (controlKvp.Value.Options != null)
                    {
                        foreach (ControlOptionDTO option in controlKvp.Value.Options)
                        {
                            if (!string.IsNullOrEmpty(option.SelectionXLang))
                            {
                                // Option ids are never added to PossibleTokens, so no expression
                                // can reference an option node; options without a selection
                                // expression get no node at all.
                                string optionId = GenerateFieldOptionId(controlKvp.Key, option.Id);
                                FormExpressionGraphNode optionNode = new FormExpressionGraphNode(
                                    FormGraphNodeType.Option, group.Key, controlKvp.Value.Id, option.Id);
                                result.Nodes.Add(optionId, optionNode);
                            }
                        }
                    }
                }

            }

            return result;
        }

        internal void PopulateDependencies(FormExpressionGraphData formGraphData, Dictionary<string, FormTemplateVersionGroupDTO> groups)
        {
            foreach (KeyValuePair<string, FormTemplateVersionGroupDTO> groupKvp in groups)
            {
                if (!string.IsNullOrEmpty(groupKvp.Value.HideShowXLang))
                {
                    HashSet<string> dependencies = DetermineDependencies(
                        groupKvp.Value.HideShowXLang, formGraphData.PossibleTokens);

                    PopulateNodeDependencies(formGraphData, dependencies, groupKvp.Value.Id);
                }

                foreach (var controlKvp in groupKvp.Value.Controls)
                {
                    var control = controlKvp.Value;
                    if (!string.IsNullOrEmpty(control.HideShowXLang))
                    {
                        HashSet<string> dependencies = DetermineDependencies(
                            control.HideShowXLang, formGraphData.PossibleTokens);

                        PopulateNodeDependencies(formGraphData, dependencies, control.Id);
                    }

                    if (!string.IsNullOrEmpty(control.CalculationXLang))
                    {
                        HashSet<string> dependencies = DetermineDependencies(
                            control.CalculationXLang, formGraphData.PossibleTokens);

                        PopulateNodeDependencies(formGraphData, dependencies, control.Id);
                    }

                    if (control.Options != null)
                    {
                        foreach (var option in control.Options)
                        {
                            if (!string.IsNullOrEmpty(option.SelectionXLang))
                            {
                                string optionId = GenerateFieldOptionId(controlKvp.Key, option.Id);
                                HashSet<string> dependencies = DetermineDependencies(
                                    option.SelectionXLang, formGraphData.PossibleTokens);

                                PopulateNodeDependencies(formGraphData, dependencies, optionId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example: field key "amount" and option id "3" give ".amount-3", the same key
        /// InitializeNodes used when it created the option node.
        /// </summary>
        internal string GenerateFieldOptionId(string fieldId, string optionId)
        {
            return $".{fieldId}-{optionId}";
        }

        /// <summary>
        /// Example: for Fields.age.Value &gt; 18 &amp;&amp; name == 'Bob', quote removal drops
        /// 'Bob' and the matches are age.Value and name, since 18 cannot start a match. Trimming
        /// gives age and name, and each is kept only if PossibleTokens holds it, so function names
        /// and other unknown words are dropped.
        /// </summary>
        internal HashSet<string> DetermineDependencies(string expression, HashSet<string> possibleTokens)
        {
            var foundTokens = new HashSet<string>();

            // Remove forced line breaks
            expression = expression.Replace("\n", " ").Replace("\r", " ");

            // Remove quotes
            expression = Regex.Replace(expression, "\".*?\"", "");
            // Double-quoted strings are removed first, so an apostrophe inside one is already gone
            // and cannot start a single-quote removal.
            expression = Regex.Replace(expression, "'.*?'", "");

            // Get the top level JSON token (Fields.{id} | Tokens.{id} | {id})
            var regex = new Regex(@"(?:Fields.|Tokens.)?([A-Za-z_]+[A-Za-z0-9_.-]*)");

            MatchCollection matches = regex.Matches(expression);
            foreach (Match match in matches)
            {
                // Group 1 leaves out the optional Fields. or Tokens. prefix, and TrimExpression
                // keeps only the part before the first dot, so a property path reduces to its
                // top-level id.
                string expressionToken = TrimExpression(match.Groups[1].Value);
                if (possibleTokens.Contains(expressionToken))
                {
                    foundTokens.Add(expressionToken);
                }
            }

            return foundTokens;
        }

        /// <summary>
        /// Example: "age.Value" becomes "age"; a string with no dot is returned unchanged.
        /// </summary>
        internal string TrimExpression(string expression)
        {
            if (expression.Contains("."))
            {
                expression = expression.Substring(0, expression.IndexOf('.'));
            }

            return expression;
        }

        internal void PopulateNodeDependencies(FormExpressionGraphData formGraphData, HashSet<string> dependencies, string id)
        {
            var currentNode = formGraphData.Nodes[id];
            // A node whose expression references no known token has nothing upstream, so it
            // becomes a starting point for CalculateAll.
            if (dependencies.Count == 0)
            {
                formGraphData.EntryNodes.Add(currentNode);
            }

            // An option node gets an edge to its control node, looked up by the control Id stored
            // in FormControlId.
            if(currentNode.NodeType == FormGraphNodeType.Option)
            {
                var paredntControlNode = formGraphData.Nodes[currentNode.FormControlId];
                currentNode.AddEdge(paredntControlNode);
            }

            foreach (var dependency in dependencies)
            {
                currentNode.AddDependency(dependency);

                var parentNode = formGraphData.Nodes[dependency];

                // Prevent self refernece
                if (parentNode != currentNode)
                {
                    parentNode.AddEdge(currentNode);
                }
            }
        }
    }
}
