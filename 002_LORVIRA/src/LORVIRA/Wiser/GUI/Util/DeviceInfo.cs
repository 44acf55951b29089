/*
 * Answers device questions from values captured once and held in static fields. The static
 * constructor records the OS major version and whether the platform is Windows CE. VGA status is
 * set separately: a form must pass its AutoScaleDimensions to SetDimensions before IsVga is asked
 * on the device. Off Windows CE, which counts as design mode, IsVga skips that ordering check and
 * returns false until SetDimensions has run.
 */
using System;
using System.Drawing;

namespace LORVIRA.Wiser.GUI.Util
{
    /// <summary>
    /// This class is provided to give code the ability
    /// to determine the properties of the device it is
    /// running on at any time, so that VGA and non-VGA
    /// WM 5.0+ devices can be properly supported.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// A form whose AutoScaleDimensions height is 192 counts as VGA; any other height, for
        /// example 96, counts as non-VGA.
        /// </summary>
        private const int VGA_DPI = 192;
        /// <summary>
        /// Stays false until SetDimensions runs; IsVga throws while it is false on a Windows CE
        /// device.
        /// </summary>
        private static bool isVgaCheckIsValid_ = false;
        private static bool isVga_;
        private static int osMajorVersion_;
        private static bool designMode_;

        /// <summary>
        /// Determines the type of device the application
        /// is running on.
        /// </summary>
        static DeviceInfo()
        {
            OperatingSystem os = Environment.OSVersion;
            osMajorVersion_ = os.Version.Major;
            // Any platform other than WinCE, such as a desktop designer host, counts as design
            // mode.
            designMode_ = (Environment.OSVersion.Platform != PlatformID.WinCE);
        }

        public static void SetDimensions(SizeF currentAutoScaleDimensions)
        {
            // The float comparison is exact, so only a height of precisely 192 sets VGA, and each
            // later call overwrites the earlier result.
            isVga_ = (currentAutoScaleDimensions.Height == VGA_DPI);
            isVgaCheckIsValid_ = true;
        }

        /// <summary>
        /// Determines whether the device is a VGA device.
        /// </summary>
        /// <returns> true if the device is VGA
        ///          false if the device is not VGA
        /// </returns>
        public static bool IsVga()
        {
            // On the device, asking before SetDimensions throws; in design mode it returns the
            // default false instead.
            if (!isVgaCheckIsValid_ && !designMode_)
            {
                throw new Exception("DeviceInfo.IsVga() check is not valid until DeviceInfo.SetDimensions() has been called!");
            }
            return isVga_;
        }

        /// <summary>
        /// Determines whether the device is a Windows Mobile device.
        /// </summary>
        /// <returns>true if the device is a Windows Mobile device
        ///          false if the device is a PPC 2002 or 2003 device
        /// </returns>
        public static bool IsWindowsMobile()
        {
            // Major version 5 and above counts as Windows Mobile, 4 as PPC 2003 and 3 or below as
            // PPC 2002, so these three checks never overlap.
            return osMajorVersion_ >= 5;
        }

        /// <summary>
        /// Determines whether the device is a Windows Powered PocketPC 2002 device.
        /// </summary>
        /// <returns> true if the device is PPC 2002
        ///         false if the device is another type
        /// </returns>
        public static bool IsPpc2002()
        {
            return osMajorVersion_ <= 3;
        }

        /// <summary>
        /// Determines whether the device is a Windows Powered Pocket PC 2003 device.
        /// </summary>
        /// <returns>true if the device is PPC 2003
        ///          false if the device is another type
        /// </returns>
        public static bool IsPpc2003()
        {
            return osMajorVersion_ == 4;
        }

        /// <summary>
        /// Indicates whether the app is running or in design mode.
        /// </summary>
        /// <returns>true if the app is running in design mode
        ///          false otherwise
        /// </returns>
        public static bool IsDesignMode()
        {
            return designMode_;
        }
    }
}
