// Stand-in for Luminescence.Xiph (outside code that can't be had): the Xiph comment of an Ogg or
// FLAC file, read and written through TagLibSharp.
using System;
using System.Collections.Generic;
using TagLib;
using TagLib.Ogg;

namespace Luminescence.Xiph
{
    public class OggTagger
    {
        private static readonly string[] Named = { "ARTIST", "ALBUM", "TITLE", "TRACKNUMBER", "GENRE", "DATE", "COMMENT", "DESCRIPTION", "PERFORMER", "COPYRIGHT" };
        private readonly TagLib.File mFile;
        private readonly XiphComment mTag;

        public OggTagger(string fileName)
        {
            mFile = TagLib.File.Create(fileName);
            mTag = mFile.GetTag(TagTypes.Xiph, true) as XiphComment;
            if (mTag == null)
                throw new UnsupportedFormatException(fileName);
            foreach (string name in mTag)
                if (Array.IndexOf(Named, name.ToUpperInvariant()) < 0)
                    OtherTags[name] = new List<string>(mTag.GetField(name));
        }

        /// <summary>The fields without a property of their own, by name (any case).</summary>
        public Dictionary<string, List<string>> OtherTags { get; } = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public string Artist { get { return mTag.GetFirstField("ARTIST"); } set { Set("ARTIST", value); } }
        public string Album { get { return mTag.GetFirstField("ALBUM"); } set { Set("ALBUM", value); } }
        public string Title { get { return mTag.GetFirstField("TITLE"); } set { Set("TITLE", value); } }
        public string TrackNumber { get { return mTag.GetFirstField("TRACKNUMBER"); } set { Set("TRACKNUMBER", value); } }
        public string Genre { get { return mTag.GetFirstField("GENRE"); } set { Set("GENRE", value); } }
        public string Date { get { return mTag.GetFirstField("DATE"); } set { Set("DATE", value); } }
        public string Comment { get { return mTag.Comment; } set { mTag.Comment = value; } }
        public string Performer { get { return mTag.GetFirstField("PERFORMER"); } set { Set("PERFORMER", value); } }
        public string Copyright { get { return mTag.GetFirstField("COPYRIGHT"); } set { Set("COPYRIGHT", value); } }

        public void SetOtherTag(string name, string value)
        {
            Set(name, value);
            if (string.IsNullOrEmpty(value))
                OtherTags.Remove(name);
            else
                OtherTags[name] = new List<string> { value };
        }

        public void SaveTag()
        {
            mFile.Save();
        }

        private void Set(string name, string value)
        {
            // An empty value removes the field.
            mTag.SetField(name, string.IsNullOrEmpty(value) ? new string[0] : new[] { value });
        }
    }
}
