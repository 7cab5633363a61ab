/*
 * One loss entry: amount, date, InsuredEnum value and repaired flag.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc {
  public interface ILossDoc {
    double Amount { get; set; }

    DateTime Date { get; set; }

    InsuredEnum Insured { get; set; }

    bool Repaired { get; set; }
  }
}
