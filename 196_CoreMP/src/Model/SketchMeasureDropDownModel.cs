/*
 * Edits a SketchMeasureData through string fields suited to text boxes and an index into its unit
 * list. ResetData copies the data into those fields and UpdateData parses them back, so edits
 * reach the data only after UpdateData is called. A default of -1 stands for mixed values and
 * round-trips as the text "<multiple>".
 */
using System.Collections.ObjectModel;
using Core.Data;
using Core.Sys;

namespace Core.MP.Model
{
    public class SketchMeasureDropDownModel : IModel
    {
        #region Constructor

        public SketchMeasureDropDownModel([NotNull]SketchMeasureData data)
        {
            Data = data;

            // The fields start filled from the data, so a view bound right after construction
            // shows current values.
            ResetData();
        }

        #endregion

        #region Properties

        [NotNull]
        public SketchMeasureData Data { get; private set; }

        public ReadOnlyCollection<string> Units { get; private set; }
        public int SelectedUnitIndex { get; set; }
        public string Default { get; set; }
        public string Minimum { get; set; }
        public string Maximum { get; set; }
        public string Increment { get; set; }
        public string Decrement { get; set; }

        public bool EditAll { get; set; }

        #endregion

        #region Methods

        public void ResetData()
        {
            SketchMeasureData model = Data;

            // Wraps the unit names offered by SketchMeasureData; SelectedUnitIndex is a position
            // in this list.
            Units = new ReadOnlyCollection<string>(SketchMeasureData.Units);

            SelectedUnitIndex = model.Unit;
            Minimum = ConvertToString(model.Minimum);
            Maximum = ConvertToString(model.Maximum);
            Increment = ConvertToString(model.Increment);
            Decrement = ConvertToString(model.Decrement);
            Default = ConvertToString(model.Default, true);
        }

        public void UpdateData()
        {
            SketchMeasureData model = Data;

            // Text that is empty or does not parse becomes 0, so with Minimum 2, Maximum 10 and a
            // Default of "abc", Default ends as 2 after clamping.
            model.Unit = SelectedUnitIndex;
            model.Minimum = ConvertToDouble(Minimum);
            model.Maximum = ConvertToDouble(Maximum);
            model.Increment = ConvertToDouble(Increment);
            model.Decrement = ConvertToDouble(Decrement);
            model.Default = ConvertToDouble(Default, true);

            // Default is clamped to the range after parsing; with Maximum 10 and Default 12 it
            // becomes 10. A "<multiple>" default (-1) is kept as the marker and not clamped.
            if (Default != "<multiple>" && model.Default > model.Maximum)
            {
                model.Default = model.Maximum;
            }
            if (Default != "<multiple>" && model.Default < model.Minimum)
            {
                model.Default = model.Minimum;
            }
        }

        #endregion

        #region Private

		static double ConvertToDouble(string value)
		{
			return ConvertToDouble(value, false);
		}

        /// <summary>
        /// Null or empty text gives 0, and a failed TryParse also leaves 0; "&lt;multiple&gt;" maps
        /// to -1 only when checkForMultiple is set, so elsewhere it parses as 0.
        /// </summary>
        static double ConvertToDouble(string value, bool checkForMultiple)
        {
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }
            else 
			{
				if (checkForMultiple && value == "<multiple>")
				{
					return -1;
				}
				double returnValue;
				double.TryParse(value, out returnValue);
				return returnValue;
			}
        }
		
		
        static string ConvertToString(double value)
        {
            return ConvertToString(value, false);
        }

        /// <summary>
        /// Only the default passes checkForMultiple, so -1 in Minimum or Maximum prints as "-1";
        /// other values use double.ToString in the current culture.
        /// </summary>
        static string ConvertToString(double value, bool checkForMultiple)
        {
			if (checkForMultiple && value == -1)
			{
				return "<multiple>";
			}
            return value.ToString();
        }

        #endregion
    }

}
