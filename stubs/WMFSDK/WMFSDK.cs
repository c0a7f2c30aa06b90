// Stand-in for WMFSDKWrapper, the Windows Media Format SDK metadata editor (outside code that
// can't be had): the attributes of an ASF (WMA/WMV) file, read and written through TagLibSharp.
using System;
using System.Linq;
using System.Text;
using TagLib;
using TagLib.Asf;

namespace WMFSDKWrapper
{
    public enum WMT_ATTR_DATATYPE
    {
        WMT_TYPE_DWORD = 0,
        WMT_TYPE_STRING = 1,
        WMT_TYPE_BINARY = 2,
        WMT_TYPE_BOOL = 3,
        WMT_TYPE_QWORD = 4,
        WMT_TYPE_WORD = 5,
        WMT_TYPE_GUID = 6
    }

    public interface IWMMetadataEditor
    {
        void Open(string pwszFilename);
        void Close();
        void Flush();
    }

    public interface IWMHeaderInfo3
    {
        void GetAttributeByName(ref ushort pwStreamNum, string pszName, out WMT_ATTR_DATATYPE pType, byte[] pValue, ref ushort pcbLength);
        void SetAttribute(ushort wStreamNum, string pszName, WMT_ATTR_DATATYPE Type, byte[] pValue, ushort cbLength);
    }

    public static class WMFSDKFunctions
    {
        public static void WMCreateEditor(out IWMMetadataEditor ppEditor)
        {
            ppEditor = new MetadataEditor();
        }
    }

    internal class MetadataEditor : IWMMetadataEditor, IWMHeaderInfo3
    {
        private TagLib.File mFile;
        private TagLib.Asf.Tag mTag;

        public void Open(string pwszFilename)
        {
            TagLib.File f = TagLib.File.Create(pwszFilename);
            mTag = f.GetTag(TagTypes.Asf, true) as TagLib.Asf.Tag;
            if (mTag == null)
                throw new UnsupportedFormatException(pwszFilename);
            mFile = f;
        }

        public void Close()
        {
            mFile = null;
            mTag = null;
        }

        public void Flush()
        {
            // This stub saves but leaves the file open, unlike the SDK's Flush, which saves and
            // then closes the file.
            mFile.Save();
        }

        /// <summary>
        /// With pValue null only the length is returned. A missing attribute throws, as the SDK's
        /// "not found" error does. Strings are UTF-16 with a terminating NUL.
        /// </summary>
        public void GetAttributeByName(ref ushort pwStreamNum, string pszName, out WMT_ATTR_DATATYPE pType, byte[] pValue, ref ushort pcbLength)
        {
            byte[] data;
            string text = Description(pszName);
            // The stream number is ignored, so every lookup reads the file-level attributes, where
            // the SDK reads per-stream attributes for a nonzero stream.
            ContentDescriptor d = text == null ? mTag.GetDescriptors(pszName).FirstOrDefault() : null;
            if (d == null && text == null)
                throw new ArgumentException("Attribute not found: " + pszName);
            pType = d == null ? WMT_ATTR_DATATYPE.WMT_TYPE_STRING : TypeOf(d.Type);
            switch (pType)
            {
                case WMT_ATTR_DATATYPE.WMT_TYPE_STRING: data = Encoding.Unicode.GetBytes((text ?? d.ToString()) + "\0"); break;
                case WMT_ATTR_DATATYPE.WMT_TYPE_DWORD: data = BitConverter.GetBytes(d.ToDWord()); break;
                case WMT_ATTR_DATATYPE.WMT_TYPE_QWORD: data = BitConverter.GetBytes(d.ToQWord()); break;
                case WMT_ATTR_DATATYPE.WMT_TYPE_WORD: data = BitConverter.GetBytes(d.ToWord()); break;
                case WMT_ATTR_DATATYPE.WMT_TYPE_BOOL: data = BitConverter.GetBytes(d.ToBool() ? 1 : 0); break;
                default: data = d.ToByteVector().Data; break;
            }
            if (pValue != null)
                Array.Copy(data, pValue, Math.Min(data.Length, pValue.Length));
            pcbLength = (ushort)data.Length;
        }

        public void SetAttribute(ushort wStreamNum, string pszName, WMT_ATTR_DATATYPE Type, byte[] pValue, ushort cbLength)
        {
            if (Type != WMT_ATTR_DATATYPE.WMT_TYPE_STRING)
            {
                // The declared type is dropped: the value is stored as a byte-array descriptor, so
                // it reads back as WMT_TYPE_BINARY, unlike the SDK, which keeps the given type.
                mTag.SetDescriptors(pszName, new ContentDescriptor(pszName, new ByteVector(pValue, cbLength)));
                return;
            }
            string value = Encoding.Unicode.GetString(pValue, 0, cbLength).TrimEnd('\0');
            ContentDescriptionObject c = mTag.ContentDescriptionObject;
            switch (pszName)
            {
                case "Title": c.Title = value; break;
                case "Author": c.Author = value; break;
                case "Copyright": c.Copyright = value; break;
                case "Description": c.Description = value; break;
                case "Rating": c.Rating = value; break;
                default: mTag.SetDescriptorString(value, pszName); break;
            }
        }

        // The five attributes kept in the content description object; null for the others.
        private string Description(string name)
        {
            ContentDescriptionObject c = mTag.ContentDescriptionObject;
            switch (name)
            {
                case "Title": return c.Title ?? "";
                case "Author": return c.Author ?? "";
                case "Copyright": return c.Copyright ?? "";
                case "Description": return c.Description ?? "";
                case "Rating": return c.Rating ?? "";
                default: return null;
            }
        }

        private static WMT_ATTR_DATATYPE TypeOf(DataType t)
        {
            switch (t)
            {
                case DataType.Unicode: return WMT_ATTR_DATATYPE.WMT_TYPE_STRING;
                case DataType.DWord: return WMT_ATTR_DATATYPE.WMT_TYPE_DWORD;
                case DataType.QWord: return WMT_ATTR_DATATYPE.WMT_TYPE_QWORD;
                case DataType.Word: return WMT_ATTR_DATATYPE.WMT_TYPE_WORD;
                case DataType.Bool: return WMT_ATTR_DATATYPE.WMT_TYPE_BOOL;
                default: return WMT_ATTR_DATATYPE.WMT_TYPE_BINARY;
            }
        }
    }
}
