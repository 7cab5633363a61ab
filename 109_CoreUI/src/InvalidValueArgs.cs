/*
 * Carries the rejected text and the character position of the error to validation-error handlers.
 * It also holds an optional message, which stays empty when the two-argument constructor is used.
 */
using System;

namespace Core.UI
{
  
  public class InvalidValueArgs : EventArgs
  {
    string _text;
    int _pos;
    string _msg = "";

    public InvalidValueArgs(string text, int pos)
    {
      _text = text;
      _pos = pos;
    }
    public InvalidValueArgs(string text, int pos, string msg)
    {
      _text = text;
      _pos = pos;
      _msg = msg;
    }
    public string Text { get { return _text; } }
    public int ErrorPos { get { return _pos; } }
    public string Message { get { return _msg; } }
  }
}
