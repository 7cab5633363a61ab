/*
 * Exposes a block of string tokens as static read-only properties of the static class RS, so
 * callers read them as RS.RES_TOK_8487 and so on without creating an instance. Each getter passes
 * a key that spells its own property name to RC.GetStr and returns whatever that call gives back.
 * The class declares no fields, so every read of a property makes the call again instead of
 * reusing an earlier result. The properties are ordered by comparing their names character by
 * character, not by numeric value, which is why shorter names such as RES_TOK_849, RES_TOK_85 and
 * RES_TOK_86 appear among the four-digit ones.
 */
using Core.Sys;

namespace Core.Rpt.Res {
	public static partial class RS {
		/// <summary>
		/// The string literal is the only link between this property and RC.GetStr. If the property
		/// is renamed without changing the literal, or the literal is edited without renaming the
		/// property, the two stop matching and the compiler cannot notice. The NotNull attribute
		/// annotates the returned value, and the getter passes that value on unchanged.
		/// </summary>
		[NotNull] public static string RES_TOK_8487 { get { return RC.GetStr("RES_TOK_8487"); } }
		[NotNull] public static string RES_TOK_8488 { get { return RC.GetStr("RES_TOK_8488"); } }
		[NotNull] public static string RES_TOK_8489 { get { return RC.GetStr("RES_TOK_8489"); } }
		/// <summary>
		/// RES_TOK_849 comes after RES_TOK_8489 because the names match up to "84" and the next
		/// character decides: '8' sorts before '9'. It comes before RES_TOK_8490 because "849" is a
		/// prefix of "8490", and a shorter name sorts before any longer name that starts with it.
		/// </summary>
		[NotNull] public static string RES_TOK_849 { get { return RC.GetStr("RES_TOK_849"); } }
		[NotNull] public static string RES_TOK_8490 { get { return RC.GetStr("RES_TOK_8490"); } }
		[NotNull] public static string RES_TOK_8491 { get { return RC.GetStr("RES_TOK_8491"); } }
		[NotNull] public static string RES_TOK_8492 { get { return RC.GetStr("RES_TOK_8492"); } }
		[NotNull] public static string RES_TOK_8493 { get { return RC.GetStr("RES_TOK_8493"); } }
		[NotNull] public static string RES_TOK_8494 { get { return RC.GetStr("RES_TOK_8494"); } }
		[NotNull] public static string RES_TOK_8495 { get { return RC.GetStr("RES_TOK_8495"); } }
		[NotNull] public static string RES_TOK_8496 { get { return RC.GetStr("RES_TOK_8496"); } }
		[NotNull] public static string RES_TOK_8497 { get { return RC.GetStr("RES_TOK_8497"); } }
		[NotNull] public static string RES_TOK_8498 { get { return RC.GetStr("RES_TOK_8498"); } }
		[NotNull] public static string RES_TOK_8499 { get { return RC.GetStr("RES_TOK_8499"); } }
		/// <summary>
		/// RES_TOK_85 follows RES_TOK_8499 because, comparing "8499" with "85", the second
		/// character decides and '4' sorts before '5'. That character-by-character rule puts a
		/// two-digit key right after the last key of the "84" run.
		/// </summary>
		[NotNull] public static string RES_TOK_85 { get { return RC.GetStr("RES_TOK_85"); } }
		/// <summary>
		/// RES_TOK_850 comes directly after RES_TOK_85 and before RES_TOK_8500 by the same prefix
		/// rule. Each shorter name is the start of the names that follow it, so it leads its group.
		/// </summary>
		[NotNull] public static string RES_TOK_850 { get { return RC.GetStr("RES_TOK_850"); } }
		[NotNull] public static string RES_TOK_8500 { get { return RC.GetStr("RES_TOK_8500"); } }
		[NotNull] public static string RES_TOK_8501 { get { return RC.GetStr("RES_TOK_8501"); } }
		[NotNull] public static string RES_TOK_8502 { get { return RC.GetStr("RES_TOK_8502"); } }
		[NotNull] public static string RES_TOK_8503 { get { return RC.GetStr("RES_TOK_8503"); } }
		[NotNull] public static string RES_TOK_8504 { get { return RC.GetStr("RES_TOK_8504"); } }
		[NotNull] public static string RES_TOK_8505 { get { return RC.GetStr("RES_TOK_8505"); } }
		[NotNull] public static string RES_TOK_8506 { get { return RC.GetStr("RES_TOK_8506"); } }
		[NotNull] public static string RES_TOK_8507 { get { return RC.GetStr("RES_TOK_8507"); } }
		[NotNull] public static string RES_TOK_8508 { get { return RC.GetStr("RES_TOK_8508"); } }
		[NotNull] public static string RES_TOK_8509 { get { return RC.GetStr("RES_TOK_8509"); } }
		/// <summary>
		/// RES_TOK_851 separates the 8500 to 8509 run from the 8510 to 8519 run. This pattern
		/// repeats: each three-digit key 85x and 86x opens the group of four-digit keys that begin
		/// with it.
		/// </summary>
		[NotNull] public static string RES_TOK_851 { get { return RC.GetStr("RES_TOK_851"); } }
		[NotNull] public static string RES_TOK_8510 { get { return RC.GetStr("RES_TOK_8510"); } }
		[NotNull] public static string RES_TOK_8511 { get { return RC.GetStr("RES_TOK_8511"); } }
		[NotNull] public static string RES_TOK_8512 { get { return RC.GetStr("RES_TOK_8512"); } }
		[NotNull] public static string RES_TOK_8513 { get { return RC.GetStr("RES_TOK_8513"); } }
		[NotNull] public static string RES_TOK_8514 { get { return RC.GetStr("RES_TOK_8514"); } }
		[NotNull] public static string RES_TOK_8515 { get { return RC.GetStr("RES_TOK_8515"); } }
		[NotNull] public static string RES_TOK_8516 { get { return RC.GetStr("RES_TOK_8516"); } }
		[NotNull] public static string RES_TOK_8517 { get { return RC.GetStr("RES_TOK_8517"); } }
		[NotNull] public static string RES_TOK_8518 { get { return RC.GetStr("RES_TOK_8518"); } }
		[NotNull] public static string RES_TOK_8519 { get { return RC.GetStr("RES_TOK_8519"); } }
		[NotNull] public static string RES_TOK_852 { get { return RC.GetStr("RES_TOK_852"); } }
		[NotNull] public static string RES_TOK_8520 { get { return RC.GetStr("RES_TOK_8520"); } }
		[NotNull] public static string RES_TOK_8521 { get { return RC.GetStr("RES_TOK_8521"); } }
		[NotNull] public static string RES_TOK_8522 { get { return RC.GetStr("RES_TOK_8522"); } }
		[NotNull] public static string RES_TOK_8523 { get { return RC.GetStr("RES_TOK_8523"); } }
		[NotNull] public static string RES_TOK_8524 { get { return RC.GetStr("RES_TOK_8524"); } }
		[NotNull] public static string RES_TOK_8525 { get { return RC.GetStr("RES_TOK_8525"); } }
		[NotNull] public static string RES_TOK_8526 { get { return RC.GetStr("RES_TOK_8526"); } }
		[NotNull] public static string RES_TOK_8527 { get { return RC.GetStr("RES_TOK_8527"); } }
		[NotNull] public static string RES_TOK_8528 { get { return RC.GetStr("RES_TOK_8528"); } }
		[NotNull] public static string RES_TOK_8529 { get { return RC.GetStr("RES_TOK_8529"); } }
		[NotNull] public static string RES_TOK_853 { get { return RC.GetStr("RES_TOK_853"); } }
		/// <summary>
		/// As a traced example, reading RS.RES_TOK_8530 runs this getter and returns the result of
		/// RC.GetStr("RES_TOK_8530"). The key differs from the one above only in its digits.
		/// </summary>
		[NotNull] public static string RES_TOK_8530 { get { return RC.GetStr("RES_TOK_8530"); } }
		[NotNull] public static string RES_TOK_8531 { get { return RC.GetStr("RES_TOK_8531"); } }
		[NotNull] public static string RES_TOK_8532 { get { return RC.GetStr("RES_TOK_8532"); } }
		[NotNull] public static string RES_TOK_8533 { get { return RC.GetStr("RES_TOK_8533"); } }
		[NotNull] public static string RES_TOK_8534 { get { return RC.GetStr("RES_TOK_8534"); } }
		[NotNull] public static string RES_TOK_8535 { get { return RC.GetStr("RES_TOK_8535"); } }
		[NotNull] public static string RES_TOK_8536 { get { return RC.GetStr("RES_TOK_8536"); } }
		[NotNull] public static string RES_TOK_8537 { get { return RC.GetStr("RES_TOK_8537"); } }
		[NotNull] public static string RES_TOK_8538 { get { return RC.GetStr("RES_TOK_8538"); } }
		[NotNull] public static string RES_TOK_8539 { get { return RC.GetStr("RES_TOK_8539"); } }
		/// <summary>
		/// RES_TOK_854 opens the 8540 to 8549 group, placed by the same rule that places
		/// RES_TOK_853 before RES_TOK_8530.
		/// </summary>
		[NotNull] public static string RES_TOK_854 { get { return RC.GetStr("RES_TOK_854"); } }
		[NotNull] public static string RES_TOK_8540 { get { return RC.GetStr("RES_TOK_8540"); } }
		[NotNull] public static string RES_TOK_8541 { get { return RC.GetStr("RES_TOK_8541"); } }
		[NotNull] public static string RES_TOK_8542 { get { return RC.GetStr("RES_TOK_8542"); } }
		[NotNull] public static string RES_TOK_8543 { get { return RC.GetStr("RES_TOK_8543"); } }
		[NotNull] public static string RES_TOK_8544 { get { return RC.GetStr("RES_TOK_8544"); } }
		[NotNull] public static string RES_TOK_8545 { get { return RC.GetStr("RES_TOK_8545"); } }
		[NotNull] public static string RES_TOK_8546 { get { return RC.GetStr("RES_TOK_8546"); } }
		[NotNull] public static string RES_TOK_8547 { get { return RC.GetStr("RES_TOK_8547"); } }
		[NotNull] public static string RES_TOK_8548 { get { return RC.GetStr("RES_TOK_8548"); } }
		[NotNull] public static string RES_TOK_8549 { get { return RC.GetStr("RES_TOK_8549"); } }
		[NotNull] public static string RES_TOK_855 { get { return RC.GetStr("RES_TOK_855"); } }
		[NotNull] public static string RES_TOK_8550 { get { return RC.GetStr("RES_TOK_8550"); } }
		[NotNull] public static string RES_TOK_8551 { get { return RC.GetStr("RES_TOK_8551"); } }
		[NotNull] public static string RES_TOK_8552 { get { return RC.GetStr("RES_TOK_8552"); } }
		[NotNull] public static string RES_TOK_8553 { get { return RC.GetStr("RES_TOK_8553"); } }
		[NotNull] public static string RES_TOK_8554 { get { return RC.GetStr("RES_TOK_8554"); } }
		[NotNull] public static string RES_TOK_8555 { get { return RC.GetStr("RES_TOK_8555"); } }
		[NotNull] public static string RES_TOK_8556 { get { return RC.GetStr("RES_TOK_8556"); } }
		[NotNull] public static string RES_TOK_8557 { get { return RC.GetStr("RES_TOK_8557"); } }
		[NotNull] public static string RES_TOK_8558 { get { return RC.GetStr("RES_TOK_8558"); } }
		[NotNull] public static string RES_TOK_8559 { get { return RC.GetStr("RES_TOK_8559"); } }
		[NotNull] public static string RES_TOK_856 { get { return RC.GetStr("RES_TOK_856"); } }
		[NotNull] public static string RES_TOK_8560 { get { return RC.GetStr("RES_TOK_8560"); } }
		[NotNull] public static string RES_TOK_8561 { get { return RC.GetStr("RES_TOK_8561"); } }
		[NotNull] public static string RES_TOK_8562 { get { return RC.GetStr("RES_TOK_8562"); } }
		[NotNull] public static string RES_TOK_8563 { get { return RC.GetStr("RES_TOK_8563"); } }
		[NotNull] public static string RES_TOK_8564 { get { return RC.GetStr("RES_TOK_8564"); } }
		[NotNull] public static string RES_TOK_8565 { get { return RC.GetStr("RES_TOK_8565"); } }
		[NotNull] public static string RES_TOK_8566 { get { return RC.GetStr("RES_TOK_8566"); } }
		[NotNull] public static string RES_TOK_8567 { get { return RC.GetStr("RES_TOK_8567"); } }
		[NotNull] public static string RES_TOK_8568 { get { return RC.GetStr("RES_TOK_8568"); } }
		[NotNull] public static string RES_TOK_8569 { get { return RC.GetStr("RES_TOK_8569"); } }
		[NotNull] public static string RES_TOK_857 { get { return RC.GetStr("RES_TOK_857"); } }
		[NotNull] public static string RES_TOK_8570 { get { return RC.GetStr("RES_TOK_8570"); } }
		/// <summary>
		/// From here on the attribute sits on its own line above each declaration. This is only a
		/// layout change: an attribute applies to the next declaration whatever the line break, so
		/// RES_TOK_8571 is annotated like the one-line properties above it.
		/// </summary>
		[NotNull]
		public static string RES_TOK_8571 { get { return RC.GetStr("RES_TOK_8571"); } }
		[NotNull]
		public static string RES_TOK_8572 { get { return RC.GetStr("RES_TOK_8572"); } }
		[NotNull]
		public static string RES_TOK_8573 { get { return RC.GetStr("RES_TOK_8573"); } }
		[NotNull]
		public static string RES_TOK_8574 { get { return RC.GetStr("RES_TOK_8574"); } }
		[NotNull]
		public static string RES_TOK_8575 { get { return RC.GetStr("RES_TOK_8575"); } }
		[NotNull]
		public static string RES_TOK_8576 { get { return RC.GetStr("RES_TOK_8576"); } }
		[NotNull]
		public static string RES_TOK_8577 { get { return RC.GetStr("RES_TOK_8577"); } }
		[NotNull]
		public static string RES_TOK_8578 { get { return RC.GetStr("RES_TOK_8578"); } }
		[NotNull]
		public static string RES_TOK_8579 { get { return RC.GetStr("RES_TOK_8579"); } }
		/// <summary>
		/// RES_TOK_858 keeps the one-line layout but still lands between RES_TOK_8579 and
		/// RES_TOK_8580. Its position follows the name ordering, not the two layouts, so a
		/// maintainer adding a key should place it by comparing names, not by looking at
		/// neighbouring formatting.
		/// </summary>
		[NotNull] public static string RES_TOK_858 { get { return RC.GetStr("RES_TOK_858"); } }
		[NotNull]
		public static string RES_TOK_8580 { get { return RC.GetStr("RES_TOK_8580"); } }
		[NotNull]
		public static string RES_TOK_8581 { get { return RC.GetStr("RES_TOK_8581"); } }
		[NotNull]
		public static string RES_TOK_8582 { get { return RC.GetStr("RES_TOK_8582"); } }
		[NotNull]
		public static string RES_TOK_8583 { get { return RC.GetStr("RES_TOK_8583"); } }
		[NotNull]
		public static string RES_TOK_8584 { get { return RC.GetStr("RES_TOK_8584"); } }
		[NotNull]
		public static string RES_TOK_8585 { get { return RC.GetStr("RES_TOK_8585"); } }
		[NotNull]
		public static string RES_TOK_8586 { get { return RC.GetStr("RES_TOK_8586"); } }
		[NotNull]
		public static string RES_TOK_8587 { get { return RC.GetStr("RES_TOK_8587"); } }
		[NotNull]
		public static string RES_TOK_8588 { get { return RC.GetStr("RES_TOK_8588"); } }
		[NotNull]
		public static string RES_TOK_8589 { get { return RC.GetStr("RES_TOK_8589"); } }
		/// <summary>
		/// RES_TOK_859 sits after RES_TOK_8589: comparing "8589" with "859", the third character
		/// decides and '8' sorts before '9'.
		/// </summary>
		[NotNull] public static string RES_TOK_859 { get { return RC.GetStr("RES_TOK_859"); } }
		[NotNull]
		public static string RES_TOK_8590 { get { return RC.GetStr("RES_TOK_8590"); } }
		[NotNull]
		public static string RES_TOK_8591 { get { return RC.GetStr("RES_TOK_8591"); } }
		[NotNull]
		public static string RES_TOK_8592 { get { return RC.GetStr("RES_TOK_8592"); } }
		[NotNull]
		public static string RES_TOK_8593 { get { return RC.GetStr("RES_TOK_8593"); } }
		[NotNull]
		public static string RES_TOK_8594 { get { return RC.GetStr("RES_TOK_8594"); } }
		[NotNull]
		public static string RES_TOK_8595 { get { return RC.GetStr("RES_TOK_8595"); } }
		[NotNull]
		public static string RES_TOK_8596 { get { return RC.GetStr("RES_TOK_8596"); } }
		[NotNull]
		public static string RES_TOK_8597 { get { return RC.GetStr("RES_TOK_8597"); } }
		[NotNull]
		public static string RES_TOK_8598 { get { return RC.GetStr("RES_TOK_8598"); } }
		[NotNull]
		public static string RES_TOK_8599 { get { return RC.GetStr("RES_TOK_8599"); } }
		/// <summary>
		/// RES_TOK_86 follows RES_TOK_8599 because, comparing "8599" with "86", the second
		/// character decides and '5' sorts before '6'. This two-digit key marks where the "85"
		/// names end and the "86" names begin.
		/// </summary>
		[NotNull] public static string RES_TOK_86 { get { return RC.GetStr("RES_TOK_86"); } }
		/// <summary>
		/// RES_TOK_860 follows RES_TOK_86 and leads RES_TOK_8600, matching how RES_TOK_850 leads
		/// RES_TOK_8500 earlier in the class.
		/// </summary>
		[NotNull] public static string RES_TOK_860 { get { return RC.GetStr("RES_TOK_860"); } }
		[NotNull]
		public static string RES_TOK_8600 { get { return RC.GetStr("RES_TOK_8600"); } }
		[NotNull]
		public static string RES_TOK_8601 { get { return RC.GetStr("RES_TOK_8601"); } }
		[NotNull]
		public static string RES_TOK_8602 { get { return RC.GetStr("RES_TOK_8602"); } }
		[NotNull]
		public static string RES_TOK_8603 { get { return RC.GetStr("RES_TOK_8603"); } }
		[NotNull]
		public static string RES_TOK_8604 { get { return RC.GetStr("RES_TOK_8604"); } }
		[NotNull]
		public static string RES_TOK_8605 { get { return RC.GetStr("RES_TOK_8605"); } }
		[NotNull]
		public static string RES_TOK_8606 { get { return RC.GetStr("RES_TOK_8606"); } }
		[NotNull]
		public static string RES_TOK_8607 { get { return RC.GetStr("RES_TOK_8607"); } }
		[NotNull]
		public static string RES_TOK_8608 { get { return RC.GetStr("RES_TOK_8608"); } }
		[NotNull]
		public static string RES_TOK_8609 { get { return RC.GetStr("RES_TOK_8609"); } }
		[NotNull] public static string RES_TOK_861 { get { return RC.GetStr("RES_TOK_861"); } }
		[NotNull]
		public static string RES_TOK_8610 { get { return RC.GetStr("RES_TOK_8610"); } }
		[NotNull]
		public static string RES_TOK_8611 { get { return RC.GetStr("RES_TOK_8611"); } }
		[NotNull]
		public static string RES_TOK_8612 { get { return RC.GetStr("RES_TOK_8612"); } }
		[NotNull]
		public static string RES_TOK_8613 { get { return RC.GetStr("RES_TOK_8613"); } }
		[NotNull]
		public static string RES_TOK_8614 { get { return RC.GetStr("RES_TOK_8614"); } }
		[NotNull]
		public static string RES_TOK_8615 { get { return RC.GetStr("RES_TOK_8615"); } }
		[NotNull]
		public static string RES_TOK_8616 { get { return RC.GetStr("RES_TOK_8616"); } }
		[NotNull]
		public static string RES_TOK_8617 { get { return RC.GetStr("RES_TOK_8617"); } }
		[NotNull]
		public static string RES_TOK_8618 { get { return RC.GetStr("RES_TOK_8618"); } }
		[NotNull]
		public static string RES_TOK_8619 { get { return RC.GetStr("RES_TOK_8619"); } }
		/// <summary>
		/// RES_TOK_862 comes between RES_TOK_8619 and RES_TOK_8620. Keeping that spot matters only
		/// for reading and merging. Member order does not change the key any getter sends.
		/// </summary>
		[NotNull] public static string RES_TOK_862 { get { return RC.GetStr("RES_TOK_862"); } }
		[NotNull]
		public static string RES_TOK_8620 { get { return RC.GetStr("RES_TOK_8620"); } }
		[NotNull]
		public static string RES_TOK_8621 { get { return RC.GetStr("RES_TOK_8621"); } }
		[NotNull]
		public static string RES_TOK_8622 { get { return RC.GetStr("RES_TOK_8622"); } }
		[NotNull]
		public static string RES_TOK_8623 { get { return RC.GetStr("RES_TOK_8623"); } }
		[NotNull]
		public static string RES_TOK_8624 { get { return RC.GetStr("RES_TOK_8624"); } }
		[NotNull]
		public static string RES_TOK_8625 { get { return RC.GetStr("RES_TOK_8625"); } }
		[NotNull]
		public static string RES_TOK_8626 { get { return RC.GetStr("RES_TOK_8626"); } }
		[NotNull]
		public static string RES_TOK_8627 { get { return RC.GetStr("RES_TOK_8627"); } }
		[NotNull]
		public static string RES_TOK_8628 { get { return RC.GetStr("RES_TOK_8628"); } }
		[NotNull]
		public static string RES_TOK_8629 { get { return RC.GetStr("RES_TOK_8629"); } }
		[NotNull] public static string RES_TOK_863 { get { return RC.GetStr("RES_TOK_863"); } }
		[NotNull]
		public static string RES_TOK_8630 { get { return RC.GetStr("RES_TOK_8630"); } }
		[NotNull]
		public static string RES_TOK_8631 { get { return RC.GetStr("RES_TOK_8631"); } }
		[NotNull]
		public static string RES_TOK_8632 { get { return RC.GetStr("RES_TOK_8632"); } }
		[NotNull]
		public static string RES_TOK_8633 { get { return RC.GetStr("RES_TOK_8633"); } }
		[NotNull]
		public static string RES_TOK_8634 { get { return RC.GetStr("RES_TOK_8634"); } }
		[NotNull]
		public static string RES_TOK_8635 { get { return RC.GetStr("RES_TOK_8635"); } }
		[NotNull]
		public static string RES_TOK_8636 { get { return RC.GetStr("RES_TOK_8636"); } }
		[NotNull]
		public static string RES_TOK_8637 { get { return RC.GetStr("RES_TOK_8637"); } }
		[NotNull]
		public static string RES_TOK_8638 { get { return RC.GetStr("RES_TOK_8638"); } }
		[NotNull]
		public static string RES_TOK_8639 { get { return RC.GetStr("RES_TOK_8639"); } }
		/// <summary>
		/// Like every property here, RES_TOK_864 has only a getter, so the key it sends is fixed at
		/// compile time. Nothing in this class can point it at another key while the program runs.
		/// </summary>
		[NotNull] public static string RES_TOK_864 { get { return RC.GetStr("RES_TOK_864"); } }
		[NotNull]
		public static string RES_TOK_8640 { get { return RC.GetStr("RES_TOK_8640"); } }
		[NotNull]
		public static string RES_TOK_8641 { get { return RC.GetStr("RES_TOK_8641"); } }
		[NotNull]
		public static string RES_TOK_8642 { get { return RC.GetStr("RES_TOK_8642"); } }
		[NotNull]
		public static string RES_TOK_8643 { get { return RC.GetStr("RES_TOK_8643"); } }
		[NotNull]
		public static string RES_TOK_8644 { get { return RC.GetStr("RES_TOK_8644"); } }
		[NotNull]
		public static string RES_TOK_8645 { get { return RC.GetStr("RES_TOK_8645"); } }
		[NotNull]
		public static string RES_TOK_8646 { get { return RC.GetStr("RES_TOK_8646"); } }
		[NotNull]
		public static string RES_TOK_8647 { get { return RC.GetStr("RES_TOK_8647"); } }
		[NotNull]
		public static string RES_TOK_8648 { get { return RC.GetStr("RES_TOK_8648"); } }
		[NotNull]
		public static string RES_TOK_8649 { get { return RC.GetStr("RES_TOK_8649"); } }
		[NotNull] public static string RES_TOK_865 { get { return RC.GetStr("RES_TOK_865"); } }
		[NotNull]
		public static string RES_TOK_8650 { get { return RC.GetStr("RES_TOK_8650"); } }
		[NotNull]
		public static string RES_TOK_8651 { get { return RC.GetStr("RES_TOK_8651"); } }
		[NotNull]
		public static string RES_TOK_8652 { get { return RC.GetStr("RES_TOK_8652"); } }
		[NotNull]
		public static string RES_TOK_8653 { get { return RC.GetStr("RES_TOK_8653"); } }
		[NotNull]
		public static string RES_TOK_8654 { get { return RC.GetStr("RES_TOK_8654"); } }
		[NotNull]
		public static string RES_TOK_8655 { get { return RC.GetStr("RES_TOK_8655"); } }
		[NotNull]
		public static string RES_TOK_8656 { get { return RC.GetStr("RES_TOK_8656"); } }
		[NotNull]
		public static string RES_TOK_8657 { get { return RC.GetStr("RES_TOK_8657"); } }
		[NotNull]
		public static string RES_TOK_8658 { get { return RC.GetStr("RES_TOK_8658"); } }
		[NotNull]
		public static string RES_TOK_8659 { get { return RC.GetStr("RES_TOK_8659"); } }
		/// <summary>
		/// RES_TOK_866 is the last three-digit key in this block and leads the final run,
		/// RES_TOK_8660 to RES_TOK_8667.
		/// </summary>
		[NotNull] public static string RES_TOK_866 { get { return RC.GetStr("RES_TOK_866"); } }
		[NotNull]
		public static string RES_TOK_8660 { get { return RC.GetStr("RES_TOK_8660"); } }
		[NotNull]
		public static string RES_TOK_8661 { get { return RC.GetStr("RES_TOK_8661"); } }
		[NotNull]
		public static string RES_TOK_8662 { get { return RC.GetStr("RES_TOK_8662"); } }
		[NotNull]
		public static string RES_TOK_8663 { get { return RC.GetStr("RES_TOK_8663"); } }
		[NotNull]
		public static string RES_TOK_8664 { get { return RC.GetStr("RES_TOK_8664"); } }
		[NotNull]
		public static string RES_TOK_8665 { get { return RC.GetStr("RES_TOK_8665"); } }
		[NotNull]
		public static string RES_TOK_8666 { get { return RC.GetStr("RES_TOK_8666"); } }
		/// <summary>
		/// RES_TOK_8667 is the highest-sorting name declared here. Under the character-by-character
		/// ordering used throughout, a key that sorts after "RES_TOK_8667" would go below this
		/// property, and one that sorts before it goes at its matching place above.
		/// </summary>
		[NotNull]
		public static string RES_TOK_8667 { get { return RC.GetStr("RES_TOK_8667"); } }
	}


}
