/*
 * Collects context about the app's state and formats it as an HTML fragment for a crash report.
 * Callers set the page, button and message properties as the user moves through the app. ToString
 * combines them with static state from MainActivity and Link, package info and Xamarin.Essentials
 * device data. Each external lookup has its own try block, so one failing source gives a fallback
 * line instead of losing the whole report.
 */
using System;
using Android.App;
using Hockey_Legacy_2.Model;
using Xamarin.Essentials;

namespace DesignLibrary_Tutorial
{
    public class CrashHelper
    {
        public string LastLoadedPage { get; set; }
        public string LastClickedButton { get; set; }
        public string UserTeam { get; set; }
        public string OtherInfo { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// OtherInfo and Message stay null here. ToString skips them through IsNullOrEmpty, as it
        /// does the three empty strings set below.
        /// </summary>
        public CrashHelper()
        {
            LastLoadedPage = "";
            LastClickedButton = "";
            UserTeam = "";
        }

        public override string ToString()
        {
            var result = "";
            if (!string.IsNullOrEmpty(LastLoadedPage))
            {
                result = result + "Last load page: " + LastLoadedPage + " Active page: " + MainActivity.ActivePage + "<br>"; 
            }
            if (!string.IsNullOrEmpty(LastClickedButton)) {
                result = result + "Last clicked button: " + LastClickedButton + "<br>";
            }
            // If reading the user team's city throws, the catch still reports the raw team ID.
            try
            {
                result = result + "User Team: " + Link.UserTeam.City + "<br>";
            }
            catch (Exception ex)
            {
                result = result + "User Team: cannot get user team (" + Link.UserTeamID + ")<br>";
            }
            try
            {
                result = result + "App version: " + Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Application.Context.ApplicationContext.PackageName, 0).VersionCode.ToString() + "<br>";
            }
            catch (Exception ex)
            {
                result = result + "App version: cannot get app version<br>";
            }
            try
            {
                result = result + "Is pro: " + MainActivity.Pro.ToString() + "<br>";
            }
            catch (Exception ex)
            {
                result = result + "Is pro: cannot get pro<br>";
            }
            try
            {
                result = result + "Device: " + DeviceInfo.Idiom + " " + DeviceInfo.Manufacturer + " " + DeviceInfo.Model + " " + DeviceInfo.Name + " " + DeviceInfo.VersionString + " " + DeviceInfo.DeviceType + "<br>";
            }
            catch (Exception ex)
            {
                result = result + "Device: cannot get device<br>";
            }
            if (!string.IsNullOrEmpty(Message))
            {
                result = result + "Message:" + Message + "<br>";
            }
            if (!string.IsNullOrEmpty(OtherInfo))
            {
                result = result + OtherInfo + "<br>";
            }
            // The extra <br> ends the fragment with a blank line.
            result = result + "<br>";
            return result;
        }

    }
}
