/*
 * Application entry point and shared state. Main checks for another running instance and for the
 * Access database engine, picks the UI culture, shows the splash and reads the license, creating a
 * trial tracker when the program is unlicensed. It then sets up the database connection, drives
 * and project and runs the main form's message loop. The static fields hold the forms, project,
 * license state and settings key that the other classes read. The message box helpers hide the
 * splash first, and all settings go through the registry under one section key.
 */
using KS.Common;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using DriveInfo = KS.Common.DriveInfo;
using System.Windows.Forms;
using System.Threading;
using System.Data.OleDb;
using KS.FuzzyDupesNet.v7;

namespace SytaTix
{
    sealed class Program
    {
        public static frmMain fMainForm;           // Hauptformular
        public static frmSplash fSplash;           // Splashscreen
        public static clsProject Project;          // SytaTix project
        internal static string DialogTitle = @"SytaTix 2026";
        internal static string C_RegistrySectionKey = @"Software\Weltadex-Software\SytaTix\Settings";
        internal static string VersionZusatz = "";
        /// <summary>
        /// Compared with extensions cut to three characters, so "flac" matches through the "fla"
        /// entry.
        /// </summary>
        public static string[] SupportedFileExtensions = new string[]
            { "mp2", "mp3", "mp4", "m4a", "aac", "ac3", "fla", "flc", "flac", "ogg", "wav", "wma", "aif", "aiff",
              "m3u", "m3u8", "pls", "mid", "midi", "rmi", "ape", "mpc", "mp+" };

        public const string MDAC_PROVIDER = "Microsoft.ACE.OLEDB.16.0";
        public const int MDAC_ENGINE = 5;
        internal static string ApplicationRoot = "";

        /// <summary>
        /// Opens a connection to a dummy data source with the ACE 16 provider. An OleDbException
        /// means the provider loaded and only the data source failed, so the engine still counts as
        /// installed. Any other exception, such as an unregistered provider, returns false.
        /// </summary>
        public static bool IsAce16Installed()
        {
            try
            {
                using (var connection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.16.0;Data Source='test';"))
                {
                    connection.Open();
                    return true;
                }
            }
            catch (OleDbException)
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Text for the marquee: the registered user when licensed, otherwise the trial days left,
        /// or the expired message once DaysLeft is zero or less. DaysLeft uses the trial object,
        /// which Main creates only for unlicensed runs, so it is reached only in the unlicensed
        /// branch.
        /// </summary>
        internal static string MarqueeTitle
        {
            get
            {
                if (Program.bLicensed)
                {
                    return string.Format(Properties.Resources.SharewareMessageRegistered, Program.LicUser);
                }
                else
                {
                    int iDaysLeft = modLicense.DaysLeft();
                    if (iDaysLeft > 0)
                    {
                        return string.Format(Properties.Resources.SharewareMessageUnregistered, iDaysLeft.ToString());
                    }
                    else
                    {
                        return Properties.Resources.SharewareMessageExpired;
                    }
                }
            }
        }

        public static bool IsSupportedExtension(string extension)
        {
            // Cut to three characters before an exact, case-sensitive comparison: "flac" becomes
            // "fla" and matches, while "MP3" matches nothing.
            extension = Strings.StrLeft(extension, 3);
            // ---
            foreach (string ext in SupportedFileExtensions)
                if (extension == ext)
                    return true;
            // ---
            return false;
        }

        public static bool IsPlaylistExtension(string extension)
        {
            // Unlike IsSupportedExtension, this check ignores case and uses the whole extension,
            // so "M3U8" counts as a playlist.
            var ext = extension.ToLower();
            // ---
            return (ext == "pls") || (ext == "m3u") || (ext == "m3u8");
        }
        
        /// <summary> 
        /// Der Hauptbenutzeroberflächenstil für die Anwendung.  
        /// </summary>
        public static string CurrentGUIStyle = "Studio2010";
        /// <summary>
        /// Defines a trail version
        /// </summary>
        internal static Welriria.BcTrialVersion trial = null;
        /// <summary>
        /// Gibt an, ob die Software lizensiert ist oder nicht.
        /// </summary>
        internal static bool bLicensed = false;
        /// <summary>
        /// Lizenznehmer einer gültigen Lizenz
        /// </summary>
        internal static string LicUser = "";
        /// <summary>
        /// Datum einer gültigen Lizenz
        /// </summary>
        internal static DateTime LicDate = DateTime.MaxValue;
        /// <summary>
        /// Benötigtes Mindestlizenzdatum für diese Software
        /// </summary>
        internal static DateTime LicDateNeeded = new DateTime(2011, 11, 1);
        /// <summary>
        /// Command Line
        /// </summary>
        public static string[] CommandLines;
        /// <summary>
        /// Culture in effect before Main changes it; Main takes its two-letter language code as the
        /// default language.
        /// </summary>
        public static CultureInfo StartUpUICulture;
        public static clsLanguageSelection LanguageSelection = null;
        /// <summary>
        /// Created in Main without a connection string, so it must be given one before it is
        /// opened.
        /// </summary>
        public static OleDbConnection DbConn = null;
        public static bool RemarkIsMemo = false;

        /// <summary>
        /// Open a URL in the default browser.
        /// </summary>
        /// <param name="strURL"></param>
        public static void OpenURL(string strURL)
        {
            // Only the empty string is skipped; a failure to start the browser ends in an error
            // box rather than an exception.
            if (strURL != "")
            {
                try
                {
                    // Mono's shell execute does not hand a URL on to the desktop, so xdg-open is called there.
                    if (Environment.OSVersion.Platform == PlatformID.Unix)
                        Process.Start("xdg-open", "\"" + strURL + "\"");
                    else
                        Process.Start(strURL);
                }
                catch (Exception ex)
                {
                    Program.ErrMsgBox(ex.Message);
                }
            }
        }

        /// <summary>
        /// Explore to a file.
        /// </summary>
        /// <param name="strPath"></param>
        public static void ExploreFile(string strPath)
        {
            if (strPath != "")
            {
                if (Strings.FileExists(strPath))
                {
                    try
                    {
                        // Opens the folder that holds the file, not the file itself, and only when
                        // the file exists.
                        ProcessStartInfo pInfo = new ProcessStartInfo(Strings.GetPathName(strPath))
                        {
                            Verb = "explore",
                            UseShellExecute = true
                        };
                        // As in OpenURL: Mono's shell execute does not hand the folder on to the desktop.
                        if (Environment.OSVersion.Platform == PlatformID.Unix)
                            Process.Start("xdg-open", "\"" + pInfo.FileName + "\"");
                        else
                            Process.Start(pInfo);
                    }
                    catch (Exception ex)
                    {
                        Program.ErrMsgBox(ex.Message);
                    }
                }
            }
        }

        public static DialogResult QuestionMsgBox(string S)
        {
            // The splash is TopMost, so it is hidden first to keep it from covering the dialog; a
            // failure here, such as on an already disposed splash, is ignored. The other message
            // box helpers do the same.
            if (fSplash != null)
            {
                try
                {
                    fSplash.Hide();
                }
                catch (Exception)
                {
                }
            }
            return MessageBox.Show(S, DialogTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        public static void InfoMsgBox(string S)
        {
            if (fSplash != null)
            {
                try
                {
                    fSplash.Hide();
                }
                catch (Exception)
                {
                }
            }
            MessageBox.Show(S, DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Displays an error message dialog.
        /// </summary>
        /// <param name="S"></param>
        public static void ErrMsgBox(string S)
        {
            if (fSplash != null)
            {
                try
                {
                    fSplash.Hide();
                }
                catch (Exception)
                {
                }
            }
            MessageBox.Show(S, DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static DialogResult ErrMsgBoxAbort(string S)
        {
            if (fSplash != null)
            {
                try
                {
                    fSplash.Hide();
                }
                catch (Exception)
                {
                }
            }
            return MessageBox.Show(S, DialogTitle, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation);
        }

        public static void CursorWait()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
        }

        public static void CursorDefault()
        {
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        public static Janus.Windows.UI.InheritableBoolean JanusBool(bool b)
        {
            if (b)
                return Janus.Windows.UI.InheritableBoolean.True;
            else
                return Janus.Windows.UI.InheritableBoolean.False;
        }

        public static object GetMySetting(string ValueKey, object DefaultValue)
        {
            KSRegistry S = new KSRegistry();
            S.sectionKey = C_RegistrySectionKey;
            S.valueKey = ValueKey;
            S.defaultValue = DefaultValue;
            //-------------------------------
            return S.value;
        }

        /// <summary>
        /// Assigning value is the last step, so the write happens in that setter once the section
        /// and value keys are set.
        /// </summary>
        public static void SaveMySetting(string ValueKey, object Value)
        {
            KSRegistry S = new KSRegistry();
            S.sectionKey = C_RegistrySectionKey;
            S.valueKey = ValueKey;
            S.value = Value;
        }

        /// <summary>
        /// GDI+ substitutes another family when the requested one is missing, so the created font's
        /// name then differs: "NoSuchFont" comes back under a fallback name and gives false, while
        /// "arial" matches "Arial" because case is ignored.
        /// </summary>
        public static bool IsFontInstalled(string fontName, FontStyle fontStyle)
        {
            using (var testFont = new Font(fontName, 9, fontStyle))
                return 0 == String.Compare(fontName, testFont.Name, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsFontInstalled(string fontName)
        {
            using (var testFont = new Font(fontName, 9))
                return 0 == String.Compare(fontName, testFont.Name, StringComparison.InvariantCultureIgnoreCase);
        }

        [STAThread]
        public static void Main(string[] args)
        {
            // Vorhergehende Instanz suchen
            if (modPrevInstance.IsProcessAlreadyRunning())
            {
                // Another instance is brought forward and this one exits before anything is set
                // up.
                modPrevInstance.RaiseOtherProcess();
                return;
            }

            // Checked before any form exists, so this message box appears without the splash.
            if (!IsAce16Installed())
            {
                System.Windows.Forms.MessageBox.Show("Microsoft Access Database Engine 2016 (64-Bit) is not installed. Please install it to run this application.", DialogTitle,
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return;
            }

            // Visuelle Formatvorlagen aktivieren
            Application.EnableVisualStyles();
            // Both calls must run before the first window is created, which is the splash below.
            Application.SetCompatibleTextRenderingDefault(false);

            // Speichern
            StartUpUICulture = Thread.CurrentThread.CurrentUICulture;
            string strLanguageCode = StartUpUICulture.TwoLetterISOLanguageName;
            // Example: a Chinese system gives "zh", which becomes "zh-CHS" as the default for the
            // saved language lookup.
            if (strLanguageCode == "zh")
            { 
                strLanguageCode = "zh-CHS";
            }

            // ---
            // Setzen der UI-Sprache
            // ---
            var strLanguage = Program.GetMySetting("GUILanguage", strLanguageCode).SafeString();
            LanguageSelection = new clsLanguageSelection();
            try
            {
                // A saved or detected code that is not in the language list falls back to English,
                // and so does a code that CultureInfo rejects, through the catch.
                if (LanguageSelection.LanguageCodes.Contains(strLanguage))
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(strLanguage);
                }
                else
                {
                    // Unterstützung vorerst nur für EN.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
                }
            }
            catch (Exception)
            {
                // en als Default.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
            }

            // The global handlers are installed only without a debugger, so in a debug session
            // unhandled exceptions break into the debugger instead of opening the error form.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            }
            // ---

            // Command Lines
            CommandLines = args;

            //
            fSplash = new frmSplash();
            fSplash.Show();
            // Update and DoEvents paint the splash now, because the message loop only starts with
            // Application.Run at the end.
            fSplash.Update();
            Helpers.DoEvents();
            //
            
            modLicense.ReadLicense("");
            // ReadLicense with an empty key reads the stored key and sets bLicensed. The trial
            // tracker exists only for unlicensed runs, and modLicense.DaysLeft depends on it.
            if (!Program.bLicensed)
            {
                trial = new Welriria.BcTrialVersion()
                {
                    RegRootKey = Welriria.REG_KEY_TYPE.ktHKEY_CURRENT_USER,
                    TrialType = Welriria.TRIAL_TYPE.ttEXPIRES_IN_DAYS,
                    ExpiresInDays = 60,
                    RegSubKey = @"Software\{379fa20f-8393-4afc-bcbf-b629a3e12c92}\Settings\GfTx"
                };
            }

            // ---
            // Create database connection
            // ---
            DbConn = new OleDbConnection();
            // ---
            DriveInfo.GetFixedDrives();
            DriveInfo.DetectDrives();
            // ---
            Project = new clsProject();
            Project.Reset();
            // --
            fMainForm = new frmMain();
            // Shown before the splash closes, so a window stays on screen during the switch.
            fMainForm.Show();
            fMainForm.Update();
            // ---
            fSplash.Close();
            fSplash.Dispose();
            // Cleared so the message box helpers no longer try to hide a disposed splash.
            fSplash = null;
            // ---
            fMainForm.Update();
            
            // FrmMain/ Hauptschleife aufrufen
            // ---

            Application.Run(fMainForm);
        }

        
        /// <summary>
        /// Catches and displays unhandled exceptions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Fired for exceptions on any thread that nothing catches; ToString includes the stack
            // trace in the shown text.
            ShowError(e.ExceptionObject.ToString());
        }

        /// <summary>
        /// Catches and displays unhandled exceptions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Receives exceptions thrown in Windows Forms event handlers on the UI thread.
            ShowError(e.Exception.ToString());
        }

        private static void ShowError(string strError)
        {
            var f = new KS.ErrorHandler.GlobalErrorHandlerForm();
            // Message layout: program title, product version, a blank line, then the full
            // exception text.
            f.ErrorMessage = DialogTitle + " - " + Application.ProductVersion + "\r\n\r\n" + strError;
            // The owner is fMainForm, which is still null during startup before the main form
            // exists.
            f.ShowDialog(fMainForm);
            f.Dispose();
        }
    }
}
