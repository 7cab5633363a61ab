// Core.UI's form that carries the program's core state: the base of the XactNet client form (108's BaseClient)
// and of Ixrerio's Xm8Form (157), which hand it the state through Initialize and read it back as CoreState.
// No file of the tree declares it.
using Core.Interface.ITables;

namespace Core.UI
{
	public class CoreForm : FormBase
	{
		public ICoreState CoreState { get; private set; }

		public virtual void Initialize(ICoreState coreState)
		{
			CoreState = coreState;
		}

		// Written from Ixrerio.UI.Reporting's FrmSettings, which sets the combo's DisplayMember to "Value" and its Text to
		// the list's display text: each entry is the enum value with that text.
		public static void AddEnumValueToCombo<T>(System.Windows.Forms.ComboBox combo, Core.Sys.EnumDbUIList<T> list, T value)
			where T : System.IComparable
		{
			combo.Items.Add(new System.Collections.Generic.KeyValuePair<T, string>(value, list.GetDisplayText(value)));
		}

		public static T GetComboEnumValue<T>(System.Windows.Forms.ComboBox combo, T defaultValue)
		{
			return combo.SelectedItem is System.Collections.Generic.KeyValuePair<T, string>
				? ((System.Collections.Generic.KeyValuePair<T, string>)combo.SelectedItem).Key
				: defaultValue;
		}

		// Written from Ixrerio.UI.PLControls' assembly-type combo (195; XV.UI's address and phone combos, 074, call them
		// too), which sets DisplayMember to "Value": as above, each entry is the database value with the list's text.
		public static void AddDbUIValueToCombo(System.Windows.Forms.ComboBox combo, Core.Sys.DbUIList list, string dbValue)
		{
			combo.Items.Add(new System.Collections.Generic.KeyValuePair<string, string>(dbValue, list.GetDisplayText(dbValue)));
		}

		// The selected entry's database value; "" when nothing is selected (the callers test its Length).
		public static string GetComboDbValue(System.Windows.Forms.ComboBox combo)
		{
			return combo.SelectedItem is System.Collections.Generic.KeyValuePair<string, string>
				? ((System.Collections.Generic.KeyValuePair<string, string>)combo.SelectedItem).Key
				: "";
		}
	}
}
