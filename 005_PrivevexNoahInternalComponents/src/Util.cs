using System;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using Privevex.Noah.ExternalComponents;

namespace Privevex.Noah.InternalComponents
{
    public static class Util
    {
        /// <summary>
        /// Nullable, so null is returned when the version cannot be determined.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool? IsMinWindows8() { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static int getOSArchitectureLegacy() { return 0; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string OSVersionString() { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetIPAddresses() { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static string[] GetSystemInfo(string SubSystem, string SubSystemVersion, string AssemblyOrExePath) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string[] GetSystemInfoExe(string SubSystemName, string SubSystemVersion) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string[] GetSystemInfoDll(string SubSystemName, string SubSystemVersion) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool IsNoahInstalled() { return true; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetVersionInfo(string InstallKey) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static GenderEnum ToGenderEnum(Int16 Gender) { return default(GenderEnum); }

        /// <summary>
        /// Joins subkeys with ManudacturerSubKeySeparator; Name is nullable, so a key can be built
        /// without a component.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string MakeManufacturerSetupKey(ManufacturerDataType DataType, ComponentName? Name, string[] SubKeys) { return null; }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetTempPathAllUsers() { return null; }

        /// <summary>
        /// Matches the native OSVERSIONINFO layout, and dwOSVersionInfoSize must be set to the
        /// struct size before GetVersionEx is called.
        /// </summary>
        public struct OSVERSIONINFO
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            /// <summary>
            /// Fixed at 128 characters because the native struct embeds an inline buffer of that
            /// size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
        }

        /// <summary>
        /// The returned short is nonzero on success.
        /// </summary>
        [DllImport("kernel32.Dll")]
        public extern static short GetVersionEx(ref OSVERSIONINFO o);

        /// <summary>
        /// Used to join the parts of manufacturer setup keys.
        /// </summary>
        public static readonly string ManudacturerSubKeySeparator = "-";

        /// <summary>
        /// A machine-wide registry path, so it is the same for every user.
        /// </summary>
        static readonly string InstallInfoRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\RENVABEX\Noah\v3.x\Setup\Install";
    }
}
