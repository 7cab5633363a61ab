/*
 * Exposes resource strings as read-only static properties of the static partial class RS, one
 * property per key. Each getter passes its own name, as a string literal, to RC.GetStr and returns
 * whatever that call gives back. The class holds no fields and does no caching, so every read of a
 * property makes a fresh lookup. Callers need no setup or call order within this class. Any load
 * order or failure handling depends on RC.
 */
namespace Jalterel.Core.ResourceStrings.Report
{
    public static partial class RS
    {
        /// <summary>
        /// Every property in this file follows this shape: a getter with no setter whose key
        /// literal matches the property name character for character. The literal, not the property
        /// name, decides which entry RC.GetStr looks up. If a property is renamed without its
        /// literal, it silently keeps reading the old key. If the literal is mistyped, the property
        /// reads a different key while still compiling.
        /// </summary>
        public static string RES_TOK_8528 { get { return RC.GetStr("RES_TOK_8528"); } }
        public static string RES_TOK_8529 { get { return RC.GetStr("RES_TOK_8529"); } }
        /// <summary>
        /// Members are sorted as strings, comparing one character at a time, not by numeric value.
        /// "8529" comes before "853" because the third characters are '2' and '3'. "853" comes
        /// before "8530" because a prefix sorts ahead of any longer string that starts with it. So
        /// short keys such as 853 to 859 sit among the four-digit 85xx keys instead of at the top.
        /// </summary>
        public static string RES_TOK_853 { get { return RC.GetStr("RES_TOK_853"); } }
        public static string RES_TOK_8530 { get { return RC.GetStr("RES_TOK_8530"); } }
        public static string RES_TOK_8531 { get { return RC.GetStr("RES_TOK_8531"); } }
        public static string RES_TOK_8532 { get { return RC.GetStr("RES_TOK_8532"); } }
        public static string RES_TOK_8533 { get { return RC.GetStr("RES_TOK_8533"); } }
        public static string RES_TOK_8534 { get { return RC.GetStr("RES_TOK_8534"); } }
        public static string RES_TOK_8535 { get { return RC.GetStr("RES_TOK_8535"); } }
        public static string RES_TOK_8536 { get { return RC.GetStr("RES_TOK_8536"); } }
        public static string RES_TOK_8537 { get { return RC.GetStr("RES_TOK_8537"); } }
        public static string RES_TOK_8538 { get { return RC.GetStr("RES_TOK_8538"); } }
        public static string RES_TOK_8539 { get { return RC.GetStr("RES_TOK_8539"); } }
        /// <summary>
        /// The same string ordering places RES_TOK_854 between RES_TOK_8539 and RES_TOK_8540. When
        /// searching for a token, look it up by exact name rather than by expected numeric
        /// position.
        /// </summary>
        public static string RES_TOK_854 { get { return RC.GetStr("RES_TOK_854"); } }
        public static string RES_TOK_8540 { get { return RC.GetStr("RES_TOK_8540"); } }
        public static string RES_TOK_8541 { get { return RC.GetStr("RES_TOK_8541"); } }
        public static string RES_TOK_8542 { get { return RC.GetStr("RES_TOK_8542"); } }
        public static string RES_TOK_8543 { get { return RC.GetStr("RES_TOK_8543"); } }
        public static string RES_TOK_8544 { get { return RC.GetStr("RES_TOK_8544"); } }
        public static string RES_TOK_8545 { get { return RC.GetStr("RES_TOK_8545"); } }
        public static string RES_TOK_8546 { get { return RC.GetStr("RES_TOK_8546"); } }
        public static string RES_TOK_8547 { get { return RC.GetStr("RES_TOK_8547"); } }
        public static string RES_TOK_8548 { get { return RC.GetStr("RES_TOK_8548"); } }
        public static string RES_TOK_8549 { get { return RC.GetStr("RES_TOK_8549"); } }
        public static string RES_TOK_855 { get { return RC.GetStr("RES_TOK_855"); } }
        public static string RES_TOK_8550 { get { return RC.GetStr("RES_TOK_8550"); } }
        public static string RES_TOK_8551 { get { return RC.GetStr("RES_TOK_8551"); } }
        public static string RES_TOK_8552 { get { return RC.GetStr("RES_TOK_8552"); } }
        public static string RES_TOK_8553 { get { return RC.GetStr("RES_TOK_8553"); } }
        public static string RES_TOK_8554 { get { return RC.GetStr("RES_TOK_8554"); } }
        public static string RES_TOK_8555 { get { return RC.GetStr("RES_TOK_8555"); } }
        public static string RES_TOK_8556 { get { return RC.GetStr("RES_TOK_8556"); } }
        public static string RES_TOK_8557 { get { return RC.GetStr("RES_TOK_8557"); } }
        public static string RES_TOK_8558 { get { return RC.GetStr("RES_TOK_8558"); } }
        public static string RES_TOK_8559 { get { return RC.GetStr("RES_TOK_8559"); } }
        /// <summary>
        /// No null or empty check happens here. A null, an empty string, or an exception from
        /// RC.GetStr reaches the caller unchanged.
        /// </summary>
        public static string RES_TOK_856 { get { return RC.GetStr("RES_TOK_856"); } }
        public static string RES_TOK_8560 { get { return RC.GetStr("RES_TOK_8560"); } }
        public static string RES_TOK_8561 { get { return RC.GetStr("RES_TOK_8561"); } }
        public static string RES_TOK_8562 { get { return RC.GetStr("RES_TOK_8562"); } }
        public static string RES_TOK_8563 { get { return RC.GetStr("RES_TOK_8563"); } }
        public static string RES_TOK_8564 { get { return RC.GetStr("RES_TOK_8564"); } }
        public static string RES_TOK_8565 { get { return RC.GetStr("RES_TOK_8565"); } }
        public static string RES_TOK_8566 { get { return RC.GetStr("RES_TOK_8566"); } }
        public static string RES_TOK_8567 { get { return RC.GetStr("RES_TOK_8567"); } }
        public static string RES_TOK_8568 { get { return RC.GetStr("RES_TOK_8568"); } }
        public static string RES_TOK_8569 { get { return RC.GetStr("RES_TOK_8569"); } }
        public static string RES_TOK_857 { get { return RC.GetStr("RES_TOK_857"); } }
        public static string RES_TOK_8570 { get { return RC.GetStr("RES_TOK_8570"); } }
        public static string RES_TOK_8571 { get { return RC.GetStr("RES_TOK_8571"); } }
        public static string RES_TOK_8572 { get { return RC.GetStr("RES_TOK_8572"); } }
        public static string RES_TOK_8573 { get { return RC.GetStr("RES_TOK_8573"); } }
        public static string RES_TOK_8574 { get { return RC.GetStr("RES_TOK_8574"); } }
        public static string RES_TOK_8575 { get { return RC.GetStr("RES_TOK_8575"); } }
        public static string RES_TOK_8576 { get { return RC.GetStr("RES_TOK_8576"); } }
        public static string RES_TOK_8577 { get { return RC.GetStr("RES_TOK_8577"); } }
        public static string RES_TOK_8578 { get { return RC.GetStr("RES_TOK_8578"); } }
        public static string RES_TOK_8579 { get { return RC.GetStr("RES_TOK_8579"); } }
        public static string RES_TOK_858 { get { return RC.GetStr("RES_TOK_858"); } }
        public static string RES_TOK_8580 { get { return RC.GetStr("RES_TOK_8580"); } }
        public static string RES_TOK_8581 { get { return RC.GetStr("RES_TOK_8581"); } }
        public static string RES_TOK_8582 { get { return RC.GetStr("RES_TOK_8582"); } }
        public static string RES_TOK_8583 { get { return RC.GetStr("RES_TOK_8583"); } }
        public static string RES_TOK_8584 { get { return RC.GetStr("RES_TOK_8584"); } }
        public static string RES_TOK_8585 { get { return RC.GetStr("RES_TOK_8585"); } }
        public static string RES_TOK_8586 { get { return RC.GetStr("RES_TOK_8586"); } }
        public static string RES_TOK_8587 { get { return RC.GetStr("RES_TOK_8587"); } }
        public static string RES_TOK_8588 { get { return RC.GetStr("RES_TOK_8588"); } }
        public static string RES_TOK_8589 { get { return RC.GetStr("RES_TOK_8589"); } }
        public static string RES_TOK_859 { get { return RC.GetStr("RES_TOK_859"); } }
        public static string RES_TOK_8590 { get { return RC.GetStr("RES_TOK_8590"); } }
        public static string RES_TOK_8591 { get { return RC.GetStr("RES_TOK_8591"); } }
        public static string RES_TOK_8592 { get { return RC.GetStr("RES_TOK_8592"); } }
        public static string RES_TOK_8593 { get { return RC.GetStr("RES_TOK_8593"); } }
        public static string RES_TOK_8594 { get { return RC.GetStr("RES_TOK_8594"); } }
        public static string RES_TOK_8595 { get { return RC.GetStr("RES_TOK_8595"); } }
        public static string RES_TOK_8596 { get { return RC.GetStr("RES_TOK_8596"); } }
        public static string RES_TOK_8597 { get { return RC.GetStr("RES_TOK_8597"); } }
        public static string RES_TOK_8598 { get { return RC.GetStr("RES_TOK_8598"); } }
        public static string RES_TOK_8599 { get { return RC.GetStr("RES_TOK_8599"); } }
        /// <summary>
        /// RES_TOK_86 falls between RES_TOK_8599 and RES_TOK_860. Comparing "8599" with "86" stops
        /// at the second character, where '5' is less than '6'. The two-digit key 86 then sorts
        /// ahead of "860" because it is a prefix of it.
        /// </summary>
        public static string RES_TOK_86 { get { return RC.GetStr("RES_TOK_86"); } }
        public static string RES_TOK_860 { get { return RC.GetStr("RES_TOK_860"); } }
        public static string RES_TOK_8600 { get { return RC.GetStr("RES_TOK_8600"); } }
        public static string RES_TOK_8601 { get { return RC.GetStr("RES_TOK_8601"); } }
        public static string RES_TOK_8602 { get { return RC.GetStr("RES_TOK_8602"); } }
        public static string RES_TOK_8603 { get { return RC.GetStr("RES_TOK_8603"); } }
        public static string RES_TOK_8604 { get { return RC.GetStr("RES_TOK_8604"); } }
        public static string RES_TOK_8605 { get { return RC.GetStr("RES_TOK_8605"); } }
        public static string RES_TOK_8606 { get { return RC.GetStr("RES_TOK_8606"); } }
        public static string RES_TOK_8607 { get { return RC.GetStr("RES_TOK_8607"); } }
        public static string RES_TOK_8608 { get { return RC.GetStr("RES_TOK_8608"); } }
        public static string RES_TOK_8609 { get { return RC.GetStr("RES_TOK_8609"); } }
        /// <summary>
        /// The 86x three-digit keys continue to appear among the 86xx keys, one after each group of
        /// ten four-digit keys. Here RES_TOK_861 follows RES_TOK_8609.
        /// </summary>
        public static string RES_TOK_861 { get { return RC.GetStr("RES_TOK_861"); } }
        public static string RES_TOK_8610 { get { return RC.GetStr("RES_TOK_8610"); } }
        public static string RES_TOK_8611 { get { return RC.GetStr("RES_TOK_8611"); } }
        public static string RES_TOK_8612 { get { return RC.GetStr("RES_TOK_8612"); } }
        public static string RES_TOK_8613 { get { return RC.GetStr("RES_TOK_8613"); } }
        public static string RES_TOK_8614 { get { return RC.GetStr("RES_TOK_8614"); } }
        public static string RES_TOK_8615 { get { return RC.GetStr("RES_TOK_8615"); } }
        public static string RES_TOK_8616 { get { return RC.GetStr("RES_TOK_8616"); } }
        public static string RES_TOK_8617 { get { return RC.GetStr("RES_TOK_8617"); } }
        public static string RES_TOK_8618 { get { return RC.GetStr("RES_TOK_8618"); } }
        public static string RES_TOK_8619 { get { return RC.GetStr("RES_TOK_8619"); } }
        public static string RES_TOK_862 { get { return RC.GetStr("RES_TOK_862"); } }
        public static string RES_TOK_8620 { get { return RC.GetStr("RES_TOK_8620"); } }
        public static string RES_TOK_8621 { get { return RC.GetStr("RES_TOK_8621"); } }
        public static string RES_TOK_8622 { get { return RC.GetStr("RES_TOK_8622"); } }
        public static string RES_TOK_8623 { get { return RC.GetStr("RES_TOK_8623"); } }
        public static string RES_TOK_8624 { get { return RC.GetStr("RES_TOK_8624"); } }
        public static string RES_TOK_8625 { get { return RC.GetStr("RES_TOK_8625"); } }
        public static string RES_TOK_8626 { get { return RC.GetStr("RES_TOK_8626"); } }
        public static string RES_TOK_8627 { get { return RC.GetStr("RES_TOK_8627"); } }
        public static string RES_TOK_8628 { get { return RC.GetStr("RES_TOK_8628"); } }
        public static string RES_TOK_8629 { get { return RC.GetStr("RES_TOK_8629"); } }
        public static string RES_TOK_863 { get { return RC.GetStr("RES_TOK_863"); } }
        public static string RES_TOK_8630 { get { return RC.GetStr("RES_TOK_8630"); } }
        public static string RES_TOK_8631 { get { return RC.GetStr("RES_TOK_8631"); } }
        public static string RES_TOK_8632 { get { return RC.GetStr("RES_TOK_8632"); } }
        public static string RES_TOK_8633 { get { return RC.GetStr("RES_TOK_8633"); } }
        public static string RES_TOK_8634 { get { return RC.GetStr("RES_TOK_8634"); } }
        public static string RES_TOK_8635 { get { return RC.GetStr("RES_TOK_8635"); } }
        public static string RES_TOK_8636 { get { return RC.GetStr("RES_TOK_8636"); } }
        public static string RES_TOK_8637 { get { return RC.GetStr("RES_TOK_8637"); } }
        public static string RES_TOK_8638 { get { return RC.GetStr("RES_TOK_8638"); } }
        public static string RES_TOK_8639 { get { return RC.GetStr("RES_TOK_8639"); } }
        public static string RES_TOK_864 { get { return RC.GetStr("RES_TOK_864"); } }
        public static string RES_TOK_8640 { get { return RC.GetStr("RES_TOK_8640"); } }
        public static string RES_TOK_8641 { get { return RC.GetStr("RES_TOK_8641"); } }
        public static string RES_TOK_8642 { get { return RC.GetStr("RES_TOK_8642"); } }
        public static string RES_TOK_8643 { get { return RC.GetStr("RES_TOK_8643"); } }
        public static string RES_TOK_8644 { get { return RC.GetStr("RES_TOK_8644"); } }
        public static string RES_TOK_8645 { get { return RC.GetStr("RES_TOK_8645"); } }
        public static string RES_TOK_8646 { get { return RC.GetStr("RES_TOK_8646"); } }
        public static string RES_TOK_8647 { get { return RC.GetStr("RES_TOK_8647"); } }
        public static string RES_TOK_8648 { get { return RC.GetStr("RES_TOK_8648"); } }
        public static string RES_TOK_8649 { get { return RC.GetStr("RES_TOK_8649"); } }
        public static string RES_TOK_865 { get { return RC.GetStr("RES_TOK_865"); } }
        public static string RES_TOK_8650 { get { return RC.GetStr("RES_TOK_8650"); } }
        public static string RES_TOK_8651 { get { return RC.GetStr("RES_TOK_8651"); } }
        public static string RES_TOK_8652 { get { return RC.GetStr("RES_TOK_8652"); } }
        public static string RES_TOK_8653 { get { return RC.GetStr("RES_TOK_8653"); } }
        public static string RES_TOK_8654 { get { return RC.GetStr("RES_TOK_8654"); } }
        public static string RES_TOK_8655 { get { return RC.GetStr("RES_TOK_8655"); } }
        public static string RES_TOK_8656 { get { return RC.GetStr("RES_TOK_8656"); } }
        public static string RES_TOK_8657 { get { return RC.GetStr("RES_TOK_8657"); } }
        public static string RES_TOK_8658 { get { return RC.GetStr("RES_TOK_8658"); } }
        public static string RES_TOK_8659 { get { return RC.GetStr("RES_TOK_8659"); } }
        /// <summary>
        /// Each getter runs its lookup on every access. Code that reads the same token many times
        /// in a loop calls RC.GetStr that many times, since this class keeps no copy of earlier
        /// results.
        /// </summary>
        public static string RES_TOK_866 { get { return RC.GetStr("RES_TOK_866"); } }
        public static string RES_TOK_8660 { get { return RC.GetStr("RES_TOK_8660"); } }
        public static string RES_TOK_8661 { get { return RC.GetStr("RES_TOK_8661"); } }
        public static string RES_TOK_8662 { get { return RC.GetStr("RES_TOK_8662"); } }
        public static string RES_TOK_8663 { get { return RC.GetStr("RES_TOK_8663"); } }
        public static string RES_TOK_8664 { get { return RC.GetStr("RES_TOK_8664"); } }
        public static string RES_TOK_8665 { get { return RC.GetStr("RES_TOK_8665"); } }
        public static string RES_TOK_8666 { get { return RC.GetStr("RES_TOK_8666"); } }
        public static string RES_TOK_8667 { get { return RC.GetStr("RES_TOK_8667"); } }
        public static string RES_TOK_8668 { get { return RC.GetStr("RES_TOK_8668"); } }
        public static string RES_TOK_8669 { get { return RC.GetStr("RES_TOK_8669"); } }
        public static string RES_TOK_867 { get { return RC.GetStr("RES_TOK_867"); } }
        public static string RES_TOK_8670 { get { return RC.GetStr("RES_TOK_8670"); } }
        public static string RES_TOK_8671 { get { return RC.GetStr("RES_TOK_8671"); } }
        public static string RES_TOK_8672 { get { return RC.GetStr("RES_TOK_8672"); } }
        public static string RES_TOK_8673 { get { return RC.GetStr("RES_TOK_8673"); } }
        public static string RES_TOK_8674 { get { return RC.GetStr("RES_TOK_8674"); } }
        public static string RES_TOK_8675 { get { return RC.GetStr("RES_TOK_8675"); } }
        public static string RES_TOK_8676 { get { return RC.GetStr("RES_TOK_8676"); } }
        public static string RES_TOK_8677 { get { return RC.GetStr("RES_TOK_8677"); } }
        public static string RES_TOK_8678 { get { return RC.GetStr("RES_TOK_8678"); } }
        public static string RES_TOK_8679 { get { return RC.GetStr("RES_TOK_8679"); } }
        public static string RES_TOK_868 { get { return RC.GetStr("RES_TOK_868"); } }
        public static string RES_TOK_8680 { get { return RC.GetStr("RES_TOK_8680"); } }
        public static string RES_TOK_8681 { get { return RC.GetStr("RES_TOK_8681"); } }
        public static string RES_TOK_8682 { get { return RC.GetStr("RES_TOK_8682"); } }
        public static string RES_TOK_8683 { get { return RC.GetStr("RES_TOK_8683"); } }
        public static string RES_TOK_8684 { get { return RC.GetStr("RES_TOK_8684"); } }
        public static string RES_TOK_8685 { get { return RC.GetStr("RES_TOK_8685"); } }
        public static string RES_TOK_8686 { get { return RC.GetStr("RES_TOK_8686"); } }
        public static string RES_TOK_8687 { get { return RC.GetStr("RES_TOK_8687"); } }
        public static string RES_TOK_8688 { get { return RC.GetStr("RES_TOK_8688"); } }
        public static string RES_TOK_8689 { get { return RC.GetStr("RES_TOK_8689"); } }
        public static string RES_TOK_869 { get { return RC.GetStr("RES_TOK_869"); } }
        public static string RES_TOK_8690 { get { return RC.GetStr("RES_TOK_8690"); } }
        public static string RES_TOK_8691 { get { return RC.GetStr("RES_TOK_8691"); } }
        public static string RES_TOK_8692 { get { return RC.GetStr("RES_TOK_8692"); } }
        public static string RES_TOK_8693 { get { return RC.GetStr("RES_TOK_8693"); } }
        public static string RES_TOK_8694 { get { return RC.GetStr("RES_TOK_8694"); } }
        public static string RES_TOK_8695 { get { return RC.GetStr("RES_TOK_8695"); } }
        public static string RES_TOK_8696 { get { return RC.GetStr("RES_TOK_8696"); } }
        public static string RES_TOK_8697 { get { return RC.GetStr("RES_TOK_8697"); } }
        public static string RES_TOK_8698 { get { return RC.GetStr("RES_TOK_8698"); } }
        public static string RES_TOK_8699 { get { return RC.GetStr("RES_TOK_8699"); } }
        /// <summary>
        /// RES_TOK_87 follows RES_TOK_8699 for the same reason that RES_TOK_86 follows
        /// RES_TOK_8599: '6' is less than '7' at the second character, and the shorter key then
        /// sorts before its three-digit extensions.
        /// </summary>
        public static string RES_TOK_87 { get { return RC.GetStr("RES_TOK_87"); } }
        public static string RES_TOK_870 { get { return RC.GetStr("RES_TOK_870"); } }
        public static string RES_TOK_8700 { get { return RC.GetStr("RES_TOK_8700"); } }
        public static string RES_TOK_8701 { get { return RC.GetStr("RES_TOK_8701"); } }
        public static string RES_TOK_8702 { get { return RC.GetStr("RES_TOK_8702"); } }
        public static string RES_TOK_8703 { get { return RC.GetStr("RES_TOK_8703"); } }
        public static string RES_TOK_8704 { get { return RC.GetStr("RES_TOK_8704"); } }
        public static string RES_TOK_8705 { get { return RC.GetStr("RES_TOK_8705"); } }
        public static string RES_TOK_8706 { get { return RC.GetStr("RES_TOK_8706"); } }
        public static string RES_TOK_8707 { get { return RC.GetStr("RES_TOK_8707"); } }
        public static string RES_TOK_8708 { get { return RC.GetStr("RES_TOK_8708"); } }
        public static string RES_TOK_8709 { get { return RC.GetStr("RES_TOK_8709"); } }
        public static string RES_TOK_871 { get { return RC.GetStr("RES_TOK_871"); } }
        public static string RES_TOK_8710 { get { return RC.GetStr("RES_TOK_8710"); } }
        public static string RES_TOK_8711 { get { return RC.GetStr("RES_TOK_8711"); } }
        public static string RES_TOK_8712 { get { return RC.GetStr("RES_TOK_8712"); } }
        public static string RES_TOK_8713 { get { return RC.GetStr("RES_TOK_8713"); } }
        public static string RES_TOK_8714 { get { return RC.GetStr("RES_TOK_8714"); } }
        public static string RES_TOK_8715 { get { return RC.GetStr("RES_TOK_8715"); } }
        public static string RES_TOK_8716 { get { return RC.GetStr("RES_TOK_8716"); } }
        public static string RES_TOK_8717 { get { return RC.GetStr("RES_TOK_8717"); } }
        public static string RES_TOK_8718 { get { return RC.GetStr("RES_TOK_8718"); } }
        public static string RES_TOK_8719 { get { return RC.GetStr("RES_TOK_8719"); } }
        public static string RES_TOK_872 { get { return RC.GetStr("RES_TOK_872"); } }
        public static string RES_TOK_8720 { get { return RC.GetStr("RES_TOK_8720"); } }
        public static string RES_TOK_8721 { get { return RC.GetStr("RES_TOK_8721"); } }
        public static string RES_TOK_8722 { get { return RC.GetStr("RES_TOK_8722"); } }
        public static string RES_TOK_8723 { get { return RC.GetStr("RES_TOK_8723"); } }
        public static string RES_TOK_8724 { get { return RC.GetStr("RES_TOK_8724"); } }
        public static string RES_TOK_8725 { get { return RC.GetStr("RES_TOK_8725"); } }
        public static string RES_TOK_8726 { get { return RC.GetStr("RES_TOK_8726"); } }
        public static string RES_TOK_8727 { get { return RC.GetStr("RES_TOK_8727"); } }
        public static string RES_TOK_8728 { get { return RC.GetStr("RES_TOK_8728"); } }
        public static string RES_TOK_8729 { get { return RC.GetStr("RES_TOK_8729"); } }
        /// <summary>
        /// Any three-digit key inserted here must follow the same string order to stay consistent
        /// with its neighbours. For example, RES_TOK_873 goes after RES_TOK_8729 and before
        /// RES_TOK_8730.
        /// </summary>
        public static string RES_TOK_873 { get { return RC.GetStr("RES_TOK_873"); } }
        public static string RES_TOK_8730 { get { return RC.GetStr("RES_TOK_8730"); } }
        public static string RES_TOK_8731 { get { return RC.GetStr("RES_TOK_8731"); } }
        public static string RES_TOK_8732 { get { return RC.GetStr("RES_TOK_8732"); } }
        public static string RES_TOK_8733 { get { return RC.GetStr("RES_TOK_8733"); } }
        public static string RES_TOK_8734 { get { return RC.GetStr("RES_TOK_8734"); } }
        public static string RES_TOK_8735 { get { return RC.GetStr("RES_TOK_8735"); } }
        public static string RES_TOK_8736 { get { return RC.GetStr("RES_TOK_8736"); } }
        public static string RES_TOK_8737 { get { return RC.GetStr("RES_TOK_8737"); } }
        public static string RES_TOK_8738 { get { return RC.GetStr("RES_TOK_8738"); } }
        public static string RES_TOK_8739 { get { return RC.GetStr("RES_TOK_8739"); } }
        public static string RES_TOK_874 { get { return RC.GetStr("RES_TOK_874"); } }
        public static string RES_TOK_8740 { get { return RC.GetStr("RES_TOK_8740"); } }
        public static string RES_TOK_8741 { get { return RC.GetStr("RES_TOK_8741"); } }
        public static string RES_TOK_8742 { get { return RC.GetStr("RES_TOK_8742"); } }
        public static string RES_TOK_8743 { get { return RC.GetStr("RES_TOK_8743"); } }
        public static string RES_TOK_8744 { get { return RC.GetStr("RES_TOK_8744"); } }
        public static string RES_TOK_8745 { get { return RC.GetStr("RES_TOK_8745"); } }
        public static string RES_TOK_8746 { get { return RC.GetStr("RES_TOK_8746"); } }
        public static string RES_TOK_8747 { get { return RC.GetStr("RES_TOK_8747"); } }
        public static string RES_TOK_8748 { get { return RC.GetStr("RES_TOK_8748"); } }
        public static string RES_TOK_8749 { get { return RC.GetStr("RES_TOK_8749"); } }
        public static string RES_TOK_875 { get { return RC.GetStr("RES_TOK_875"); } }
        public static string RES_TOK_8750 { get { return RC.GetStr("RES_TOK_8750"); } }
        public static string RES_TOK_8751 { get { return RC.GetStr("RES_TOK_8751"); } }
        public static string RES_TOK_8752 { get { return RC.GetStr("RES_TOK_8752"); } }
        public static string RES_TOK_8753 { get { return RC.GetStr("RES_TOK_8753"); } }
        public static string RES_TOK_8754 { get { return RC.GetStr("RES_TOK_8754"); } }
        public static string RES_TOK_8755 { get { return RC.GetStr("RES_TOK_8755"); } }
        public static string RES_TOK_8756 { get { return RC.GetStr("RES_TOK_8756"); } }
        public static string RES_TOK_8757 { get { return RC.GetStr("RES_TOK_8757"); } }
        public static string RES_TOK_8758 { get { return RC.GetStr("RES_TOK_8758"); } }
        public static string RES_TOK_8759 { get { return RC.GetStr("RES_TOK_8759"); } }
        public static string RES_TOK_876 { get { return RC.GetStr("RES_TOK_876"); } }
        public static string RES_TOK_8760 { get { return RC.GetStr("RES_TOK_8760"); } }
        public static string RES_TOK_8761 { get { return RC.GetStr("RES_TOK_8761"); } }
        public static string RES_TOK_8762 { get { return RC.GetStr("RES_TOK_8762"); } }
        public static string RES_TOK_8763 { get { return RC.GetStr("RES_TOK_8763"); } }
        public static string RES_TOK_8764 { get { return RC.GetStr("RES_TOK_8764"); } }
        public static string RES_TOK_8765 { get { return RC.GetStr("RES_TOK_8765"); } }
        public static string RES_TOK_8766 { get { return RC.GetStr("RES_TOK_8766"); } }
        public static string RES_TOK_8767 { get { return RC.GetStr("RES_TOK_8767"); } }
        public static string RES_TOK_8768 { get { return RC.GetStr("RES_TOK_8768"); } }
        public static string RES_TOK_8769 { get { return RC.GetStr("RES_TOK_8769"); } }
        public static string RES_TOK_877 { get { return RC.GetStr("RES_TOK_877"); } }
        public static string RES_TOK_8770 { get { return RC.GetStr("RES_TOK_8770"); } }
        public static string RES_TOK_8771 { get { return RC.GetStr("RES_TOK_8771"); } }
        public static string RES_TOK_8772 { get { return RC.GetStr("RES_TOK_8772"); } }
        public static string RES_TOK_8773 { get { return RC.GetStr("RES_TOK_8773"); } }
        public static string RES_TOK_8774 { get { return RC.GetStr("RES_TOK_8774"); } }
        public static string RES_TOK_8775 { get { return RC.GetStr("RES_TOK_8775"); } }
        public static string RES_TOK_8776 { get { return RC.GetStr("RES_TOK_8776"); } }
        public static string RES_TOK_8777 { get { return RC.GetStr("RES_TOK_8777"); } }
        public static string RES_TOK_8778 { get { return RC.GetStr("RES_TOK_8778"); } }
        public static string RES_TOK_8779 { get { return RC.GetStr("RES_TOK_8779"); } }
        public static string RES_TOK_878 { get { return RC.GetStr("RES_TOK_878"); } }
        public static string RES_TOK_8780 { get { return RC.GetStr("RES_TOK_8780"); } }
        public static string RES_TOK_8781 { get { return RC.GetStr("RES_TOK_8781"); } }
        /// <summary>
        /// This is the last entry. Besides the four-digit keys from 8528 to 8782, this file also
        /// holds the three-digit keys from 853 to 878 and the two-digit keys 86 and 87, because all
        /// of them fall within the same string-ordered span.
        /// </summary>
        public static string RES_TOK_8782 { get { return RC.GetStr("RES_TOK_8782"); } }
    }
}
