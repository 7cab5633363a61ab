/*
 * Exposes named resource-name constants and static accessors that return images, strings and
 * culture-specific strings from this assembly. Each accessor forwards to an overload inherited
 * from BaseResourceClass and passes the one shared ResourceBase built from the "Core.Data.Res"
 * namespace and the assembly that holds RC, so callers never create or pass a resource source
 * themselves. Callers pass a name, such as one of the constants below, and get bytes or text back.
 */
namespace Core.Data.Res
{
	using System;

	using Core.Sys;

	
	public class RC : BaseResourceClass
	{
		
		/// <summary>
		/// Most names here carry a "_16." prefix, and the last few use "Images." and "xml."
		/// prefixes instead. The accessors pass the string on exactly as given, so changing a value
		/// changes which resource is looked up.
		/// </summary>
		public const string Open16 = "_16.Open.png";
		public const string Save16 = "_16.Save.png";
		public const string SaveT16 = "_16.SaveT.png";
		public const string SaveAndExit16 = "_16.Save And Exit.png";
		public const string SaveAndExitT16 = "_16.Save-And-Exit-T.png";
		public const string Cut16 = "_16.Cut.png";
		public const string CutT16 = "_16.Cut T.png";
		public const string Copy16 = "_16.Copy.png";
		public const string CopyT16 = "_16.Copy T.png";
		public const string Paste16 = "_16.Paste.png";
		public const string PasteT16 = "_16.Paste T.png";
		public const string Search16 = "_16.Search.png";
		public const string SearchT16 = "_16.Search T.png";
		public const string SpellCheck16 = "_16.Spell Check.png";
		public const string SpellCheckT16 = "_16.Spell-Check-T.png";
		public const string InsertToken16 = "_16.Insert Token.png";
		public const string InsertTokenT16 = "_16.Insert Token T.png";
		public const string Bold16 = "_16.Bold.png";
		public const string BoldT16 = "_16.Bold T.png";
		public const string Italic16 = "_16.Italic.png";
		public const string ItalicT16 = "_16.Italic T.png";
		public const string Underline16 = "_16.Underline.png";
		public const string UnderlineT16 = "_16.Underline T.png";
		public const string JustifyBottom16 = "_16.Justify Bottom.png";
		public const string JustifyCenter16 = "_16.Justify Center.png";
		public const string JustifyMiddle16 = "_16.Justify Middle.png";
		public const string JustifyLeft16 = "_16.Justify Left.png";
		public const string JustifyRight16 = "_16.Justify Right.png";
		public const string JustifyTop16 = "_16.Justify Top.png";
		public const string CenterInMargins16 = "_16.Center In Margins.png";
		public const string MatchWidth16 = "_16.Match Width.png";
		public const string MatchHeight16 = "_16.Match Height.png";
		public const string ZoomOut16 = "_16.Zoom Out.png";
		public const string ZoomIn16 = "_16.Zoom In.png";
		public const string SnapToLine16 = "_16.Snap To Line.png";
		public const string DocumentHeader16 = "_16.Document Header.png";
		public const string DocumentBody16 = "_16.Document Body.png";
		public const string DocumentFooter16 = "_16.Document Footer.png";
		public const string ControlLabel16 = "_16.Control Label.png";
		public const string ControlCheckbox16 = "_16.Control Checkbox.png";
		public const string ControlGraphic16 = "_16.Control Graphic.png";
		public const string ControlNumber16 = "_16.Control Number.png";
		public const string ControlLine16 = "_16.Control Line.png";
		public const string StickyBlockBegin16 = "_16.Sticky Block Begin.png";
		public const string StickyBlockEnd16 = "_16.Sticky Block End.png";
		public const string GridStyle16 = "_16.Grid Style.png";
		public const string OneEighth16 = "_16.One Eighth.png";
		public const string OneFourth16 = "_16.One Fourth.png";
		public const string ThreeEighths16 = "_16.Three Eighths.png";
		public const string OneHalf16 = "_16.One Half.png";
		public const string FiveEighths16 = "_16.Five Eighths.png";
		public const string ThreeFourths16 = "_16.Three Fourths.png";
		public const string SevenEighths16 = "_16.Seven Eighths.png";
		public const string One16 = "_16.One.png";
		public const string LogicalSection16 = "_16.Logical Section.png";
		public const string InsertSection16 = "_16.InsertSection.png";
		public const string PrintPreview16 = "_16.PrintPreview.png";
		public const string Print16 = "_16.Print.png";
		public const string LoadTemplate16 = "_16.Load Template.png";
		public const string LoadTemplateT16 = "_16.Load Template T.png";
		public const string SaveTemplate16 = "_16.Save Template.png";
		public const string SaveTemplateT16 = "_16.Save Template T.png";
		public const string Inspect16 = "_16.Inspect.png";
		public const string Images16 = "_16.Images.png";
		public const string Filter16 = "_16.Filter.png";
		public const string FilterToggleOn16 = "_16.FilterToggleOn.png";
		public const string FilterToggleOff16 = "_16.FilterToggleOff.png";
		public const string Vendor16 = "_16.Vendors.png";
		public const string ClaimX16 = "_16.ClaimX.png";
		public const string PropertyInSight16 = "_16.Property InSight.png";
		public const string RoofInSight16 = "_16.Roof InSight.png";
		public const string DirectSupplier = "_16.DirectSupplier.png";
		public const string DownGrade = "Images.Downgrade.png";
		public const string Replace = "Images.Replace.png";
		public const string UpGrade = "Images.Upgrade.png";
		public const string Keyboard = "Images.Keyboard.png";
		public const string BUILD_NUMBERS_XML = "xml.BuildNumbers.xml";

		/// <summary>
		/// Built once when the type initializes and shared by every accessor. It ties lookups to
		/// the assembly found through typeof(RC).Assembly, so moving RC to another assembly changes
		/// where resources are read from.
		/// </summary>
		private static readonly ResourceBase _rb = new ResourceBase("Core.Data.Res", typeof(RC).Assembly);

		
		/// <summary>
		/// Returns whatever the inherited overload returns for this name against the shared source,
		/// with no checks of its own.
		/// </summary>
		public static byte[] GetImageResource(string resourceName)
		{
			return GetImageResource(_rb, resourceName);
		}


		/// <summary>
		/// A call with one argument resolves to this overload rather than the params one, because
		/// C# prefers a method that applies in its normal form over one that needs params
		/// expansion.
		/// </summary>
		[NotNull]
		public static string GetStr([NotNull] string resourceName)
		{
			return GetStr(_rb, resourceName);
		}

		/// <summary>
		/// Forwards args unchanged, null included, to the inherited overload, which does any
		/// formatting.
		/// </summary>
		[NotNull]
		public static string GetStr([NotNull] string resourceName, [CanBeNull]params object[] args)
		{
			return GetStr(_rb, resourceName, args);
		}

		
		/// <summary>
		/// An override code of null or "" falls back to the default lookup in GetStr. Any other
		/// value, such as "fr-FR", goes to the inherited culture overload.
		/// </summary>
		[NotNull]
		public static string GetCultureStr([NotNull] string resourceName, string overrideCultureCode)
		{
			// IsNullOrEmpty does not treat whitespace as empty, so a code such as " " is passed on
			// as a culture code.
			if (string.IsNullOrEmpty(overrideCultureCode))
			{
				return GetStr(resourceName);
			}
			return GetCultureStr(_rb, resourceName, overrideCultureCode);
		}
	}
}
