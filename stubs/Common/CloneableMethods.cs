// Stand-in for the outside library "Common": shallow and deep object copies used by Configurator's clonable model classes.
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace Common
{
    public static class CloneableMethods
    {
        static readonly MethodInfo MemberwiseCloneMethod =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>A copy whose fields refer to the same objects as the source's.</summary>
        public static T CreateShallowCopy<T>(this T source) where T : class
        {
            return source == null ? null : (T)MemberwiseCloneMethod.Invoke(source, null);
        }

        /// <summary>A copy of the whole object graph of a serializable object.</summary>
        public static T CreateDeepCopy<T>(this T source) where T : class
        {
            if (source == null)
                return null;
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
