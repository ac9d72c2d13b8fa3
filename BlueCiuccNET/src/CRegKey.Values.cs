using System;
using Microsoft.Win32;

namespace BlueCiuccNET
{
    public partial class CRegKey
    {
        /// <summary>
        /// A value that is absent, or not a DWORD, reads as the default.
        /// </summary>
        public int getDWord(string name, int defaultValue)
        {
            object value = reg.GetValue(name);
            GC.KeepAlive(this);
            return value is int ? (int)value : defaultValue;
        }

        public bool setDWord(string name, int value)
        {
            return setValue(name, value, RegistryValueKind.DWord);
        }

        /// <summary>
        /// A value that is absent, or not a QWORD, reads as the default.
        /// </summary>
        public long getQWord(string name, long defaultValue)
        {
            object value = reg.GetValue(name);
            GC.KeepAlive(this);
            return value is long ? (long)value : defaultValue;
        }

        public bool setQWord(string name, long value)
        {
            return setValue(name, value, RegistryValueKind.QWord);
        }

        private bool setValue(string name, object value, RegistryValueKind kind)
        {
            try
            {
                reg.SetValue(name, value, kind);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                GC.KeepAlive(this);
            }
        }
    }
}
