/*
 * Runs calculations over a prebuilt dependency graph by asking nodes, looked up by id in the
 * shared graph data, to traverse against a form. Traverse starts at a node's edges but skips the
 * node itself, CalculateSingleNode starts at the node, and CalculateAll starts at every entry
 * node. An unknown id makes the dictionary indexer throw KeyNotFoundException.
 */
namespace VALDANOR.Forms.Busi.Calc.Graph
{
    public class FormExpressionGraph
    {
        private FormExpressionGraphData _formExpressionGraphData;

        public FormExpressionGraph(FormExpressionGraphData formExpressionGraphData)
        {
            _formExpressionGraphData = formExpressionGraphData;
        }

        public void Traverse(Form form, string nodeId)
        {
            foreach (var edge in _formExpressionGraphData.Nodes[nodeId].Edges)
            {
                edge.Traverse(form);
            }
        }

        public void CalculateSingleNode(Form form, string nodeId)
        {
             _formExpressionGraphData.Nodes[nodeId].Traverse(form);
        }

        public void CalculateAll(Form form)
        {
            foreach (var node in _formExpressionGraphData.EntryNodes)
            {
                node.Traverse(form);
            }
        }
    }
}
