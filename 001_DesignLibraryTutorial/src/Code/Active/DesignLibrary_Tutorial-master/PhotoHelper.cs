using System;
using Android.App;
using Android.Content;

namespace DesignLibrary_Tutorial
{
    // Lets a page pick a picture from the device: TakePhotoAction opens the picker, and the activity's result
    // (handed over by OnActivityResult) raises ImagePicked with the picked picture's intent. The handlers are
    // those of the pick that ends: a cancelled pick raises nothing, and either way they are dropped.
    public static class PhotoHelper
    {
        public const int PickPhotoId = 1003;

        private static ImagePickedEventArgs Pending { get; set; }

        public static event EventHandler<ImagePickedEventArgs> ImagePicked;

        public class ImagePickedEventArgs : EventArgs
        {
            public Intent Intent { get; set; }
            public EventHandler<ImagePickedEventArgs> EventHandler { get; set; }
        }

        public static void TakePhotoAction(Activity current, Activity main, ImagePickedEventArgs args)
        {
            Pending = args;
            Intent intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            (current ?? main).StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), PickPhotoId);
        }

        public static bool OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode != PickPhotoId || Pending == null)
                return false;
            ImagePickedEventArgs args = Pending;
            EventHandler<ImagePickedEventArgs> picked = ImagePicked;
            Pending = null;
            ImagePicked = null;
            if (resultCode == Result.Ok && data != null)
            {
                args.Intent = data;
                picked?.Invoke(null, args);
            }
            return true;
        }
    }
}
