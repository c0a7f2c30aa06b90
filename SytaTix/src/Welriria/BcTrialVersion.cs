using System;
using System.Globalization;
using Microsoft.Win32;

namespace Welriria
{
    /// <summary>
    /// Trial period: the first-use date is stored under RegRootKey\RegSubKey; the days left count
    /// down from ExpiresInDays.
    /// </summary>
    internal class BcTrialVersion
    {
        private const string C_ValueName = "Data";
        private const string C_DateFormat = "yyyyMMdd";

        public REG_KEY_TYPE RegRootKey { get; set; }
        public TRIAL_TYPE TrialType { get; set; }
        public int ExpiresInDays { get; set; }
        public string RegSubKey { get; set; }

        private RegistryKey RootKey
        {
            get
            {
                switch (RegRootKey)
                {
                    case REG_KEY_TYPE.ktHKEY_CLASSES_ROOT: return Registry.ClassesRoot;
                    case REG_KEY_TYPE.ktHKEY_LOCAL_MACHINE: return Registry.LocalMachine;
                    case REG_KEY_TYPE.ktHKEY_USERS: return Registry.Users;
                    case REG_KEY_TYPE.ktHKEY_PERFORMANCE_DATA: return Registry.PerformanceData;
                    case REG_KEY_TYPE.ktHKEY_CURRENT_CONFIG: return Registry.CurrentConfig;
                    default: return Registry.CurrentUser;
                }
            }
        }

        private string ReadValue()
        {
            using (RegistryKey key = RootKey.OpenSubKey(RegSubKey))
                return (key == null) ? null : key.GetValue(C_ValueName) as string;
        }

        /// <summary>
        /// True when a trial start has been recorded.
        /// </summary>
        public bool InfoFound()
        {
            return ReadValue() != null;
        }

        /// <summary>
        /// Records today as the start of the trial.
        /// </summary>
        public void RecordExpirationInfo()
        {
            using (RegistryKey key = RootKey.CreateSubKey(RegSubKey))
                key.SetValue(C_ValueName, DateTime.Today.ToString(C_DateFormat, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Days left of the trial: ExpiresInDays on the first day, 0 on the last, below 0 once
        /// expired. A stored value that cannot be read counts as expired.
        /// </summary>
        public int GetDaysLeft()
        {
            string value = ReadValue();
            if (value == null)
                return ExpiresInDays;
            DateTime start;
            if (!DateTime.TryParseExact(value, C_DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
                return -1;
            return ExpiresInDays - (DateTime.Today - start).Days;
        }
    }
}
