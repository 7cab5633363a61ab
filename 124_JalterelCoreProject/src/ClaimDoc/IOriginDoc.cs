/*
 * Describes a loss origin: Cause, Characteristics and Flooding enums, Main and Appt interior and
 * exterior doubles, Entered and Receeded dates, and an unnatural-cause flag.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc {
  public interface IOriginDoc {
    double ApptExterior { get; set; }

    double ApptInterior { get; set; }

    CauseEnum Cause { get; set; }

    CharacteristicEnum Characteristics { get; set; }

    DateTime Entered { get; set; }

    FloodingEnum Flooding { get; set; }

    double MainExterior { get; set; }

    double MainInterior { get; set; }

    DateTime Receeded { get; set; }

    bool UnnaturalCause { get; set; }
  }
}
