/*
 * Event payload holding the waiting objects as a string array.
 */
using System;

namespace Core.Busi.VelmeRo
{
  public class ObjectsWaitingEventArgs: EventArgs
  {
    public ObjectsWaitingEventArgs(string[] objects)
    {
      Objects = objects;
    }

    public string[] Objects { get; set; }
  }
}
