// Stand-in for Unity (UnityEngine.SystemInfo): the device's identity; this machine stands for the device.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel { get { return "stand-in device"; } }

        // Stable for this machine: a hex digest of its name.
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }
}
