/*
 * Catalogues one media file per call. AddUpdateFile checks that the file exists, looks up its
 * Tracks row when no ID is given, and reads the tags through the one reused clsTagReader. It then
 * builds a single positional INSERT or UPDATE from one ordered list of column and value pairs.
 * InitDB must hand over an open connection before the first call; the caller keeps owning it. The
 * last write time, cut to whole seconds and stored as FileTime, is what lets a later scan report a
 * file as Unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using KS.Common;

namespace SytaTix
{
    public enum AddUpdateFileReturnResults
    {
        Added,
        Updated,
        Unchanged,
        FileNotFound,
        FileError
    }

    /// <summary>
    /// Reads a file's tags and technical data with clsTagReader and writes them to its Tracks row:
    /// the row given by ID, else the row of the same path and medium, else a new one.
    /// </summary>
    public class clsTaggedMediaFile : IDisposable
    {
        private OleDbConnection mConn;
        private clsTagReader mReader = new clsTagReader();
        /// <summary>
        /// One generator is shared by all instances; Random objects created in quick succession can
        /// get the same time-based seed and repeat their numbers.
        /// </summary>
        private static readonly Random mRandom = new Random();

        public void InitDB(OleDbConnection Conn)
        {
            mConn = Conn;
        }

        /// <summary>
        /// With ID 0 an unchanged file (same FileTime as its row) is not read again. A file that
        /// cannot be read gives FileError; it is still added (title from its name) when it has no row.
        /// </summary>
        public AddUpdateFileReturnResults AddUpdateFile(string Path, string Medium, int ID)
        {
            if (!File.Exists(Path))
            {
                return AddUpdateFileReturnResults.FileNotFound;
            }
            DateTime fileTime = File.GetLastWriteTime(Path);
            // Cuts the time to whole seconds, e.g. 10:15:42.730 becomes 10:15:42.000, the same
            // value that is written to FileTime below.
            fileTime = fileTime.AddTicks(-(fileTime.Ticks % TimeSpan.TicksPerSecond));
            // The row is looked up by path and medium only when no ID is given; a found row's ID
            // is taken over, so the file then updates that row instead of adding one.
            if (ID == 0)
            {
                using (var cmd = new OleDbCommand("SELECT ID, FileTime FROM Tracks WHERE Path=? AND Medium=?", mConn))
                {
                    cmd.Parameters.AddWithValue("Path", Path);
                    cmd.Parameters.AddWithValue("Medium", Medium);
                    using (OleDbDataReader r = cmd.ExecuteReader())
                    {
                        if (r.Read())
                        {
                            ID = r["ID"].SafeInt();
                            // A row whose FileTime is empty, or differs by a second or more, is
                            // read again.
                            if (!(r["FileTime"] is DBNull) && Math.Abs((Convert.ToDateTime(r["FileTime"]) - fileTime).TotalSeconds) < 1)
                            {
                                return AddUpdateFileReturnResults.Unchanged;
                            }
                        }
                    }
                }
            }
            bool readOK = true;
            try
            {
                mReader.ReadFile(Path);
            }
            catch (Exception)
            {
                // The reader keeps the size and the title taken from the file name.
                readOK = false;
                // When a row is known, a failed read writes nothing, so that row keeps its earlier
                // tags.
                if (ID != 0)
                {
                    return AddUpdateFileReturnResults.FileError;
                }
            }
            // OleDb binds "?" parameters by position, so both the SQL text and the parameters are
            // built from this one list, which keeps their order identical.
            var values = new List<KeyValuePair<string, object>>();
            Action<string, object> add = (name, value) => values.Add(new KeyValuePair<string, object>(name, value));
            add("Medium", Medium);
            add("Path", Path);
            add("Extension", Strings.StrLeft(Strings.GetExtension(Path).ToLower(), 5));
            add("Artist", Text(mReader.TagArtist, 255));
            add("Album", Text(mReader.TagAlbum, 255));
            add("Title", Text(mReader.TagTitle, 255));
            add("Genre", Text(mReader.TagGenre, 255));
            add("Year", Text(mReader.TagYear, 4));
            add("Remark", Program.RemarkIsMemo ? mReader.TagComment.SafeString() : Text(mReader.TagComment, 255));
            // A track number of 0 is stored as NULL.
            add("Track", mReader.TagTrackNumber.SafeInt() == 0 ? (object)DBNull.Value : mReader.TagTrackNumber.SafeInt());
            add("Composer", Text(mReader.TagComposer, 255));
            add("Conductor", Text(mReader.TagConductor, 255));
            add("Orchestra", Text(mReader.TagAlbumArtist, 255));
            add("Opus", Text(mReader.TagOpus, 255));
            add("URL", Text(mReader.TagURL, 255));
            add("OrigArtist", Text(mReader.TagOriginalArtist, 255));
            add("EncodedBy", Text(mReader.TagEncodedBy, 255));
            add("Copyright", Text(mReader.TagCopyright, 255));
            add("Bitrate", mReader.BitRate);
            // Sizes above int.MaxValue are clamped, so a 3 GB file is stored as 2,147,483,647.
            add("FileSize", (int)Math.Min(mReader.FileSize, int.MaxValue));
            add("StereoMode", readOK ? Text(mReader.StereoMode, 15) : "");
            add("Length", Text(mReader.DurationString, 8));
            add("MPEG", Text(mReader.Codec, 50));
            add("Frames", mReader.Frames);
            add("SampleRate", mReader.SampleRate);
            add("Copyrighted", mReader.Copyrighted);
            add("Original", mReader.Original);
            add("FileTime", fileTime);
            add("Changed", DateTime.Now);
            string sql;
            // Created, Random and NumListened are set only for new rows; an update leaves them as
            // they are.
            if (ID == 0)
            {
                add("Created", DateTime.Now);
                add("Random", mRandom.Next());
                add("NumListened", 0);
                var names = values.ConvertAll(v => "[" + v.Key + "]");
                sql = "INSERT INTO Tracks (" + string.Join(", ", names) + ") VALUES (" + string.Join(", ", values.ConvertAll(v => "?")) + ")";
            }
            else
            {
                sql = "UPDATE Tracks SET " + string.Join(", ", values.ConvertAll(v => "[" + v.Key + "]=?")) + " WHERE ID=?";
                // ID is appended after the SQL is built, so it is not in the SET list but binds to
                // the final "?" of the WHERE clause.
                add("ID", ID);
            }
            using (var cmd = new OleDbCommand(sql, mConn))
            {
                foreach (var v in values)
                {
                    cmd.Parameters.AddWithValue(v.Key, v.Value);
                }
                cmd.ExecuteNonQuery();
            }
            // A new row made from an unreadable file still reports FileError rather than Added.
            if (!readOK)
            {
                return AddUpdateFileReturnResults.FileError;
            }
            return ID == 0 ? AddUpdateFileReturnResults.Added : AddUpdateFileReturnResults.Updated;
        }

        private static string Text(string value, int width)
        {
            return Strings.StrLeft(value.SafeString().Trim(), width);
        }

        /// <summary>
        /// The connection is not closed here; it belongs to whoever called InitDB.
        /// </summary>
        public void Dispose()
        {
            mConn = null;
            mReader = null;
        }
    }
}
