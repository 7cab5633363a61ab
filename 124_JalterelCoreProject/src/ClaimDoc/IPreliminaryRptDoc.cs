/*
 * Defines a preliminary report as get-only sub-documents for advance payment, basement, building,
 * contents, structure, walls, foundation, occupancy and origin, plus settable enums for coverage
 * source, edition, form and program. Enclosures is typed IDocumentsDoc, not IEnclosuresDoc.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc {
  public interface IPreliminaryRptDoc {
    IAdvanceDoc AdvancePayment { get; }

    IBasementDoc Basement { get; }

    string BodyOfWater { get; set; }

    IBuildingDoc Building { get; }

    IContentsDoc Contents { get; }

    VerifiedFromEnum CoverageVerifiedFrom { get; set; }

    string Distance { get; set; }

    EditionEnum Edition { get; set; }
    
    IDocumentsDoc Enclosures { get; }
    
    FormEnum Form { get; set; }

    IExtStructDoc ExteriorStructure { get; }
    
    IExtWallsDoc ExteriorWalls { get; }
    
    IFoundationDoc Foundation { get; }

    IOccupancyDoc Occupancy { get; }

    IOriginDoc Origin { get; }

    ProgramEnum Program { get; set; }

    DateTime ReportDate { get; set; }
  }
}
