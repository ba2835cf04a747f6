/*
 * Stand-in for OpenNETCF.Net.Network, the Windows CE share mapping (WNetAddConnection3). This
 * machine has no Windows network client: a share is reachable only when its path, with
 * backslashes read as slashes, is a folder here (for example a mounted share). Such a share is
 * connected, under localName when one is given. Any other fails the way the device's call does:
 * with an exception whose Message is the Win32 error code, ERROR_NO_NETWORK (1222) here.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace OpenNETCF.Net
{
    public static class Network
    {
        public enum NetworkErrors
        {
            ERROR_SUCCESS = 0,
            ERROR_ACCESS_DENIED = 5,
            ERROR_INVALID_HANDLE = 6,
            ERROR_NOT_ENOUGH_MEMORY = 8,
            ERROR_NOT_SUPPORTED = 50,
            ERROR_UNEXP_NET_ERR = 59,
            ERROR_INVALID_PASSWORD = 86,
            ERROR_INVALID_PARAMETER = 87,
            ERROR_INVALID_LEVEL = 124,
            ERROR_BUSY = 170,
            ERROR_MORE_DATA = 234,
            ERROR_INVALID_ADDRESS = 487,
            ERROR_CONNECTION_UNAVAIL = 1201,
            ERROR_DEVICE_ALREADY_REMEMBERED = 1202,
            ERROR_EXTENDED_ERROR = 1208,
            ERROR_NO_NETWORK = 1222,
            ERROR_CANCELLED = 1223,
            ERROR_RETRY = 1237,
            ERROR_BAD_USERNAME = 2202
        }

        private static readonly Dictionary<string, string> mMapped = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Connects the share shareName, named localName when that is not empty, with the given
        /// user and password. The owner window hwnd is not used.
        /// </summary>
        public static void MapDrive(IntPtr hwnd, string shareName, string localName, string userName, string password)
        {
            if (string.IsNullOrEmpty(shareName))
                Fail(NetworkErrors.ERROR_INVALID_PARAMETER);
            lock (mMapped)
            {
                if (!string.IsNullOrEmpty(localName) && mMapped.ContainsKey(localName))
                    Fail(NetworkErrors.ERROR_DEVICE_ALREADY_REMEMBERED);
                if (!Directory.Exists(shareName.Replace('\\', '/')))
                    Fail(NetworkErrors.ERROR_NO_NETWORK);
                if (!string.IsNullOrEmpty(localName))
                    mMapped[localName] = shareName;
            }
        }

        private static void Fail(NetworkErrors error)
        {
            throw new Exception(((int)error).ToString());
        }
    }
}
