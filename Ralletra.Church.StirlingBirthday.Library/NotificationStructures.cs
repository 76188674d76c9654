/*
 * Managed mirrors of native notification structures for platform invoke: a trigger with app name,
 * arguments and start and end times, a user notification with dialog and sound fields, and a
 * SYSTEMTIME built from a DateTime. Sequential layout maps fields to native offsets in declaration
 * order, so reordering breaks interop.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralletra.Church.StirlingBirthday.Library
{
    /// <summary>
    /// Native notification trigger layout; Size must hold the structure's byte size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public sealed class CE_NOTIFICATION_TRIGGER
    {
        public UInt32 Size;
        public UInt32 Type;
        public UInt32 Event;
        /// <summary>
        /// Marshaled as a pointer to a null-terminated UTF-16 string, and a null reference passes a
        /// null pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public String pAppName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public String pArgs;
        /// <summary>
        /// Embedded by value, so both SYSTEMTIME blocks sit inline in the trigger's layout.
        /// </summary>
        public SYSTEMTIME StartTime;
        public SYSTEMTIME EndTime;
    }

    /// <summary>
    /// Being a class, it is passed to native code by pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CE_USER_NOTIFICATION
    {
        public UInt32 ActionFlags;
        [MarshalAs(UnmanagedType.LPWStr)]
        public String pDialogTitle;
        [MarshalAs(UnmanagedType.LPWStr)]
        public String DialogText;
        [MarshalAs(UnmanagedType.LPWStr)]
        public String Sound;
        public UInt32 MaxSound;
        public UInt32 Reserved;
    }

    /// <summary>
    /// Each field marshals as an unsigned 16-bit WORD to match the native SYSTEMTIME.
    /// </summary>
    public struct SYSTEMTIME
    {
        [MarshalAs(UnmanagedType.U2)]
        public Int16 Year;
        [MarshalAs(UnmanagedType.U2)]
        public Int16 Month;
        [MarshalAs(UnmanagedType.U2)]
        public Int16 DayOfWeek;
        [MarshalAs(UnmanagedType.U2)]
        public Int16 Day;
        [MarshalAs(UnmanagedType.U2)]
        public Int16 Hour;
        [MarshalAs(UnmanagedType.U2)]
        public Int16 Minute;
        [MarshalAs(UnmanagedType.U2)]
        public Int16 Second;
        [MarshalAs(UnmanagedType.U2)]
        public Int16 Milliseconds;

        /// <summary>
        /// Each component is cast directly, and all fit inside Int16 (years to 9999, milliseconds 0
        /// to 999), so nothing wraps.
        /// </summary>
        public SYSTEMTIME(DateTime dt)
        {
            Year = (Int16)dt.Year;
            Month = (Int16)dt.Month;
            // Takes the enum's numeric value, so Sunday gives 0 and Saturday 6.
            DayOfWeek = (Int16)dt.DayOfWeek;
            Day = (Int16)dt.Day;
            Hour = (Int16)dt.Hour;
            Minute = (Int16)dt.Minute;
            Second = (Int16)dt.Second;
            Milliseconds = (Int16)dt.Millisecond;
        }
    }
}
