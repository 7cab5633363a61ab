namespace Jalterel.Core.ResourceStrings.Report
{
public static partial class RS
{
	/// <summary>
	/// Each accessor calls RC.GetStr with a key literal that matches its own property name, so
	/// renaming a property without changing the literal (or the reverse) makes the two disagree
	/// without any compiler error.
	/// </summary>
	public static string RES_TOK_10503 { get { return RC.GetStr("RES_TOK_10503"); } }
	/// <summary>
	/// Annotated Area Sketch
	/// </summary>
	/// <remarks>
	/// default: Annotated Area Sketch
	/// </remarks>
	public static string RES_TOK_10504 { get { return RC.GetStr("RES_TOK_10504"); } }
	/// <summary>
	/// This getter looks up the string on every access and keeps no copy of its own. A caller that
	/// reads it in a loop repeats the lookup each time.
	/// </summary>
	public static string RES_TOK_10505 { get { return RC.GetStr("RES_TOK_10505"); } }
	public static string RES_TOK_10506 { get { return RC.GetStr("RES_TOK_10506"); } }
	public static string RES_TOK_10507 { get { return RC.GetStr("RES_TOK_10507"); } }
	/// <summary>
	/// Missing Template Settings for component:  
	/// </summary>
	/// <remarks>
	/// default: Missing Template Settings for component:  
	/// </remarks>
	public static string RES_TOK_10508 { get { return RC.GetStr("RES_TOK_10508"); } }
	/// <summary>
	/// ID: 
	/// </summary>
	/// <remarks>
	/// default: ID: 
	/// </remarks>
	public static string RES_TOK_10509 { get { return RC.GetStr("RES_TOK_10509"); } }
	/// <summary>
	/// Members are in ordinal string order, not numeric order, so RES_TOK_1051 comes after
	/// RES_TOK_10509 and before RES_TOK_10510. Keep that order when adding keys so a property is
	/// easy to find.
	/// </summary>
	public static string RES_TOK_1051 { get { return RC.GetStr("RES_TOK_1051"); } }
	/// <summary>
	/// Name: 
	/// </summary>
	/// <remarks>
	/// default: Name: 
	/// </remarks>
	public static string RES_TOK_10510 { get { return RC.GetStr("RES_TOK_10510"); } }
	/// <summary>
	/// (No options selected)
	/// </summary>
	/// <remarks>
	/// default: (No options selected)
	/// </remarks>
	public static string RES_TOK_10511 { get { return RC.GetStr("RES_TOK_10511"); } }
	public static string RES_TOK_10512 { get { return RC.GetStr("RES_TOK_10512"); } }
	/// <summary>
	/// Area Summary
	/// </summary>
	/// <remarks>
	/// default: Area Summary
	/// </remarks>
	public static string RES_TOK_10513 { get { return RC.GetStr("RES_TOK_10513"); } }
	/// <summary>
	/// Area Summary (RCV)
	/// </summary>
	/// <remarks>
	/// default: Area Summary (RCV)
	/// </remarks>
	public static string RES_TOK_10514 { get { return RC.GetStr("RES_TOK_10514"); } }
	/// <summary>
	/// Areas (Field Notes)
	/// </summary>
	/// <remarks>
	/// default: Areas (Field Notes)
	/// </remarks>
	public static string RES_TOK_10515 { get { return RC.GetStr("RES_TOK_10515"); } }
	/// <summary>
	/// Areas (Visual Replies)
	/// </summary>
	/// <remarks>
	/// default: Areas (Visual Replies)
	/// </remarks>
	public static string RES_TOK_10516 { get { return RC.GetStr("RES_TOK_10516"); } }
	/// <summary>
	/// Areas (XML)
	/// </summary>
	/// <remarks>
	/// default: Areas (XML)
	/// </remarks>
	public static string RES_TOK_10517 { get { return RC.GetStr("RES_TOK_10517"); } }
	public static string RES_TOK_10518 { get { return RC.GetStr("RES_TOK_10518"); } }
	public static string RES_TOK_10519 { get { return RC.GetStr("RES_TOK_10519"); } }
	/// <summary>
	/// RES_TOK_1052 follows the same ordinal rule as RES_TOK_1051, after RES_TOK_10519 and before
	/// RES_TOK_10520.
	/// </summary>
	public static string RES_TOK_1052 { get { return RC.GetStr("RES_TOK_1052"); } }
	public static string RES_TOK_10520 { get { return RC.GetStr("RES_TOK_10520"); } }
	public static string RES_TOK_10521 { get { return RC.GetStr("RES_TOK_10521"); } }
	public static string RES_TOK_10522 { get { return RC.GetStr("RES_TOK_10522"); } }
	public static string RES_TOK_10523 { get { return RC.GetStr("RES_TOK_10523"); } }
	public static string RES_TOK_10524 { get { return RC.GetStr("RES_TOK_10524"); } }
	public static string RES_TOK_10525 { get { return RC.GetStr("RES_TOK_10525"); } }
	public static string RES_TOK_10526 { get { return RC.GetStr("RES_TOK_10526"); } }
	public static string RES_TOK_10527 { get { return RC.GetStr("RES_TOK_10527"); } }
	public static string RES_TOK_10528 { get { return RC.GetStr("RES_TOK_10528"); } }
	public static string RES_TOK_10529 { get { return RC.GetStr("RES_TOK_10529"); } }
	public static string RES_TOK_1053 { get { return RC.GetStr("RES_TOK_1053"); } }
	public static string RES_TOK_10530 { get { return RC.GetStr("RES_TOK_10530"); } }
	public static string RES_TOK_10531 { get { return RC.GetStr("RES_TOK_10531"); } }
	public static string RES_TOK_10532 { get { return RC.GetStr("RES_TOK_10532"); } }
	public static string RES_TOK_10533 { get { return RC.GetStr("RES_TOK_10533"); } }
	public static string RES_TOK_10534 { get { return RC.GetStr("RES_TOK_10534"); } }
	public static string RES_TOK_10535 { get { return RC.GetStr("RES_TOK_10535"); } }
	public static string RES_TOK_10536 { get { return RC.GetStr("RES_TOK_10536"); } }
	/// <summary>
	/// The accessors in this range have no default text here. What the report shows for them comes
	/// only from the string store entry under the same key.
	/// </summary>
	public static string RES_TOK_10537 { get { return RC.GetStr("RES_TOK_10537"); } }
	public static string RES_TOK_10538 { get { return RC.GetStr("RES_TOK_10538"); } }
	public static string RES_TOK_10539 { get { return RC.GetStr("RES_TOK_10539"); } }
	public static string RES_TOK_1054 { get { return RC.GetStr("RES_TOK_1054"); } }
	public static string RES_TOK_10540 { get { return RC.GetStr("RES_TOK_10540"); } }
	public static string RES_TOK_10541 { get { return RC.GetStr("RES_TOK_10541"); } }
	public static string RES_TOK_10542 { get { return RC.GetStr("RES_TOK_10542"); } }
	public static string RES_TOK_10543 { get { return RC.GetStr("RES_TOK_10543"); } }
	public static string RES_TOK_10544 { get { return RC.GetStr("RES_TOK_10544"); } }
	public static string RES_TOK_10545 { get { return RC.GetStr("RES_TOK_10545"); } }
	public static string RES_TOK_10546 { get { return RC.GetStr("RES_TOK_10546"); } }
	public static string RES_TOK_10547 { get { return RC.GetStr("RES_TOK_10547"); } }
	public static string RES_TOK_10548 { get { return RC.GetStr("RES_TOK_10548"); } }
	public static string RES_TOK_10549 { get { return RC.GetStr("RES_TOK_10549"); } }
	public static string RES_TOK_1055 { get { return RC.GetStr("RES_TOK_1055"); } }
	public static string RES_TOK_10550 { get { return RC.GetStr("RES_TOK_10550"); } }
	public static string RES_TOK_10551 { get { return RC.GetStr("RES_TOK_10551"); } }
	public static string RES_TOK_10552 { get { return RC.GetStr("RES_TOK_10552"); } }
	public static string RES_TOK_10553 { get { return RC.GetStr("RES_TOK_10553"); } }
	public static string RES_TOK_10554 { get { return RC.GetStr("RES_TOK_10554"); } }
	public static string RES_TOK_10555 { get { return RC.GetStr("RES_TOK_10555"); } }
	public static string RES_TOK_10556 { get { return RC.GetStr("RES_TOK_10556"); } }
	public static string RES_TOK_10557 { get { return RC.GetStr("RES_TOK_10557"); } }
	public static string RES_TOK_10558 { get { return RC.GetStr("RES_TOK_10558"); } }
	public static string RES_TOK_10559 { get { return RC.GetStr("RES_TOK_10559"); } }
	public static string RES_TOK_1056 { get { return RC.GetStr("RES_TOK_1056"); } }
	public static string RES_TOK_10560 { get { return RC.GetStr("RES_TOK_10560"); } }
	public static string RES_TOK_10561 { get { return RC.GetStr("RES_TOK_10561"); } }
	public static string RES_TOK_10562 { get { return RC.GetStr("RES_TOK_10562"); } }
	public static string RES_TOK_10563 { get { return RC.GetStr("RES_TOK_10563"); } }
	public static string RES_TOK_10564 { get { return RC.GetStr("RES_TOK_10564"); } }
	public static string RES_TOK_10565 { get { return RC.GetStr("RES_TOK_10565"); } }
	public static string RES_TOK_10566 { get { return RC.GetStr("RES_TOK_10566"); } }
	public static string RES_TOK_10567 { get { return RC.GetStr("RES_TOK_10567"); } }
	public static string RES_TOK_10568 { get { return RC.GetStr("RES_TOK_10568"); } }
	public static string RES_TOK_10569 { get { return RC.GetStr("RES_TOK_10569"); } }
	public static string RES_TOK_1057 { get { return RC.GetStr("RES_TOK_1057"); } }
	public static string RES_TOK_10570 { get { return RC.GetStr("RES_TOK_10570"); } }
	public static string RES_TOK_10571 { get { return RC.GetStr("RES_TOK_10571"); } }
	public static string RES_TOK_10572 { get { return RC.GetStr("RES_TOK_10572"); } }
	public static string RES_TOK_10573 { get { return RC.GetStr("RES_TOK_10573"); } }
	public static string RES_TOK_10574 { get { return RC.GetStr("RES_TOK_10574"); } }
	public static string RES_TOK_10575 { get { return RC.GetStr("RES_TOK_10575"); } }
	public static string RES_TOK_10576 { get { return RC.GetStr("RES_TOK_10576"); } }
	public static string RES_TOK_10577 { get { return RC.GetStr("RES_TOK_10577"); } }
	public static string RES_TOK_10578 { get { return RC.GetStr("RES_TOK_10578"); } }
	public static string RES_TOK_10579 { get { return RC.GetStr("RES_TOK_10579"); } }
	public static string RES_TOK_1058 { get { return RC.GetStr("RES_TOK_1058"); } }
	public static string RES_TOK_10580 { get { return RC.GetStr("RES_TOK_10580"); } }
	public static string RES_TOK_10581 { get { return RC.GetStr("RES_TOK_10581"); } }
	public static string RES_TOK_10582 { get { return RC.GetStr("RES_TOK_10582"); } }
	public static string RES_TOK_10583 { get { return RC.GetStr("RES_TOK_10583"); } }
	public static string RES_TOK_10584 { get { return RC.GetStr("RES_TOK_10584"); } }
	public static string RES_TOK_10585 { get { return RC.GetStr("RES_TOK_10585"); } }
	public static string RES_TOK_10586 { get { return RC.GetStr("RES_TOK_10586"); } }
	public static string RES_TOK_10587 { get { return RC.GetStr("RES_TOK_10587"); } }
	public static string RES_TOK_10588 { get { return RC.GetStr("RES_TOK_10588"); } }
	public static string RES_TOK_10589 { get { return RC.GetStr("RES_TOK_10589"); } }
	public static string RES_TOK_1059 { get { return RC.GetStr("RES_TOK_1059"); } }
	public static string RES_TOK_10590 { get { return RC.GetStr("RES_TOK_10590"); } }
	public static string RES_TOK_10591 { get { return RC.GetStr("RES_TOK_10591"); } }
	public static string RES_TOK_10592 { get { return RC.GetStr("RES_TOK_10592"); } }
	public static string RES_TOK_10593 { get { return RC.GetStr("RES_TOK_10593"); } }
	public static string RES_TOK_10594 { get { return RC.GetStr("RES_TOK_10594"); } }
	public static string RES_TOK_10595 { get { return RC.GetStr("RES_TOK_10595"); } }
	public static string RES_TOK_10596 { get { return RC.GetStr("RES_TOK_10596"); } }
	public static string RES_TOK_10597 { get { return RC.GetStr("RES_TOK_10597"); } }
	public static string RES_TOK_10598 { get { return RC.GetStr("RES_TOK_10598"); } }
	/// <summary>
	/// The entry that follows, RES_TOK_106, is a format string with six placeholders, {0} to {5}.
	/// Whoever formats it must pass at least six arguments or string.Format throws FormatException.
	/// Translations must keep every placeholder index.
	/// </summary>
	public static string RES_TOK_10599 { get { return RC.GetStr("RES_TOK_10599"); } }
	/// <summary>
	/// Created by {0} version {1} ({2},build {3}/{4}) on {5}.
	/// </summary>
	/// <remarks>
	/// default: Created by {0} version {1} ({2},build {3}/{4}) on {5}.
	/// </remarks>
	public static string RES_TOK_106 { get { return RC.GetStr("RES_TOK_106"); } }
	/// <summary>
	/// Cost Worksheet
	/// </summary>
	/// <remarks>
	/// default: Cost Worksheet
	/// </remarks>
	public static string RES_TOK_1060 { get { return RC.GetStr("RES_TOK_1060"); } }
	/// <summary>
	/// Overhead %:
	/// </summary>
	/// <remarks>
	/// default: Overhead %:
	/// </remarks>
	public static string RES_TOK_10600 { get { return RC.GetStr("RES_TOK_10600"); } }
	/// <summary>
	/// Operating Profit %:
	/// </summary>
	/// <remarks>
	/// default: Operating Profit %:
	/// </remarks>
	public static string RES_TOK_10601 { get { return RC.GetStr("RES_TOK_10601"); } }
	/// <summary>
	/// Sales Tax %:
	/// </summary>
	/// <remarks>
	/// default: Sales Tax %:
	/// </remarks>
	public static string RES_TOK_10602 { get { return RC.GetStr("RES_TOK_10602"); } }
	/// <summary>
	/// Financial Totals
	/// </summary>
	/// <remarks>
	/// default: Financial Totals
	/// </remarks>
	public static string RES_TOK_10603 { get { return RC.GetStr("RES_TOK_10603"); } }
	/// <summary>
	/// Financial Totals (No Markup)
	/// </summary>
	/// <remarks>
	/// default: Financial Totals (No Markup)
	/// </remarks>
	public static string RES_TOK_10604 { get { return RC.GetStr("RES_TOK_10604"); } }
	/// <summary>
	/// ESL detail
	/// </summary>
	/// <remarks>
	/// default: ESL detail
	/// </remarks>
	public static string RES_TOK_10605 { get { return RC.GetStr("RES_TOK_10605"); } }
	/// <summary>
	/// EST detail
	/// </summary>
	/// <remarks>
	/// default: EST detail
	/// </remarks>
	public static string RES_TOK_10606 { get { return RC.GetStr("RES_TOK_10606"); } }
	/// <summary>
	/// Existing Line Item Coverage Report
	/// </summary>
	/// <remarks>
	/// default: Existing Line Item Coverage Report
	/// </remarks>
	public static string RES_TOK_10607 { get { return RC.GetStr("RES_TOK_10607"); } }
	/// <summary>
	/// Fixed Loss Summary
	/// </summary>
	/// <remarks>
	/// default: Fixed Loss Summary
	/// </remarks>
	public static string RES_TOK_10608 { get { return RC.GetStr("RES_TOK_10608"); } }
	/// <summary>
	/// Full Detail
	/// </summary>
	/// <remarks>
	/// default: Full Detail
	/// </remarks>
	public static string RES_TOK_10609 { get { return RC.GetStr("RES_TOK_10609"); } }
	/// <summary>
	/// RES_TOK_1061 sits between RES_TOK_10609 and RES_TOK_10610 because the keys are sorted as
	/// strings.
	/// </summary>
	public static string RES_TOK_1061 { get { return RC.GetStr("RES_TOK_1061"); } }
	/// <summary>
	/// Image Manager Report
	/// </summary>
	/// <remarks>
	/// default: Image Manager Report
	/// </remarks>
	public static string RES_TOK_10610 { get { return RC.GetStr("RES_TOK_10610"); } }
	/// <summary>
	/// Images by Room
	/// </summary>
	/// <remarks>
	/// default: Images by Room
	/// </remarks>
	public static string RES_TOK_10611 { get { return RC.GetStr("RES_TOK_10611"); } }
	/// <summary>
	/// Images by Date
	/// </summary>
	/// <remarks>
	/// default: Images by Date
	/// </remarks>
	public static string RES_TOK_10612 { get { return RC.GetStr("RES_TOK_10612"); } }
	/// <summary>
	/// Images with Appendix
	/// </summary>
	/// <remarks>
	/// default: Images with Appendix
	/// </remarks>
	public static string RES_TOK_10613 { get { return RC.GetStr("RES_TOK_10613"); } }
	/// <summary>
	/// Large Loss Page 1
	/// </summary>
	/// <remarks>
	/// default: Large Loss Page 1
	/// </remarks>
	public static string RES_TOK_10614 { get { return RC.GetStr("RES_TOK_10614"); } }
	/// <summary>
	/// Large Loss Page 2
	/// </summary>
	/// <remarks>
	/// default: Large Loss Page 2
	/// </remarks>
	public static string RES_TOK_10615 { get { return RC.GetStr("RES_TOK_10615"); } }
	/// <summary>
	/// Large Loss
	/// </summary>
	/// <remarks>
	/// default: Large Loss
	/// </remarks>
	public static string RES_TOK_10616 { get { return RC.GetStr("RES_TOK_10616"); } }
	/// <summary>
	/// Large Loss Area Summary
	/// </summary>
	/// <remarks>
	/// default: Large Loss Area Summary
	/// </remarks>
	public static string RES_TOK_10617 { get { return RC.GetStr("RES_TOK_10617"); } }
	/// <summary>
	/// Large Loss Detail
	/// </summary>
	/// <remarks>
	/// default: Large Loss Detail
	/// </remarks>
	public static string RES_TOK_10618 { get { return RC.GetStr("RES_TOK_10618"); } }
	/// <summary>
	/// Line Item Detail
	/// </summary>
	/// <remarks>
	/// default: Line Item Detail
	/// </remarks>
	public static string RES_TOK_10619 { get { return RC.GetStr("RES_TOK_10619"); } }
	public static string RES_TOK_1062 { get { return RC.GetStr("RES_TOK_1062"); } }
	/// <summary>
	/// Line Item Total
	/// </summary>
	/// <remarks>
	/// default: Line Item Total
	/// </remarks>
	public static string RES_TOK_10620 { get { return RC.GetStr("RES_TOK_10620"); } }
	/// <summary>
	/// Macro List
	/// </summary>
	/// <remarks>
	/// default: Macro List
	/// </remarks>
	public static string RES_TOK_10621 { get { return RC.GetStr("RES_TOK_10621"); } }
	/// <summary>
	/// Notes
	/// </summary>
	/// <remarks>
	/// default: Notes
	/// </remarks>
	public static string RES_TOK_10622 { get { return RC.GetStr("RES_TOK_10622"); } }
	/// <summary>
	/// Object Summary / Detail
	/// </summary>
	/// <remarks>
	/// default: Object Summary / Detail
	/// </remarks>
	public static string RES_TOK_10623 { get { return RC.GetStr("RES_TOK_10623"); } }
	/// <summary>
	/// Object Detail / Summary
	/// </summary>
	/// <remarks>
	/// default: Object Detail / Summary
	/// </remarks>
	public static string RES_TOK_10624 { get { return RC.GetStr("RES_TOK_10624"); } }
	/// <summary>
	/// Object List
	/// </summary>
	/// <remarks>
	/// default: Object List
	/// </remarks>
	public static string RES_TOK_10625 { get { return RC.GetStr("RES_TOK_10625"); } }
	/// <summary>
	/// Occurrence Margin Report - Labor &amp;amp; Materials
	/// </summary>
	/// <remarks>
	/// Jalterel.Core.Report.OccurrencesMarginsFullReport.DefineReport
	/// default: Occurrence Margin Report - Labor &amp;amp; Materials
	/// </remarks>
	public static string RES_TOK_10626 { get { return RC.GetStr("RES_TOK_10626"); } }
	/// <summary>
	/// Occurrence Margin Report - Detail
	/// </summary>
	/// <remarks>
	/// Jalterel.Core.Report.OccurrencesMarginsFullReport.InitMetaArr
	/// default: Occurrence Margin Report - Detail
	/// </remarks>
	public static string RES_TOK_10627 { get { return RC.GetStr("RES_TOK_10627"); } }
	/// <summary>
	/// Occurrence Margin Report - Summary
	/// </summary>
	/// <remarks>
	/// default: Occurrence Margin Report - Summary
	/// </remarks>
	public static string RES_TOK_10628 { get { return RC.GetStr("RES_TOK_10628"); } }
	/// <summary>
	/// Sketch, Area Summary and Line Items
	/// </summary>
	/// <remarks>
	/// default: Sketch, Area Summary and Line Items
	/// </remarks>
	public static string RES_TOK_10629 { get { return RC.GetStr("RES_TOK_10629"); } }
	public static string RES_TOK_1063 { get { return RC.GetStr("RES_TOK_1063"); } }
	/// <summary>
	/// RK Equipment Review
	/// </summary>
	/// <remarks>
	/// default: RK Equipment Review
	/// </remarks>
	public static string RES_TOK_10630 { get { return RC.GetStr("RES_TOK_10630"); } }
	/// <summary>
	/// Report Summary
	/// </summary>
	/// <remarks>
	/// default: Report Summary
	/// </remarks>
	public static string RES_TOK_10631 { get { return RC.GetStr("RES_TOK_10631"); } }
	/// <summary>
	/// Reserve List w/ Totals and Keys
	/// </summary>
	/// <remarks>
	/// default: Reserve List w/ Totals and Keys
	/// </remarks>
	public static string RES_TOK_10632 { get { return RC.GetStr("RES_TOK_10632"); } }
	/// <summary>
	/// Reserve List w/ Totals
	/// </summary>
	/// <remarks>
	/// default: Reserve List w/ Totals
	/// </remarks>
	public static string RES_TOK_10633 { get { return RC.GetStr("RES_TOK_10633"); } }
	/// <summary>
	/// Reserve List w/ Keys
	/// </summary>
	/// <remarks>
	/// default: Reserve List w/ Keys
	/// </remarks>
	public static string RES_TOK_10634 { get { return RC.GetStr("RES_TOK_10634"); } }
	/// <summary>
	/// Reserve List
	/// </summary>
	/// <remarks>
	/// default: Reserve List
	/// </remarks>
	public static string RES_TOK_10635 { get { return RC.GetStr("RES_TOK_10635"); } }
	/// <summary>
	/// Summary of Files
	/// </summary>
	/// <remarks>
	/// default: Summary of Files
	/// </remarks>
	public static string RES_TOK_10636 { get { return RC.GetStr("RES_TOK_10636"); } }
	/// <summary>
	/// Summary of Files - with Abatement
	/// </summary>
	/// <remarks>
	/// default: Summary of Files - with Abatement
	/// </remarks>
	public static string RES_TOK_10637 { get { return RC.GetStr("RES_TOK_10637"); } }
	/// <summary>
	/// Terms of Service
	/// </summary>
	/// <remarks>
	/// default: Terms of Service
	/// </remarks>
	public static string RES_TOK_10638 { get { return RC.GetStr("RES_TOK_10638"); } }
	/// <summary>
	/// Total Summary
	/// </summary>
	/// <remarks>
	/// default: Total Summary
	/// </remarks>
	public static string RES_TOK_10639 { get { return RC.GetStr("RES_TOK_10639"); } }
	public static string RES_TOK_1064 { get { return RC.GetStr("RES_TOK_1064"); } }
	/// <summary>
	/// All Totals
	/// </summary>
	/// <remarks>
	/// default: All Totals
	/// </remarks>
	public static string RES_TOK_10640 { get { return RC.GetStr("RES_TOK_10640"); } }
	/// <summary>
	/// Return Visit Summary
	/// </summary>
	/// <remarks>
	/// default: Return Visit Summary
	/// </remarks>
	public static string RES_TOK_10641 { get { return RC.GetStr("RES_TOK_10641"); } }
	/// <summary>
	/// Versions (Field Notes)
	/// </summary>
	/// <remarks>
	/// default: Versions (Field Notes)
	/// </remarks>
	public static string RES_TOK_10642 { get { return RC.GetStr("RES_TOK_10642"); } }
	/// <summary>
	/// Versions (Visual Replies)
	/// </summary>
	/// <remarks>
	/// default: Versions (Visual Replies)
	/// </remarks>
	public static string RES_TOK_10643 { get { return RC.GetStr("RES_TOK_10643"); } }
	/// <summary>
	/// Versions (XML)
	/// </summary>
	/// <remarks>
	/// default: Versions (XML)
	/// </remarks>
	public static string RES_TOK_10644 { get { return RC.GetStr("RES_TOK_10644"); } }
	/// <summary>
	/// Wall/Floor Measurement Differential Report
	/// </summary>
	/// <remarks>
	/// default: Wall/Floor Measurement Differential Report
	/// </remarks>
	public static string RES_TOK_10645 { get { return RC.GetStr("RES_TOK_10645"); } }
	/// <summary>
	/// Totals only
	/// </summary>
	/// <remarks>
	/// default: Totals only
	/// </remarks>
	public static string RES_TOK_10646 { get { return RC.GetStr("RES_TOK_10646"); } }
	/// <summary>
	/// Damage Equipment Review
	/// </summary>
	/// <remarks>
	/// default: Damage Equipment Review
	/// </remarks>
	public static string RES_TOK_10647 { get { return RC.GetStr("RES_TOK_10647"); } }
	/// <summary>
	/// Enhanced Detail
	/// </summary>
	/// <remarks>
	/// default: Enhanced Detail
	/// </remarks>
	public static string RES_TOK_10648 { get { return RC.GetStr("RES_TOK_10648"); } }
	/// <summary>
	/// Equipment Costing
	/// </summary>
	/// <remarks>
	/// default: Equipment Costing
	/// </remarks>
	public static string RES_TOK_10649 { get { return RC.GetStr("RES_TOK_10649"); } }
	public static string RES_TOK_1065 { get { return RC.GetStr("RES_TOK_1065"); } }
	/// <summary>
	/// Equipment Costing with Photos
	/// </summary>
	/// <remarks>
	/// default: Equipment Costing with Photos
	/// </remarks>
	public static string RES_TOK_10650 { get { return RC.GetStr("RES_TOK_10650"); } }
	/// <summary>
	/// Estimate
	/// </summary>
	/// <remarks>
	/// default: Estimate
	/// </remarks>
	public static string RES_TOK_10651 { get { return RC.GetStr("RES_TOK_10651"); } }
	/// <summary>
	/// Email Complete (HTML)
	/// </summary>
	/// <remarks>
	/// default: Email Complete (HTML)
	/// </remarks>
	public static string RES_TOK_10652 { get { return RC.GetStr("RES_TOK_10652"); } }
	/// <summary>
	/// Email Brief (HTML)
	/// </summary>
	/// <remarks>
	/// default: Email Brief (HTML)
	/// </remarks>
	public static string RES_TOK_10653 { get { return RC.GetStr("RES_TOK_10653"); } }
	/// <summary>
	/// Area Summary (RCV) - Grouped by Worksheet
	/// </summary>
	/// <remarks>
	/// default: Area Summary (RCV) - Grouped by Worksheet
	/// </remarks>
	public static string RES_TOK_10654 { get { return RC.GetStr("RES_TOK_10654"); } }
	/// <summary>
	/// Estimate Noted Totals
	/// </summary>
	/// <remarks>
	/// default: Estimate Noted Totals
	/// </remarks>
	public static string RES_TOK_10655 { get { return RC.GetStr("RES_TOK_10655"); } }
	/// <summary>
	/// Total Noted (All Items)
	/// </summary>
	/// <remarks>
	/// default: Total Noted (All Items)
	/// </remarks>
	public static string RES_TOK_10656 { get { return RC.GetStr("RES_TOK_10656"); } }
	/// <summary>
	/// Total RCV
	/// </summary>
	/// <remarks>
	/// default: Total RCV
	/// </remarks>
	public static string RES_TOK_10657 { get { return RC.GetStr("RES_TOK_10657"); } }
	/// <summary>
	/// Total ACV
	/// </summary>
	/// <remarks>
	/// default: Total ACV
	/// </remarks>
	public static string RES_TOK_10658 { get { return RC.GetStr("RES_TOK_10658"); } }
	/// <summary>
	/// The keys before and after this one have a default text, but this one does not. Its text
	/// cannot be inferred from its neighbours.
	/// </summary>
	public static string RES_TOK_10659 { get { return RC.GetStr("RES_TOK_10659"); } }
	public static string RES_TOK_1066 { get { return RC.GetStr("RES_TOK_1066"); } }
	public static string RES_TOK_10660 { get { return RC.GetStr("RES_TOK_10660"); } }
	/// <summary>
	/// Total Price
	/// </summary>
	/// <remarks>
	/// default: Total Price
	/// </remarks>
	public static string RES_TOK_10661 { get { return RC.GetStr("RES_TOK_10661"); } }
	/// <summary>
	/// RES_TOK_10661 and RES_TOK_10664 have default text, but this key and the next do not. The gap
	/// in numbering carries no meaning that the code shows.
	/// </summary>
	public static string RES_TOK_10662 { get { return RC.GetStr("RES_TOK_10662"); } }
	public static string RES_TOK_10663 { get { return RC.GetStr("RES_TOK_10663"); } }
	/// <summary>
	/// Subtotal
	/// </summary>
	/// <remarks>
	/// default: Subtotal
	/// </remarks>
	public static string RES_TOK_10664 { get { return RC.GetStr("RES_TOK_10664"); } }
	/// <summary>
	/// Depr.
	/// </summary>
	/// <remarks>
	/// default: Depr.
	/// </remarks>
	public static string RES_TOK_10665 { get { return RC.GetStr("RES_TOK_10665"); } }
	/// <summary>
	/// Taxable
	/// </summary>
	/// <remarks>
	/// default: Taxable
	/// </remarks>
	public static string RES_TOK_10666 { get { return RC.GetStr("RES_TOK_10666"); } }
	/// <summary>
	/// Non Tax'D
	/// </summary>
	/// <remarks>
	/// default: Non Tax'D
	/// </remarks>
	public static string RES_TOK_10667 { get { return RC.GetStr("RES_TOK_10667"); } }
	/// <summary>
	/// Material Sales Tax
	/// </summary>
	/// <remarks>
	/// default: Material Sales Tax
	/// </remarks>
	public static string RES_TOK_10668 { get { return RC.GetStr("RES_TOK_10668"); } }
	/// <summary>
	/// Overhead
	/// </summary>
	/// <remarks>
	/// default: Overhead
	/// </remarks>
	public static string RES_TOK_10669 { get { return RC.GetStr("RES_TOK_10669"); } }
	public static string RES_TOK_1067 { get { return RC.GetStr("RES_TOK_1067"); } }
	/// <summary>
	/// Profit
	/// </summary>
	/// <remarks>
	/// default: Profit
	/// </remarks>
	public static string RES_TOK_10670 { get { return RC.GetStr("RES_TOK_10670"); } }
	/// <summary>
	/// Misc.
	/// </summary>
	/// <remarks>
	/// default: Misc.
	/// </remarks>
	public static string RES_TOK_10671 { get { return RC.GetStr("RES_TOK_10671"); } }
	/// <summary>
	/// Estimate RCV
	/// </summary>
	/// <remarks>
	/// default: Estimate RCV
	/// </remarks>
	public static string RES_TOK_10672 { get { return RC.GetStr("RES_TOK_10672"); } }
	/// <summary>
	/// Estimate RCV with Deductions
	/// </summary>
	/// <remarks>
	/// default: Estimate RCV with Deductions
	/// </remarks>
	public static string RES_TOK_10673 { get { return RC.GetStr("RES_TOK_10673"); } }
	/// <summary>
	/// This key lies between two documented labels, but it has no default text of its own.
	/// </summary>
	public static string RES_TOK_10674 { get { return RC.GetStr("RES_TOK_10674"); } }
	/// <summary>
	/// ACV Difference
	/// </summary>
	/// <remarks>
	/// default: ACV Difference
	/// </remarks>
	public static string RES_TOK_10675 { get { return RC.GetStr("RES_TOK_10675"); } }
	/// <summary>
	/// Deductible
	/// </summary>
	/// <remarks>
	/// default: Deductible
	/// </remarks>
	public static string RES_TOK_10676 { get { return RC.GetStr("RES_TOK_10676"); } }
	/// <summary>
	/// Non-recoverable Depreciation
	/// </summary>
	/// <remarks>
	/// default: Non-recoverable Depreciation
	/// </remarks>
	public static string RES_TOK_10677 { get { return RC.GetStr("RES_TOK_10677"); } }
	/// <summary>
	/// Recoverable Depreciation
	/// </summary>
	/// <remarks>
	/// default: Recoverable Depreciation
	/// </remarks>
	public static string RES_TOK_10678 { get { return RC.GetStr("RES_TOK_10678"); } }
	/// <summary>
	/// The line after this one, RES_TOK_1068, falls between RES_TOK_10679 and RES_TOK_10680 because
	/// of ordinal ordering.
	/// </summary>
	public static string RES_TOK_10679 { get { return RC.GetStr("RES_TOK_10679"); } }
	public static string RES_TOK_1068 { get { return RC.GetStr("RES_TOK_1068"); } }
	/// <summary>
	/// Net Claim
	/// </summary>
	/// <remarks>
	/// default: Net Claim
	/// </remarks>
	public static string RES_TOK_10680 { get { return RC.GetStr("RES_TOK_10680"); } }
	/// <summary>
	/// These three keys have no default text. They are looked up like the others and depend only on
	/// the store entry with the same name.
	/// </summary>
	public static string RES_TOK_10681 { get { return RC.GetStr("RES_TOK_10681"); } }
	public static string RES_TOK_10682 { get { return RC.GetStr("RES_TOK_10682"); } }
	public static string RES_TOK_10683 { get { return RC.GetStr("RES_TOK_10683"); } }
	/// <summary>
	/// Deposit
	/// </summary>
	/// <remarks>
	/// default: Deposit
	/// </remarks>
	public static string RES_TOK_10684 { get { return RC.GetStr("RES_TOK_10684"); } }
	/// <summary>
	/// Total Check
	/// </summary>
	/// <remarks>
	/// default: Total Check
	/// </remarks>
	public static string RES_TOK_10685 { get { return RC.GetStr("RES_TOK_10685"); } }
	/// <summary>
	/// From here to RES_TOK_10699 no accessor has default text. Every one of them still needs its
	/// own key in the store.
	/// </summary>
	public static string RES_TOK_10686 { get { return RC.GetStr("RES_TOK_10686"); } }
	public static string RES_TOK_10687 { get { return RC.GetStr("RES_TOK_10687"); } }
	public static string RES_TOK_10688 { get { return RC.GetStr("RES_TOK_10688"); } }
	public static string RES_TOK_10689 { get { return RC.GetStr("RES_TOK_10689"); } }
	public static string RES_TOK_1069 { get { return RC.GetStr("RES_TOK_1069"); } }
	public static string RES_TOK_10690 { get { return RC.GetStr("RES_TOK_10690"); } }
	public static string RES_TOK_10691 { get { return RC.GetStr("RES_TOK_10691"); } }
	public static string RES_TOK_10692 { get { return RC.GetStr("RES_TOK_10692"); } }
	public static string RES_TOK_10693 { get { return RC.GetStr("RES_TOK_10693"); } }
	public static string RES_TOK_10694 { get { return RC.GetStr("RES_TOK_10694"); } }
	public static string RES_TOK_10695 { get { return RC.GetStr("RES_TOK_10695"); } }
	public static string RES_TOK_10696 { get { return RC.GetStr("RES_TOK_10696"); } }
	public static string RES_TOK_10697 { get { return RC.GetStr("RES_TOK_10697"); } }
	public static string RES_TOK_10698 { get { return RC.GetStr("RES_TOK_10698"); } }
	/// <summary>
	/// RES_TOK_107, which follows, has a three-digit key. It sorts here because the comparison is
	/// character by character, not numeric.
	/// </summary>
	public static string RES_TOK_10699 { get { return RC.GetStr("RES_TOK_10699"); } }
	/// <summary>
	/// All
	/// </summary>
	/// <remarks>
	/// default: All
	/// </remarks>
	public static string RES_TOK_107 { get { return RC.GetStr("RES_TOK_107"); } }
	public static string RES_TOK_1070 { get { return RC.GetStr("RES_TOK_1070"); } }
	public static string RES_TOK_10700 { get { return RC.GetStr("RES_TOK_10700"); } }
	public static string RES_TOK_10701 { get { return RC.GetStr("RES_TOK_10701"); } }
	public static string RES_TOK_10702 { get { return RC.GetStr("RES_TOK_10702"); } }
	public static string RES_TOK_10703 { get { return RC.GetStr("RES_TOK_10703"); } }
	public static string RES_TOK_10704 { get { return RC.GetStr("RES_TOK_10704"); } }
	public static string RES_TOK_10705 { get { return RC.GetStr("RES_TOK_10705"); } }
	public static string RES_TOK_10706 { get { return RC.GetStr("RES_TOK_10706"); } }
	/// <summary>
	/// Total
	/// </summary>
	/// <remarks>
	/// default: Total
	/// </remarks>
	public static string RES_TOK_10707 { get { return RC.GetStr("RES_TOK_10707"); } }
	/// <summary>
	/// RES_TOK_10707 and RES_TOK_10709 both default to "Total" but use separate keys. Each can be
	/// translated differently, so do not merge them.
	/// </summary>
	public static string RES_TOK_10708 { get { return RC.GetStr("RES_TOK_10708"); } }
	/// <summary>
	/// Total
	/// </summary>
	/// <remarks>
	/// default: Total
	/// </remarks>
	public static string RES_TOK_10709 { get { return RC.GetStr("RES_TOK_10709"); } }
	/// <summary>
	/// Grand Total
	/// </summary>
	/// <remarks>
	/// default: Grand Total
	/// </remarks>
	public static string RES_TOK_1071 { get { return RC.GetStr("RES_TOK_1071"); } }
	/// <summary>
	/// RES_TOK_1071, just above, has a four-digit key that sorts after RES_TOK_10709 by character
	/// order.
	/// </summary>
	public static string RES_TOK_10710 { get { return RC.GetStr("RES_TOK_10710"); } }
	public static string RES_TOK_10711 { get { return RC.GetStr("RES_TOK_10711"); } }
	public static string RES_TOK_10712 { get { return RC.GetStr("RES_TOK_10712"); } }
	public static string RES_TOK_10713 { get { return RC.GetStr("RES_TOK_10713"); } }
	public static string RES_TOK_10714 { get { return RC.GetStr("RES_TOK_10714"); } }
	public static string RES_TOK_10715 { get { return RC.GetStr("RES_TOK_10715"); } }
	public static string RES_TOK_10716 { get { return RC.GetStr("RES_TOK_10716"); } }
	public static string RES_TOK_10717 { get { return RC.GetStr("RES_TOK_10717"); } }
	public static string RES_TOK_10718 { get { return RC.GetStr("RES_TOK_10718"); } }
	public static string RES_TOK_10719 { get { return RC.GetStr("RES_TOK_10719"); } }
	public static string RES_TOK_1072 { get { return RC.GetStr("RES_TOK_1072"); } }
	public static string RES_TOK_10720 { get { return RC.GetStr("RES_TOK_10720"); } }
	public static string RES_TOK_10721 { get { return RC.GetStr("RES_TOK_10721"); } }
	public static string RES_TOK_10722 { get { return RC.GetStr("RES_TOK_10722"); } }
	public static string RES_TOK_10723 { get { return RC.GetStr("RES_TOK_10723"); } }
	public static string RES_TOK_10724 { get { return RC.GetStr("RES_TOK_10724"); } }
	public static string RES_TOK_10725 { get { return RC.GetStr("RES_TOK_10725"); } }
	public static string RES_TOK_10726 { get { return RC.GetStr("RES_TOK_10726"); } }
	public static string RES_TOK_10727 { get { return RC.GetStr("RES_TOK_10727"); } }
	public static string RES_TOK_10728 { get { return RC.GetStr("RES_TOK_10728"); } }
	public static string RES_TOK_10729 { get { return RC.GetStr("RES_TOK_10729"); } }
	public static string RES_TOK_1073 { get { return RC.GetStr("RES_TOK_1073"); } }
	public static string RES_TOK_10730 { get { return RC.GetStr("RES_TOK_10730"); } }
	public static string RES_TOK_10731 { get { return RC.GetStr("RES_TOK_10731"); } }
	public static string RES_TOK_10732 { get { return RC.GetStr("RES_TOK_10732"); } }
	public static string RES_TOK_10733 { get { return RC.GetStr("RES_TOK_10733"); } }
	public static string RES_TOK_10734 { get { return RC.GetStr("RES_TOK_10734"); } }
	public static string RES_TOK_10735 { get { return RC.GetStr("RES_TOK_10735"); } }
	public static string RES_TOK_10736 { get { return RC.GetStr("RES_TOK_10736"); } }
	public static string RES_TOK_10737 { get { return RC.GetStr("RES_TOK_10737"); } }
	public static string RES_TOK_10738 { get { return RC.GetStr("RES_TOK_10738"); } }
	public static string RES_TOK_10739 { get { return RC.GetStr("RES_TOK_10739"); } }
	public static string RES_TOK_1074 { get { return RC.GetStr("RES_TOK_1074"); } }
	public static string RES_TOK_10740 { get { return RC.GetStr("RES_TOK_10740"); } }
	public static string RES_TOK_10741 { get { return RC.GetStr("RES_TOK_10741"); } }
	public static string RES_TOK_10742 { get { return RC.GetStr("RES_TOK_10742"); } }
	public static string RES_TOK_10743 { get { return RC.GetStr("RES_TOK_10743"); } }
	public static string RES_TOK_10744 { get { return RC.GetStr("RES_TOK_10744"); } }
	public static string RES_TOK_10745 { get { return RC.GetStr("RES_TOK_10745"); } }
	public static string RES_TOK_10746 { get { return RC.GetStr("RES_TOK_10746"); } }
	public static string RES_TOK_10747 { get { return RC.GetStr("RES_TOK_10747"); } }
	public static string RES_TOK_10748 { get { return RC.GetStr("RES_TOK_10748"); } }
	public static string RES_TOK_10749 { get { return RC.GetStr("RES_TOK_10749"); } }
	public static string RES_TOK_1075 { get { return RC.GetStr("RES_TOK_1075"); } }
	public static string RES_TOK_10750 { get { return RC.GetStr("RES_TOK_10750"); } }
	public static string RES_TOK_10751 { get { return RC.GetStr("RES_TOK_10751"); } }
	public static string RES_TOK_10752 { get { return RC.GetStr("RES_TOK_10752"); } }
	public static string RES_TOK_10753 { get { return RC.GetStr("RES_TOK_10753"); } }
	public static string RES_TOK_10754 { get { return RC.GetStr("RES_TOK_10754"); } }
	public static string RES_TOK_10755 { get { return RC.GetStr("RES_TOK_10755"); } }
	public static string RES_TOK_10756 { get { return RC.GetStr("RES_TOK_10756"); } }
	/// <summary>
	/// This is the last accessor in this part of RS. Because the class is partial, other parts may
	/// declare more members, and no two parts may use the same property name.
	/// </summary>
	public static string RES_TOK_10757 { get { return RC.GetStr("RES_TOK_10757"); } }
}
}
