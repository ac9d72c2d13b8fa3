/*
 * Wraps a RegistryKey under HKEY_CURRENT_USER\Software\Medieval, rooted by default at the key
 * named by ROOT_NAME. It converts unsigned and boolean values to and from the signed getters and
 * setters of the partial class.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace BlueCiuccNET
{
    public partial class CRegKey
    {
        private const string SEPARATOR = "\\";
        private const string NULL_NAME = "BlueCiuccNET";
        private const string BASE_KEY = "Software\\Medieval";
        /// <summary>
        /// Read whenever keys are opened, so a setRootName call affects only CRegKey objects built
        /// after it.
        /// </summary>
        private static string ROOT_NAME = NULL_NAME; // by default, change it by setRootName()

        public static string getRootName()
        {
            return ROOT_NAME;
        }

        /// <summary>
        /// Backslashes at either end are stripped first. Null, empty or all-backslash input leaves
        /// ROOT_NAME unchanged; for example, "\Tools\" sets it to "Tools".
        /// </summary>
        public static void setRootName(string rootName)
        {
            string root = trim(rootName);
            if (!string.IsNullOrEmpty(root)) ROOT_NAME = root;
        }

        private RegistryKey reg;

        /// <summary>
        /// Without baseKey, the path goes under the ROOT_NAME key, and that temporary root is
        /// closed once the subkey is open; a borrowed baseKey is never closed here. Empty subKeys
        /// make this object share baseKey's RegistryKey. For example, new CRegKey(null, "a", "b")
        /// opens Software\Medieval\BlueCiuccNET\a\b under the default root name.
        /// </summary>
        public CRegKey(CRegKey baseKey, params string[] subKeys)
        {
            RegistryKey rootKey = baseKey == null ? defaultRoot() : baseKey.reg;
            string relativeKeys = trim(join(subKeys));
            if (!string.IsNullOrEmpty(relativeKeys))
            {
                reg = rootKey.CreateSubKey(relativeKeys);
                if (baseKey == null) rootKey.Close();
            }
            else
            {
                reg = rootKey;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Unlike the other constructor, non-empty subKeys replace ROOT_NAME instead of nesting
        /// under it: new CRegKey("X") opens Software\Medieval\X.
        /// </summary>
        public CRegKey(params string[] subKeys)
        {
            reg = defaultRoot(subKeys);
            GC.KeepAlive(this);
        }

        public string[] GetSubKeyNames()
        {
            string[] regKeys = reg.GetSubKeyNames();
            GC.KeepAlive(this);
            return regKeys;
        }

        public ulong getQWord(string name, ulong defaultValue)
        {
            // Unsigned values pass through the signed overloads. In an unchecked context the casts
            // keep the bit pattern, so ulong.MaxValue is stored as -1 and read back unchanged.
            return (ulong)getQWord(name, (long)defaultValue);
        }

        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool getDWord(string name, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool defaultValue)
        {
            int sd;
            if (defaultValue) sd = 1; else sd = 0;

            // Any nonzero stored value reads as true.
            return getDWord(name, sd) != 0;
        }

        public uint getDWord(string name, uint defaultValue)
        {
            return (uint)getDWord(name, (int)defaultValue);
        }

        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool setQWord(string name, ulong value)
        {
            return setQWord(name, (long)value);
        }

        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool setDWord(string name, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
        {
            int sd = value ? 1 : 0;
            return setDWord(name, sd);
        }

        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool setDWord(string name, uint value)
        {
            return setDWord(name, (int)value);
        }

        private static RegistryKey defaultRoot(params string[] subKeys)
        {
            string fullKey = trim(join(subKeys));
            using (RegistryKey baseKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(BASE_KEY))
                return baseKey.CreateSubKey(string.IsNullOrEmpty(fullKey) ? ROOT_NAME : fullKey);
        }

        private static string pure(string keyName)
        {
            return string.IsNullOrEmpty(keyName) ? ROOT_NAME : keyName;
        }

        private static string trim(string keyName)
        {
            return keyName == null ? null : keyName.Trim('\\');
        }

        private static string join(params string[] subKeys)
        {
            return string.Join(SEPARATOR, subKeys);
        }
    }
}
