/*
 * Holds program-wide state and helpers, and the startup entry point. Static fields carry the
 * dialog title, the registry key, supported extensions, the shared forms, the project object and
 * the database connection. GetMySetting and SaveMySetting wrap KSRegistry under one settings key.
 * Further helpers set the cursor, show titled message boxes, and open a URL or a file's folder.
 * Main runs in a fixed order: single-instance check, visual styles, UI language, splash,
 * connection and project setup, main form, then the message loop.
 */
using System;
using System.Windows.Forms;
using Janus.Windows.UI;
using KS.Common;

namespace SytaTix
{
    internal sealed class modGlobal
    {
        public static string DialogTitle = "SytaTix 2008";
        /// <summary>
        /// Every value read by GetMySetting or written by SaveMySetting lives under this one
        /// section key.
        /// </summary>
        public static string C_RegistrySectionKey = @"Software\Weltadex-Software\SytaTix\Settings";
        public static string VersionZusatz = "";
        public static string ApplicationRoot = "";
        /// <summary>
        /// Extensions are listed lower case without a leading dot. Playlist types such as m3u and
        /// pls are included alongside audio formats.
        /// </summary>
        public static string[] SupportedFileExtensions = new string[] { "mp2", "mp3", "mp4", "m4a", "flac", "flc", "ogg", "wav", "wma", "aif", "aiff", "m3u", "pls", "mid", "midi", "rmi", "aac" };
        public static frmMain fMainForm;
        public static frmSplash fSplash;
        public static clsProject Project;
        public static string CurrentGUIStyle = "VistaBlue";
        public static System.Globalization.CultureInfo StartUpUICulture;
        public static string[] CommandLines;

        /// <summary>
        /// Maps a plain bool to the Janus tri-state type. It returns only True or False, never the
        /// inherited default.
        /// </summary>
        public static InheritableBoolean JanusBool(bool b)
        {
            InheritableBoolean functionReturnValue = default(InheritableBoolean);
            if (b)
            {
                functionReturnValue = InheritableBoolean.True;
            }
            else
            {
                functionReturnValue = InheritableBoolean.False;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Main only constructs this object. No connection string is set and it is not opened
        /// there.
        /// </summary>
        public static System.Data.OleDb.OleDbConnection DbConn = null;

        /// <summary>
        /// A new KSRegistry is configured per call. The section, value key and fallback are all set
        /// before value is read, and DefaultValue is handed over as the fallback.
        /// </summary>
        public static object GetMySetting(string ValueKey, object DefaultValue)
        {
            KSRegistry r = new KSRegistry();
            r.sectionKey = C_RegistrySectionKey;
            r.valueKey = ValueKey;
            r.defaultValue = DefaultValue;
            return r.value;
        }
        /// <summary>
        /// Assigning value is the last step, after the section and value key are set.
        /// </summary>
        public static void SaveMySetting(string ValueKey, object Value)
        {
            KSRegistry r = new KSRegistry();
            r.sectionKey = C_RegistrySectionKey;
            r.valueKey = ValueKey;
            r.value = Value;
        }

        public static void CursorWait()
        {
            Cursor.Current = Cursors.WaitCursor;
        }
        public static void CursorDefault()
        {
            Cursor.Current = Cursors.Default;
        }
        public static void ErrMsgBox(string S)
        {
            MessageBox.Show(S, DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// Returns Abort, Retry or Ignore, so callers must handle all three results.
        /// </summary>
        public static DialogResult ErrMsgBoxAbort(string S)
        {
            return MessageBox.Show(S, DialogTitle, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Warning);
        }
        public static void InfoMsgBox(string S)
        {
            MessageBox.Show(S, DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Yes/No/Cancel, so Cancel is a third possible result for callers.
        /// </summary>
        public static DialogResult QuestionMsgBox(string S)
        {
            return MessageBox.Show(S, DialogTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }
        /// <summary>
        /// Only the empty string is skipped. A null still reaches Process.Start, and any exception
        /// it throws is shown through ErrMsgBox instead of propagating.
        /// </summary>
        public static void OpenURL(string strURL)
        {
            if (strURL != "")
            {
                try
                {
                    System.Diagnostics.Process.Start(strURL);

                }
                catch (Exception e)
                {
                    ErrMsgBox(e.Message);
                }
            }
        }
        /// <summary>
        /// Does nothing unless the file exists. Otherwise it starts the shell's explore verb on the
        /// path Strings.GetPathName derives from strPath; shell execution is needed for a verb to
        /// apply.
        /// </summary>
        public static void ExploreFile(string strPath)
        {
            if (strPath != "" && Strings.FileExists(strPath))
            {
                try
                {
                    System.Diagnostics.ProcessStartInfo pInfo = new System.Diagnostics.ProcessStartInfo(Strings.GetPathName(strPath));
                    pInfo.Verb = "explore";
                    pInfo.UseShellExecute = true;
                    System.Diagnostics.Process.Start(pInfo);
                }
                catch (Exception e)
                {
                    ErrMsgBox(e.Message);
                }
            }
        }

        /// <summary>
        /// Windows Forms and the COM-based controls it hosts need a single-threaded apartment on
        /// the UI thread.
        /// </summary>
        [STAThread()]
        public static void Main(string[] args)
        {
            // A second start brings the running instance forward and exits before any window or
            // setting is touched.
            if (modPrevInstance.IsProcessAlreadyRunning())
            {
                modPrevInstance.RaiseOtherProcess();
                return;
            }

            // Both calls must come before the first window is created;
            // SetCompatibleTextRenderingDefault throws once one exists.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Keeps the thread's UI culture from before the override below.
            StartUpUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            string strLang = Strings.GetSafeString(modGlobal.GetMySetting("GUILanguage",""));
            // A saved "de" gives de-DE and "en" gives en-US. Any other value, including empty,
            // keeps a system culture starting with "de" (so de-AT stays) and otherwise switches to
            // en-US (so fr-FR becomes en-US).
            switch (strLang)
            {
                case "de":
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("de-DE");
                    break;
                case "en":
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    break;
                default:
                    if (!System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("de"))
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    break;
            }

            CommandLines = args;
            // Update and DoEvents let the splash paint before the slower setup steps below.
            fSplash = new frmSplash();
            fSplash.Show();
            fSplash.Update();
            Helpers.DoEvents();

            // The connection object is created before clsProject is built and reset.
            DbConn = new System.Data.OleDb.OleDbConnection();

            Project = new clsProject();
            Project.Reset();

            fMainForm = new frmMain();
            fMainForm.Show();
            fMainForm.Update();

            // The splash is removed only after the main form is shown. Application.Run then
            // processes messages until the main form closes.
            fSplash.Close();
            fSplash.Dispose();
            Application.Run(fMainForm);


        }
    }
}
