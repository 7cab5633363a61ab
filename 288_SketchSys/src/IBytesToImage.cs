/*
 * Contract that converts a byte array into a value of type T.
 */
namespace Sketch.Sys
{
    public interface IBytesToImage<T>
    {
        T BytesToImage(byte[] bytes);
    }
}
