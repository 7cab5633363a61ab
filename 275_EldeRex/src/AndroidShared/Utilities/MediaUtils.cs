/*
 * Decodes, resizes, stamps, crops and re-encodes photos, and imports them into a photo album
 * model. Each decode first runs a bounds-only pass that feeds CalculateInSampleSize, so full
 * decodes are downsampled toward MAX_IMAGE_SIZE; file decodes also undo EXIF rotation. An import
 * takes a bitmap from bytes or a content Uri, optionally burns in a date stamp, encodes it as
 * JPEG, copies EXIF from the source when there is one, builds a thumbnail and saves both through
 * the album. EXIF copying writes the JPEG to a temporary file in the current project's photo
 * attachments cache, edits it there, reads it back and deletes it.
 */
using Android.Content;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Support.Media;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.Widget;
using Android.Widget;
using Core.Sys;
using Shared.IoC;
using Shared.Caching;
using Shared.Logging;
using Shared.Project;
using Shared.Res;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ExifInterface = Android.Support.Media.ExifInterface;
using Path = System.IO.Path;
using AnalyticsStrings = Shared.Logging.AnalyticsStrings;

namespace EldeRex.AndroidShared.Utilities
{
    public static class MediaUtils
    {
        /// <summary>
        /// Target edge length handed to CalculateInSampleSize for every downsampled decode; decoded
        /// images end up near this size, not exactly at it.
        /// </summary>
        public const int MAX_IMAGE_SIZE = 1200;
        public const int MaxThumbnailSize = 256;

        /// <summary>
        /// Layout of the EXIF DateTime tag, parsed exactly in GetDateTakenFromImageMetadataUri.
        /// </summary>
        private const string ExifDateTimeFormat = "yyyy:MM:dd HH:mm:ss";
        /// <summary>
        /// These stamp formats put the month first, while the Global variants below put the day
        /// first; the DateTime variants are used when the date carries a time.
        /// </summary>
        private const string StampDateFormat = "MM/dd/yyyy";
        private const string StampDateTimeFormat = "MM/dd/yyyy hh:mm tt";
        private const string GlobalStampDateFormat = "dd/MM/yyyy";
        private const string GlobalStampDateTimeFormat = "dd/MM/yyyy hh:mm tt";
        /// <summary>
        /// Pixel gap between the stamp text and the right and bottom edges of the image.
        /// </summary>
        private const int DateTimeStampMargin = 20;
        private const int DateTimeStampTextSize = 25;
        private const int DateTimeStampStrokeWidth = 2;
        /// <summary>
        /// Maximum JPEG quality, applied to every encode, thumbnails included.
        /// </summary>
        private const int CompressionQuality = 100;

        /// <summary>
        /// Pass string ID and this will return a content Uri
        /// </summary>
        /// <param name="id">ID of our item</param>
        /// <returns></returns>
        public static Android.Net.Uri GetImageUriFromContentResolver(string id)
        {
            // The id is appended to the external images collection to address a single MediaStore
            // row.
            var baseUri = Android.Net.Uri.WithAppendedPath(MediaStore.Images.Media.ExternalContentUri, id);

            string[] projection =
            {
                MediaStore.Images.ImageColumns.Id,
                MediaStore.Images.ImageColumns.Data
            };

            Android.Net.Uri insertedImageUri = null;
            using (var cursor = MediaStore.Images.Media.Query(XactApplication.Instance.ContentResolver, baseUri, projection, null, null))
            {
                // With no matching row the result stays null; otherwise the Uri is rebuilt from
                // the row's own id column.
                if (cursor != null && cursor.MoveToFirst())
                {
                    var idColumn = cursor.GetColumnIndex(MediaStore.Images.ImageColumns.Id);
                    var newId = cursor.GetInt(idColumn).ToString();
                    insertedImageUri = Android.Net.Uri.WithAppendedPath(MediaStore.Images.Media.ExternalContentUri, newId);
                }
                cursor?.Close();
            }
            return insertedImageUri;
        }

        public static void GetDimensions(byte[] data, out int width, out int height)
        {
            using (var options = new BitmapFactory.Options())
            {
                // A bounds-only decode allocates no pixels and only fills OutWidth and OutHeight.
                options.InJustDecodeBounds = true;
                BitmapFactory.DecodeByteArray(data, 0, data.Length, options);

                width = options.OutWidth;
                height = options.OutHeight;
            }
        }

        public static void GetDimensions(string imagePath, out int width, out int height)
        {
            using (var options = new BitmapFactory.Options())
            {
                // The same bounds-only read as the byte overload, taken from a file path.
                options.InJustDecodeBounds = true;
                BitmapFactory.DecodeFile(imagePath, options);

                width = options.OutWidth;
                height = options.OutHeight;
            }
        }

        public static byte[] GetJpegCompressedByteArrayFromBitmap(Bitmap bmp)
        {
            if (bmp == null)
            {
                // Null gives an empty array, which both ImportPhoto's length check and
                // CopyExifData treat as no image.
                return new byte[0];
            }

            using (var ms = new MemoryStream())
            {
                bmp.Compress(Bitmap.CompressFormat.Jpeg, CompressionQuality, ms);
                return ms.ToArray();
            }
        }

        public static Bitmap GenerateThumbnail(byte[] bytes, int requestedWidth = MaxThumbnailSize,
            int requestedHeight = MaxThumbnailSize)
        {
            return GenerateThumbnail(GetBitmapFromByteArray(bytes), requestedWidth, requestedHeight);
        }

        public static Bitmap GenerateThumbnail(Bitmap bitmap,
            int requestedWidth = MaxThumbnailSize, int requestedHeight = MaxThumbnailSize)
        {
            // Centre-crops and scales to the requested size. RecycleInput recycles the source
            // bitmap, so callers must not use it afterwards unless that same bitmap is returned.
            return ThumbnailUtils.ExtractThumbnail(bitmap, requestedWidth, requestedHeight, ThumnailExtractOptions.RecycleInput);
        }

        /// <summary>
        /// Byte decodes are only downsampled, while the path overload below also rotates the result
        /// back to normal orientation.
        /// </summary>
        public static Bitmap GetBitmap(byte[] imageBytes)
        {
            return GetBitmapFromByteArray(imageBytes);
        }

        public static Bitmap GetBitmap(string imagePath)
        {
            return GetBitmapFromFile(imagePath);
        }

        public static void BurnDateTimeStampIntoImage(XWDateTime dateTaken, Bitmap bitmap,
            bool isGlobalRegion)
        {
            // A null or empty date leaves the bitmap untouched.
            if (dateTaken == null || dateTaken.IsEmpty)
            {
                return;
            }


            string dateStamp;
            // Global regions get day-first text and others month-first; SavesTime adds the hh:mm
            // AM/PM part.
            if (isGlobalRegion)
            {
                dateStamp = dateTaken.ToString(dateTaken.SavesTime ? GlobalStampDateTimeFormat : GlobalStampDateFormat);
            }
            else
            {
                dateStamp = dateTaken.ToString(dateTaken.SavesTime ? StampDateTimeFormat : StampDateFormat);
            }

            var bounds = new Rect();
            var paint = new Paint
            {
                TextSize = DateTimeStampTextSize,
                AntiAlias = true
            };

            //get the text bounds for alignment
            paint.GetTextBounds(dateStamp, 0, dateStamp.Length, bounds);

            // The Canvas writes straight into the bitmap, so the bitmap has to be mutable;
            // ImportPhoto copies immutable bitmaps first.
            var canvas = new Canvas(bitmap);
            // Right-aligns the text at the bottom-right corner: for a 1200x900 bitmap and text 200
            // px wide, x = 1200 - 20 - 200 = 980 and the baseline y = 900 - 20 = 880.
            var timestampX = canvas.Width - DateTimeStampMargin - bounds.Width();
            var timestampY = canvas.Height - DateTimeStampMargin;

            //first draw the stroke (outline)
            paint.SetStyle(Paint.Style.Stroke);
            // Drawing a dark 2 px stroke first and the white fill over it leaves a dark outline
            // around white text at the same position.
            paint.Color = Color.DarkGray;
            paint.StrokeWidth = DateTimeStampStrokeWidth;
            canvas.DrawText(dateStamp, timestampX, timestampY, paint);

            //now draw the fill
            paint.SetStyle(Paint.Style.Fill);
            paint.Color = Color.White;
            canvas.DrawText(dateStamp, timestampX, timestampY, paint);
        }

        /// <summary>
        /// Crops original image bytes to the rect passed in and returns those bytes
        /// </summary>
        /// <param name="rotation"></param>
        /// <param name="rect"></param>
        /// <param name="originalBytes"></param>
        /// <param name="sourceImagePath"></param>
        /// <returns></returns>
        public static byte[] CropFromRect(float rotation, Rect rect, byte[] originalBytes, string sourceImagePath)
        {
            byte[] croppedBytes = null;

            try
            {
                using (var opts = new BitmapFactory.Options())
                {
                    //need to find out the actual dimensions of the image to crop
                    opts.InJustDecodeBounds = true;
                    // A bounds-only pass learns the real size before the method decides whether
                    // the crop fits.
                    BitmapFactory.DecodeByteArray(originalBytes, 0, originalBytes.Length, opts);
                    opts.InJustDecodeBounds = false;

                    //make sure the the crop rect falls within the original bounds
                    if (rect.Left + rect.Width() <= opts.OutWidth
                        && rect.Top + rect.Height() <= opts.OutHeight)
                    {
                        // Only the right and bottom edges are checked, so a rect with Left 100 and
                        // width 500 fits an 800-wide image because 600 <= 800. When the rect does
                        // not fit, croppedBytes stays null, CopyExifData returns null and so does
                        // the method.
                        using (var img = BitmapFactory.DecodeByteArray(originalBytes, 0, originalBytes.Length))
                        {
                            // matrix can zoom/scale/rotate
                            var matrix = new Matrix();
                            // The rotation is applied while CreateBitmap copies the crop region,
                            // with filtering on, and the result is encoded as JPEG at once.
                            matrix.SetRotate(rotation);

                            croppedBytes = GetJpegCompressedByteArrayFromBitmap(
                                Bitmap.CreateBitmap(img, rect.Left, rect.Top, rect.Width(), rect.Height(),
                                    matrix, true));
                        }
                    }

                    //EXIF is a little strange, we don't get width/height attributes so we'll override
                    //those and set Orientation to 0, everything else should match
                    var exifOverrides = new Dictionary<string, string>()
                    {
                        {ExifInterface.TagImageWidth, rect.Width().ToString()},
                        {ExifInterface.TagImageLength, rect.Height().ToString()},
                        {ExifInterface.TagOrientation, ExifInterface.OrientationUndefined.ToString()}
                    };

                    // This runs even when the crop was skipped; a null or empty croppedBytes makes
                    // it return null.
                    croppedBytes = CopyExifData(sourceImagePath, croppedBytes, exifOverrides);
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged with the original and cropped byte counts, and the
                // method returns whatever croppedBytes held at that point, which may be null or
                // bytes without copied EXIF.
                IoCContainer.Instance.Resolve<IMobileLogger>().LogException(ExceptionLevel.Info, ex,
                    new Dictionary<string, string>
                    {
                        {AnalyticsStrings.LoggingKey.OriginalByteCount, originalBytes.Length.ToString()},
                        {AnalyticsStrings.LoggingKey.NewByteCount, (croppedBytes?.Length ?? 0).ToString()}
                    });
            }

            return croppedBytes;
        }

        public static Drawable GetColoredDrawable(Context context, int drawableRes, int colorRes)
        {
            var drawable = AppCompatDrawableManager.Get().GetDrawable(context, drawableRes);
            var color = ContextCompat.GetColor(context, colorRes);

            // Tinting works on a mutated wrapper, so other users of the same drawable resource
            // keep their colour.
            return TintDrawable(drawable, color);
        }

        /// <summary>
        /// Get the length of the specified mp4 file in seconds
        /// </summary>
        /// <param name="context"></param>
        /// <param name="filePath">Must be a valid mp4</param>
        /// <returns></returns>
        public static int GetVideoDurationInSeconds(Context context, Android.Net.Uri filePath)
        {
            var mediaMetadataRetriever = new MediaMetadataRetriever();
            mediaMetadataRetriever.SetDataSource(context, filePath);

            // The duration metadata is in milliseconds, and a missing or unparsable value leaves
            // 0; integer division truncates, so 12999 ms gives 12 seconds.
            int.TryParse(mediaMetadataRetriever.ExtractMetadata(MetadataKey.Duration), out var timeInSeconds);

            return timeInSeconds / 1000;
        }

        public static IMediaModel ImportPhoto(IPhotoAlbumModel photoAlbumModel, byte[] bytes, XWDateTime dateTaken, string takenBy, bool isGlobalRegion)
        {
            // Decoding is downsampled toward MAX_IMAGE_SIZE; a failed decode yields null, and the
            // import then returns null.
            var bitmap = GetBitmapFromByteArray(bytes);

            return ImportPhoto(photoAlbumModel, bitmap, dateTaken, takenBy, isGlobalRegion);
        }

        public static IMediaModel ImportPhoto(IPhotoAlbumModel photoAlbumModel, Android.Net.Uri imageUri, string takenBy, bool isGlobalRegion)
        {
            Bitmap bitmap;

            // An SdkInt above 27 means API 28 or later, where ImageDecoder is available; older
            // devices use MediaStore.
            if ((int) Build.VERSION.SdkInt > 27)
            {
                // depreciated in API 28
                bitmap = ImageDecoder.DecodeBitmap(ImageDecoder.CreateSource(XactApplication.Instance.ContentResolver, imageUri));
            }
            else
            {
                bitmap = MediaStore.Images.Media.GetBitmap(XactApplication.Instance.ContentResolver, imageUri);
            }

            // The date comes from the source's EXIF DateTime tag, read through a second stream
            // opened on the same Uri.
            var dateTaken = GetDateTakenFromImageMetadataUri(imageUri);

            return ImportPhoto(photoAlbumModel, bitmap, dateTaken, takenBy, isGlobalRegion, imageUri);
        }

        private static IMediaModel ImportPhoto(IPhotoAlbumModel photoAlbumModel, Bitmap bitmap, XWDateTime dateTaken, string takenBy, bool isGlobalRegion,
            Android.Net.Uri sourceImageUri = null)
        {
            // With no bitmap there is nothing to import, and no album entry is created.
            if (bitmap == null)
            {
                return null;
            }

            //bitmap might be immutable and can't have timestamp burned in
            if (Preferences.Instance.AddDateTimeStampOnImages)
            {
                if (!bitmap.IsMutable)
                {
                    // The ARGB_8888 copy is a mutable bitmap that the Canvas in
                    // BurnDateTimeStampIntoImage can draw on.
                    bitmap = bitmap.Copy(Bitmap.Config.Argb8888, true);
                }

                BurnDateTimeStampIntoImage(dateTaken, bitmap, isGlobalRegion);
            }

            // The full image is encoded before the thumbnail is made, because GenerateThumbnail
            // recycles its input bitmap.
            var imageBytes = GetJpegCompressedByteArrayFromBitmap(bitmap);

            // Only orientation is overridden, to undefined; every other EXIF tag found by
            // reflection is copied from the source as it is.
            var attributes = new Dictionary<string, string>() { { ExifInterface.TagOrientation, ExifInterface.OrientationUndefined.ToString() } };
            // The byte[] path has no source Uri, so there is no EXIF to copy and the encoded bytes
            // are kept.
            if (sourceImageUri != null)
            {
                // If the EXIF copy fails this returns null, and the length check below then skips
                // saving.
                imageBytes = CopyExifData(sourceImageUri, imageBytes, attributes);
            }

            var thumbBytes = GetJpegCompressedByteArrayFromBitmap(GenerateThumbnail(bitmap));

            IMediaModel photoModel;
            // Both encodes must be non-empty; otherwise nothing is added to the album and null is
            // returned.
            if (imageBytes != null && imageBytes.Length > 0 && thumbBytes != null && thumbBytes.Length > 0)
            {
                // The built album model (145's) adds an empty photo; its bytes, thumbnail and date are
                // then set, and Save writes the files.
                photoModel = photoAlbumModel.AddNewMedia();
                photoModel.Bytes = imageBytes;
                photoModel.ThumbnailBytes = thumbBytes;
                photoModel.DateTaken = dateTaken;
                photoModel.TakenBy = takenBy;
                photoModel.Save(true);
            }
            else
            {
                photoModel = null;
            }

            return photoModel;
        }

        /// <summary>
        /// Copy Exif data into a new string
        /// </summary>
        /// <param name="sourceImagePath">File path of source image</param>
        /// <param name="destImageBytes">New image as jpeg byte array</param>
        /// <param name="exifAttributeOverrides"></param>
        /// <returns></returns>
        private static byte[] CopyExifData(string sourceImagePath, byte[] destImageBytes,
            Dictionary<string, string> exifAttributeOverrides = null)
        {
            // A null source, null bytes or empty bytes return null without touching the cache.
            if (sourceImagePath == null || destImageBytes == null || destImageBytes.Length == 0)
            {
                return null;
            }

            var cache = ModelManager.CurrentProjectModel.PhotoAttachmentsCache;

            //AndroidX requires us to use a file in order to edit EXIF data
            string destImagePath = null;
            try
            {
                var newFileName = Path.GetRandomFileName();
                // The bytes go to a randomly named temporary file in the current project's photo
                // attachments cache.
                cache.SaveToCache(newFileName, destImageBytes);
                destImagePath = cache.PathFor(newFileName);

                var srcExif = new ExifInterface(sourceImagePath);
                var destExif = new ExifInterface(destImagePath);

                CopyExifData(srcExif, destExif, exifAttributeOverrides);

                // The edited file is read back before the finally block deletes it, so the caller
                // gets bytes that carry the copied tags.
                return cache.BytesFor(newFileName);
            }
            catch (Java.IO.IOException ioEx)
            {
                // Only Java IOExceptions are caught and logged, and they produce a null result;
                // other exceptions propagate after the temporary file is deleted.
                LogExifCopyError(ioEx, sourceImagePath, destImagePath, destImageBytes.Length.ToString());
            }
            finally
            {
                // destImagePath is still null if saving to the cache failed, and DeleteFile then
                // does nothing.
                DeleteFile(destImagePath);
            }

            return null;
        }

        private static byte[] CopyExifData(Android.Net.Uri sourceImageUri, byte[] destImageBytes,
            Dictionary<string, string> exifAttributeOverrides = null)
        {
            if (sourceImageUri == null || destImageBytes == null || destImageBytes.Length == 0)
            {
                return null;
            }

            var cache = ModelManager.CurrentProjectModel.PhotoAttachmentsCache;

            //AndroidX requires us to use a file in order to edit EXIF data
            string destImagePath = null;
            try
            {
                var newFileName = Path.GetRandomFileName();
                cache.SaveToCache(newFileName, destImageBytes);
                destImagePath = cache.PathFor(newFileName);

                // Same flow as the path overload, except that the source EXIF is read from a
                // content resolver stream, so a Uri without a file path works too.
                var inputStream = XactApplication.Instance.ContentResolver.OpenInputStream(sourceImageUri);
                var srcExif = new ExifInterface(inputStream);
                var destExif = new ExifInterface(destImagePath);

                CopyExifData(srcExif, destExif, exifAttributeOverrides);

                return cache.BytesFor(newFileName);
            }
            catch (Java.IO.IOException ioEx)
            {
                LogExifCopyError(ioEx, sourceImageUri.ToString(), destImagePath, destImageBytes.Length.ToString());
            }
            finally
            {
                DeleteFile(destImagePath);
            }

            return null;
        }

        private static void CopyExifData(ExifInterface sourceExif, ExifInterface destExif,
            Dictionary<string, string> exifAttributeOverrides = null)
        {
            // Reflection lists every public constant on ExifInterface. Those whose names start
            // with Tag and hold a string are the attribute keys, so all such tags are copied
            // without being listed by hand.
            foreach (var field in typeof(ExifInterface).GetFields(BindingFlags.Static | BindingFlags.Public)
                .Where((FieldInfo fi) => fi.IsLiteral && !fi.IsInitOnly))
            {
                //didn't find a way to query by the field type (object), so check by name, since they seem to be nicely named
                if (field.Name.StartsWith("Tag", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (field.GetValue(null) is string propKey)
                    {
                        destExif.SetAttribute(propKey, sourceExif.GetAttribute(propKey));
                    }
                }
            }

            // Overrides are applied after the bulk copy so they replace the copied values.
            if (exifAttributeOverrides != null)
            {
                foreach (var kvp in exifAttributeOverrides)
                {
                    destExif.SetAttribute(kvp.Key, kvp.Value);
                }
            }

            // Nothing reaches the file until SaveAttributes rewrites it.
            destExif.SaveAttributes();
        }

        private static void LogExifCopyError(Exception ex, string sourceImagePath, string tempFilePath,
            string destImageBytes)
        {
            // A null logger is tolerated, and the error is then dropped.
            var mobileLogger = IoCContainer.Instance.Resolve<IMobileLogger>();
            mobileLogger?.LogException(ExceptionLevel.Info, ex, new Dictionary<string, string>()
            {
                {AnalyticsStrings.LoggingKey.SourceImagePath, sourceImagePath },
                {AnalyticsStrings.LoggingKey.TempFilePath, tempFilePath },
                {AnalyticsStrings.LoggingKey.DestinationByteSize, destImageBytes}
            });
        }

        private static void DeleteFile(string filePath)
        {
            if (filePath != null)
            {
                File.Delete(filePath);
            }
        }

        private static XWDateTime GetDateTakenFromImageMetadataUri(Android.Net.Uri imageUri)
        {
            // Reads only the DateTime tag; a missing tag, or text that does not match
            // ExifDateTimeFormat, yields a default XWDateTime rather than an error.
            var inputStream = XactApplication.Instance.ContentResolver.OpenInputStream(imageUri);
            var exifInterface = new ExifInterface(inputStream);
            var imageDateTakenString = exifInterface.GetAttribute(ExifInterface.TagDatetime);
            if (imageDateTakenString != null)
            {
                var format = new System.Globalization.DateTimeFormatInfo
                {
                    FullDateTimePattern = ExifDateTimeFormat
                };
                if (DateTime.TryParseExact(imageDateTakenString, ExifDateTimeFormat, format,
                        System.Globalization.DateTimeStyles.None, out var dateTaken))
                {
                    return new XWDateTime(dateTaken, SaveFormat.DateTime);
                }
            }

            return new XWDateTime();
        }

        private static Drawable TintDrawable(Drawable drawable, int color)
        {
            // Mutate detaches this drawable's state from other instances of the same resource
            // before it is wrapped and tinted.
            var tintedDrawable = DrawableCompat.Wrap(drawable.Mutate());
            DrawableCompat.SetTint(tintedDrawable, color);
            // SrcIn keeps the drawable's alpha shape and replaces its colours with the tint.
            DrawableCompat.SetTintMode(tintedDrawable, PorterDuff.Mode.SrcIn);
            return tintedDrawable;
        }

        private static Bitmap GetBitmapFromByteArray(byte[] bytes)
        {
            Bitmap bmp = null;
            // Null or empty input returns null without decoding.
            if (bytes != null && bytes.Length > 0)
            {
                using (var options = new BitmapFactory.Options())
                {
                    try
                    {
                        options.InJustDecodeBounds = true;
                        BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length, options);
                        // In this two-pass decode, the bounds pass sizes the image and the real
                        // decode is then sub-sampled toward MAX_IMAGE_SIZE to limit memory.
                        var inSampleSize = CalculateInSampleSize(options, MAX_IMAGE_SIZE, MAX_IMAGE_SIZE);
                        options.InSampleSize = inSampleSize;
                        options.InJustDecodeBounds = false;
                        bmp = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length, options);
                    }
                    catch (Java.Lang.OutOfMemoryError ex)
                    {
                        // Running out of memory is logged with the byte count and shown to the
                        // user as a toast, and the method then returns null.
                        IoCContainer.Instance.Resolve<IMobileLogger>().LogException(
                            ExceptionLevel.Info,
                            ex,
                            new Dictionary<string, string>
                            {
                                {AnalyticsStrings.LoggingKey.NumberBytes, bytes.Length.ToString()}
                            });

                        UiDisplayUtil.MakeCenteredToast(Android.App.Application.Context,
                            RS.ERROR_OUT_OF_MEMORY, ToastLength.Long).Show();
                    }
                }
            }

            return bmp;
        }

        private static Bitmap GetBitmapFromFile(string imagePath)
        {
            Bitmap bitmap = null;
            // Blank paths, names with invalid characters and missing files return null.
            if (IsValidExistingFile(imagePath))
            {
                using (var fs = new FileStream(imagePath, FileMode.Open, FileAccess.Read))
                {
                    using (var options = new BitmapFactory.Options())
                    {
                        options.InJustDecodeBounds = true;
                        BitmapFactory.DecodeStream(fs, null, options);
                        var inSampleSize = CalculateInSampleSize(options, MAX_IMAGE_SIZE, MAX_IMAGE_SIZE);
                        options.InSampleSize = inSampleSize;
                        options.InJustDecodeBounds = false;
                        // The bounds pass consumed the stream, so it is rewound before the real
                        // decode.
                        fs.Seek(0, SeekOrigin.Begin);
                        bitmap = BitmapFactory.DecodeStream(fs, null, options);
                    }
                }

                //android seems to change orientations for some images on import
                //double check and rotate back if needed
                var exifInterface = new ExifInterface(imagePath);
                var currentOrientation = exifInterface.GetAttributeInt(ExifInterface.TagOrientation,
                    ExifInterface.OrientationUndefined);

                // OrientToNormal returns the same bitmap for orientations it does not rotate, and
                // the original is recycled and disposed only when a new rotated bitmap has
                // replaced it.
                if (currentOrientation != ExifInterface.OrientationNormal && currentOrientation != ExifInterface.OrientationUndefined)
                {
                    var normalBmp = OrientToNormal(bitmap, currentOrientation);
                    if (normalBmp != bitmap)
                    {
                        bitmap.Recycle();
                        bitmap.Dispose();
                    }
                    return normalBmp;
                }
                    
            }

            return bitmap;
        }

        private static Bitmap OrientToNormal(Bitmap bitmap, int currentOrientation)
        {
            var matrix = new Matrix();
            // Rotate 90, 180 and 270 become matrix rotations; every other value, mirrored
            // orientations included, leaves the bitmap as it was.
            switch (currentOrientation)
            {
                case ExifInterface.OrientationRotate90:
                    matrix.PostRotate(90);
                    break;

                case ExifInterface.OrientationRotate180:
                    matrix.PostRotate(180);
                    break;

                case ExifInterface.OrientationRotate270:
                    matrix.PostRotate(270);
                    break;

                default:
                    return bitmap;
            }

            return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix,
                true);
        }

        private static int CalculateInSampleSize(BitmapFactory.Options options, int requestedHeight, int requestedWidth)
        {
            // Raw image height/width - we'll derive the reduced counterpart
            float height = options.OutHeight;
            float width = options.OutWidth;

            int inSampleSize = 1; // Default -> no down-sampling
            // Doubles the sample size while both halved dimensions still reach the target. For
            // 4000x3000 against 1200 the halves are 2000x1500; at 1 both are >= 1200, so the size
            // becomes 2, and at 2 they are 1000x750, so the loop stops and decoding runs at
            // 2000x1500. A 2000x1000 image stays at 1 because its halves, 1000x500, fall below
            // 1200.
            if (height > requestedHeight || width > requestedWidth)
            {
                var halfHeight = height / 2;
                var halfWidth = width / 2;

                // here we derive our new down-sampled dimensions
                while ((halfHeight / inSampleSize) >= requestedHeight && (halfWidth / inSampleSize) >= requestedWidth)
                    inSampleSize *= 2;
            }

            return inSampleSize;
        }

        /// <summary>
        /// Determine if a file is valid for existence
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static bool IsValidExistingFile(string filePath)
        {
            var isValid = false;
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                var fileName = Path.GetFileName(filePath);
                var invalidFileChars = Path.GetInvalidFileNameChars();

                // Only the last path segment is checked for invalid characters; the directory part
                // is not.
                var isValidFileName = fileName.IndexOfAny(invalidFileChars) < 0;
                var fileExists = File.Exists(filePath);

                isValid = isValidFileName && fileExists;
            }
            return isValid;
        }
    }
}
