/*
 * Decodes, scales, rotates and encodes Android bitmaps. ResizeBitmapFromUri reads only the image
 * bounds first, picks a power-of-two sample size to decode a smaller bitmap, then passes it to
 * ResizeBitmap for exact scaling of the longest side. Encoding gives JPEG bytes at quality 70 or
 * PNG bytes. Decoding from bytes or resources subsamples by default.
 */
using System.IO;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public static class BitmapUtils
    {
        public static Bitmap ResizeBitmap(Bitmap bm, int maxSize)
        {
            // When the longest side already fits, the same instance is returned, so callers cannot
            // assume they got a new bitmap.
            if (maxSize >= System.Math.Max(bm.Width, bm.Height))
            {
                return bm;
            }

            // One factor for both axes keeps the aspect ratio. For example, 4000x3000 with maxSize
            // 1000 gives 0.25, which yields 1000x750.
            float scale = ((float)maxSize) / System.Math.Max(bm.Width, bm.Height);
            Matrix matrix = new Matrix();
            matrix.PostScale(scale, scale);
            Bitmap resizedBitmap = Bitmap.CreateBitmap(bm, 0, 0, bm.Width, bm.Height, matrix, false);
            return resizedBitmap;
        }

        public static Bitmap ResizeBitmapFromUri(Uri uri, int newSize)
        {
            BitmapFactory.Options options = new BitmapFactory.Options
            {
                InJustDecodeBounds = true
            };

            Android.Content.ContentResolver contentResolver = Application.Context.ContentResolver;

            // With InJustDecodeBounds set, only OutWidth and OutHeight are filled and no pixels
            // are allocated. The stream is opened again for the real decode.
            BitmapFactory.DecodeStream(contentResolver.OpenInputStream(uri), default, options);

            int largestWidth = options.OutWidth;
            int largestHeight = options.OutHeight;

            int scale = 1;
            // Because of short-circuit evaluation, height is halved only in passes where the
            // halved width is not above newSize. For 4000x3000 and newSize 800 the passes give
            // scale 2, 4 and 8, so the decode is about 500x375.
            while ((largestWidth = largestWidth / 2) > newSize || (largestHeight = largestHeight / 2) > newSize)
            {
                scale *= 2;
            }

            BitmapFactory.Options bitmapOptions = new BitmapFactory.Options
            {
                InSampleSize = scale,
                InJustDecodeBounds = false
            };
            Bitmap bm = BitmapFactory.DecodeStream(contentResolver.OpenInputStream(uri), default, bitmapOptions);
            return ResizeBitmap(bm, newSize);
        }

        public static byte[] GetBytesFromBitmap(this Bitmap bitmap)
        {
            if (bitmap == null) return null;

            const int quality = 70;
            using (var stream = new MemoryStream())
            {
                // JPEG drops the alpha channel.
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, quality, stream);

                return stream.ToArray();
            }
        }

        public static Bitmap RotateBitmap(this Bitmap source, float angle)
        {
            Matrix matrix = new Matrix();
            matrix.PostRotate(angle);
            // Filtering is on. Angles that are not multiples of 90 grow the output to the rotated
            // bounding box.
            return Bitmap.CreateBitmap(source, 0, 0, source.Width, source.Height, matrix, true);
        }

        public static byte[] GetBytesFromBitmapWithoutCompress(Bitmap bitmap)
        {
            if (bitmap == null) return null;

            // PNG is lossless, so the quality value is ignored by the encoder.
            const int quality = 0;
            using (var stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Png, quality, stream);

                return stream.ToArray();
            }
        }

        public static Bitmap FromByteArray(this byte[] data, int scaleSample = 2)
        {
            if (data == null) return null;

            // The default sample of 2 halves each dimension, which leaves a quarter of the pixels.
            BitmapFactory.Options options = new BitmapFactory.Options
            {
                InScaled = true,
                InSampleSize = scaleSample
            };

            return BitmapFactory.DecodeByteArray(data, 0, data.Length, options);
        }

        public static Bitmap FromResources(Resources res, int resourceId)
        {
            // InScaled false skips density scaling, so the only reduction is the halving from
            // InSampleSize 2.
            BitmapFactory.Options options = new BitmapFactory.Options
            {
                InScaled = false,
                InSampleSize = 2
            };

            return BitmapFactory.DecodeResource(res, resourceId, options);
        }
    }
}
