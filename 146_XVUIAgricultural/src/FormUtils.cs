/*
 * Loads a bitmap embedded beside FormUtils by its uppercased name, and falls back to a placeholder
 * image when that resource is missing.
 */
using System;
using System.Drawing;

namespace XV.UI.Agricultural
{
  public class FormUtils
  {
    private const Int32 VERTICAL_BUFFER_SPACE = 4;
    private const Int32 MAX_HEIGHT = 490;

    public FormUtils()
    {
    }

    public Bitmap GetImage(String imageName)
    {
      try
      {
        Bitmap image = new Bitmap(typeof(FormUtils), imageName.ToUpper());
        return image;
      }
      catch (ArgumentException)
      {
        // The Bitmap(Type, String) constructor throws ArgumentException for an unknown resource,
        // so it is caught here.
        return new Bitmap(typeof(FormUtils), "no_graphic.gif");
      }
    }
  }
}
