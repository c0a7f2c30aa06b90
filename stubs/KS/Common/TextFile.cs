// Stand-in for KS.Common.TextFile and LogFile (outside KS library that can't be had): whole-file reading and a line writer.
using System;
using System.IO;
using System.Text;

namespace KS.Common
{
    public static class TextFile
    {
        public static int TextFileLastError;
        public static string TextFileLastErrorDescription = "";

        /// <summary>Whole file as text: BOM encoding, else UTF-8 if valid, else the ANSI code page; "" and the error fields set on failure.</summary>
        public static string LoadTextFile(string file)
        {
            TextFileLastError = 0;
            TextFileLastErrorDescription = "";
            try
            {
                byte[] data = File.ReadAllBytes(file);
                using (var reader = new StreamReader(new MemoryStream(data), new UTF8Encoding(false, true), true))
                {
                    try
                    {
                        return reader.ReadToEnd();
                    }
                    catch (DecoderFallbackException)
                    {
                    }
                }
                Encoding ansi;
                try
                {
                    ansi = Encoding.GetEncoding(1252);
                }
                catch (Exception)
                {
                    ansi = Encoding.GetEncoding("iso-8859-1");
                }
                return ansi.GetString(data);
            }
            catch (Exception ex)
            {
                TextFileLastError = ex.HResult == 0 ? 1 : ex.HResult;
                TextFileLastErrorDescription = ex.Message;
                return "";
            }
        }
    }

    public class LogFile
    {
        private StreamWriter mWriter;
        public bool ThrowExceptions { get; set; }
        public string FileName { get; set; }

        public bool OpenLogFile(bool append, Encoding enc)
        {
            try
            {
                CloseLogFile();
                mWriter = new StreamWriter(FileName, append, enc);
                return true;
            }
            catch (Exception)
            {
                if (ThrowExceptions)
                    throw;
                return false;
            }
        }

        public void AddLogLine(string line)
        {
            try
            {
                mWriter.Write(line + "\r\n");
            }
            catch (Exception)
            {
                if (ThrowExceptions)
                    throw;
            }
        }

        public void CloseLogFile()
        {
            try
            {
                if (mWriter != null)
                    mWriter.Close();
            }
            catch (Exception)
            {
                if (ThrowExceptions)
                    throw;
            }
            finally
            {
                mWriter = null;
            }
        }
    }
}
