/*
 * Holds the details of one remote file or folder entry and writes it as an XML file or folder
 * element. Empty strings, zero size and zero-tick dates mean not set and are left out of the
 * output.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace BlueCiuccNET
{
    public struct OBEXFileRecord
    {
        /// <summary>
        /// RName goes to the name attribute; DName, when set, becomes the element text and the
        /// preferred display name.
        /// </summary>
        public string RName;
        public string DName;
        public uint Size;
        public DateTime Modified;
        public DateTime Created;
        public DateTime Accessed;
        public string UserPerm;
        public string GroupPerm;
        public string OtherPerm;
        public string Owner;
        public string Group;
        public string Type;
        public string Lang;
        /// <summary>
        /// Set only by the constructor; default(OBEXFileRecord) gives a file record with null
        /// strings.
        /// </summary>
        private bool folder;

        /// <summary>
        /// this() zeroes every field first, then the strings are set to empty instead of null.
        /// </summary>
        public OBEXFileRecord([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ThisIsAFolder) : this()
        {
            RName = string.Empty;
            DName = string.Empty;
            UserPerm = string.Empty;
            GroupPerm = string.Empty;
            OtherPerm = string.Empty;
            Owner = string.Empty;
            Group = string.Empty;
            Type = string.Empty;
            Lang = string.Empty;
            folder = ThisIsAFolder;
        }

        public bool isFolder
        {
            [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return folder;
            }
        }

        public string DisplayName
        {
            get
            {
                return string.IsNullOrEmpty(DName) ? RName : DName;
            }
        }

        public bool isEmpty
        {
            [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return string.IsNullOrEmpty(DName) && string.IsNullOrEmpty(RName);
            }
        }

        /// <summary>
        /// Resets every field except folder, so a cleared record keeps its file or folder kind.
        /// Ticks 0 marks each date as unset for WriteXML.
        /// </summary>
        public void Clear()
        {
            RName = string.Empty;
            DName = string.Empty;
            Size = 0;
            Modified = new DateTime(0);
            Created = new DateTime(0);
            Accessed = new DateTime(0);
            UserPerm = string.Empty;
            GroupPerm = string.Empty;
            OtherPerm = string.Empty;
            Owner = string.Empty;
            Group = string.Empty;
            Type = string.Empty;
            Lang = string.Empty;
        }

        public void WriteXML(XmlWriter xml)
        {
            string tn = folder ? "folder" : "file";
            xml.WriteStartElement(tn);
            xml.WriteAttributeString("name", RName);
            // A zero-byte file gets no size attribute, the same as an unknown size.
            if (Size > 0) xml.WriteAttributeString("size", Size.ToString());
            // The custom format writes digits, with T and Z copied in as literal characters.
            if (Modified.Ticks != 0) xml.WriteAttributeString("modified", Modified.ToString("yyyyMMddTHHmmssZ"));
            if (Created.Ticks != 0) xml.WriteAttributeString("created", Created.ToString("yyyyMMddTHHmmssZ"));
            if (Accessed.Ticks != 0) xml.WriteAttributeString("accessed", Accessed.ToString("yyyyMMddTHHmmssZ"));
            if (!string.IsNullOrEmpty(UserPerm)) xml.WriteAttributeString("user-perm", UserPerm);
            if (!string.IsNullOrEmpty(GroupPerm)) xml.WriteAttributeString("group-perm", GroupPerm);
            if (!string.IsNullOrEmpty(OtherPerm)) xml.WriteAttributeString("other-perm", OtherPerm);
            if (!string.IsNullOrEmpty(Owner)) xml.WriteAttributeString("owner", Owner);
            if (!string.IsNullOrEmpty(Group)) xml.WriteAttributeString("group", Group);
            if (!string.IsNullOrEmpty(Type)) xml.WriteAttributeString("type", Type);
            // Written as xml:lang; XmlWriter binds the reserved xml prefix to its namespace, so no
            // namespace URI is passed.
            if (!string.IsNullOrEmpty(Lang)) xml.WriteAttributeString("xml", "lang", null, Lang);
            if (!string.IsNullOrEmpty(DName)) xml.WriteString(DName);
            xml.WriteEndElement();
        }
    }
}
