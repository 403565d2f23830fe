/*
 * Collects static helpers: operating system and network details for diagnostic text, registry
 * lookups under an install key, a gender code mapping, the key format for stored manufacturer
 * data, and a shared temp folder. GetSystemInfoExe and GetSystemInfoDll build the same seven
 * lines, for the running process or for this assembly's file.
 */
using System;
using System.Runtime.InteropServices;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Microsoft.Win32;
using Privevex.Noah.ExternalComponents;

namespace Privevex.Noah.InternalComponents
{
    public static class Util
    {
        public static bool? IsMinWindows8()
        {
            if (!OperatingSystem.IsWindows())
                return null;
            OSVERSIONINFO o = new OSVERSIONINFO();
            // GetVersionEx needs the structure size set before the call; it returns 0 on failure,
            // which gives null here.
            o.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFO));
            if (GetVersionEx(ref o) == 0)
                return null;
            // Version 6.2 is Windows 8, so 6.2 and anything higher counts as at least Windows 8.
            return o.dwMajorVersion > 6 || (o.dwMajorVersion == 6 && o.dwMinorVersion >= 2);
        }

        public static int getOSArchitectureLegacy()
        {
            // Reports the OS bitness, not the process's: a 32-bit process on a 64-bit OS still
            // gives 64.
            return Environment.Is64BitOperatingSystem ? 64 : 32;
        }

        public static string OSVersionString()
        {
            return Environment.OSVersion.VersionString + " (" + getOSArchitectureLegacy() + "-bit)";
        }

        public static string GetIPAddresses()
        {
            // The IPv4 addresses of the network interfaces that are up, loopback left out.
            var addresses = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(a => a.Address.ToString());
            // An empty string when no interface qualifies.
            return string.Join(", ", addresses);
        }

        static string[] GetSystemInfo(string SubSystem, string SubSystemVersion, string AssemblyOrExePath)
        {
            var lines = new List<string>
            {
                SubSystem + " " + SubSystemVersion,
                "File: " + AssemblyOrExePath,
                "File version: " + (File.Exists(AssemblyOrExePath) ? FileVersionInfo.GetVersionInfo(AssemblyOrExePath).FileVersion : string.Empty),
                "OS: " + OSVersionString(),
                ".NET: " + Environment.Version,
                "Machine: " + Environment.MachineName,
                "IP: " + GetIPAddresses()
            };
            return lines.ToArray();
        }

        public static string[] GetSystemInfoExe(string SubSystemName, string SubSystemVersion)
        {
            // Environment.ProcessPath is the path of the running executable.
            return GetSystemInfo(SubSystemName, SubSystemVersion, Environment.ProcessPath);
        }

        public static string[] GetSystemInfoDll(string SubSystemName, string SubSystemVersion)
        {
            // The file of the assembly that contains Util, not the caller's.
            return GetSystemInfo(SubSystemName, SubSystemVersion, typeof(Util).Assembly.Location);
        }

        public static bool IsNoahInstalled()
        {
            // GetValue gives null only when the key itself is missing.
            return Registry.GetValue(InstallInfoRegKey, string.Empty, string.Empty) != null;
        }

        public static string GetVersionInfo(string InstallKey)
        {
            object value = Registry.GetValue(InstallInfoRegKey, InstallKey, null);
            // Null when the key or the named value is missing.
            return value != null ? value.ToString() : null;
        }

        public static GenderEnum ToGenderEnum(Int16 Gender)
        {
            // Gender codes: 0 unknown, 1 male, 2 female; any other value is Empty.
            switch (Gender)
            {
                case 0: return GenderEnum.Unknown;
                case 1: return GenderEnum.Male;
                case 2: return GenderEnum.Female;
                default: return GenderEnum.Empty;
            }
        }

        public static string MakeManufacturerSetupKey(ManufacturerDataType DataType, ComponentName? Name, string[] SubKeys)
        {
            // Example: UserSignature with no component and sub key "42" gives "UserSignature-42";
            // null SubKeys add nothing.
            var parts = new List<string> { DataType.ToString() };
            if (Name.HasValue)
                parts.Add(Name.Value.ToString());
            if (SubKeys != null)
                parts.AddRange(SubKeys);
            return string.Join(ManudacturerSubKeySeparator, parts);
        }

        public static string GetTempPathAllUsers()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Privevex", "Temp");
            // CreateDirectory does nothing when the folder exists, so each call returns an
            // existing path.
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Field order and the 128-character string follow the native OSVERSIONINFO layout, because
        /// the size passed to GetVersionEx is taken from this struct.
        /// </summary>
        public struct OSVERSIONINFO
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
        }

        [DllImport("kernel32.Dll")]
        public extern static short GetVersionEx(ref OSVERSIONINFO o);

        /// <summary>
        /// Joins the parts of every manufacturer data key; changing it changes all keys, so entries
        /// written with the old separator would no longer be found.
        /// </summary>
        public static readonly string ManudacturerSubKeySeparator = "-";

        static readonly string InstallInfoRegKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\RENVABEX\Noah\v3.x\Setup\Install";
    }
}
