/*
 * Keeps the local skin in skin.dat under Config.Path, in the layout EigenschaftkeitRenderController
 * reads (Int32 body type, then the PNG). No file means no skin: empty data and an empty hash.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace EigenschaftkeitClient
{
    public static class EigenschaftkeitDatabaseSortieren
    {
        private static string file { get { return Config.Path + "skin.dat"; } }

        public static byte[] GetLocalData()
        {
            return File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
        }

        public static string GetLocalHash()
        {
            byte[] data = GetLocalData();
            return data.Length == 0 ? "" : Convert.ToHexString(SHA256.HashData(data));
        }

        public static void SetLocalData(byte[] data)
        {
            File.WriteAllBytes(file, data);
        }
    }
}
