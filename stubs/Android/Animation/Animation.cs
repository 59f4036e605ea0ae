// Stand-in for Mono.Android's Android.Animation: an ObjectAnimator keeps its target, property and values, and Start() jumps straight to the end value.
using System;
using System.Reflection;

namespace Android.Animation
{
    public class ObjectAnimator : Java.Lang.Object
    {
        ObjectAnimator(Java.Lang.Object target, string propertyName, float[] values)
        {
            Target = target;
            PropertyName = propertyName;
            Values = values;
        }

        public Java.Lang.Object Target { get; }
        public string PropertyName { get; }
        public float[] Values { get; }
        public long Duration { get; private set; } = 300;

        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) => new ObjectAnimator(target, propertyName, values);

        public ObjectAnimator SetDuration(long duration)
        {
            // A negative duration is stored here, while Android's ObjectAnimator throws on one.
            Duration = duration;
            return this;
        }

        // No frames are played: the target's property (e.g. "y" is View.Y) is set to the last value at once.
        public void Start()
        {
            if (Target == null || string.IsNullOrEmpty(PropertyName) || Values == null || Values.Length == 0)
            {
                return;
            }
            var name = char.ToUpperInvariant(PropertyName[0]) + PropertyName.Substring(1);
            var property = Target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanWrite && property.PropertyType == typeof(float))
            {
                property.SetValue(Target, Values[Values.Length - 1]);
            }
        }
    }
}
