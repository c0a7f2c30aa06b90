/*
 * Keeps Windows from sleeping or blanking the screen while the main form plays or reads files, as
 * far as the project settings allow. SetPowerOptions rebuilds the flag set from the main form's
 * state on each call and passes it to SetThreadExecutionState only when it differs from the set
 * sent last. ResetPowerOptions sends the continuous flag alone, which drops any sleep or display
 * request.
 */
using System.Windows.Forms;
using System;
using System.Runtime.InteropServices;

namespace SytaTix
{
    static class NativeMethods
    {
        [Flags]
        enum ExecutionState : uint
        {
            EsAwaymodeRequired = 0x00000040,
            EsContinuous = 0x80000000,
            EsDisplayRequired = 0x00000002,
            EsSystemRequired = 0x00000001
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern ExecutionState SetThreadExecutionState(ExecutionState esFlags);

        /// <summary>
        /// Last flag set passed to Windows. A computed set always contains EsContinuous and so is
        /// never 0, which means the first call always sends.
        /// </summary>
        private static uint m_LastPowerOptions = 0;
        public static void SetPowerOptions()
        {
            uint flag = (uint)ExecutionState.EsContinuous;
            bool bActive = false;
            bool bPlaying = false;
            bool bReadingFiles = false;
            if ((Program.fMainForm != null) && (!Program.fMainForm.IsDisposed) && (!Program.fMainForm.Disposing))
            {
                bActive = Program.fMainForm.IsActivated;
                bPlaying = Program.fMainForm.IsPlaying;
                bReadingFiles = Program.fMainForm.IsReadingFiles;
            }
            // ---
            if (Program.Project.DisableSystemSleep && (bPlaying || bReadingFiles))
                flag |= (uint)ExecutionState.EsSystemRequired;

            // Example: with the screensaver option on and the form active and playing, the set is
            // 0x80000002; it becomes 0x80000003 if the sleep option is also on.
            if (Program.Project.DisableSystemScreensaver && bActive && bPlaying)
                flag |= (uint)ExecutionState.EsDisplayRequired;

            if (flag == m_LastPowerOptions)
                return;
            m_LastPowerOptions = flag;
            try
            {
                SetThreadExecutionState((ExecutionState)flag);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        public static void ResetPowerOptions()
        {
            try
            {
                SetThreadExecutionState(ExecutionState.EsContinuous);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
