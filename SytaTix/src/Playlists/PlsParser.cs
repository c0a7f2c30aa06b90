/*
 * Reads and writes PLS playlist text, mapping each File/Title/Length group to one row of the table
 * built by NewDataTable, with File, Title and Length columns. ReadPlaylist walks the lines once.
 * It keeps the row being filled in dr, and InsideEntry says whether that row still has to be
 * added. WritePlaylist does the reverse, writing a header, one numbered group per row, then the
 * entry count and version.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SytaTix;
using KS.Common;
using System.Data.SqlClient;

namespace SytaTix.Playlists
{
    public class PlsParser : PlayListParserBase
    {
        /// <summary>
        /// Returns the value part of a key=value line, trimmed, so "Title1= Intro " yields "Intro".
        /// </summary>
        string ContentFromLine(string line)
        {
            int iPos = Strings.InStr(line, "=");
            return Strings.StrMid(line, iPos + 1).Trim();
        }

        public override DataTable ReadPlaylist(string FileName)
        {
            if (!Strings.FileExists(FileName))
                throw new Exception("File not found: " + FileName);

            var txt = TextFile.LoadTextFile(FileName);
            if (TextFile.TextFileLastError != 0)
                throw new Exception(TextFile.TextFileLastErrorDescription);  // Error reading file

            // Lines are compared exactly below, so a line holding only spaces is not treated as a
            // blank separator.
            var Lines = Strings.SplitLines(txt);

            var dtPlaylist = NewDataTable();
            DataRow dr = null;
            bool InsideEntry = false;
            var sDir = Strings.BackSlash(Strings.GetPathName(FileName), true);

            // A row is added when a Length line is read, when the next File line starts, when a
            // blank line follows, or at the end of the text. Resetting InsideEntry each time keeps
            // the same row from being added twice.
            foreach (var Line in Lines)
            {
                if (Line == "")
                {
                    if (InsideEntry && dr != null)  // end of entry
                    {
                        dtPlaylist.Rows.Add(dr);
                        InsideEntry = false;
                    }
                }
                else if (Line == "[playlist]" ||
                    Strings.StrLeft(Line, 15) == "NumberOfEntries" ||
                    Strings.StrLeft(Line, 7) == "Version")
                {
                }
                else  // InsideEntry
                {
                    if (Strings.StrLeft(Line, 4) == "File")
                    {
                        if (InsideEntry && dr != null)
                            dtPlaylist.Rows.Add(dr);
                        dr = dtPlaylist.NewRow();
                        InsideEntry = true;
                        var F = ContentFromLine(Line);
                        // A name with no backslash is taken as relative and gets the playlist's
                        // folder prepended, unless it is rooted (a /path under Mono) or a web address.
                        if (F.IndexOf('\\') < 0 && !System.IO.Path.IsPathRooted(F) && F.IndexOf("://") < 0)   // No full path
                            F = sDir + F;
                        dr["File"] = F;
                    }
                    else if (Strings.StrLeft(Line, 5) == "Title")
                    {
                        if (dr != null)
                            dr["Title"] = ContentFromLine(Line);
                    }
                    else if (Strings.StrLeft(Line, 6) == "Length")
                    {
                        if (dr != null)
                        {
                            // Text that SafeDouble converts, such as "213.6", is stored as a
                            // number.
                            dr["Length"] = ContentFromLine(Line).SafeDouble();
                            dtPlaylist.Rows.Add(dr);
                        }
                        InsideEntry = false;
                    }
                }
            }
            // Covers a last entry that has neither a Length line nor a trailing blank line.
            if (InsideEntry && dr != null)  // end of entry
            {
                dtPlaylist.Rows.Add(dr);
            }
            return dtPlaylist;
        }

        /// <summary>
        /// Writes rows in table order, numbered from 1. Length is written with format {0:0}, so
        /// 213.6 becomes "214".
        /// </summary>
        public override bool WritePlaylist(string FileName, DataTable dt)
        {
            LogFile log = null;

            try
            {
                log = new LogFile();
                log.ThrowExceptions = true;
                log.FileName = FileName;
                log.OpenLogFile(false, System.Text.Encoding.UTF8);

                log.AddLogLine("[playlist]");
                log.AddLogLine("");

                int count = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    var file = dr["File"].SafeString();
                    log.AddLogLine("File" + (count + 1).ToString() + "=" + file);
                    log.AddLogLine("Title" + (count + 1).ToString() + "=" + dr["Title"].SafeString());
                    log.AddLogLine("Length" + (count + 1).ToString() + "=" + string.Format("{0:0}", dr["Length"].SafeDouble()));
                    log.AddLogLine("");
                    ++count;
                }

                // The count is written after the entries, because it is only known once the loop
                // ends.
                log.AddLogLine("NumberOfEntries=" + count.ToString());
                log.AddLogLine("");
                log.AddLogLine("Version=2");
            }
            catch (Exception ex)
            {
                Program.ErrMsgBox(ex.Message);
                return false;
            }
            finally
            {
                // If the LogFile constructor threw, log is null and there is nothing to close.
                if (log != null)
                    log.CloseLogFile();
            }

            return true;
        }

    }
}
