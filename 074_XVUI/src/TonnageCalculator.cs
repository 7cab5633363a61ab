/*
 * Computes silo capacity figures for a dialog from one outside diameter and one height, for three
 * silo construction types. Callers construct the form, which loads its designer layout and swaps
 * in language text, then call Initialize with the two measurements. Setup derives a rounded volume
 * per silo type and builds every other figure from that volume, writing each result as text into a
 * fixed grid of labels. The form holds no state beyond those labels, so calling Initialize again
 * simply overwrites every shown value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace XV.UI
{
	public class TonnageCalculator : Core.UI.FormBase
	{
		/// <summary>
		/// The form is a label grid: one corner header, three row headers for the silo types, nine
		/// column headers, and 27 value labels, one per column for each silo type, all filled by
		/// Setup.
		/// </summary>
		private System.Windows.Forms.Label _lblSiloTypes;
		private System.Windows.Forms.Label _lblSiloTypeSteel;
		private System.Windows.Forms.Label _lblSiloTypeConcretePrecast;
		private System.Windows.Forms.Label _lblSiloTypeConcretePouredInPlace;
		private System.Windows.Forms.Label _lblDiameter;
		private System.Windows.Forms.Label _lblHeight;
		private System.Windows.Forms.Label _lblVolume;
		private System.Windows.Forms.Label _lblGrainVolume;
		private System.Windows.Forms.Label _lblGroundEarCorn;
		private System.Windows.Forms.Label _lblAlfalfaWet;
		private System.Windows.Forms.Label _lblAlfalfaDry;
		private System.Windows.Forms.Label _lblCornlageWet;
		private System.Windows.Forms.Label _lblCornlageDry;
		private System.Windows.Forms.Label _lblDiameterSteel;
		private System.Windows.Forms.Label _lblDiameterConcretePrecast;
		private System.Windows.Forms.Label _lblDiameterConcretePouredInPlace;
		private System.Windows.Forms.Label _lblHeightConcretePouredInPlace;
		private System.Windows.Forms.Label _lblHeightConcretePrecast;
		private System.Windows.Forms.Label _lblHeightSteel;
		private System.Windows.Forms.Label _lblVolumeConcretePouredInPlace;
		private System.Windows.Forms.Label _lblVolumeConcretePrecast;
		private System.Windows.Forms.Label _lblVolumeSteel;
		private System.Windows.Forms.Label _lblGrainVolumeConcretePouredInPlace;
		private System.Windows.Forms.Label _lblGrainVolumeConcretePrecast;
		private System.Windows.Forms.Label _lblGrainVolumeSteel;
		private System.Windows.Forms.Label _lblGroundEarCornConcretePouredInPlace;
		private System.Windows.Forms.Label _lblGroundEarCornConcretePrecast;
		private System.Windows.Forms.Label _lblGroundEarCornSteel;
		private System.Windows.Forms.Label _lblAlfalfaWetConcretePouredInPlace;
		private System.Windows.Forms.Label _lblAlfalfaWetConcretePrecast;
		private System.Windows.Forms.Label _lblAlfalfaWetSteel;
		private System.Windows.Forms.Label _lblAlfalfaDryConcretePouredInPlace;
		private System.Windows.Forms.Label _lblAlfalfaDryConcretePrecast;
		private System.Windows.Forms.Label _lblAlfalfaDrySteel;
		private System.Windows.Forms.Label _lblCornlageWetConcretePouredInPlace;
		private System.Windows.Forms.Label _lblCornlageWetConcretePrecast;
		private System.Windows.Forms.Label _lblCornlageWetSteel;
		private System.Windows.Forms.Label _lblCornlageDryConcretePouredInPlace;
		private System.Windows.Forms.Label _lblCornlageDryConcretePrecast;
		private System.Windows.Forms.Label _lblCornlageDrySteel;
		/// <summary>
		/// Serves as both AcceptButton and CancelButton with DialogResult.Cancel, so Enter, Escape
		/// and clicking all close the dialog the same way.
		/// </summary>
		private System.Windows.Forms.Button _btnClose;
		private System.ComponentModel.Container components = null;

		public TonnageCalculator()
		{
			InitializeComponent();

			// Replace language-specific text of the base class form.
            // Call this method after InitializeComponent() and
            // before Initialize().
            ReplaceLanguage();
		}

		/// <summary>
		/// Only forwards to Setup and may be called again with new measurements.
		/// </summary>
		public void Initialize(double enteredDiameter, double enteredHeight)
		{
			Setup(enteredDiameter, enteredHeight);
		}

		/// <summary>
		/// Each value is rounded with Math.Round, which uses round-half-to-even by default, and
		/// shown with "N0" (current-culture grouping, no decimals), so the designer's "0.00"
		/// placeholder text is always replaced. No inputs are range-checked: a steel height under
		/// 1.25 makes the steel volume, and every figure derived from it, negative.
		/// </summary>
		private void Setup(double enteredDiameter, double enteredHeight)
		{
			_lblDiameterSteel.Text = enteredDiameter.ToString("N0");
			_lblDiameterConcretePrecast.Text = enteredDiameter.ToString("N0");
			_lblDiameterConcretePouredInPlace.Text = enteredDiameter.ToString("N0");

			_lblHeightSteel.Text = enteredHeight.ToString("N0");
			_lblHeightConcretePrecast.Text = enteredHeight.ToString("N0");
			_lblHeightConcretePouredInPlace.Text = enteredHeight.ToString("N0");

			// Cylinder volume with 3.14 for pi; each type subtracts its own amount from the
			// diameter, and steel subtracts from the height where concrete adds 2. Example:
			// diameter 20, height 60 gives (19.833/2)² × 3.14 × 58.75 ≈ 18140.7, shown as 18,141.
			double xVolumeSteelSilo = Math.Round(Math.Pow((enteredDiameter - 0.167) / 2, 2) * 3.14 * (enteredHeight - 1.25), 0);
			double xVolumeConcretePrecastSilo = Math.Round(Math.Pow((enteredDiameter - 0.292) / 2, 2) * 3.14 * (enteredHeight + 2), 0);
			double xVolumeConcretePouredInPlaceSilo = Math.Round(Math.Pow((enteredDiameter - 1.0) / 2, 2) * 3.14 * (enteredHeight + 2), 0);

			_lblVolumeSteel.Text = xVolumeSteelSilo.ToString("N0");
			_lblVolumeConcretePrecast.Text = xVolumeConcretePrecastSilo.ToString("N0");
			_lblVolumeConcretePouredInPlace.Text = xVolumeConcretePouredInPlaceSilo.ToString("N0");
			
			// Uses the already rounded volume, so 18141 / 1.244 ≈ 14582.8 shows as 14,583.
			_lblGrainVolumeSteel.Text = Math.Round(xVolumeSteelSilo / 1.244, 0).ToString("N0");
			_lblGrainVolumeConcretePrecast.Text = Math.Round(xVolumeConcretePrecastSilo / 1.244, 0).ToString("N0");
			_lblGrainVolumeConcretePouredInPlace.Text = Math.Round(xVolumeConcretePouredInPlaceSilo / 1.244, 0).ToString("N0");

			// Forty matches the column header's lb per cubic foot, and dividing by 2000 gives
			// tons: 18141 × 40 / 2000 = 362.82, shown as 363.
			_lblGroundEarCornSteel.Text = Math.Round(xVolumeSteelSilo * 40 / 2000, 0).ToString("N0");
			_lblGroundEarCornConcretePrecast.Text = Math.Round(xVolumeConcretePrecastSilo * 40 / 2000, 0).ToString("N0");
			_lblGroundEarCornConcretePouredInPlace.Text = Math.Round(xVolumeConcretePouredInPlaceSilo * 40 / 2000, 0).ToString("N0");

			// Steel uses a factor of 23 and both concrete types use 24. These wet tonnages are
			// kept because the dry column is derived from them.
			double xAlfalfaWet = Math.Round(xVolumeSteelSilo * 23 / 2000, 0);
			double xAlfalfaWetConcretePrecast = Math.Round(xVolumeConcretePrecastSilo * 24 / 2000, 0);
			double xAlfalfaWetConcretePouredInPlace = Math.Round(xVolumeConcretePouredInPlaceSilo * 24 / 2000, 0);

			_lblAlfalfaWetSteel.Text = xAlfalfaWet.ToString("N0");
			_lblAlfalfaWetConcretePrecast.Text = xAlfalfaWetConcretePrecast.ToString("N0");
			_lblAlfalfaWetConcretePouredInPlace.Text = xAlfalfaWetConcretePouredInPlace.ToString("N0");

			// Dry weight is taken from the already rounded wet tonnage, not from the volume: 209 ×
			// 0.55 = 114.95, shown as 115.
			_lblAlfalfaDrySteel.Text = Math.Round(xAlfalfaWet * 0.55, 0).ToString("N0");
			_lblAlfalfaDryConcretePrecast.Text = Math.Round(xAlfalfaWetConcretePrecast * 0.55, 0).ToString("N0");
			_lblAlfalfaDryConcretePouredInPlace.Text = Math.Round(xAlfalfaWetConcretePouredInPlace * 0.55, 0).ToString("N0");

			// Same pattern as alfalfa, using 28 for steel and 30 for concrete: 18141 × 28 / 2000 ≈
			// 253.97, shown as 254.
			double xCornlageWetSteel = Math.Round(xVolumeSteelSilo * 28 / 2000, 0);
			double xCornlageWetConcretePrecast = Math.Round(xVolumeConcretePrecastSilo * 30 / 2000, 0);
			double xCornlageWetConcretePouredInPlace = Math.Round(xVolumeConcretePouredInPlaceSilo * 30 / 2000, 0);

			_lblCornlageWetSteel.Text = xCornlageWetSteel.ToString("N0");
			_lblCornlageWetConcretePrecast.Text = xCornlageWetConcretePrecast.ToString("N0");
			_lblCornlageWetConcretePouredInPlace.Text = xCornlageWetConcretePouredInPlace.ToString("N0");

			// Taken from the rounded wet value: 254 × 0.45 = 114.3, shown as 114.
			_lblCornlageDrySteel.Text = Math.Round(xCornlageWetSteel * 0.45, 0).ToString("N0");
			_lblCornlageDryConcretePrecast.Text = Math.Round(xCornlageWetConcretePrecast * 0.45, 0).ToString("N0");
			_lblCornlageDryConcretePouredInPlace.Text = Math.Round(xCornlageWetConcretePouredInPlace * 0.45, 0).ToString("N0");
		}

		/// <summary>
		/// Disposes the component container only for an explicit dispose (disposing true) and only
		/// when it is not null. The base form is disposed on every path.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TonnageCalculator));
            this._lblSiloTypes = new System.Windows.Forms.Label();
            this._lblSiloTypeSteel = new System.Windows.Forms.Label();
            this._lblSiloTypeConcretePrecast = new System.Windows.Forms.Label();
            this._lblSiloTypeConcretePouredInPlace = new System.Windows.Forms.Label();
            this._lblDiameter = new System.Windows.Forms.Label();
            this._lblHeight = new System.Windows.Forms.Label();
            this._lblVolume = new System.Windows.Forms.Label();
            this._lblGrainVolume = new System.Windows.Forms.Label();
            this._lblGroundEarCorn = new System.Windows.Forms.Label();
            this._lblAlfalfaWet = new System.Windows.Forms.Label();
            this._lblAlfalfaDry = new System.Windows.Forms.Label();
            this._lblCornlageWet = new System.Windows.Forms.Label();
            this._lblCornlageDry = new System.Windows.Forms.Label();
            this._lblDiameterSteel = new System.Windows.Forms.Label();
            this._lblDiameterConcretePrecast = new System.Windows.Forms.Label();
            this._lblDiameterConcretePouredInPlace = new System.Windows.Forms.Label();
            this._lblHeightConcretePouredInPlace = new System.Windows.Forms.Label();
            this._lblHeightConcretePrecast = new System.Windows.Forms.Label();
            this._lblHeightSteel = new System.Windows.Forms.Label();
            this._lblVolumeConcretePouredInPlace = new System.Windows.Forms.Label();
            this._lblVolumeConcretePrecast = new System.Windows.Forms.Label();
            this._lblVolumeSteel = new System.Windows.Forms.Label();
            this._lblGrainVolumeConcretePouredInPlace = new System.Windows.Forms.Label();
            this._lblGrainVolumeConcretePrecast = new System.Windows.Forms.Label();
            this._lblGrainVolumeSteel = new System.Windows.Forms.Label();
            this._lblGroundEarCornConcretePouredInPlace = new System.Windows.Forms.Label();
            this._lblGroundEarCornConcretePrecast = new System.Windows.Forms.Label();
            this._lblGroundEarCornSteel = new System.Windows.Forms.Label();
            this._lblAlfalfaWetConcretePouredInPlace = new System.Windows.Forms.Label();
            this._lblAlfalfaWetConcretePrecast = new System.Windows.Forms.Label();
            this._lblAlfalfaWetSteel = new System.Windows.Forms.Label();
            this._lblAlfalfaDryConcretePouredInPlace = new System.Windows.Forms.Label();
            this._lblAlfalfaDryConcretePrecast = new System.Windows.Forms.Label();
            this._lblAlfalfaDrySteel = new System.Windows.Forms.Label();
            this._lblCornlageWetConcretePouredInPlace = new System.Windows.Forms.Label();
            this._lblCornlageWetConcretePrecast = new System.Windows.Forms.Label();
            this._lblCornlageWetSteel = new System.Windows.Forms.Label();
            this._lblCornlageDryConcretePouredInPlace = new System.Windows.Forms.Label();
            this._lblCornlageDryConcretePrecast = new System.Windows.Forms.Label();
            this._lblCornlageDrySteel = new System.Windows.Forms.Label();
            this._btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _lblSiloTypes
            // 
            this._lblSiloTypes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblSiloTypes.Location = new System.Drawing.Point(8, 8);
            this._lblSiloTypes.Name = "_lblSiloTypes";
            this._lblSiloTypes.Size = new System.Drawing.Size(120, 56);
            this._lblSiloTypes.TabIndex = 1;
            this._lblSiloTypes.Text = "Silo Types";
            this._lblSiloTypes.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblSiloTypeSteel
            // 
            this._lblSiloTypeSteel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblSiloTypeSteel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblSiloTypeSteel.Location = new System.Drawing.Point(8, 63);
            this._lblSiloTypeSteel.Name = "_lblSiloTypeSteel";
            this._lblSiloTypeSteel.Size = new System.Drawing.Size(120, 16);
            this._lblSiloTypeSteel.TabIndex = 2;
            this._lblSiloTypeSteel.Text = "Steel - Blue Porcelain";
            // 
            // _lblSiloTypeConcretePrecast
            // 
            this._lblSiloTypeConcretePrecast.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblSiloTypeConcretePrecast.Location = new System.Drawing.Point(8, 78);
            this._lblSiloTypeConcretePrecast.Name = "_lblSiloTypeConcretePrecast";
            this._lblSiloTypeConcretePrecast.Size = new System.Drawing.Size(120, 16);
            this._lblSiloTypeConcretePrecast.TabIndex = 3;
            this._lblSiloTypeConcretePrecast.Text = "Conc  - Precast Stave";
            // 
            // _lblSiloTypeConcretePouredInPlace
            // 
            this._lblSiloTypeConcretePouredInPlace.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblSiloTypeConcretePouredInPlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblSiloTypeConcretePouredInPlace.Location = new System.Drawing.Point(8, 93);
            this._lblSiloTypeConcretePouredInPlace.Name = "_lblSiloTypeConcretePouredInPlace";
            this._lblSiloTypeConcretePouredInPlace.Size = new System.Drawing.Size(120, 16);
            this._lblSiloTypeConcretePouredInPlace.TabIndex = 4;
            this._lblSiloTypeConcretePouredInPlace.Text = "Conc - Poured-in-place";
            // 
            // _lblDiameter
            // 
            this._lblDiameter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblDiameter.Location = new System.Drawing.Point(127, 8);
            this._lblDiameter.Name = "_lblDiameter";
            this._lblDiameter.Size = new System.Drawing.Size(56, 56);
            this._lblDiameter.TabIndex = 5;
            this._lblDiameter.Text = "Diameter (outside)";
            this._lblDiameter.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblHeight
            // 
            this._lblHeight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblHeight.Location = new System.Drawing.Point(182, 8);
            this._lblHeight.Name = "_lblHeight";
            this._lblHeight.Size = new System.Drawing.Size(56, 56);
            this._lblHeight.TabIndex = 6;
            this._lblHeight.Text = "Height  (top ftg. to bot. dome)";
            this._lblHeight.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblVolume
            // 
            this._lblVolume.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblVolume.Location = new System.Drawing.Point(237, 8);
            this._lblVolume.Name = "_lblVolume";
            this._lblVolume.Size = new System.Drawing.Size(72, 56);
            this._lblVolume.TabIndex = 7;
            this._lblVolume.Text = "Volume (cubic foot)";
            this._lblVolume.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblGrainVolume
            // 
            this._lblGrainVolume.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblGrainVolume.Location = new System.Drawing.Point(308, 8);
            this._lblGrainVolume.Name = "_lblGrainVolume";
            this._lblGrainVolume.Size = new System.Drawing.Size(72, 56);
            this._lblGrainVolume.TabIndex = 8;
            this._lblGrainVolume.Text = "Grain Volume (bushel)";
            this._lblGrainVolume.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblGroundEarCorn
            // 
            this._lblGroundEarCorn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblGroundEarCorn.Location = new System.Drawing.Point(379, 8);
            this._lblGroundEarCorn.Name = "_lblGroundEarCorn";
            this._lblGroundEarCorn.Size = new System.Drawing.Size(93, 56);
            this._lblGroundEarCorn.TabIndex = 9;
            this._lblGroundEarCorn.Text = "Ground Ear Corn (40lb/cu ft)   tons";
            this._lblGroundEarCorn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblAlfalfaWet
            // 
            this._lblAlfalfaWet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblAlfalfaWet.Location = new System.Drawing.Point(471, 8);
            this._lblAlfalfaWet.Name = "_lblAlfalfaWet";
            this._lblAlfalfaWet.Size = new System.Drawing.Size(88, 56);
            this._lblAlfalfaWet.TabIndex = 10;
            this._lblAlfalfaWet.Text = "Alfalfa Haylage (wet weight) tons";
            this._lblAlfalfaWet.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblAlfalfaDry
            // 
            this._lblAlfalfaDry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblAlfalfaDry.Location = new System.Drawing.Point(558, 8);
            this._lblAlfalfaDry.Name = "_lblAlfalfaDry";
            this._lblAlfalfaDry.Size = new System.Drawing.Size(82, 56);
            this._lblAlfalfaDry.TabIndex = 11;
            this._lblAlfalfaDry.Text = "Alfalfa Haylage (dry weight) tons";
            this._lblAlfalfaDry.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblCornlageWet
            // 
            this._lblCornlageWet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblCornlageWet.Location = new System.Drawing.Point(639, 8);
            this._lblCornlageWet.Name = "_lblCornlageWet";
            this._lblCornlageWet.Size = new System.Drawing.Size(72, 56);
            this._lblCornlageWet.TabIndex = 12;
            this._lblCornlageWet.Text = "Cornlage (wet weight) tons";
            this._lblCornlageWet.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblCornlageDry
            // 
            this._lblCornlageDry.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblCornlageDry.Location = new System.Drawing.Point(710, 8);
            this._lblCornlageDry.Name = "_lblCornlageDry";
            this._lblCornlageDry.Size = new System.Drawing.Size(72, 56);
            this._lblCornlageDry.TabIndex = 13;
            this._lblCornlageDry.Text = "Cornlage  (dry weight) tons";
            this._lblCornlageDry.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblDiameterSteel
            // 
            this._lblDiameterSteel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblDiameterSteel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblDiameterSteel.Location = new System.Drawing.Point(127, 63);
            this._lblDiameterSteel.Name = "_lblDiameterSteel";
            this._lblDiameterSteel.Size = new System.Drawing.Size(56, 16);
            this._lblDiameterSteel.TabIndex = 14;
            this._lblDiameterSteel.Text = "0.00";
            this._lblDiameterSteel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblDiameterConcretePrecast
            // 
            this._lblDiameterConcretePrecast.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblDiameterConcretePrecast.Location = new System.Drawing.Point(127, 78);
            this._lblDiameterConcretePrecast.Name = "_lblDiameterConcretePrecast";
            this._lblDiameterConcretePrecast.Size = new System.Drawing.Size(56, 16);
            this._lblDiameterConcretePrecast.TabIndex = 15;
            this._lblDiameterConcretePrecast.Text = "0.00";
            this._lblDiameterConcretePrecast.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblDiameterConcretePouredInPlace
            // 
            this._lblDiameterConcretePouredInPlace.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblDiameterConcretePouredInPlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblDiameterConcretePouredInPlace.Location = new System.Drawing.Point(127, 93);
            this._lblDiameterConcretePouredInPlace.Name = "_lblDiameterConcretePouredInPlace";
            this._lblDiameterConcretePouredInPlace.Size = new System.Drawing.Size(56, 16);
            this._lblDiameterConcretePouredInPlace.TabIndex = 16;
            this._lblDiameterConcretePouredInPlace.Text = "0.00";
            this._lblDiameterConcretePouredInPlace.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblHeightConcretePouredInPlace
            // 
            this._lblHeightConcretePouredInPlace.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblHeightConcretePouredInPlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblHeightConcretePouredInPlace.Location = new System.Drawing.Point(182, 93);
            this._lblHeightConcretePouredInPlace.Name = "_lblHeightConcretePouredInPlace";
            this._lblHeightConcretePouredInPlace.Size = new System.Drawing.Size(56, 16);
            this._lblHeightConcretePouredInPlace.TabIndex = 19;
            this._lblHeightConcretePouredInPlace.Text = "0.00";
            this._lblHeightConcretePouredInPlace.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblHeightConcretePrecast
            // 
            this._lblHeightConcretePrecast.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblHeightConcretePrecast.Location = new System.Drawing.Point(182, 78);
            this._lblHeightConcretePrecast.Name = "_lblHeightConcretePrecast";
            this._lblHeightConcretePrecast.Size = new System.Drawing.Size(56, 16);
            this._lblHeightConcretePrecast.TabIndex = 18;
            this._lblHeightConcretePrecast.Text = "0.00";
            this._lblHeightConcretePrecast.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblHeightSteel
            // 
            this._lblHeightSteel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblHeightSteel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblHeightSteel.Location = new System.Drawing.Point(182, 63);
            this._lblHeightSteel.Name = "_lblHeightSteel";
            this._lblHeightSteel.Size = new System.Drawing.Size(56, 16);
            this._lblHeightSteel.TabIndex = 17;
            this._lblHeightSteel.Text = "0.00";
            this._lblHeightSteel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblVolumeConcretePouredInPlace
            // 
            this._lblVolumeConcretePouredInPlace.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblVolumeConcretePouredInPlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblVolumeConcretePouredInPlace.Location = new System.Drawing.Point(237, 93);
            this._lblVolumeConcretePouredInPlace.Name = "_lblVolumeConcretePouredInPlace";
            this._lblVolumeConcretePouredInPlace.Size = new System.Drawing.Size(72, 16);
            this._lblVolumeConcretePouredInPlace.TabIndex = 22;
            this._lblVolumeConcretePouredInPlace.Text = "0.00";
            this._lblVolumeConcretePouredInPlace.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblVolumeConcretePrecast
            // 
            this._lblVolumeConcretePrecast.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblVolumeConcretePrecast.Location = new System.Drawing.Point(237, 78);
            this._lblVolumeConcretePrecast.Name = "_lblVolumeConcretePrecast";
            this._lblVolumeConcretePrecast.Size = new System.Drawing.Size(72, 16);
            this._lblVolumeConcretePrecast.TabIndex = 21;
            this._lblVolumeConcretePrecast.Text = "0.00";
            this._lblVolumeConcretePrecast.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblVolumeSteel
            // 
            this._lblVolumeSteel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblVolumeSteel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblVolumeSteel.Location = new System.Drawing.Point(237, 63);
            this._lblVolumeSteel.Name = "_lblVolumeSteel";
            this._lblVolumeSteel.Size = new System.Drawing.Size(72, 16);
            this._lblVolumeSteel.TabIndex = 20;
            this._lblVolumeSteel.Text = "0.00";
            this._lblVolumeSteel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblGrainVolumeConcretePouredInPlace
            // 
            this._lblGrainVolumeConcretePouredInPlace.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblGrainVolumeConcretePouredInPlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblGrainVolumeConcretePouredInPlace.Location = new System.Drawing.Point(308, 93);
            this._lblGrainVolumeConcretePouredInPlace.Name = "_lblGrainVolumeConcretePouredInPlace";
            this._lblGrainVolumeConcretePouredInPlace.Size = new System.Drawing.Size(72, 16);
            this._lblGrainVolumeConcretePouredInPlace.TabIndex = 25;
            this._lblGrainVolumeConcretePouredInPlace.Text = "0.00";
            this._lblGrainVolumeConcretePouredInPlace.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblGrainVolumeConcretePrecast
            // 
            this._lblGrainVolumeConcretePrecast.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblGrainVolumeConcretePrecast.Location = new System.Drawing.Point(308, 78);
            this._lblGrainVolumeConcretePrecast.Name = "_lblGrainVolumeConcretePrecast";
            this._lblGrainVolumeConcretePrecast.Size = new System.Drawing.Size(72, 16);
            this._lblGrainVolumeConcretePrecast.TabIndex = 24;
            this._lblGrainVolumeConcretePrecast.Text = "0.00";
            this._lblGrainVolumeConcretePrecast.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblGrainVolumeSteel
            // 
            this._lblGrainVolumeSteel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblGrainVolumeSteel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblGrainVolumeSteel.Location = new System.Drawing.Point(308, 63);
            this._lblGrainVolumeSteel.Name = "_lblGrainVolumeSteel";
            this._lblGrainVolumeSteel.Size = new System.Drawing.Size(72, 16);
            this._lblGrainVolumeSteel.TabIndex = 23;
            this._lblGrainVolumeSteel.Text = "0.00";
            this._lblGrainVolumeSteel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblGroundEarCornConcretePouredInPlace
            // 
            this._lblGroundEarCornConcretePouredInPlace.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblGroundEarCornConcretePouredInPlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblGroundEarCornConcretePouredInPlace.Location = new System.Drawing.Point(379, 93);
            this._lblGroundEarCornConcretePouredInPlace.Name = "_lblGroundEarCornConcretePouredInPlace";
            this._lblGroundEarCornConcretePouredInPlace.Size = new System.Drawing.Size(93, 16);
            this._lblGroundEarCornConcretePouredInPlace.TabIndex = 28;
            this._lblGroundEarCornConcretePouredInPlace.Text = "0.00";
            this._lblGroundEarCornConcretePouredInPlace.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblGroundEarCornConcretePrecast
            // 
            this._lblGroundEarCornConcretePrecast.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblGroundEarCornConcretePrecast.Location = new System.Drawing.Point(379, 78);
            this._lblGroundEarCornConcretePrecast.Name = "_lblGroundEarCornConcretePrecast";
            this._lblGroundEarCornConcretePrecast.Size = new System.Drawing.Size(93, 16);
            this._lblGroundEarCornConcretePrecast.TabIndex = 27;
            this._lblGroundEarCornConcretePrecast.Text = "0.00";
            this._lblGroundEarCornConcretePrecast.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblGroundEarCornSteel
            // 
            this._lblGroundEarCornSteel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblGroundEarCornSteel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblGroundEarCornSteel.Location = new System.Drawing.Point(379, 63);
            this._lblGroundEarCornSteel.Name = "_lblGroundEarCornSteel";
            this._lblGroundEarCornSteel.Size = new System.Drawing.Size(93, 16);
            this._lblGroundEarCornSteel.TabIndex = 26;
            this._lblGroundEarCornSteel.Text = "0.00";
            this._lblGroundEarCornSteel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblAlfalfaWetConcretePouredInPlace
            // 
            this._lblAlfalfaWetConcretePouredInPlace.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblAlfalfaWetConcretePouredInPlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblAlfalfaWetConcretePouredInPlace.Location = new System.Drawing.Point(471, 93);
            this._lblAlfalfaWetConcretePouredInPlace.Name = "_lblAlfalfaWetConcretePouredInPlace";
            this._lblAlfalfaWetConcretePouredInPlace.Size = new System.Drawing.Size(88, 16);
            this._lblAlfalfaWetConcretePouredInPlace.TabIndex = 31;
            this._lblAlfalfaWetConcretePouredInPlace.Text = "0.00";
            this._lblAlfalfaWetConcretePouredInPlace.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblAlfalfaWetConcretePrecast
            // 
            this._lblAlfalfaWetConcretePrecast.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblAlfalfaWetConcretePrecast.Location = new System.Drawing.Point(471, 78);
            this._lblAlfalfaWetConcretePrecast.Name = "_lblAlfalfaWetConcretePrecast";
            this._lblAlfalfaWetConcretePrecast.Size = new System.Drawing.Size(88, 16);
            this._lblAlfalfaWetConcretePrecast.TabIndex = 30;
            this._lblAlfalfaWetConcretePrecast.Text = "0.00";
            this._lblAlfalfaWetConcretePrecast.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblAlfalfaWetSteel
            // 
            this._lblAlfalfaWetSteel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblAlfalfaWetSteel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblAlfalfaWetSteel.Location = new System.Drawing.Point(471, 63);
            this._lblAlfalfaWetSteel.Name = "_lblAlfalfaWetSteel";
            this._lblAlfalfaWetSteel.Size = new System.Drawing.Size(88, 16);
            this._lblAlfalfaWetSteel.TabIndex = 29;
            this._lblAlfalfaWetSteel.Text = "0.00";
            this._lblAlfalfaWetSteel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblAlfalfaDryConcretePouredInPlace
            // 
            this._lblAlfalfaDryConcretePouredInPlace.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblAlfalfaDryConcretePouredInPlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblAlfalfaDryConcretePouredInPlace.Location = new System.Drawing.Point(558, 93);
            this._lblAlfalfaDryConcretePouredInPlace.Name = "_lblAlfalfaDryConcretePouredInPlace";
            this._lblAlfalfaDryConcretePouredInPlace.Size = new System.Drawing.Size(82, 16);
            this._lblAlfalfaDryConcretePouredInPlace.TabIndex = 34;
            this._lblAlfalfaDryConcretePouredInPlace.Text = "0.00";
            this._lblAlfalfaDryConcretePouredInPlace.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblAlfalfaDryConcretePrecast
            // 
            this._lblAlfalfaDryConcretePrecast.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblAlfalfaDryConcretePrecast.Location = new System.Drawing.Point(558, 78);
            this._lblAlfalfaDryConcretePrecast.Name = "_lblAlfalfaDryConcretePrecast";
            this._lblAlfalfaDryConcretePrecast.Size = new System.Drawing.Size(82, 16);
            this._lblAlfalfaDryConcretePrecast.TabIndex = 33;
            this._lblAlfalfaDryConcretePrecast.Text = "0.00";
            this._lblAlfalfaDryConcretePrecast.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblAlfalfaDrySteel
            // 
            this._lblAlfalfaDrySteel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblAlfalfaDrySteel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblAlfalfaDrySteel.Location = new System.Drawing.Point(558, 63);
            this._lblAlfalfaDrySteel.Name = "_lblAlfalfaDrySteel";
            this._lblAlfalfaDrySteel.Size = new System.Drawing.Size(82, 16);
            this._lblAlfalfaDrySteel.TabIndex = 32;
            this._lblAlfalfaDrySteel.Text = "0.00";
            this._lblAlfalfaDrySteel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblCornlageWetConcretePouredInPlace
            // 
            this._lblCornlageWetConcretePouredInPlace.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblCornlageWetConcretePouredInPlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblCornlageWetConcretePouredInPlace.Location = new System.Drawing.Point(639, 93);
            this._lblCornlageWetConcretePouredInPlace.Name = "_lblCornlageWetConcretePouredInPlace";
            this._lblCornlageWetConcretePouredInPlace.Size = new System.Drawing.Size(72, 16);
            this._lblCornlageWetConcretePouredInPlace.TabIndex = 37;
            this._lblCornlageWetConcretePouredInPlace.Text = "0.00";
            this._lblCornlageWetConcretePouredInPlace.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblCornlageWetConcretePrecast
            // 
            this._lblCornlageWetConcretePrecast.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblCornlageWetConcretePrecast.Location = new System.Drawing.Point(639, 78);
            this._lblCornlageWetConcretePrecast.Name = "_lblCornlageWetConcretePrecast";
            this._lblCornlageWetConcretePrecast.Size = new System.Drawing.Size(72, 16);
            this._lblCornlageWetConcretePrecast.TabIndex = 36;
            this._lblCornlageWetConcretePrecast.Text = "0.00";
            this._lblCornlageWetConcretePrecast.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblCornlageWetSteel
            // 
            this._lblCornlageWetSteel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblCornlageWetSteel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblCornlageWetSteel.Location = new System.Drawing.Point(639, 63);
            this._lblCornlageWetSteel.Name = "_lblCornlageWetSteel";
            this._lblCornlageWetSteel.Size = new System.Drawing.Size(72, 16);
            this._lblCornlageWetSteel.TabIndex = 35;
            this._lblCornlageWetSteel.Text = "0.00";
            this._lblCornlageWetSteel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblCornlageDryConcretePouredInPlace
            // 
            this._lblCornlageDryConcretePouredInPlace.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblCornlageDryConcretePouredInPlace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblCornlageDryConcretePouredInPlace.Location = new System.Drawing.Point(710, 93);
            this._lblCornlageDryConcretePouredInPlace.Name = "_lblCornlageDryConcretePouredInPlace";
            this._lblCornlageDryConcretePouredInPlace.Size = new System.Drawing.Size(72, 16);
            this._lblCornlageDryConcretePouredInPlace.TabIndex = 40;
            this._lblCornlageDryConcretePouredInPlace.Text = "0.00";
            this._lblCornlageDryConcretePouredInPlace.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblCornlageDryConcretePrecast
            // 
            this._lblCornlageDryConcretePrecast.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblCornlageDryConcretePrecast.Location = new System.Drawing.Point(710, 78);
            this._lblCornlageDryConcretePrecast.Name = "_lblCornlageDryConcretePrecast";
            this._lblCornlageDryConcretePrecast.Size = new System.Drawing.Size(72, 16);
            this._lblCornlageDryConcretePrecast.TabIndex = 39;
            this._lblCornlageDryConcretePrecast.Text = "0.00";
            this._lblCornlageDryConcretePrecast.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _lblCornlageDrySteel
            // 
            this._lblCornlageDrySteel.BackColor = System.Drawing.SystemColors.ControlLight;
            this._lblCornlageDrySteel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lblCornlageDrySteel.Location = new System.Drawing.Point(710, 63);
            this._lblCornlageDrySteel.Name = "_lblCornlageDrySteel";
            this._lblCornlageDrySteel.Size = new System.Drawing.Size(72, 16);
            this._lblCornlageDrySteel.TabIndex = 38;
            this._lblCornlageDrySteel.Text = "0.00";
            this._lblCornlageDrySteel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // _btnClose
            // 
            this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._btnClose.Location = new System.Drawing.Point(707, 120);
            this._btnClose.Name = "_btnClose";
            this._btnClose.TabIndex = 41;
            this._btnClose.Text = "Close";
            // 
            // TonnageCalculator
            // 
            this.AcceptButton = this._btnClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this._btnClose;
            this.ClientSize = new System.Drawing.Size(794, 152);
            this.Controls.Add(this._btnClose);
            this.Controls.Add(this._lblCornlageDryConcretePouredInPlace);
            this.Controls.Add(this._lblCornlageDryConcretePrecast);
            this.Controls.Add(this._lblCornlageDrySteel);
            this.Controls.Add(this._lblCornlageWetConcretePouredInPlace);
            this.Controls.Add(this._lblCornlageWetConcretePrecast);
            this.Controls.Add(this._lblCornlageWetSteel);
            this.Controls.Add(this._lblAlfalfaDryConcretePouredInPlace);
            this.Controls.Add(this._lblAlfalfaDryConcretePrecast);
            this.Controls.Add(this._lblAlfalfaDrySteel);
            this.Controls.Add(this._lblAlfalfaWetConcretePouredInPlace);
            this.Controls.Add(this._lblAlfalfaWetConcretePrecast);
            this.Controls.Add(this._lblAlfalfaWetSteel);
            this.Controls.Add(this._lblGroundEarCornConcretePouredInPlace);
            this.Controls.Add(this._lblGroundEarCornConcretePrecast);
            this.Controls.Add(this._lblGroundEarCornSteel);
            this.Controls.Add(this._lblGrainVolumeConcretePouredInPlace);
            this.Controls.Add(this._lblGrainVolumeConcretePrecast);
            this.Controls.Add(this._lblGrainVolumeSteel);
            this.Controls.Add(this._lblVolumeConcretePouredInPlace);
            this.Controls.Add(this._lblVolumeConcretePrecast);
            this.Controls.Add(this._lblVolumeSteel);
            this.Controls.Add(this._lblHeightConcretePouredInPlace);
            this.Controls.Add(this._lblHeightConcretePrecast);
            this.Controls.Add(this._lblHeightSteel);
            this.Controls.Add(this._lblDiameterConcretePouredInPlace);
            this.Controls.Add(this._lblDiameterConcretePrecast);
            this.Controls.Add(this._lblDiameterSteel);
            this.Controls.Add(this._lblCornlageDry);
            this.Controls.Add(this._lblCornlageWet);
            this.Controls.Add(this._lblAlfalfaDry);
            this.Controls.Add(this._lblAlfalfaWet);
            this.Controls.Add(this._lblGroundEarCorn);
            this.Controls.Add(this._lblGrainVolume);
            this.Controls.Add(this._lblVolume);
            this.Controls.Add(this._lblHeight);
            this.Controls.Add(this._lblDiameter);
            this.Controls.Add(this._lblSiloTypeConcretePouredInPlace);
            this.Controls.Add(this._lblSiloTypeConcretePrecast);
            this.Controls.Add(this._lblSiloTypeSteel);
            this.Controls.Add(this._lblSiloTypes);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TonnageCalculator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tonnage Calculator";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
