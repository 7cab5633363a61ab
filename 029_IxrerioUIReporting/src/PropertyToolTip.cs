/*
 * Enumerates the keys that pick which help tip the Properties toolbar shows for a label. There is
 * one member per editable property of a report item, ranging over borders, fonts, number
 * formatting, layout, printing conditions and section options.
 */
using System;

namespace Ixrerio.UI.Reporting
{
	/// <summary>
	/// Provides tips for the help displayed for a specific label displayed on the Properties toolbar
	/// </summary>
	public enum PropertyToolTip
	{
		/// <summary>
		/// No values are given, so members are numbered from 0 upward in order. Empty is 0 and is
		/// therefore also the enum's default value.
		/// </summary>
		Empty,
		BorderColor,
		BorderStyle,
		DrawBorder,
		BorderWidth,
		TokenFont,
		SectionFont,
		FontColor,
		Text,
		CurrencySym,
		DecimalPlaces,
		SymForNegative,
		UseCommas,
		PercentageSym,
		PreAppendSym,
		PostAppendSym,
		Description,
		Type,
		Aligment,
		ForceUpperCase,
		WrappingStyle,
		TextFormatted,
		GroupID,
		TreatAsData,
		BackgroundColor,
		Left,
		Top,
		Height,
		Width,
		PrintOnAssociatedTok,
		PrintOnlyIf,
		KeepTogether,
		SuppressIfEmpty,
		SizeToContent,
		PageBreakBefore,
		PageBreakAfter,
		PrintIfEmpty,
		PrintIfZero,
		Image,
		LineColor,
		LineDirection,
		LineThickness,
		FillSection,
		CheckColor,
		MarkType,
		ReverseValue,
		SizeMode,
		PrintTimeFormat,
		PrintDateFormat,
		PrintTimeFirst,
		PercentageOf,
		Customizable,
		CustomSection,
		Name,
		DataPath,
		IsDefault,
		IsIterativeHorizontal,
		IsIterative,
		Help,
		NotVisibleOnProd,
		ShowOnUI,
		PlaceHolder,
		IncludeProfiles,
		PrintOnlyToken,
        Right,
        BoldOnlyIf,
        UnderlineOnlyIf,
        SuppressHeader,
        SuppressFooter,
        IsVariation,
        IsValuationOnly,
        IsEstimateOnly,
        TableContent,
        PrintSectionHeaderEachIteration,
        PrintSectionHeaderFirstIteration,
        MainProgress,
        ImageAlign,
		RightDock,
		PageFooter,
		IsEBRCB,
        SuppressWithLetterhead,
        StripTrailingZeros,
        PrintAsBarcode,
		PageHeader,
        IsProjComparison,
        ExternalPDF,
        /// <summary>
        /// Inserting a member anywhere but after this one shifts the implicit value of every later
        /// member.
        /// </summary>
        DoNotWrapOn
	}
}
