namespace SytaTix
{
    internal static class modDatabaseHelpers
    {
        /// <summary>
        /// OLE DB connection string for the Access file; LockRetry is the number of times the
        /// engine retries a locked page.
        /// </summary>
        public static string GetAccessConnectionString(string FileName, long LockRetry)
        {
            return "Provider=" + Program.MDAC_PROVIDER + ";Data Source=" + FileName + ";Jet OLEDB:Lock Retry=" + LockRetry.ToString() + ";Persist Security Info=False";
        }
    }
}
