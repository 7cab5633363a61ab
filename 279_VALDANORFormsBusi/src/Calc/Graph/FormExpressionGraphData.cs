/*
 * Holds the graph built by the factory: nodes keyed by id, the entry nodes that full calculations
 * start from, and the set of ids that expressions may reference.
 */
using System.Collections.Generic;

namespace VALDANOR.Forms.Busi.Calc.Graph
{
    public class FormExpressionGraphData
    {
        public List<FormExpressionGraphNode> EntryNodes { get; private set; }
        public Dictionary<string, FormExpressionGraphNode> Nodes { get; private set; }
        public HashSet<string> PossibleTokens { get; private set; }

        public FormExpressionGraphData()
        {
            EntryNodes = new List<FormExpressionGraphNode>();
            Nodes = new Dictionary<string, FormExpressionGraphNode>();
            PossibleTokens = new HashSet<string>();
        }
    }
}
