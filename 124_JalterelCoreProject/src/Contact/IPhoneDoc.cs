/*
 * Phone entry with type, format, number and extension, plus Primary and Alternate flags that the
 * interface does not make exclusive.
 */
namespace Jalterel.Core.Project.Contact {
  public interface IPhoneDoc {
    string Type { get; set; }
    
    PhoneFormats Format { get; set; }
    
    string Phone { get; set; }
    
    string SameAsType { get; set; }
    
    string Extension { get; set; }
    
    bool Primary { get; set; }
    
    bool Alternate { get; set; }
  }
}
