using System;
using System.Runtime.InteropServices;

namespace Ralletra.Church.StirlingBirthday.Library
{
    /// <summary>
    /// Calls into the device: aygshell.dll for the home screen, coredll.dll for notifications.
    /// </summary>
    public static class Win32API
    {
        private const UInt32 CNT_TIME = 2;

        [DllImport("aygshell.dll")]
        public static extern int SHOnPluginDataChange(ref Guid clsid);

        [DllImport("coredll.dll")]
        private static extern IntPtr CeSetUserNotificationEx(IntPtr hNotification, CE_NOTIFICATION_TRIGGER pcnt, CE_USER_NOTIFICATION pceun);

        /// <summary>
        /// Asks the device to start fileName with the argument "AppRunAtTime" at startTime.
        /// </summary>
        public static bool ScheduleApplication(string fileName, DateTime startTime)
        {
            CE_NOTIFICATION_TRIGGER trigger = new CE_NOTIFICATION_TRIGGER();
            trigger.Size = (UInt32)Marshal.SizeOf(trigger);
            trigger.Type = CNT_TIME;
            trigger.pAppName = fileName;
            trigger.pArgs = "AppRunAtTime";
            trigger.StartTime = new SYSTEMTIME(startTime);

            return CeSetUserNotificationEx(IntPtr.Zero, trigger, null) != IntPtr.Zero;
        }
    }
}
