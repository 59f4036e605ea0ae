// Stand-in for Xamarin.Essentials: SecureStorage keeps values in memory for the run; DeviceInfo describes the stand-in device.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static Task<string> GetAsync(string key)
        {
            lock (values)
            {
                return Task.FromResult(values.TryGetValue(key, out var value) ? value : null);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (values)
            {
                // Stores a null value too, where Xamarin.Essentials throws on a null value.
                values[key] = value;
            }
            return Task.CompletedTask;
        }
    }

    public readonly struct DeviceIdiom
    {
        readonly string name;

        DeviceIdiom(string name) => this.name = name;

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");

        public override string ToString() => name;
    }

    public enum DeviceType
    {
        Unknown,
        Physical,
        Virtual
    }

    /// <summary>
    /// These are fixed values on every call; Xamarin.Essentials reads them from the running device.
    /// </summary>
    public static class DeviceInfo
    {
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
        public static string Manufacturer => "Stand-in";
        public static string Model => "Android stand-in";
        public static string Name => "device";
        public static string VersionString => "9";
        public static DeviceType DeviceType => DeviceType.Virtual;
    }
}
