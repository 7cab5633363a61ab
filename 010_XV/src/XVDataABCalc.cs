/*
 * Holds the working values of a calculation over an XVDataAB, and lets an expression evaluator
 * read them by name. XVDataABCalc takes the rooms from the source data and keeps fixed ten-slot
 * arrays plus scalar totals, which other code fills. AbEvalHandlerS resolves variable names
 * against both objects. Its LL and WW read slot 1 of StructX and StructY, so those slots must be
 * set before evaluation.
 */
#pragma warning disable 1591


using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;

namespace XV {
public class XVDataABCalc {
   /// <summary>
   /// Allocates every array with exactly ten slots, all zero. Rooms is taken by reference from
   /// xvData, and InputData starts as an empty tree. All scalar fractions and totals stay at 0
   /// until set.
   /// </summary>
   public XVDataABCalc([NotNull]XVDataAB xvData) {
      StructY = new double[10];
      StructX = new double[10];
      EPW = new double[10];
      IPW = new double[10];
      FinishedSF = new double[10];
      Rooms = xvData.XVRooms;
      InputData = new ABSymbolTree3Doc();
   }

   [NotNull] public XVRoomsDoc Rooms { get; set; }
   [NotNull] public ABSymbolTree3Doc InputData { get; set; }

   #region Consts

   public double OneStoryFrac { get; set; }
   public double TwoStoryFrac { get; set; }
   public double ThreeStoryFrac { get; set; }
   public double FourStoryFrac { get; set; }
   public double BiLevelFrac { get; set; }
   public double SplitLevelFrac { get; set; }
   public double FinBaseFrac { get; set; }
   public double FinAtticFrac { get; set; }
   #endregion

   #region SF variables
   public double CalculatedRoomTotalSf { get; set; }
   public double TotalRoomSF { get; set; }
   public double AdditionalSF { get; set; }
   public double TotalSF { get; set; }
   [NotNull] public double[] FinishedSF { get; set; }
   public double FirstFloorSF { get; set; }
   public double BasementSF { get; set; }
   public double AtticSF { get; set; }
   public double FinishedAtticSF { get; set; }
   public double TotalFinishedSF { get; set; }
   public double TotalStructureSF { get; set; }
   #endregion

   #region Perimeter variables

   public int NumStories { get; set; }
   public double InteriorWallHeight { get; set; }
   public double ExteriorWallHeight { get; set; }
   [NotNull] public double[] IPW { get; set; }
   [NotNull] public double[] EPW { get; set; }
   [NotNull] public double[] StructX { get; set; }
   [NotNull] public double[] StructY { get; set; }
   #endregion

   #region Layering variables

   public double TotalC { get; set; }
   public double TotalW { get; set; }
   public double TotalWC { get; set; }
   public double TotalPC { get; set; }
   public double TotalPF { get; set; }
   #endregion
}

public class AbEvalHandlerS : EvalHandler {
   public AbEvalHandlerS([NotNull]XVDataAB xvData,
                         [NotNull]XVDataABCalc calcData) : base(EvaluatorFlags.NoFlags) {
      _xvData = xvData;
      _dataCalc = calcData;
   }
   /// <summary>
   /// Name matching here ignores case, so "ll" and "LL" both give StructX[1]. Any name matched
   /// neither here nor by GetSharedVariable leaves retValue at 0.0 and still returns true.
   /// </summary>
   public override bool EvalVar([NotNull]string var, [NotNull]out Object retValue) {
      retValue = 0.0;
      var varString = var.ToUpper();
      switch (varString) {
      case "IV":
         retValue = _xvData.InputValue;
         return true;
      case "LL":
         // Reads slot 1, not slot 0, so filling only StructX[0] gives LL as 0.
         retValue = _dataCalc.StructX[1];
         return true;
      case "WW":
         retValue = _dataCalc.StructY[1];
         return true;
      }
      double result = 0.0;
      // Passes the name as given, not the uppercased form, together with the calculation object.
      if (_xvData.GetSharedVariable(_dataCalc, var, ref result)) {
         retValue = result;
         return true;
      }
      return true;
   }
   private readonly XVDataAB _xvData;
   private readonly XVDataABCalc _dataCalc;
}
}
