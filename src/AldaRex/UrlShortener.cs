using System;
using System.Security.Cryptography;
using System.Text;

namespace AldaRex
{
    /// <summary>
    /// A short key for a URL that is safe as a file name: the same URL always gives the same key.
    /// </summary>
    public class UrlShortener
    {
        public static string Decode(string url)
        {
            return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url ?? ""))).ToLowerInvariant();
        }
    }
}
