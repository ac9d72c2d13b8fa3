using System;
using System.Reflection;

namespace BlueCiuccNET
{
    /// <summary>
    /// This assembly's title, product, configuration, description and version; an absent
    /// attribute reads as an empty string.
    /// </summary>
    public sealed class LibraryInfo
    {
        private static readonly Assembly me = typeof(LibraryInfo).Assembly;

        public static string FullName => attribute<AssemblyTitleAttribute>()?.Title ?? "";

        public static string TinyName => attribute<AssemblyProductAttribute>()?.Product ?? "";

        public static string Compile => attribute<AssemblyConfigurationAttribute>()?.Configuration ?? "";

        public static string Comment => attribute<AssemblyDescriptionAttribute>()?.Description ?? "";

        public static Version Version => me.GetName().Version;

        private static T attribute<T>() where T : Attribute
        {
            return (T)Attribute.GetCustomAttribute(me, typeof(T), false);
        }
    }
}
