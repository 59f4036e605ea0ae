/*
 * Declares app-wide enums: a Language choice where English is an alias equal to EN, and two
 * analytics event kinds.
 */
using Android.App;
using Android.Content;
using Plugin.CurrentActivity;
using Plugin.InAppBilling;
using Android.Net;
using Android.Content.PM;
using Plugin.LatestVersion;
using Newtonsoft.Json;

namespace DesignLibrary_Tutorial
{
    public enum Language
    {
        EN,
        English = EN
    }

    public enum FirebaseAnalyticsEvent
    {
        Open, IntentToBuy
    };
}
