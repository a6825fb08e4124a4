using System;
using System.Collections.Specialized;

using static ZENRIVAN.Framework.Base.Enums;

namespace ZENRIVAN.Framework.Utils
{
    /// <summary>
    /// Lists the volumes of this machine.
    /// </summary>
    public sealed class DriveLetters
    {
        private DriveLetters() {}

        /// <summary>
        /// The fixed drives, as "C:\" strings.
        /// </summary>
        public static StringCollection GetVolumes()
        {
            StringCollection oVolumes = new StringCollection();
            char[] arrBuffer = new char[1024];
            uint nLength = Win32.GetLogicalDriveStrings((uint)arrBuffer.Length, arrBuffer);

            // The buffer holds the roots one after another, each ended by a null character.
            foreach (string sRoot in new string(arrBuffer, 0, (int)nLength).Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (Win32.GetDriveType(sRoot) == (uint)e_DriveType.DRIVE_FIXED)
                {
                    oVolumes.Add(sRoot);
                }
            }
            return oVolumes;
        }
    }
}
