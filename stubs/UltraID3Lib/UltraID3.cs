// Stand-in for HundredMilesSoftware.UltraID3Lib (outside code that can't be had): the ID3v1 and
// ID3v2.3 tags of an MP3 file, each read and written on its own, handed to TagLibSharp.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TagLib;
using TagLib.Id3v2;

namespace HundredMilesSoftware.UltraID3Lib
{
    public enum SingleInstanceFrameTypes { Composers, Conductor, Band, Subtitle, OriginalArtist, EncodedBy, CopyrightMessage }

    public enum MultipleInstanceFrameTypes { UserDefinedWebAddress }

    public class UltraID3
    {
        private string mFileName;

        static UltraID3()
        {
            // TagLibSharp 2.3.0 parses WXXX as a UserUrlLinkFrame and loses its fields: keep it raw.
            FrameFactory.AddFrameCreator((d, o, h, v) => h.FrameId == "WXXX" ? new UnknownFrame(d.Mid(o, (int)(FrameHeader.Size(v) + h.FrameSize)), v) : null);
        }

        public ID3v1Tag ID3v1Tag { get; private set; } = new ID3v1Tag();
        public ID3v23Tag ID3v23Tag { get; private set; } = new ID3v23Tag();

        public void Read(string fileName)
        {
            using (TagLib.File f = TagLib.File.Create(fileName))
            {
                mFileName = fileName;
                ID3v1Tag = new ID3v1Tag();
                ID3v23Tag = new ID3v23Tag();
                if ((f.TagTypesOnDisk & TagTypes.Id3v1) != 0)
                    ID3v1Tag.Load((TagLib.Id3v1.Tag)f.GetTag(TagTypes.Id3v1));
                if ((f.TagTypesOnDisk & TagTypes.Id3v2) != 0)
                    ID3v23Tag.Load((TagLib.Id3v2.Tag)f.GetTag(TagTypes.Id3v2));
            }
        }

        /// <summary>Writes the tags whose WriteFlag is set; the others stay as they are on disk.</summary>
        public void Write()
        {
            using (TagLib.File f = TagLib.File.Create(mFileName))
            {
                if (ID3v1Tag.WriteFlag)
                    ID3v1Tag.Save((TagLib.Id3v1.Tag)f.GetTag(TagTypes.Id3v1, true));
                else if (!ID3v1Tag.FoundFlag)
                    f.RemoveTags(TagTypes.Id3v1);
                if (ID3v23Tag.WriteFlag)
                    ID3v23Tag.Save((TagLib.Id3v2.Tag)f.GetTag(TagTypes.Id3v2, true));
                else if (!ID3v23Tag.FoundFlag)
                    f.RemoveTags(TagTypes.Id3v2);
                f.Save();
            }
        }

        internal static short? ToShort(string s)
        {
            return string.IsNullOrWhiteSpace(s) ? (short?)null : short.Parse(s.Trim());
        }

        internal static uint ToUInt(short? n)
        {
            return n.HasValue && n.Value > 0 ? (uint)n.Value : 0;
        }

        internal static short? FromUInt(uint n)
        {
            return n == 0 ? (short?)null : (short)n;
        }
    }

    public class ID3v1Tag
    {
        public bool FoundFlag { get; private set; }
        public bool WriteFlag { get; set; }
        public string Title { get; set; } = "";
        public string Artist { get; set; } = "";
        public string Album { get; set; } = "";
        public string Comments { get; set; } = "";
        public short? Year { get; set; }
        public byte? TrackNum { get; set; }
        public byte Genre { get; set; } = 255;
        public string GenreName { get { return Genres.IndexToAudio(Genre); } }

        public void SetGenre(string name) { Genre = Genres.AudioToIndex(name); }
        public void SetYear(string year) { Year = UltraID3.ToShort(year); }
        public void SetTrackNum(string track) { TrackNum = string.IsNullOrWhiteSpace(track) ? (byte?)null : byte.Parse(track.Trim()); }

        internal void Load(TagLib.Id3v1.Tag t)
        {
            FoundFlag = WriteFlag = true;
            Title = t.Title ?? "";
            Artist = t.JoinedPerformers ?? "";
            Album = t.Album ?? "";
            Comments = t.Comment ?? "";
            Year = UltraID3.FromUInt(t.Year);
            TrackNum = t.Track == 0 ? (byte?)null : (byte)t.Track;
            Genre = Genres.AudioToIndex(t.FirstGenre);
        }

        internal void Save(TagLib.Id3v1.Tag t)
        {
            t.Title = Title;
            t.Performers = new[] { Artist };
            t.Album = Album;
            t.Comment = Comments;
            t.Year = UltraID3.ToUInt(Year);
            t.Track = TrackNum ?? 0;
            t.Genres = Genre == 255 ? new string[0] : new[] { GenreName };
        }
    }

    public class ID3v23Tag
    {
        public bool FoundFlag { get; private set; }
        public bool WriteFlag { get; set; }
        public string Title { get; set; } = "";
        public string Artist { get; set; } = "";
        public string Album { get; set; } = "";
        public string Comments { get; set; } = "";
        public string Genre { get; set; } = "";
        public short? Year { get; set; }
        public short? TrackNum { get; set; }
        public ID3FrameCollection Frames { get; } = new ID3FrameCollection();

        public void SetYear(string year) { Year = UltraID3.ToShort(year); }
        public void SetTrackNum(string track) { TrackNum = UltraID3.ToShort(track); }

        internal void Load(TagLib.Id3v2.Tag t)
        {
            FoundFlag = WriteFlag = true;
            Title = t.Title ?? "";
            Artist = t.JoinedPerformers ?? "";
            Album = t.Album ?? "";
            Comments = t.Comment ?? "";
            Genre = t.FirstGenre ?? "";
            Year = UltraID3.FromUInt(t.Year);
            TrackNum = UltraID3.FromUInt(t.Track);
            foreach (SingleInstanceFrameTypes type in Enum.GetValues(typeof(SingleInstanceFrameTypes)))
            {
                TextInformationFrame tf = TextInformationFrame.Get(t, ID3Frame.Ids[(int)type], false);
                if (tf != null)
                    Frames.GetFrame(type, true).Values = tf.Text;
            }
            foreach (Frame f in t.GetFrames("WXXX"))
            {
                var u = f as UnknownFrame;
                if (u != null)
                    Frames.Add(ID3UserDefinedWebAddressFrame.Parse(u.Data));
            }
        }

        internal void Save(TagLib.Id3v2.Tag t)
        {
            t.Version = 3;
            t.Title = Title;
            t.Performers = new[] { Artist };
            t.Album = Album;
            t.Comment = Comments;
            t.Genres = new[] { Genre };
            t.Year = UltraID3.ToUInt(Year);
            t.Track = UltraID3.ToUInt(TrackNum);
            t.RemoveFrames("WXXX");
            foreach (ID3Frame f in Frames)
            {
                var web = f as ID3UserDefinedWebAddressFrame;
                if (web == null)
                    t.SetTextFrame(f.Id, f.Values);
                else if (!string.IsNullOrEmpty(web.WebAddress))
                    t.AddFrame(new UnknownFrame("WXXX", web.Render()));
            }
        }
    }

    public abstract class ID3Frame
    {
        // Frame IDs in the order of SingleInstanceFrameTypes.
        internal static readonly string[] Ids = { "TCOM", "TPE3", "TPE2", "TIT3", "TOPE", "TENC", "TCOP" };
        internal abstract string Id { get; }
        internal virtual string[] Values { get; set; }
    }

    public abstract class ID3TextFrame : ID3Frame
    {
        internal string Text = "";
        internal override string[] Values { get { return new[] { Text }; } set { Text = string.Join("/", value); } }
    }

    public class ID3ComposersFrame : ID3Frame
    {
        public ComposerCollection Composers { get; } = new ComposerCollection();
        internal override string Id { get { return "TCOM"; } }
        internal override string[] Values
        {
            get { return new List<string>(Composers).ToArray(); }
            set { Composers.Clear(); foreach (string s in value) Composers.Add(s); }
        }
    }

    public class ID3ConductorFrame : ID3TextFrame
    {
        public string Conductor { get { return Text; } set { Text = value; } }
        internal override string Id { get { return "TPE3"; } }
    }

    public class ID3BandFrame : ID3TextFrame
    {
        public string Band { get { return Text; } set { Text = value; } }
        internal override string Id { get { return "TPE2"; } }
    }

    public class ID3SubtitleFrame : ID3TextFrame
    {
        public string Subtitle { get { return Text; } set { Text = value; } }
        internal override string Id { get { return "TIT3"; } }
    }

    public class ID3OriginalArtistFrame : ID3TextFrame
    {
        public string OriginalArtist { get { return Text; } set { Text = value; } }
        internal override string Id { get { return "TOPE"; } }
    }

    public class ID3EncodedByFrame : ID3TextFrame
    {
        public string EncodedBy { get { return Text; } set { Text = value; } }
        internal override string Id { get { return "TENC"; } }
    }

    public class ID3CopyrightMessageFrame : ID3TextFrame
    {
        public string CopyrightMessage { get { return Text; } set { Text = value; } }
        internal override string Id { get { return "TCOP"; } }
    }

    /// <summary>WXXX: a description and an address (written Latin-1, as the program does).</summary>
    public class ID3UserDefinedWebAddressFrame : ID3Frame
    {
        public ID3UserDefinedWebAddressFrame(string webAddress, string description)
        {
            WebAddress = webAddress;
            Description = description;
        }

        public string WebAddress { get; set; }
        public string Description { get; set; }
        internal override string Id { get { return "WXXX"; } }

        internal ByteVector Render()
        {
            ByteVector v = new ByteVector((byte)0);
            v.Add(ByteVector.FromString(Description ?? "", StringType.Latin1));
            v.Add((byte)0);
            v.Add(ByteVector.FromString(WebAddress, StringType.Latin1));
            return v;
        }

        internal static ID3UserDefinedWebAddressFrame Parse(ByteVector data)
        {
            // Byte 0 gives the description's encoding; the address after its terminator is Latin-1.
            int enc = data.Count > 0 ? data[0] : 0;
            int step = enc == 1 || enc == 2 ? 2 : 1;
            int end = 1;
            while (end + step <= data.Count && !(data[end] == 0 && data[end + step - 1] == 0))
                end += step;
            StringType type = enc == 1 ? StringType.UTF16 : enc == 2 ? StringType.UTF16BE : enc == 3 ? StringType.UTF8 : StringType.Latin1;
            string description = end > 1 ? data.ToString(type, 1, end - 1) : "";
            int start = Math.Min(data.Count, end + step);
            return new ID3UserDefinedWebAddressFrame(data.ToString(StringType.Latin1, start, data.Count - start).TrimEnd('\0'), description);
        }
    }

    public class ID3FrameCollection : Collection<ID3Frame>
    {
        public ID3Frame GetFrame(SingleInstanceFrameTypes type)
        {
            return GetFrame(type, false);
        }

        public ID3Frame GetFrame(SingleInstanceFrameTypes type, bool create)
        {
            foreach (ID3Frame f in this)
                if (f.Id == ID3Frame.Ids[(int)type])
                    return f;
            if (!create)
                return null;
            ID3Frame n;
            switch (type)
            {
                case SingleInstanceFrameTypes.Composers: n = new ID3ComposersFrame(); break;
                case SingleInstanceFrameTypes.Conductor: n = new ID3ConductorFrame(); break;
                case SingleInstanceFrameTypes.Band: n = new ID3BandFrame(); break;
                case SingleInstanceFrameTypes.Subtitle: n = new ID3SubtitleFrame(); break;
                case SingleInstanceFrameTypes.OriginalArtist: n = new ID3OriginalArtistFrame(); break;
                case SingleInstanceFrameTypes.EncodedBy: n = new ID3EncodedByFrame(); break;
                default: n = new ID3CopyrightMessageFrame(); break;
            }
            Add(n);
            return n;
        }

        public ID3FrameCollection GetFrames(MultipleInstanceFrameTypes type)
        {
            var c = new ID3FrameCollection();
            foreach (ID3Frame f in this)
                if (f.Id == "WXXX")
                    c.Add(f);
            return c;
        }
    }

    public class ComposerCollection : Collection<string>
    {
    }

    public class GenreInfo
    {
        public GenreInfo(string name, byte number)
        {
            Name = name;
            Number = number;
        }

        public string Name { get; }
        public byte Number { get; }
    }

    /// <summary>The ID3v1 genre list (numbers 0 to 147).</summary>
    public class GenreInfoCollection : List<GenreInfo>
    {
        public GenreInfoCollection()
        {
            string[] names = Genres.Audio;
            for (int i = 0; i < names.Length; i++)
                Add(new GenreInfo(names[i], (byte)i));
        }
    }
}
