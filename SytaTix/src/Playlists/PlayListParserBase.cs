using System.Data;

namespace SytaTix.Playlists
{
    /// <summary>
    /// Base of the playlist file parsers. A playlist is a table with the columns File, Title and Length
    /// (seconds).
    /// </summary>
    public abstract class PlayListParserBase
    {
        public abstract DataTable ReadPlaylist(string FileName);

        public abstract bool WritePlaylist(string FileName, DataTable dt);

        public static DataTable NewDataTable()
        {
            var dt = new DataTable("Playlist");
            dt.Columns.Add("File", typeof(string));
            dt.Columns.Add("Title", typeof(string));
            dt.Columns.Add("Length", typeof(double));
            return dt;
        }
    }
}
