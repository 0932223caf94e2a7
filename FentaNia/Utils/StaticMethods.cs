using System;

namespace Toolkit.Helpers
{
    /// <summary>
    /// Base64 helpers for the cached profile picture (App.OnlineUserData).
    /// </summary>
    public static class StaticMethods
    {
        public static string B64Image(byte[] image)
        {
            return Convert.ToBase64String(image);
        }

        public static byte[] B64Image(string image)
        {
            return image == null ? null : Convert.FromBase64String(image);
        }
    }
}
