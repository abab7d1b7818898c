/*
 * Splits the running application's dotted version string from SystemInfo into numbered parts, and
 * compares dotted version strings part by part. The part getters index the split result directly,
 * so a version with fewer than four parts makes the getters for the missing parts throw.
 */
using System;
using System.Linq;
using TORTALIX.General;

namespace TORTALIX.General
{
    public static class AppVersion
    {
        public static string Version
        {
            get { return SystemInfo.ApplicationVersion; }
        }

        public static string VersionMajorNo
        {
            get { return Version.Split(new char[] { '.' })[0]; }
        }
        public static string VersionMinorNo
        {
            get { return Version.Split(new char[] { '.' })[1]; }
        }
        public static string VersionReleaseNo
        {
            get { return Version.Split(new char[] { '.' })[2]; }
        }
        public static string VersionBuildNo
        {
            get { return Version.Split(new char[] { '.' })[3]; }
        }

        public static string VersionMajorMinorNo
        {
            get { return VersionMajorNo + "." + VersionMinorNo; }
        }

        public static string VersionMajorMinorReleaseNo
        {
            get { return VersionMajorNo + "." + VersionMinorNo + "." + VersionReleaseNo; }
        }

        public static int CompareVersions(string Version1, string Version2, int Level)
        {
            int n1;
            int n2;
            int x = 0;

            // Level counts parts from one, so it is shifted to a zero-based index; Level 0 becomes
            // -1, never equals i, and every part is compared. E.g. 1.4.2 against 1.5.0 returns 0
            // at Level 1, but -1 at Level 0.
            Level = Level - 1;
            int c1 = Version1.Split(new char[] { '.' }).Length;
            int c2 = Version2.Split(new char[] { '.' }).Length;

            for (int i = 0; i < Math.Max(c1, c2); i++)
            {
                // A missing part counts as 0, so 1.2 and 1.2.0 compare equal; a non-numeric part
                // makes Convert.ToInt32 throw.
                if (i > c1 - 1)
                    n1 = 0;
                else
                    n1 = Convert.ToInt32(Version1.Split(new char[] { '.' })[i]);

                if (i > c2 - 1)
                    n2 = 0;
                else
                    n2 = Convert.ToInt32(Version2.Split(new char[] { '.' })[i]);

                x = n1.CompareTo(n2);

                if (x != 0 || i == Level)
                {
                    return x;
                }

            }

            return x;
        }
        public static int CompareVersions(string Version1, string Version2)
        {
            return CompareVersions(Version1, Version2, 0);
        }
        public static int CompareVersion(string AgainstVersion, int Level)
        {
            // The running version is the first argument, so a positive result means the
            // application is newer than AgainstVersion.
            return CompareVersions(Version, AgainstVersion, Level);
        }
        public static int CompareVersion(string AgainstVersion)
        {
            return CompareVersion(AgainstVersion, 0);
        }
    }
}
