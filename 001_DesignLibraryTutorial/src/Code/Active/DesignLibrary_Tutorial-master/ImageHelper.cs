using System;
using System.IO;
using Android.Content;
using Android.Graphics;
using Firebase.Storage;
using Uri = Android.Net.Uri;

namespace DesignLibrary_Tutorial
{
    // Pictures the user picks for a team: cropped square and sent to the app's storage.
    public static class ImageHelper
    {
        public static Uri CropImage(Uri uri)
        {
            if (uri == null)
                return null;
            Bitmap source;
            using (Stream stream = Link.Current.ContentResolver.OpenInputStream(uri))
            {
                source = BitmapFactory.DecodeStream(stream);
            }
            if (source == null)
                return uri;

            int size = Math.Min(source.Width, source.Height);
            Bitmap square = Bitmap.CreateBitmap(source, (source.Width - size) / 2, (source.Height - size) / 2, size, size, null, false);
            Directory.CreateDirectory(Link.FileSystem.GetPath("/img"));
            string path = Link.FileSystem.GetPath("/img/cropped.png");
            using (var output = File.Create(path))
            {
                square.Compress(Bitmap.CompressFormat.Png, 100, output);
            }
            return Uri.FromFile(new Java.IO.File(path));
        }

        public static async void PutImageIntoFirebaseStorage(Intent data, string name)
        {
            if (data == null || data.Data == null)
                return;
            try
            {
                using (Stream stream = Link.Current.ContentResolver.OpenInputStream(data.Data))
                {
                    await new FirebaseStorage("your-firebase-bucket.appspot.com").Child("logos").Child(name + ".png").PutAsync(stream);
                }
            }
            catch (Exception e)
            {
                Link.FirebaseHelper?.LogException("PutImageIntoFirebaseStorage: " + e.Message);
            }
        }
    }
}
