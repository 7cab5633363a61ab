/*
 * A typed date entry, where Type labels what the date marks.
 */
using System;

namespace Jalterel.Core.Project.Contact {
  public interface IContactDateDoc {
    string Type { get; set; }
    
    DateTime Date { get; set; }
  }
}
