namespace Core.Rpt.Data {
   /// <summary>
   /// Selects whether a percentage token divides by another token's value or scales its own
   /// contents.
   /// </summary>
   public enum PercentageType {

      /// <summary>
      /// The value stored in the percentage token is the percentage of the value 
      /// in another token of the same type.
      /// </summary>
      TokenDividedToken,

      /// <summary>
      /// The percentage token contains a percentage (e.g. of a classic watermark)
      /// with which to scale its contents.
      /// </summary>
      TokenTimesValue,
   }
}
