namespace Core.Rpt.Data {

   /// <summary>
   /// lists all the error tags that can be passed to the report error manager
   /// </summary>
   public enum RepErrorEnum {
      /// <summary>
      /// The section header element is being loaded.
      /// </summary>
      SectionHeader,
      /// <summary>
      /// No token children were found for the section.
      /// </summary>
      NoChildren,
      /// <summary>
      /// Duplicate Key
      /// </summary>
      DuplicateName,
      /// <summary>
      /// A token has no height value.
      /// </summary>
      TokenNoHeight,
      /// <summary>
      /// A token has no width value.
      /// </summary>
      TokenNoWidth,
      /// <summary>
      /// A token has a negative left coordinate.
      /// </summary>
      TokenNegLeft,
      /// <summary>
      /// A token has a negative top coordinate.
      /// </summary>
      TokenNegTop,
      /// <summary>
      /// A token extends off the bottom of the page
      /// </summary>
      TokenOffBottom,
      /// <summary>
      /// A token extends off the right margin of the page.
      /// </summary>
      TokenOffRight,
      /// <summary>
      /// The specified string resource contains a key that could not be found.
      /// </summary>
      ResStringNotFound,
      // Named by 029 (Ixrerio.UI.Reporting: the checks its designer asks for on save; Section.CheckBadItems tests none of
      // them), which no version of the enum held; added at the end, no number moved.
      NameDescLength, DbColSpace, TextParse, HeaderPosition, FooterPosition, ReportLnBreak, NbrFormat, EvalString, Broken,
      SelectReportLanguage
   }

}
