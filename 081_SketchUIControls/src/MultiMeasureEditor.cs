/*
 * Property editor that shows a MultiMeasureControl in a drop-down and binds it through its "Data"
 * property.
 */
using System.Drawing;

namespace Sketch.UI.Controls
{
	public class MultiMeasureEditor : PropertyEditor
	{
		public MultiMeasureEditor(Color c)
			: base(c, new GenericDropDownEditor(new MultiMeasureControl()), "Data")
		{ 
		}
	}
}
