/*
 * An exception whose only data is the message passed to Exception.
 */
using System;

namespace Jalterel.Core.Pricelist
{
  public class InvalidTagFormatException : Exception
  {
    public InvalidTagFormatException(string message) : base(message) { }
  }
}
