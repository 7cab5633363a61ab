/*
 * Holds the plumbing fixture choices for bathrooms, the Xl bath fixtures, laundry and kitchen,
 * plus flags for optional hookups, fridge water and IncludePlmRoughIn. SetDefaults fills eighteen
 * fixture fields from GetDefaultPersistName, each with its own lookup key, and sets five flags, of
 * which only Include2ndSink starts false. Fixtures are persist-name strings, and every property is
 * a plain get/set pair stored under a PersistAsAttribute key that matches its property name.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Interface
{
   public class PlumbingOpts : SketchOpts, IPlumbingOpts {
      /// <summary>
      /// isMetric is not read here, since none of these defaults is a length.
      /// </summary>
      internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
      {
         _bathSink = GetDefaultPersistName(pl, profileCode, translator, "SKDDBS");
         _bathSinkFaucet = GetDefaultPersistName(pl, profileCode, translator, "SKDDBSF");
         _bathtub = GetDefaultPersistName(pl, profileCode, translator, "SKDDBT");
         _bathtubFaucet = GetDefaultPersistName(pl, profileCode, translator, "SKDDBTF");
         _shower = GetDefaultPersistName(pl, profileCode, translator, "SKDDBSH");
         _showerFaucet = GetDefaultPersistName(pl, profileCode, translator, "SKDDBSHF");
         _toilet = GetDefaultPersistName(pl, profileCode, translator, "SKDDBTL");
         _toiletSeat = GetDefaultPersistName(pl, profileCode, translator, "SKDDBTLS");
         // The Xl variants use keys distinct from the standard bathtub and shower ones, so the two
         // sets can default to different items.
         _xlBathtub = GetDefaultPersistName(pl, profileCode, translator, "SKDDOBT");
         _xlBathtubFaucet = GetDefaultPersistName(pl, profileCode, translator, "SKDDOBTF");
         _xlShower = GetDefaultPersistName(pl, profileCode, translator, "SKDDOBS");
         _xlShowerFaucet =  GetDefaultPersistName(pl, profileCode, translator, "SKDDOBSF");
         // The washing machine hookup is a chosen fixture string, while DishwasherHookup below is
         // only a bool flag.
         _washingMachineHookup = GetDefaultPersistName(pl, profileCode, translator, "SKDDLWMH");
         _laundrySink = GetDefaultPersistName(pl, profileCode, translator, "SKDDLS");
         _laundrySinkFaucet = GetDefaultPersistName(pl, profileCode, translator, "SKDDLF");
         _kitchenSink = GetDefaultPersistName(pl, profileCode, translator, "SKDDKS");
         _kitchenSinkFaucet = GetDefaultPersistName(pl, profileCode, translator, "SKDDKF");
         _disposal = GetDefaultPersistName(pl, profileCode, translator, "SKDDKD");
         // Every flag starts true except Include2ndSink. A fresh instance therefore asks for a
         // laundry floor drain, dishwasher hookup, fridge water and plumbing rough-in, but no
         // second sink.
         _addLaundryFloorDrain = true;
         _dishwasherHookup = true;
         _addFridgeWater = true;
         _includePlmRoughIn = true;
         _include2ndSink = false;
      }

      #region IPlumbingOpts members

      private bool _addFridgeWater;
      [PersistAsAttribute("AddFridgeWater")]
      public bool AddFridgeWater {
         get { return _addFridgeWater; }
         set { _addFridgeWater = value; }
      }

      private bool _addLaundryFloorDrain;
      [PersistAsAttribute("AddLaundryFloorDrain")]
      public bool AddLaundryFloorDrain {
         get { return _addLaundryFloorDrain; }
         set { _addLaundryFloorDrain = value; }
      }

      private string _bathSink;
      [PersistAsAttribute("BathSink")]
      public string BathSink {
         get { return _bathSink; }
         set { _bathSink = value; }
      }

      private string _bathSinkFaucet;
      [PersistAsAttribute("BathSinkFaucet")]
      public string BathSinkFaucet {
         get { return _bathSinkFaucet; }
         set { _bathSinkFaucet = value; }
      }

      private string _bathtub;
      [PersistAsAttribute("Bathtub")]
      public string Bathtub {
         get { return _bathtub; }
         set { _bathtub = value; }
      }

      private string _bathtubFaucet;
      [PersistAsAttribute("BathtubFaucet")]
      public string BathtubFaucet {
         get { return _bathtubFaucet; }
         set { _bathtubFaucet = value; }
      }

      /// <summary>
      /// A plain on/off flag; unlike WashingMachineHookup, no item is chosen for it.
      /// </summary>
      private bool _dishwasherHookup;
      [PersistAsAttribute("DishwasherHookup")]
      public bool DishwasherHookup {
         get { return _dishwasherHookup; }
         set { _dishwasherHookup = value; }
      }

      private string _disposal;
      [PersistAsAttribute("Disposal")]
      public string Disposal {
         get { return _disposal; }
         set { _disposal = value; }
      }

      /// <summary>
      /// The only plumbing flag that SetDefaults leaves false.
      /// </summary>
      private bool _include2ndSink;
      [PersistAsAttribute("Include2ndSink")]
      public bool Include2ndSink {
         get { return _include2ndSink; }
         set { _include2ndSink = value; }
      }

      /// <summary>
      /// Starts true in SetDefaults.
      /// </summary>
      private bool _includePlmRoughIn;
      [PersistAsAttribute("IncludePlmRoughIn")]
      public bool IncludePlmRoughIn {
         get { return _includePlmRoughIn; }
         set { _includePlmRoughIn = value; }
      }

      private string _kitchenSink;
      [PersistAsAttribute("KitchenSink")]
      public string KitchenSink {
         get { return _kitchenSink; }
         set { _kitchenSink = value; }
      }

      private string _kitchenSinkFaucet;
      [PersistAsAttribute("KitchenSinkFaucet")]
      public string KitchenSinkFaucet {
         get { return _kitchenSinkFaucet; }
         set { _kitchenSinkFaucet = value; }
      }

      private string _laundrySink;
      [PersistAsAttribute("LaundrySink")]
      public string LaundrySink {
         get { return _laundrySink; }
         set { _laundrySink = value; }
      }

      private string _laundrySinkFaucet;
      [PersistAsAttribute("LaundrySinkFaucet")]
      public string LaundrySinkFaucet {
         get { return _laundrySinkFaucet; }
         set { _laundrySinkFaucet = value; }
      }

      private string _shower;
      [PersistAsAttribute("Shower")]
      public string Shower {
         get { return _shower; }
         set { _shower = value; }
      }

      private string _showerFaucet;
      [PersistAsAttribute("ShowerFaucet")]
      public string ShowerFaucet {
         get { return _showerFaucet; }
         set { _showerFaucet = value; }
      }

      private string _toilet;
      [PersistAsAttribute("Toilet")]
      public string Toilet {
         get { return _toilet; }
         set { _toilet = value; }
      }

      private string _toiletSeat;
      [PersistAsAttribute("ToiletSeat")]
      public string ToiletSeat {
         get { return _toiletSeat; }
         set { _toiletSeat = value; }
      }

      private string _washingMachineHookup;
      [PersistAsAttribute("WashingMachineHookup")]
      public string WashingMachineHookup {
         get { return _washingMachineHookup; }
         set { _washingMachineHookup = value; }
      }

      /// <summary>
      /// The Xl fields pair with the standard bathtub and shower fields and are filled from their
      /// own lookup keys.
      /// </summary>
      private string _xlBathtub;
      [PersistAsAttribute("XlBathtub")]
      public string XlBathtub {
         get { return _xlBathtub; }
         set { _xlBathtub = value; }
      }

      private string _xlBathtubFaucet;
      [PersistAsAttribute("XlBathtubFaucet")]
      public string XlBathtubFaucet {
         get { return _xlBathtubFaucet; }
         set { _xlBathtubFaucet = value; }
      }

      private string _xlShower;
      [PersistAsAttribute("XlShower")]
      public string XlShower {
         get { return _xlShower; }
         set { _xlShower = value; }
      }

      private string _xlShowerFaucet;
      [PersistAsAttribute("XlShowerFaucet")]
      public string XlShowerFaucet {
         get { return _xlShowerFaucet; }
         set { _xlShowerFaucet = value; }
      }

      #endregion
   }
}
