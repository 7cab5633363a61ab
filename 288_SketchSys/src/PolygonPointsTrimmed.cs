/*
 * Records indexes of removed polygon points and replays them on a per-point bool list, merging
 * each removed flag into its predecessor before deleting it.
 */
using System.Collections.Generic;

namespace Sketch.Sys {
  public class PolygonPointsTrimmed {
    private List<int> _indexes;
    public void Add(int indexvalue) {
      if (_indexes == null) {
        _indexes = new List<int>();
      }
      _indexes.Add(indexvalue);
    }

    public void ApplyChangesToWallListOR(List<bool> input) {
      if (_indexes == null) {
        return;
      }
      foreach (var i in _indexes) {
        // Index 0 merges into the last entry: [T,F,F] with index 0 sets the last entry true, then
        // removes the first.
        int pos = (i == 0 ? input.Count - 1 : (i - 1));
        input[pos] = input[i] || input[pos];
        input.RemoveAt(i);
      }
    }
  }
}
