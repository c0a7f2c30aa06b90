/*
 * License and trial checks. ReadLicense decrypts a key with Blowfish, splits it into lines and
 * checks a fixed marker and a minimum date. With an empty key it reads the stored key and sets the
 * license fields on Program; with a given key it only validates and reports errors. The trial
 * helpers use Program.trial, which exists only when Main found no license. CheckRegistration shows
 * the expired dialog after a random number of calls once the trial has run out.
 */
using System;
using System.Text;
using System.Windows.Forms;
using BlowFishCS;
using KS.Common;

namespace SytaTix
{
    sealed class modLicense
    {
        private const string C_PassKey = @"YOUR-LICENSE-PASSKEY";

        /// <summary>
        /// Prüft eine Lizenz
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public static bool ReadLicense(string Key)
        {
            // Cleared in both modes before anything is checked.
            Program.bLicensed = false;
            //-------------------
            string strRegKey = Key;
            if (strRegKey == "")
                strRegKey = Program.GetMySetting("LicKey", "").SafeString();
            // ---
            if (strRegKey.Length == 0)
                return false;
            // ---
            BlowFishCS.BlowFish Crypt = new BlowFish(System.Text.Encoding.UTF8.GetBytes(C_PassKey));
            try
            {
                // -entschlüsseln
                var decTxt = Crypt.Decrypt_CBC(strRegKey);
                var strFelder = Strings.SplitLines(decTxt);
                // Needed lines: the user name in the first, the date in the second and the fixed
                // marker in the fourth; any failed check throws into the catch below.
                if (strFelder.Length < 4)
                    throw new Exception();
                if (strFelder[3] != "ABCDEFG")
                    throw new Exception();
                // -- Datum checken ---
                string strDatum = strFelder[1];
                // The date has ten characters: the year from the first four and month and day from
                // StrMid positions 6 and 9, so "2012-03-15" gives 2012, 3 and 15. An impossible
                // date such as month 13 throws in the DateTime constructor.
                if (strDatum.Length != 10)
                    throw new Exception();
                // ---
                int intY = 0;
                if (!int.TryParse(Strings.StrLeft(strDatum, 4), out intY))
                    throw new Exception();
                // ---
                int intM = 0;
                if (!int.TryParse(Strings.StrMid(strDatum, 6, 2), out intM))
                    throw new Exception();
                // ---
                int intD = 0;
                if (!int.TryParse(Strings.StrMid(strDatum, 9, 2), out intD))
                    throw new Exception();
                // ---
                DateTime Dat = new DateTime(intY, intM, intD);
                // -- Datum von Updateservice muss größer gleich _LicDate sein.
                if (Dat < Program.LicDateNeeded)
                {
                    if (Key != "")
                        Program.ErrMsgBox(Properties.Resources.InvalidLicenseDate);
                    return false;
                }
                // ---
                if (Key == "")
                {
                    Program.LicDate = Dat;
                    Program.LicUser = strFelder[0];
                    Program.bLicensed = true;
                }
            }
            catch (Exception)
            {
                if (Key == "")
                {
                    Program.bLicensed = false;
                    Program.LicUser = "";
                }
                else
                {
                    Program.ErrMsgBox(Properties.Resources.InvalidLicenseKey);
                }
                return false;
            }
            return true;
        }

        public static bool WriteLicense(string strKey)
        {
            Program.SaveMySetting("LicKey", strKey);
            //----------------------------------------
            return true;
        }

        private static bool LicInfoInitFlag = false;
        private static void InitLicInfo()
        {
            // Runs once: on first use, when no expiry data is stored, it records it, and that
            // starts the trial period.
            if (!Program.trial.InfoFound())
                Program.trial.RecordExpirationInfo();
            LicInfoInitFlag = true;
        }

        public static void RestartTrial()
        {
            if (Program.trial == null)
                return;
            // Records the trial data again only for an unlicensed run that already has stored
            // trial data.
            if ((!Program.bLicensed) && (Program.trial.InfoFound()))
                Program.trial.RecordExpirationInfo();
        }

        /// <summary>
        /// Gibt an, wieviel Tage die Anwendung noch benutzbar ist.
        /// </summary>
        /// <returns></returns>
        public static int DaysLeft()
        {
            // Needs Program.trial, which Main creates only when the program is unlicensed.
            if (!LicInfoInitFlag)
                InitLicInfo();
            // ---
            return Program.trial.GetDaysLeft();
        }

        private static Random RND = new Random((int)DateTime.Now.Ticks);
        private static int RegistrationCounnter = 0;

        public static bool CheckRegistration()
        {
            if (!Program.bLicensed)
            {
                if (DaysLeft() < 0)
                {
                    RegistrationCounnter++;
                    // The threshold is drawn anew on each call, from 5 to 14. Example: the sixth
                    // call after expiry fires if the draw is 5. Full-screen art closes and
                    // playback stops before the modal dialog opens, and the counter restarts at
                    // zero.
                    if (RegistrationCounnter > RND.Next(5, 15))
                    {
                        RegistrationCounnter = 0;
                        Program.fMainForm.HideAlbumArtFullScreen();
                        Program.fMainForm.playerControl1.StopSound();
                        var frmTrialExpired = new frmEvaluationExpired();
                        frmTrialExpired.ShowDialog(Program.fMainForm);
                        frmTrialExpired.Dispose();
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
