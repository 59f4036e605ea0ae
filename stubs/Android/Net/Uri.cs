// Stand-in for Mono.Android's Android.Net: Uri (a parsed string) and ConnectivityManager (the device is offline).
using System;

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;

        Uri(string text) { this.text = text ?? ""; }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);

        public string Scheme { get { int i = text.IndexOf(':'); return i > 0 ? text.Substring(0, i) : null; } }
        public string Path
        {
            get
            {
                if (Scheme == "file")
                {
                    // The path is returned undecoded, where Android's getPath decodes
                    // percent-escapes; other schemes are decoded below.
                    return text.Substring("file://".Length);
                }
                return System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? System.Uri.UnescapeDataString(u.AbsolutePath) : text;
            }
        }

        public override string ToString() => text;
        public override bool Equals(object obj) => obj is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }

    // The stand-in device is offline: there is no active network.
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo => null;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => false;
    }
}
