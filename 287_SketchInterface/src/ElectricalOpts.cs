/*
 * Holds the electrical defaults a sketch applies to rooms. These are fan and light fixture choices
 * as persist-name strings, outlet spacing and base height, GFI and extra outlet counts, and flags
 * for optional fans, switches and 220 items. SetDefaults fills them from GetDefaultPersistName
 * lookups and fixed values, and it is the only code in the class that reads isMetric. Every
 * property is a plain get/set pair whose PersistAsAttribute string is its stored key.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;

namespace Sketch.Interface {

   public class ElectricalOpts : SketchOpts, IElectricalOpts {
      #region IElectricalOpts members

      internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
      {
         _bathroomFanType = GetDefaultPersistName(pl, profileCode, translator, "SKDDBF");
         // The kitchen fan is looked up with the same key as the bathroom fan. The two are
         // separate fields, so they can be changed independently afterwards.
         _kitchenFanType = GetDefaultPersistName(pl, profileCode, translator, "SKDDBF");
         _generalLightFixture = GetDefaultPersistName(pl, profileCode, translator, "SKDDLG");
         _bathroomLightFixture = GetDefaultPersistName(pl, profileCode, translator, "SKDDLB");
         _kitchenLightFixture = GetDefaultPersistName(pl, profileCode, translator, "SKDDLK");
         // Non-metric profiles get SktUnits.FromFeet(6) between outlets and FromFeet(1, 6) for the
         // base height. Metric profiles get FromMeter(2) and FromMM(450). Unlike the deck lengths,
         // these values go through SktUnits conversions rather than raw literals.
         if (!isMetric) {
            _outletWidthBetween = SktUnits.FromFeet(6);
            _outletBaseHeight = SktUnits.FromFeet(1, 6);
         } else {
            _outletWidthBetween = SktUnits.FromMeter(2);
            _outletBaseHeight = SktUnits.FromMM(450);
         }
         _wantAddFanBathroom = true;
         _wantAddExtraSwitchHall = true;
         _wantAddELE220Kitchen = true;
         _wantAddELE220Utility = true;
         // Kitchen gets 2 GFI and 2 additional outlets, while bathroom and utility get 1 GFI each.
         _numGFIBathroom = 1;
         _numGFIKitchen = 2;
         _numAddOutletsKitchen = 2;
         _numGFIUtility = 1;
      }

      private string _bathroomFanType;
      [PersistAsAttribute("BathroomFanType")]
      public string BathroomFanType {
         get { return _bathroomFanType; }
         set { _bathroomFanType = value; }
      }

      private string _kitchenFanType;
      [PersistAsAttribute("KitchenFanType")]
      public string KitchenFanType {
         get { return _kitchenFanType; }
         set { _kitchenFanType = value; }
      }

      private string _bathroomLightFixture;
      /// <summary>
      /// Stored under BathroomDefaultLightFixture, and GeneralLightFixture below under
      /// DefaultLightFixture. For these the persisted key differs from the property name.
      /// </summary>
      [PersistAsAttribute("BathroomDefaultLightFixture")]
      public string BathroomLightFixture {
         get { return _bathroomLightFixture; }
         set { _bathroomLightFixture = value; }
      }

      private string _generalLightFixture;
      [PersistAsAttribute("DefaultLightFixture")]
      public string GeneralLightFixture {
         get { return _generalLightFixture; }
         set { _generalLightFixture = value; }
      }

      private string _kitchenLightFixture;
      [PersistAsAttribute("KitchenDefaultLightFixture")]
      public string KitchenLightFixture {
         get { return _kitchenLightFixture; }
         set { _kitchenLightFixture = value; }
      }

      private int _numGFIBathroom;
      [PersistAsAttribute("NumGFIBathroom")]
      public int NumGFIBathroom {
         get { return _numGFIBathroom; }
         set { _numGFIBathroom = value; }
      }

      private int _numGFIKitchen;
      [PersistAsAttribute("NumGFIKitchen")]
      public int NumGFIKitchen {
         get { return _numGFIKitchen; }
         set { _numGFIKitchen = value; }
      }

      private int _numAddOutletsKitchen;
      [PersistAsAttribute("NumAddOutletsKitchen")]
      public int NumAddOutletsKitchen {
         get { return _numAddOutletsKitchen; }
         set { _numAddOutletsKitchen = value; }
      }

      private int _numGFIUtility;
      [PersistAsAttribute("NumGFIUtility")]
      public int NumGFIUtility {
         get { return _numGFIUtility; }
         set { _numGFIUtility = value; }
      }

      private double _outletBaseHeight;
      [PersistAsAttribute("OutletBaseHeight")]
      public double OutletBaseHeight {
         get { return _outletBaseHeight; }
         set { _outletBaseHeight = value; }
      }

      private double _outletWidthBetween;
      [PersistAsAttribute("OutletWidthBetween")]
      public double OutletWidthBetween {
         get { return _outletWidthBetween; }
         set { _outletWidthBetween = value; }
      }

      private bool _wantAddELE220Kitchen;
      [PersistAsAttribute("WantAddELE220Kitchen")]
      public bool WantAddELE220Kitchen {
         get { return _wantAddELE220Kitchen; }
         set { _wantAddELE220Kitchen = value; }
      }

      private bool _wantAddELE220Utility;
      [PersistAsAttribute("WantAddELE220Utility")]
      public bool WantAddELE220Utility {
         get { return _wantAddELE220Utility; }
         set { _wantAddELE220Utility = value; }
      }

      private bool _wantAddExtraSwitchHall;
      [PersistAsAttribute("WantAddExtraSwitchHall")]
      public bool WantAddExtraSwitchHall {
         get { return _wantAddExtraSwitchHall; }
         set { _wantAddExtraSwitchHall = value; }
      }

      private bool _wantAddFanBathroom;
      [PersistAsAttribute("WantAddFanBathroom")]
      public bool WantAddFanBathroom {
         get { return _wantAddFanBathroom; }
         set { _wantAddFanBathroom = value; }
      }
      /// <summary>
      /// Not assigned in SetDefaults, so it keeps the bool default false, while the bathroom fan
      /// flag starts true.
      /// </summary>
      private bool _wantAddFanKitchen;
      [PersistAsAttribute("WantAddFanKitchen")]
      public bool WantAddFanKitchen {
         get { return _wantAddFanKitchen; }
         set { _wantAddFanKitchen = value; }
      }

      #endregion

   }
}
