namespace SytaTix
{
    /// <summary>A catalogue row to read again: its ID, the file's current full path and its medium.</summary>
    public class MediaFile
    {
        public MediaFile(int ID, string Path, string Medium)
        {
            this.ID = ID;
            this.Path = Path;
            this.Medium = Medium;
        }

        public int ID { get; }
        public string Path { get; }
        public string Medium { get; }
    }
}
