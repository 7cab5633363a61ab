namespace Sketch.Interface.Extras {
   using System;

   #region enum SktTagType
   /// <summary>
   /// Specify the set of tag types.
   /// </summary> 
   internal enum SktTagType {
      Text,
      Date,
      DateTime,
      Currency, 
      Contact, 
      Number, 
      Resource, 
      PickList
   }
   #endregion enum SktTagType

   #region enum SktTokens
   /// <summary>
   /// Specify the set of tokens.
   /// </summary> 
   internal enum SktTokens {
      Integer,
      /// <summary>
      /// Every marker token is negative, so a nonnegative value can only be Integer, which is
      /// implicitly zero. This keeps the markers apart from ordinary integer values.
      /// </summary>
      Footmark = -1,
      Inchmark = -2,
      Decimal = -3,
      Slash = -4,
      End = -5,
   }
   #endregion enum SktTokens
}
