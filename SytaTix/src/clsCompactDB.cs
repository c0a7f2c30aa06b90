using System;
using System.Data.OleDb;

namespace SytaTix
{
    /// <summary>
    /// Compacts the database file through the database engine. The caller closes its own
    /// connection first.
    /// </summary>
    public class clsCompactDB
    {
        /// <summary>
        /// Returns false when the compact failed; ShowErrors shows the reason to the user.
        /// </summary>
        public bool MaintainDB(string DBPath, bool ShowErrors)
        {
            try
            {
                using (OleDbConnection conn = new OleDbConnection(modDatabaseHelpers.GetAccessConnectionString(DBPath, 20)))
                {
                    conn.Open();
                    using (OleDbCommand cmd = new OleDbCommand("VACUUM", conn))
                        cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (ShowErrors)
                    Program.ErrMsgBox(ex.Message);
                return false;
            }
        }
    }
}
