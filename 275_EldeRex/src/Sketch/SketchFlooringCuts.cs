/*
 * Shows a dialog listing the flooring material groups of the current sketch document in a table,
 * one row per group with its report name, area and waste percentage. The constructor hands the
 * layout, title and OK text to the base dialog, and Initialize fills the table from the current
 * project model. InitPricingLink turns a text view into a tappable link.
 */
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Shared.Res;
using Sketch.Busi;
using TinyIoC;
using Jalterel.Core.Project;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Dialogs;
using SketchRS = Sketch.Data.Res.RS;
using View = Android.Views.View;

namespace EldeRex.Sketch
{
	public class SketchFlooringCuts : XactDialogFragment
	{
		const string ARG_BUTTON_1_TEXT_KEY = "Button1Text";
		const string ARG_AUTO_DISMISS_KEY  = "AutoDismiss";
		const string ARG_MIN_NUM_LINES_KEY = "MinNumLines";

		const int DEFAULT_NUM_MIN_LINES = 2;

		/// <summary>
		/// The two trailing base arguments are passed as null strings.
		/// </summary>
		public SketchFlooringCuts() : base (Resource.Layout.flooring_cuts, RS.FLOORING_CUTS, RS.OK, default(string), default(string))
		{
		}

		public static SketchFlooringCuts Create()
		{
			return new SketchFlooringCuts();
		}
		
		public override void Initialize (Bundle savedInstanceState, View view)
		{
			var args = Arguments;

			TableLayout flooringCutsDisplay = view.FindViewById<TableLayout> (Resource.Id.flooring_cuts_table_layout);
			// If the layout has no table, the dialog opens with no rows.
			if (flooringCutsDisplay != null) {
				// Groups come from the sketch document selected by the workspace controller's
				// current index.
				foreach (MaterialGroup materialGroup in ModelManager.CurrentProjectModel.WorkspaceModel.GetFlooringMaterialGroups (ModelManager.CurrentProjectModel.WorkspaceController.CurrentSketchDocIndex)) {

					// Each row is inflated without a parent and attached to the table by AddView
					// below.
					View cutDisplay = View.Inflate (Activity, Resource.Layout.flooring_cuts_listitem, null);

					TextView name = cutDisplay.FindViewById<TextView>(Resource.Id.main_textview);
					TextView netSquare = cutDisplay.FindViewById<TextView>(Resource.Id.detail_textview);
					TextView cutSquare = cutDisplay.FindViewById<TextView>(Resource.Id.secondary_detail_textview);

					name.Text = materialGroup.ReportName();

					var isMetric = ModelManager.CurrentProjectModel.EstimateData.EstimateDoc.Info.IsMetric;

					var sq = materialGroup.GetSqYardsOrSqM (true);
					var sqnet = materialGroup.GetSqFeetOrSqMM (false);

					// Metric estimates show the value from GetSqYardsOrSqM(true) labelled in
					// square meters; otherwise the value from GetSqFeetOrSqMM(false) is labelled
					// SF.
					netSquare.Text = string.Format ("{0:N2} {1}", isMetric ? sq : sqnet, isMetric ? SketchRS.SQUARE_METERS : SketchRS.SF);
					// Waste is a fraction scaled to percent, so 0.125 displays as "12.50%".
					cutSquare.Text = string.Format ("{0:N2}%", materialGroup.GetTotalWaste () * 100);

					flooringCutsDisplay.AddView (cutDisplay);
				}
			}
		}

		/// <summary>
		/// The span covers the whole text, and without LinkMovementMethod the span would not react
		/// to taps.
		/// </summary>
		static void InitPricingLink(TextView pricingLinkView, string text)
		{
			// Creates a spannable string builder from text
			var spannableStringBuilder = new SpannableStringBuilder(text, 0, text.Length);

			// Creates an URL span object and passes the URL to load when span is clicked
			var urlSpan = new URLSpan("https://www.vendor.example/solutions/insight-fee-agreement");

			// Sets the URL span to the entire length of the text
			spannableStringBuilder.SetSpan(urlSpan, 0, text.Length, SpanTypes.ExclusiveExclusive);

			// Sets the text of the view
			pricingLinkView.SetText(spannableStringBuilder, TextView.BufferType.Spannable);

			// Specifies the movement method to handle movement events
			pricingLinkView.MovementMethod = LinkMovementMethod.Instance;
		}
	}
}
