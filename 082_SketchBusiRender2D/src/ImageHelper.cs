/*
 * Converts images between byte arrays, WPF BitmapImage and GDI+ Bitmap/Image objects, makes white
 * drawing surfaces for exporting pictures, and packs raw 24-bit pixel rows into complete BMP file
 * bytes. The methods are independent static helpers with no shared state. Each short overload only
 * supplies a default to its fuller partner: BMP format for GetBytes, and no flip for
 * SetBitmapBits.
 */
using Sketch.Sys;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Sketch.Busi.Render2D
{
    /// <summary>
    /// 提供图像的相关处理操作
    /// </summary>
    public class ImageHelper
    {
        #region 字节数组转换为图像对象
        /// <summary>
        /// 字节数组转换为BitmapImage图像对象
        /// </summary>
        /// <param name="bytes">字节数组</param>
        /// <returns></returns>
        public static BitmapImage ConvertByteArrayToBitmapImage(byte[] bytes)
        {
            // On null or empty input the BitmapImage is returned without BeginInit/EndInit ever
            // being called. Otherwise StreamSource must be set between BeginInit and EndInit, as
            // BitmapImage requires.
            BitmapImage img = new BitmapImage();
            if (bytes != null && bytes.Length > 0)
            {
                MemoryStream ms = new MemoryStream(bytes);
                img.BeginInit();
                img.StreamSource = ms;
                img.EndInit();
            }
            return img;
        }
        /// <summary>
        /// 字节数组转换为Image图像对象
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static System.Drawing.Image ConvertByteArrayToImage(byte[] bytes)
        {
            System.Drawing.Image img = null;
            if (bytes != null && bytes.Length > 0)
            {
                // Returns null for null or empty input. Image.FromStream needs its stream to stay
                // open while the image is used, so ms goes out with the returned image.
                MemoryStream ms = new MemoryStream(bytes);
                img = System.Drawing.Image.FromStream(ms);
            }
            return img;
        }
        #endregion

        #region 读取图像对象为字节数组
        /// <summary>
        /// 读取图像对象为字节数组
        /// </summary>
        /// <param name="bitmap">图像对象</param>
        /// <returns>字节数组,失败时返回Null</returns>
        public static byte[] GetBytes(System.Drawing.Bitmap bitmap)
        {
            // Encodes as an uncompressed BMP file.
            return GetBytes(bitmap, System.Drawing.Imaging.ImageFormat.Bmp);
        }
        /// <summary>
        /// 读取图像对象为字节数组
        /// </summary>
        /// <param name="bitmap">图像对象</param>
        /// <param name="format">图像格式</param>
        /// <returns>字节数组,失败时返回Null</returns>
        public static byte[] GetBytes(System.Drawing.Bitmap bitmap, System.Drawing.Imaging.ImageFormat format)
        {
            byte[] result;
            using (MemoryStream stream = new MemoryStream())
            {
                // A null bitmap throws here. The result is the whole encoded file in the given
                // format, not raw pixel rows.
                bitmap.Save(stream, format);
                result = stream.ToArray();
            }
            return result;
        }
        #endregion

        #region 根据位图创建图像
        /// <summary>
        /// 根据位图创建图像，用于导出为图像
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="bitmap"></param>
        /// <param name="graphics"></param>
        public static void CreateGraphics(Rect rect, out System.Drawing.Bitmap bitmap, out System.Drawing.Graphics graphics)
        {
            // Width and height are truncated to int, so 100.7 becomes 100; a zero size makes the
            // Bitmap constructor throw. The caller gets both objects and must dispose them.
            bitmap = new System.Drawing.Bitmap((int)rect.Width, (int)rect.Height);
            graphics = System.Drawing.Graphics.FromImage(bitmap);
            graphics.Clear(System.Drawing.Color.White);
            graphics.PageUnit = System.Drawing.GraphicsUnit.Pixel;
        }
        #endregion

        #region 设置图像位图数据

        /// <summary>
        /// 设置图像位图数据
        /// </summary>
        /// <param name="width">图像宽度</param>
        /// <param name="height">图像高度</param>
        /// <param name="pImageBits">像素数据</param>
        /// <param name="buffer">bmp位图数据格式</param>
        public static void SetBitmapBits(uint width, uint height, byte[] pImageBits, out byte[] buffer)
        {
            // No flip: rows keep their input order.
            SetBitmapBits(width, height, pImageBits, out buffer, false);
        }
        /// <summary>
        /// 设置图像位图数据
        /// </summary>
        /// <param name="width">图像宽度</param>
        /// <param name="height">图像高度</param>
        /// <param name="pImageBits">像素数据</param>
        /// <param name="buffer">bmp位图数据格式</param>
        /// <param name="flip">是否翻转</param>
        public static void SetBitmapBits(uint width, uint height, byte[] pImageBits, out byte[] buffer, bool flip)
        {
            buffer = null;
            // A null pixel array leaves buffer null instead of throwing.
            if (pImageBits == null)
            {
                return;
            }
            else
            {
                uint dstBufPixelSize = (uint)(width * height * 3);
                uint srcLineBytes = (uint)(width * 3);
                // Rounds each row up to a multiple of 4 bytes, the GDI+ stride for 24bpp. Example:
                // width 5 gives 15 source bytes, 16 destination bytes, so lineOffset is 1.
                uint dstLinBytes = (uint)((srcLineBytes + 3) & ~((uint)3));
                //在每行结尾补齐字节，使行长度按4字节对齐
                uint lineOffset = (uint)(dstLinBytes - srcLineBytes);
                uint fixBufferSize = dstBufPixelSize + height * lineOffset;

                byte[] fixBuffer = new byte[fixBufferSize];
                uint totalInsert = 0;
                //拷贝内存
                for (uint i = 0; i < height; i++)
                {
                    // pImageBits must hold tightly packed rows of width*3 bytes. totalInsert
                    // equals i*lineOffset, so row i lands at i*dstLinBytes.
                    System.Array.Copy(pImageBits, (i * srcLineBytes), fixBuffer, ((i * srcLineBytes) + totalInsert), srcLineBytes);
                    uint endIndex = (i + 1) * srcLineBytes;
                    for (uint j = 0; j < lineOffset; j++)
                    {
                        uint index = (endIndex + totalInsert);
                        // Padding bytes repeat the row's last source byte rather than zero.
                        fixBuffer[index] = pImageBits[endIndex - 1];
                        totalInsert++;
                    }
                }

                //创建位图
                using (System.Drawing.Bitmap tempBitmap = new System.Drawing.Bitmap((int)width, (int)height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                {
                    System.Drawing.Imaging.BitmapData data = new System.Drawing.Imaging.BitmapData();
                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, tempBitmap.Width, tempBitmap.Height);
                    tempBitmap.LockBits(rect, System.Drawing.Imaging.ImageLockMode.ReadWrite, tempBitmap.PixelFormat, data);
                    // Copies all rows in one block, which works because fixBuffer rows use the
                    // same 4-byte-aligned stride as the locked bitmap. Format24bppRgb stores each
                    // pixel as blue, green, red.
                    System.Runtime.InteropServices.Marshal.Copy(fixBuffer, 0, data.Scan0, (int)fixBufferSize);
                    tempBitmap.UnlockBits(data);
                    if (flip)
                    {
                        // Rotating 180 degrees and then flipping on X gives a vertical flip,
                        // reversing the row order.
                        tempBitmap.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
                    }
                    //bmp文件
                    using (MemoryStream stream = new MemoryStream())
                    {
                        tempBitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
                        // buffer is a complete BMP file, header included.
                        buffer = stream.ToArray();
                    }
                }
            }
        }
        #endregion
    }
}
