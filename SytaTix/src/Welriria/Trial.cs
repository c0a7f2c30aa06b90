/*
 * Declares three trial-limit kinds, seven registry hive selectors numbered 0–6, and a callback
 * delegate.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Welriria
{
    internal enum TRIAL_TYPE : int
    {
        ttEXPIRES_ON_DATE,
        ttEXPIRES_IN_DAYS,
        ttNUMBER_OF_TRIES
    }

    internal enum REG_KEY_TYPE : int
    {
        ktHKEY_CLASSES_ROOT = 0,
        ktHKEY_CURRENT_USER = 1,
        ktHKEY_LOCAL_MACHINE = 2,
        ktHKEY_USERS = 3,
        ktHKEY_PERFORMANCE_DATA = 4,
        ktHKEY_CURRENT_CONFIG = 5,
        ktHKEY_DYN_DATA = 6
    }

    /// <summary>
    /// str is passed by reference, so a handler can replace the value.
    /// </summary>
    internal delegate void ReadWriteValue(object Sender, ref String str);
}
