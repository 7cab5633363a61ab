/*
 * Translates labels through a caller-supplied dictionary, and labels without an entry come back
 * unchanged.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.AnswerBase
{
  public class FactoringLabelConverter : IConvertLabelOrFailSilently
  {
    public FactoringLabelConverter(Dictionary<string, string> labelMap)
    {
      LabelMap = labelMap;
    }

    public string ConvertLabel(string label)
    {
      // An unmapped label passes through as given, so "x" with no entry yields "x".
      if (!LabelMap.ContainsKey(label))
      {
        return label;
      }
      return LabelMap[label];
    }

    private Dictionary<string, string> LabelMap { get; }
  }
}
