/*
 * Named photo holding raw image bytes and a primary flag.
 */
namespace Jalterel.Core.Project.Contact {
  public interface IContactPhotoDoc {
    string Name { get; set; }
    byte[] Image { get; set; }
    
    bool Primary { get; set; }
  }
}
