/*
 * Comparison outcome with explicit values, so default(ComparisonType) is Matched.
 */
using System;

namespace Jalterel.Core.Project.Comparison {
  public enum ComparisonType {
    Matched = 0,
    Added = 1,
    Removed = 2,
  }
}
