/*
 * Holds which insulation a sketch adds and which material each area uses. It has a general wall
 * flag, separate interior and exterior wall flags, ceiling and floor flags, and one persist-name
 * string per area. SetDefaults turns wall, exterior wall and ceiling insulation on, leaves floor
 * and interior wall off, and looks up a default material for all four areas.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Interface {
   public class InsulationOpts : SketchOpts, IInsulationOpts {
      internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
      {
         _doWallInsul = true;
         _doCeilingInsul = true;
         _doFloorInsul = false;
         _doIntWallInsul = false;
         _doExtWallInsul = true;
         // Materials are looked up even for the areas switched off above, so enabling floor or
         // interior wall insulation later finds a material name already set.
         _intWallInsul = GetDefaultPersistName(pl, profileCode, translator, "SKDDIIW");
         _extWallInsul = GetDefaultPersistName(pl, profileCode, translator, "SKDDIEW");
         _ceilingInsul = GetDefaultPersistName(pl, profileCode, translator, "SKDDIC");
         _floorInsul = GetDefaultPersistName(pl, profileCode, translator, "SKDDIF");
      }

      #region IInsulationOpts members

      private string _ceilingInsul;
      [PersistAsAttribute("CeilingInsul")]
      public string CeilingInsul {
         get { return _ceilingInsul; }
         set { _ceilingInsul = value; }
      }

      private bool _doCeilingInsul;
      [PersistAsAttribute("DoCeilingInsul")]
      public bool DoCeilingInsul {
         get { return _doCeilingInsul; }
         set { _doCeilingInsul = value; }
      }

      private bool _doExtWallInsul;
      [PersistAsAttribute("DoExtWallInsul")]
      public bool DoExtWallInsul {
         get { return _doExtWallInsul; }
         set { _doExtWallInsul = value; }
      }

      private bool _doFloorInsul;
      [PersistAsAttribute("DoFloorInsul")]
      public bool DoFloorInsul {
         get { return _doFloorInsul; }
         set { _doFloorInsul = value; }
      }

      private bool _doIntWallInsul;
      [PersistAsAttribute("DoIntWallInsul")]
      public bool DoIntWallInsul {
         get { return _doIntWallInsul; }
         set { _doIntWallInsul = value; }
      }

      /// <summary>
      /// DoWallInsul sits beside the separate interior and exterior flags. This class does not link
      /// them, so each keeps whatever value it is given.
      /// </summary>
      private bool _doWallInsul;
      [PersistAsAttribute("DoWallInsul")]
      public bool DoWallInsul {
         get { return _doWallInsul; }
         set { _doWallInsul = value; }
      }

      private string _extWallInsul;
      [PersistAsAttribute("ExtWallInsul")]
      public string ExtWallInsul {
         get { return _extWallInsul; }
         set { _extWallInsul = value; }
      }


      private string _floorInsul;
      [PersistAsAttribute("FloorInsul")]
      public string FloorInsul {
         get { return _floorInsul; }
         set { _floorInsul = value; }
      }

      private string _intWallInsul;
      [PersistAsAttribute("IntWallInsul")]
      public string IntWallInsul {
         get { return _intWallInsul; }
         set { _intWallInsul = value; }
      }

      #endregion
   }
}
