/*
 * Wraps TagLib to load an audio file's technical properties and its metadata into flat string
 * fields, lets callers edit them, and saves the edits back. OpenFile must run before ReadTags or
 * WriteTags, which throw while no file is open; ReadFile does both and picks the tag type from the
 * file extension. FillTags copies the common fields plus four format-specific ones (ID3v2 frames,
 * ASF descriptors or Xiph comment fields) into the p fields. Each public Tag setter raises a
 * matching changed flag, and SetTagsForWrite copies only the flagged common fields into the TagLib
 * tag before WriteTags saves.
 */
using System;
using KS.Common;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace SytaTix
{

    /// <summary>
    /// Holds one TagLib file at a time; the p fields mirror its properties and tags and stay valid
    /// only until the next OpenFile or ReadTags call.
    /// </summary>
    public class clsTagReader
    {
        /// <summary>
        /// Runs once before the class is first used, so the creator is registered before any file
        /// is opened; for every other frame ID the lambda returns null and TagLib builds the frame
        /// as usual.
        /// </summary>
        static clsTagReader()
        {
            // TagLibSharp 2.3.0 reads WXXX as a UserUrlLinkFrame, which can't carry the URL: it parses no field of a Latin-1
            // frame and writes description and URL joined by "/", not NUL. Keep it an UnknownFrame, as the casts below expect.
            TagLib.Id3v2.FrameFactory.AddFrameCreator((d, o, h, v) => h.FrameId == "WXXX" ? new TagLib.Id3v2.UnknownFrame(d.Mid(o, (int)(TagLib.Id3v2.FrameHeader.Size(v) + h.FrameSize)), v) : null);
        }

        // Fields:
        private string pFileName = "";
        /// <summary>
        /// Byte length from FileInfo; stays 0 when the length can't be read, and then the mp3 frame
        /// estimate comes out as 0 / length + 1 = 1.
        /// </summary>
        private long pFileSize;
        /// <summary>
        /// Name of the MPEG ChannelMode enum value, set only for files with an mp3 extension; empty
        /// otherwise, which makes StereoMode fall back to the channel count.
        /// </summary>
        private string pStereoMode = "";
        private double pDuration;
        private string pCodec = "";
        private int pFrames;
        private int pBitRate;
        private int pSampleRate;
        private int pAudioChannels;
        private bool pCopyrighted;
        private bool pOriginal;
        /// <summary>
        /// The open TagLib file; null when none is open or the last OpenFile failed.
        /// </summary>
        private TagLib.File file;
        public string FileName { get { return pFileName; } }
        public bool IsOpen { get { return file != null; } }
        public long FileSize { get { return pFileSize; } }
        /// <summary>
        /// Prefers the MPEG channel mode name mapped to display text; otherwise derives text from
        /// the channel count, e.g. 1 gives "Mono", 6 gives "6 Channels", and 0 (nothing opened)
        /// gives "0 Channels".
        /// </summary>
        public string StereoMode
        {
            get
            {
                if (pStereoMode != "")
                {
                    switch (pStereoMode)
                    {
                        case "SingleChannel":
                            return "Mono";
                        case "Stereo":
                            return "Stereo";
                        case "DualChannel":
                            return "Dual-Channel";
                        case "JointStereo":
                            return "Joint-Stereo";
                        // An enum name not listed above is shown as it is.
                        default:
                            return pStereoMode;
                    }
                }

                switch (pAudioChannels) {
                    case 1:
                        return "Mono";
                    case 2:
                        return "Stereo";
                    case 4:
                        return "Quatro";
                    default:
                        {
                            return pAudioChannels + " Channels";
                        }
                }
            }
        }

        public int AudioChannels
        {
            get { return pAudioChannels; }
        }

        public double Duration { get { return pDuration; } }
        public string DurationString { get { return Strings.FormatSekunden2hms(pDuration); } }
        public string Codec { get { return pCodec; } }
        public int Frames { get { return pFrames; } }
        public int BitRate { get { return pBitRate; } }
        public int SampleRate { get { return pSampleRate; } }
        public bool Copyrighted { get { return pCopyrighted; } }
        public bool Original { get { return pOriginal; } }
        /// <summary>
        /// The tag read by ReadTags or made by CreateTag; null when the file has none of the
        /// requested type. SetTagsForWrite's parameter has the same name and shadows this field.
        /// </summary>
        private TagLib.Tag Tag;
        /// <summary>
        /// Title as read from the tag before any filename fallback, so ReadFile can tell a missing
        /// title from one filled in by FillTags.
        /// </summary>
        private string pTitle;
        private string pTagTitle;
        /// <summary>
        /// Each public Tag property has a flag raised by its setter; SetTagsForWrite writes a
        /// common field only when its flag is set, while Opus, URL, OriginalArtist and EncodedBy
        /// are written from their current values regardless.
        /// </summary>
        private bool pTagTitleChanged = false;
        private string pTagArtist;
        private bool pTagArtistChanged = false;
        private string pTagAlbum;
        private bool pTagAlbumChanged = false;
        private string pTagGenre;
        private bool pTagGenreChanged = false;
        private string pTagYear;
        private bool pTagYearChanged = false;
        private string pTagComment;
        private bool pTagCommentChanged = false;
        private string pTagTrackNumber;
        private bool pTagTrackNumberChanged = false;
        private string pTagComposer;
        private bool pTagComposerChanged = false;
        private string pTagConductor;
        private bool pTagConductorChanged = false;
        private string pTagAlbumArtist;
        private bool pTagAlbumArtistChanged = false;
        private string pTagOpus;
        private bool pTagOpusChanged = false;
        private string pTagURL;
        private bool pTagURLChanged = false;
        private string pTagOriginalArtist;
        private bool pTagOriginalArtistChanged = false;
        private string pTagEncodedBy;
        private bool pTagEncodedByChanged = false;
        private string pTagCopyright;
        private bool pTagCopyrightChanged = false;
        public string TagTitle
        {
            get { return pTagTitle; }
            // Assigning even the same value counts as an edit.
            set
            {
                pTagTitle = value;
                pTagTitleChanged = true;
            }
        }

        public string TagArtist
        {
            get { return pTagArtist; }
            set
            {
                pTagArtist = value;
                pTagArtistChanged = true;
            }
        }

        public string TagAlbum
        {
            get { return pTagAlbum; }
            set
            {
                pTagAlbum = value;
                pTagAlbumChanged = true;
            }
        }

        public string TagGenre
        {
            get { return pTagGenre; }
            set
            {
                pTagGenre = value;
                pTagGenreChanged = true;
            }
        }

        public string TagYear
        {
            get { return pTagYear; }
            set
            {
                pTagYear = value;
                pTagYearChanged = true;
            }
        }

        public string TagComment
        {
            get { return pTagComment; }
            set
            {
                pTagComment = value;
                pTagCommentChanged = true;
            }
        }

        public string TagTrackNumber
        {
            get { return pTagTrackNumber; }
            set
            {
                pTagTrackNumber = value;
                pTagTrackNumberChanged = true;
            }
        }

        public string TagComposer
        {
            get { return pTagComposer; }
            set
            {
                pTagComposer = value;
                pTagComposerChanged = true;
            }
        }

        public string TagConductor
        {
            get { return pTagConductor; }
            set
            {
                pTagConductor = value;
                pTagConductorChanged = true;
            }
        }

        public string TagAlbumArtist
        {
            get { return pTagAlbumArtist; }
            set
            {
                pTagAlbumArtist = value;
                pTagAlbumArtistChanged = true;
            }
        }

        public string TagOpus
        {
            get { return pTagOpus; }
            set
            {
                pTagOpus = value;
                pTagOpusChanged = true;
            }
        }

        public string TagURL
        {
            get { return pTagURL; }
            set
            {
                pTagURL = value;
                pTagURLChanged = true;
            }
        }

        public string TagOriginalArtist
        {
            get { return pTagOriginalArtist; }
            set
            {
                pTagOriginalArtist = value;
                pTagOriginalArtistChanged = true;
            }
        }

        public string TagEncodedBy
        {
            get { return pTagEncodedBy; }
            set
            {
                pTagEncodedBy = value;
                pTagEncodedByChanged = true;
            }
        }

        public string TagCopyright
        {
            get { return pTagCopyright; }
            set
            {
                pTagCopyright = value;
                pTagCopyrightChanged = true;
            }
        }

        // Methods:

        public void ResetInfo()
        {
            // clears mp3 specific info
            pFileSize = 0;
            // Leaves pFileName and the open file untouched; only the audio properties return to
            // their empty values.
            pStereoMode = "";
            pDuration = 0;
            pCodec = "";
            pFrames = 0;
            pBitRate = 0;
            pSampleRate = 0;
            pCopyrighted = false;
            pOriginal = false;
            pAudioChannels = 0;
        }

        /// <summary>
        /// Clears every changed flag, so only values set through the setters afterwards are treated
        /// as edits by SetTagsForWrite.
        /// </summary>
        public void ResetDataChanged()
        {

            // reset the changed - variables:
            pTagTitleChanged = false;
            pTagArtistChanged = false;
            pTagAlbumChanged = false;
            pTagGenreChanged = false;
            pTagYearChanged = false;
            pTagCommentChanged = false;
            pTagTrackNumberChanged = false;
            pTagAlbumArtistChanged = false;
            pTagComposerChanged = false;
            pTagConductorChanged = false;
            pTagOpusChanged = false;

            pTagURLChanged = false;
            pTagOriginalArtistChanged = false;
            pTagEncodedByChanged = false;
            pTagCopyrightChanged = false;
        }

        /// <summary>
        /// Empties every tag string and pTitle but leaves the changed flags as they are; ReadTags
        /// pairs it with ResetDataChanged.
        /// </summary>
        public void ResetTags()
        {
            pTitle = "";
            pTagTitle = "";
            pTagArtist = "";
            pTagAlbum = "";
            pTagGenre = "";
            pTagYear = "";
            pTagComment = "";
            pTagTrackNumber = "";

            pTagAlbumArtist = "";
            pTagComposer = "";
            pTagConductor = "";
            pTagOpus = "";

            pTagURL = "";
            pTagOriginalArtist = "";
            pTagEncodedBy = "";
            pTagCopyright = "";
        }


        /// <summary>
        /// Drops the previous file and audio info before opening, so after a failure the object has
        /// no open file. On success it fills the audio properties; tags are not read until
        /// ReadTags.
        /// </summary>
        public void OpenFile(string FileName)
        {
            file = null;  // first close the current file
            pFileName = "";  // and reset the variables
            Tag = null;
            ResetInfo();
            
            try
            {
                // Set before the TagLib call so GetTitleFromFilename in the catch block can use
                // it.
                pFileName = FileName;
                // File Size
                try
                {
                    // A failure to read the length is ignored and leaves pFileSize at 0.
                    FileInfo f = new FileInfo(FileName);
                    pFileSize = f.Length;
                }
                catch
                {
                }

                
                file = TagLib.File.Create(FileName);
                if (KS.Common.Strings.GetExtension(FileName).ToLower() == "mp3")
                {
                    try
                    {
                        foreach (var c in file.Properties.Codecs)
                        {
                            if (c is TagLib.Mpeg.AudioHeader)
                            {
                                TagLib.Mpeg.AudioHeader h3 = (TagLib.Mpeg.AudioHeader)c;
                                if (h3.AudioFrameLength == 0)
                                {
                                    pFrames = 0;
                                }
                                else
                                {
                                    // Estimates frames from the whole file size, tags included,
                                    // e.g. 4,000,000 bytes with 418-byte frames gives 9569 + 1 =
                                    // 9570; the zero check above avoids dividing by zero.
                                    pFrames = (int)(pFileSize / h3.AudioFrameLength + 1);
                                }

                                pStereoMode = h3.ChannelMode.ToString();
                                pCopyrighted = h3.IsCopyrighted;
                                pOriginal = h3.IsOriginal;

                                // Only the first MPEG header among the codecs is used.
                                break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // These come from TagLib's combined properties, so they are filled for every
                // format.
                pDuration = file.Properties.Duration.TotalSeconds;
                pCodec = file.Properties.Description.SafeString();
                pAudioChannels = file.Properties.AudioChannels;
                pSampleRate = file.Properties.AudioSampleRate;
                pBitRate = file.Properties.AudioBitrate;

                return;
            }
            catch (Exception exc)
            {
                // Uses the setter, so the filename title is flagged as changed; the exception is
                // then rethrown with file left null.
                TagTitle = GetTitleFromFilename();
                file = null;
                throw exc;
            }
        }

        /// <summary>
        /// Builds a fallback title from pFileName: cuts the extension's length, as GetExtension
        /// with true reports it, off the right of the file name, then turns underscores and plus
        /// signs into spaces, e.g. a base name my_song+live becomes "my song live".
        /// </summary>
        public string GetTitleFromFilename()
        {
            string FileName = this.FileName;
            string sName = Strings.GetFilename(FileName);
            return Strings.StrLeft(sName, sName.Length - Strings.GetExtension(FileName, true).Length).Replace('_', ' ').Replace('+', ' ');
        }

        /// <summary>
        /// Reads the first string of an ID3v2 text frame without creating it; a missing or empty
        /// frame, or any error, gives "".
        /// </summary>
        private string GetID3SpecialTag(TagLib.Id3v2.Tag Tag, string TagID)
        {
            try
            {
                TagLib.Id3v2.TextInformationFrame Text = TagLib.Id3v2.TextInformationFrame.Get(Tag, (TagLib.ByteVector)TagID, false);
                if (Text != null)
                {
                    if (Text.Text.Length > 0)
                    {
                        return Text.Text[0].SafeString();
                    }
                }
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        private bool SetID3SpecialTag(TagLib.Id3v2.Tag Tag, string TagID, string Value)
        {
            try
            {
                // With create set to true a missing frame is added first; an empty value then gets
                // an empty text list.
                TagLib.Id3v2.TextInformationFrame Text = TagLib.Id3v2.TextInformationFrame.Get(Tag, (TagLib.ByteVector)TagID, true);
                if (string.IsNullOrEmpty(Value))
                {
                    Text.Text = new string[] { };//clear the field
                }
                else
                {
                    Text.Text = new string[] { Value };
                }
                return true;
            }
            catch (Exception)
            {
                // Failures show only in the return value, which the callers here don't check.
                return false;
            }
        }

        /// <summary>
        /// Reads the WXXX frame kept as an UnknownFrame by the static constructor. Its raw data is
        /// the Latin-1 encoding byte 0, a description, a NUL and the URL, so splitting on NUL gives
        /// an empty string, the description, and the URL at index 2; only the first frame is read.
        /// </summary>
        private string GetID3URL(TagLib.Id3v2.Tag Tag, string TagID)
        {
            try
            {
                var frames = Tag.GetFrames((TagLib.ByteVector)TagID);
                foreach (TagLib.Id3v2.Frame URLFrame in frames)
                {
                    // The cast holds only because WXXX frames are kept as UnknownFrame; any other
                    // frame class here throws and the method gives "".
                    var u = (TagLib.Id3v2.UnknownFrame)URLFrame;
                    string[] userDefWebAddress = u.Data.ToStrings(TagLib.StringType.Latin1, 0);

                    if (userDefWebAddress.Length > 2)
                    {
                        return userDefWebAddress[2];
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            catch (Exception)
            {
                return "";
            }
            return "";
        }

        private bool SetID3URL(TagLib.Id3v2.Tag Tag, string TagID, string Value)
        {
            // Builds the raw WXXX body: encoding byte 0 for Latin-1, the fixed description, its
            // NUL terminator, then the URL, the layout GetID3URL expects when it takes index 2.
            byte[] b = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes("\0Web page defined by the user\0" + Value);
            try
            {
                // Overwrites the first existing frame only and returns; with an empty value that
                // frame stays but carries an empty URL.
                foreach (TagLib.Id3v2.Frame URLFrame in Tag.GetFrames((TagLib.ByteVector)TagID))
                {
                    var u = (TagLib.Id3v2.UnknownFrame)URLFrame;
                    u.Data = b;
                    return true;
                }
                // With no URL to store, no frame is added.
                if (string.IsNullOrEmpty(Value))
                    return true;
                // No frame existed and there is a URL, so a new frame with the same body is added.
                TagLib.Id3v2.UnknownFrame uf = new TagLib.Id3v2.UnknownFrame((TagLib.ByteVector)TagID);
                uf.Data = b;
                Tag.AddFrame(uf);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first value of the named Xiph comment field through SafeString; any
        /// exception gives "".
        /// </summary>
        private string GetOggSpecialTag(TagLib.Ogg.XiphComment Tag, string TagID)
        {
            try
            {
                return Tag.GetFirstField(TagID).SafeString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        private bool SetOggSpecialTag(TagLib.Ogg.XiphComment Tag, string TagID, string Value)
        {
            try
            {
                // An empty array leaves the field without values instead of storing an empty
                // string.
                if (string.IsNullOrEmpty(Value))
                {
                    Tag.SetField(TagID, new string[] { });
                }
                else
                {
                    Tag.SetField(TagID, new string[] { Value });
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private string GetASFSpecialTag(TagLib.Asf.Tag Tag, string TagID)
        {
            try
            {
                // Passes both the WM/-prefixed and the bare descriptor name, so either spelling in
                // the file can supply the value.
                return Tag.GetDescriptorString("WM/" + TagID, TagID).SafeString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        private bool SetASFSpecialTag(TagLib.Asf.Tag Tag, string TagID, string Value)
        {
            try
            {
                // The value comes first, then the same two names as in the read.
                Tag.SetDescriptorString(Value, "WM/" + TagID, TagID);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the common fields from any TagLib tag, then the four format-specific ones chosen
        /// by the tag's runtime type name; an unlisted type leaves those four as ResetTags left
        /// them. Fields are assigned directly, not through the setters, so no changed flag is
        /// raised.
        /// </summary>
        private void FillTags(TagLib.Tag Tag)
        {
            pTagArtist = Tag.JoinedPerformers.SafeString();
            pTagAlbum = Tag.Album.SafeString();
            pTagTitle = Tag.Title.SafeString();

            // Kept before the fallback below so ReadFile sees the title as stored, possibly empty.
            pTitle = pTagTitle;

            if (pTagArtist.Length == 0 && pTagAlbum.Length == 0 && pTagTitle.Length == 0)
            {
                // no title, no artist and no album: set file name as title
                pTagTitle = GetTitleFromFilename();
            }

            pTagGenre = Tag.FirstGenre.SafeString();
            // TagLib reports a missing year or track as 0, shown as an empty string; e.g. Year 0
            // gives "", Year 1999 gives "1999".
            pTagYear = Tag.Year.ToString();
            if (pTagYear == "0")
            {
                pTagYear = "";
            }

            pTagComment = Tag.Comment.SafeString();
            pTagTrackNumber = Tag.Track.ToString();
            if (pTagTrackNumber == "0")
            {
                pTagTrackNumber = "";
            }

            pTagComposer = Tag.JoinedComposers.SafeString();
            pTagConductor = Tag.Conductor.SafeString();
            pTagAlbumArtist = Tag.JoinedAlbumArtists.SafeString();
            // Matching by full type name is exact, so a subclass of these tag types reaches no
            // case.
            switch (Tag.GetType().FullName)
            {
                case "TagLib.Id3v2.Tag":
                    pTagOpus = GetID3SpecialTag((TagLib.Id3v2.Tag)Tag, "TIT3");
                    pTagURL = GetID3URL((TagLib.Id3v2.Tag)Tag, "WXXX");
                    pTagOriginalArtist = GetID3SpecialTag((TagLib.Id3v2.Tag)Tag, "TOPE");
                    pTagEncodedBy = GetID3SpecialTag((TagLib.Id3v2.Tag)Tag, "TENC");
                    break;
                case "TagLib.Asf.Tag":
                    pTagOpus = GetASFSpecialTag((TagLib.Asf.Tag)Tag, "SubTitle");
                    pTagURL = GetASFSpecialTag((TagLib.Asf.Tag)Tag, "UserWebURL");
                    pTagOriginalArtist = GetASFSpecialTag((TagLib.Asf.Tag)Tag, "OriginalArtist");
                    pTagEncodedBy = GetASFSpecialTag((TagLib.Asf.Tag)Tag, "EncodedBy");
                    break;
                case "TagLib.Flac.Metadata":
                    // For FLAC the format-specific fields are read from the file's Xiph comment,
                    // not from the metadata tag itself; without one they stay empty.
                    var XC = (TagLib.Ogg.XiphComment)file.GetTag(TagLib.TagTypes.Xiph);
                    if (XC != null)
                    {
                        pTagOpus = GetOggSpecialTag(XC, "Subtitle");
                        pTagURL = GetOggSpecialTag(XC, "WebAddress");
                        pTagOriginalArtist = GetOggSpecialTag(XC, "OriginalArtist");
                        pTagEncodedBy = GetOggSpecialTag(XC, "EncodedBy");
                    }
                    break;
                case "TagLib.Ogg.XiphComment":
                    pTagOpus = GetOggSpecialTag((TagLib.Ogg.XiphComment)Tag, "Subtitle");
                    pTagURL = GetOggSpecialTag((TagLib.Ogg.XiphComment)Tag, "WebAddress");
                    pTagOriginalArtist = GetOggSpecialTag((TagLib.Ogg.XiphComment)Tag, "OriginalArtist");
                    pTagEncodedBy = GetOggSpecialTag((TagLib.Ogg.XiphComment)Tag, "EncodedBy");
                    break;
            }

            pTagCopyright = Tag.Copyright.SafeString();
        }


        /// <summary>
        /// Replaces all tag fields with those of the requested tag type. Returns false when the
        /// file has no such tag, leaving Tag null and only the filename title; throws when no file
        /// is open or TagLib fails.
        /// </summary>
        public bool ReadTags(TagLib.TagTypes TagType)
        {
            if (file == null)
            {
                throw new Exception("file is null");
            }

            // Clearing before reading means a missing or failed tag never leaves values from an
            // earlier read.
            ResetTags();

            ResetDataChanged();

            try
            {
                // Create is false, so reading never adds a tag to the file.
                Tag = file.GetTag(TagType, false);
            }
            catch (Exception exc)
            {
                Tag = null;
                pTagTitle = GetTitleFromFilename();
                throw exc;
            }


            if (Tag == null)
            {
                pTagTitle = GetTitleFromFilename();
                return false;
            }

            try
            {
                FillTags(Tag);
            }
            catch (Exception exc)
            {
                Tag = null;
                throw exc;
            }
            // The loaded values are not edits, so all flags end cleared.
            ResetDataChanged();
            return true;
        }

        /// <summary>
        /// Opens the file and reads the tag type that fits its extension, compared in upper case;
        /// OpenFile errors propagate, and ReadTags' false results are ignored.
        /// </summary>
        public void ReadFile(string FileName)
        {
            pFileName = FileName;
            ResetTags();
            OpenFile(FileName);
            var fileext = Strings.GetExtension(FileName).ToUpper();
            switch (fileext)
            {
                case "MP2":
                case "MP3":
                case "AC3":
                case "AAC":

                    // ID3v2 is tried first; if it is missing, or present with title, artist and
                    // album all empty, ID3v1 is read instead. Each ReadTags call clears the
                    // fields, so a missing ID3v1 tag leaves Tag null and only the filename title.
                    if (ReadTags(TagLib.TagTypes.Id3v2))
                    {
                        // pTitle is tested rather than pTagTitle because FillTags may already have
                        // replaced pTagTitle with the filename.
                        if (pTitle.Length == 0 && pTagArtist.Length == 0 && pTagAlbum.Length == 0)
                        {
                            // title, artist and album empty
                            // try ID3V1:
                            ReadTags(TagLib.TagTypes.Id3v1);
                        }
                    }
                    else
                    {
                        ReadTags(TagLib.TagTypes.Id3v1);
                    }
                    break;
                case "OGG":
                case "OGA":
                    ReadTags(TagLib.TagTypes.Xiph);
                    break;
                case "FLC":
                case "FLA":
                case "FLAC":
                    ReadTags(TagLib.TagTypes.FlacMetadata);
                    break;
                case "WMA":
                case "WMV":
                    ReadTags(TagLib.TagTypes.Asf);
                    break;
                case "M4A":
                case "MP4":
                    ReadTags(TagLib.TagTypes.Apple);
                    break;
                case "WAV":
                    ReadTags(TagLib.TagTypes.RiffInfo);
                    break;
                case "MPC":
                case "APE":
                case "MP+":
                    ReadTags(TagLib.TagTypes.Ape);
                    break;
                // Any other extension lets TagLib pick from all tag types.
                default:
                    ReadTags(TagLib.TagTypes.AllTags);
                    break;
            }

        }
        /// <summary>
        /// Cuts a string at its first NUL: null or a leading NUL gives "", no NUL gives the trimmed
        /// string, otherwise the text before the NUL untrimmed, e.g. "abc\0xyz" gives "abc".
        /// </summary>
        private string FixMP3Tag(string Value)
        {
            if (Value == null)
            {
                return "";
            }

            int zero = Value.IndexOf('\0');
            if (zero < 0)
            {
                return Value.Trim();
            }
            else if (zero == 0)
            {
                return "";
            }
            return Value.Substring(0, zero);
        }

        /// <summary>
        /// True when the current tag is exactly an ID3v1 tag and any field ID3v1 cannot hold is
        /// non-empty, e.g. a composer entered for a file that had only ID3v1. Calls Tag.GetType(),
        /// so Tag must be set.
        /// </summary>
        private bool NeedsID3V2Tag()
        {
            return Tag.GetType().FullName == "TagLib.Id3v1.Tag"
                && (pTagComposer != "" ||
                    pTagConductor != "" ||
                    pTagAlbumArtist != "" ||
                    pTagCopyright != "" ||
                    pTagOpus != "" ||
                    pTagURL != "" ||
                    pTagOriginalArtist != "" ||
                    pTagEncodedBy != "");
        }

        /// <summary>
        /// Creates the extension's tag type when the file had none. MP3/MP2/AAC start with ID3v1 and
        /// are promoted to ID3v2 by SetTagsForWrite when needed. Returns false, leaving Tag null,
        /// for other extensions.
        /// </summary>
        private bool CreateTag()
        {
            if (file == null)
            {
                return false;
            }

            // Uses the extension of the name TagLib holds; AC3, which ReadFile reads as ID3, is
            // not listed here and falls to the default.
            var ext = Strings.GetExtension(file.Name).ToUpper();

            switch (ext)
            {
                case "MP2":
                case "MP3":
                case "AAC":
                    // Passing true creates the tag in the file when it is missing.
                    Tag = file.GetTag(TagLib.TagTypes.Id3v1, true);
                    break;
                case "OGG":
                case "OGA":
                    Tag = file.GetTag(TagLib.TagTypes.Xiph, true);
                    break;
                case "FLA":
                case "FLC":
                case "FLAC":
                    Tag = file.GetTag(TagLib.TagTypes.FlacMetadata, true);
                    break;
                case "WMA":
                case "WMV":
                    Tag = file.GetTag(TagLib.TagTypes.Asf, true);
                    break;
                case "M4A":
                case "MP4":
                    Tag = file.GetTag(TagLib.TagTypes.Apple, true);
                    break;
                case "WAV":
                    Tag = file.GetTag(TagLib.TagTypes.RiffInfo, true);
                    break;
                case "MPC":
                case "APE":
                case "MP+":
                    Tag = file.GetTag(TagLib.TagTypes.Ape, true);
                    break;
                default:
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Copies edited values into the given tag, first promoting ID3v1 to ID3v2 when needed, and
        /// afterwards mirrors an ID3v2 tag into ID3v1.
        /// </summary>
        private void SetTagsForWrite(TagLib.Tag Tag)
        {
            if (NeedsID3V2Tag())
            {
                // Gets or creates the ID3v2 tag and copies the ID3v1 values into it with overwrite
                // on; only the parameter is reassigned, so the Tag field still refers to the ID3v1
                // tag.
                var idtag = (TagLib.Id3v2.Tag)file.GetTag(TagLib.TagTypes.Id3v2, true);
                Tag.CopyTo(idtag, true);
                Tag = idtag;
            }

            if (pTagArtistChanged)
            {
                // Single-value assignments replace any list the tag held, e.g. two performers
                // become the one edited artist.
                Tag.Performers = new string[] { pTagArtist };
            }

            if (pTagAlbumChanged)
            {
                Tag.Album = pTagAlbum;
            }

            if (pTagTitleChanged)
            {
                Tag.Title = pTagTitle;
            }

            if (pTagGenreChanged)
            {
                Tag.Genres = new string[] { pTagGenre };
            }

            if (pTagYearChanged)
            {
                // The text goes through SafeInt and is cast to uint, e.g. "1999" becomes 1999.
                Tag.Year = (uint)pTagYear.SafeInt();
            }

            if (pTagCommentChanged)
            {
                Tag.Comment = pTagComment;
            }

            if (pTagTrackNumberChanged)
            {
                Tag.Track = (uint)pTagTrackNumber.SafeInt();
            }

            if (pTagComposerChanged)
            {
                Tag.Composers = new string[] { pTagComposer };
            }

            if (pTagConductorChanged)
            {
                Tag.Conductor = pTagConductor;
            }

            if (pTagAlbumArtistChanged)
            {
                Tag.AlbumArtists = new string[] { pTagAlbumArtist };
            }

            if (pTagCopyrightChanged)
            {
                Tag.Copyright = pTagCopyright;
            }

            TagLib.Id3v1.Tag tagv1;
            // When writing ID3v2, the common fields are also copied into an ID3v1 tag, created if
            // missing.
            if (Tag.GetType().FullName == "TagLib.Id3v2.Tag")
            {
                tagv1 = (TagLib.Id3v1.Tag)file.GetTag(TagLib.TagTypes.Id3v1, true);
                Tag.CopyTo(tagv1, true);
            }


            TagLib.Ogg.XiphComment xc;
            // Format-specific fields are written from their current values; their changed flags
            // aren't checked.
            switch (Tag.GetType().FullName)
            {
                case "TagLib.Id3v2.Tag":
                    var id3tag = (TagLib.Id3v2.Tag)Tag;
                    SetID3SpecialTag(id3tag, "TIT3", pTagOpus);
                    SetID3URL(id3tag, "WXXX", pTagURL);
                    SetID3SpecialTag(id3tag, "TOPE", pTagOriginalArtist);
                    SetID3SpecialTag(id3tag, "TENC", pTagEncodedBy);
                    break;
                case "TagLib.Asf.Tag":
                    var asfTag = (TagLib.Asf.Tag)Tag;
                    SetASFSpecialTag(asfTag, "SubTitle", pTagOpus);
                    SetASFSpecialTag(asfTag, "UserWebURL", pTagURL);
                    SetASFSpecialTag(asfTag, "OriginalArtist", pTagOriginalArtist);
                    SetASFSpecialTag(asfTag, "EncodedBy", pTagEncodedBy);
                    break;
                case "TagLib.Flac.Metadata":
                    // As in FillTags, FLAC's extra fields go to its Xiph comment and are skipped
                    // when the file has none.
                    xc = (TagLib.Ogg.XiphComment)file.GetTag(TagLib.TagTypes.Xiph);
                    if (xc != null)
                    {
                        SetOggSpecialTag(xc, "Subtitle", pTagOpus);
                        SetOggSpecialTag(xc, "WebAddress", pTagURL);
                        SetOggSpecialTag(xc, "OriginalArtist", pTagOriginalArtist);
                        SetOggSpecialTag(xc, "EncodedBy", pTagEncodedBy);
                    }
                    break;
                case "TagLib.Ogg.XiphComment":
                    var oggXiph = (TagLib.Ogg.XiphComment)Tag;
                    SetOggSpecialTag(oggXiph, "Subtitle", pTagOpus);
                    SetOggSpecialTag(oggXiph, "WebAddress", pTagURL);
                    SetOggSpecialTag(oggXiph, "OriginalArtist", pTagOriginalArtist);
                    SetOggSpecialTag(oggXiph, "EncodedBy", pTagEncodedBy);
                    break;
            }
        }

        /// <summary>
        /// Saves pending edits to the open file, creating a tag when ReadTags found none; throws
        /// when no file is open.
        /// </summary>
        public void WriteTags()
        {
            if (file == null)
            {
                throw new Exception("file is null");
            }

            bool interrupted = false;
            try
            {

                // When BassEngine reports it is playing this same file and can pause, Break is
                // called before saving; the finally block calls Continue, so it runs even when
                // saving throws.
                if (BassEngine.Instance.IsPlaying && BassEngine.Instance.FileTag != null && BassEngine.Instance.FileTag.Name == this.pFileName && BassEngine.Instance.CanPause)
                {
                    BassEngine.Instance.Break();
                    interrupted = true;
                }

                if (Tag == null)
                {
                    // Its false result, for extensions without a listed tag type, is not checked.
                    CreateTag();
                }

                SetTagsForWrite(Tag);

                // Nothing reaches disk until this call; the setters and SetTagsForWrite change
                // only the in-memory tags.
                file.Save();
                return;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            finally
            {
                if (interrupted)
                {
                    BassEngine.Instance.Continue();
                }
            }
        }
    }
}
