/*
 * Replaces the platform's invalid path or file-name characters with a chosen character, '_' by
 * default, while keeping the path's separators and drive. Null input returns null.
 */
using System;
using System.Runtime.InteropServices;

namespace BlueCiuccNET
{
    public sealed class FilesystemUtils
    {
        public static string MakeSurePathname(string Pathname, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char Replace_Char)
        {
            // Does this Pathname contain any invalid Path characters or start with a volume specification? If so, replace it with the underscored or Replace_Char version
            if (Pathname != null)
            {
                string pc, vol;
                char ec;
                int i, v;
                // A leading drive made of a letter, the volume separator and the directory
                // separator, such as C:\, is copied untouched. "C:" or "C:foo" does not qualify,
                // so its colon is replaced.
                bool cp = Pathname.Length >= 3 && Pathname[2] == System.IO.Path.DirectorySeparatorChar && System.IO.Path.VolumeSeparatorChar == Pathname[1] && ((Pathname[0] >= 'a' && Pathname[0] <= 'z') || (Pathname[0] >= 'A' && Pathname[0] <= 'Z'));

                if (cp)
                {
                    vol = Pathname.Substring(0, 3);
                    v = 3;
                }
                else
                {
                    vol = string.Empty;
                    v = 0;
                }
                char[] ipcs = System.IO.Path.GetInvalidPathChars();

                pc = vol;
                for (i = v; i <= Pathname.Length - 1; i++)
                {
                    ec = Pathname[i];
                    if (Array.IndexOf(ipcs, ec) >= 0) ec = Replace_Char;
                    // Volume separators after the drive are replaced too: "C:\a:b" becomes
                    // "C:\a_b".
                    if (ec == System.IO.Path.VolumeSeparatorChar) ec = Replace_Char;
                    pc = pc + ec;
                }
                return pc;
            }
            else
            {
                return null;
            }
        }

        public static string MakeSurePathname(string Pathname)
        {
            return MakeSurePathname(Pathname, '_');
        }

        public static string MakeSureFilename(string Filename, [MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char Replace_Char)
        {
            // Does this filename contain any invalid filename characters? If so, replace it with the underscored or Replace_Char version
            if (Filename != null)
            {
                string pc, dirs;
                char ec;
                int i, last;
                char[] ipcs;

                // Everything up to and including the last directory separator is cleaned as a
                // path. Only the part after it is checked against the stricter file-name list, so
                // "C:\dir\a?b.txt" becomes "C:\dir\a_b.txt".
                last = Filename.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                if (last != -1)
                {
                    dirs = MakeSurePathname(Filename.Substring(0, last + 1), Replace_Char);
                }
                else
                {
                    dirs = string.Empty;
                }
                ipcs = System.IO.Path.GetInvalidFileNameChars();

                pc = dirs;
                // Starts just after the separator, or at 0 when there is none, so a bare name such
                // as "a:b" is filtered whole and becomes "a_b".
                for (i = last != -1 ? last + 1 : 0; i <= Filename.Length - 1; i++)
                {
                    ec = Filename[i];
                    if (Array.IndexOf(ipcs, ec) >= 0) ec = Replace_Char;
                    pc = pc + ec;
                }
                return pc;
            }
            else
            {
                return null;
            }
        }

        public static string MakeSureFilename(string Filename)
        {
            return MakeSureFilename(Filename, '_');
        }
    }
}
