using System;

namespace Core.Rpt.Data {
   /// <summary>
   /// This enum indicates token types
   /// </summary>
   public enum TokenType {
      /// <summary>
      /// The token being described holds text information.
      /// </summary>
      Text,
      /// <summary>
      /// The token being described holds information about a numeric value.
      /// </summary>
      Numeric,
      /// <summary>
      /// The token being described holds information about a date.
      /// </summary>
      Date,
      /// <summary>
      /// The token being described holds information about a time.
      /// </summary>
      Time,
      /// <summary>
      /// The token being described holds information about a date & time.
      /// </summary>
      DateTime,
      /// <summary>
      /// The token being described is a check box.
      /// </summary>
      Check,
      /// <summary>
      /// The token being described is a line.
      /// </summary>
      Line,
      /// <summary>
      /// The token being described is a label.
      /// </summary>
      Label,
      /// <summary>
      /// The token contains image data.
      /// </summary>
      Graphic,
      /// <summary>
      /// The token being described is a control area.
      /// </summary>
      Control,
      /// <summary>
      /// The token is the classic watermark.
      /// </summary>
      Watermark,
      /// <summary>
      /// The token displays a border around its parent
      /// </summary>
      Border,
      /// <summary>
      /// The token will contain a sketch
      /// </summary>
      Sketch
   }

}
