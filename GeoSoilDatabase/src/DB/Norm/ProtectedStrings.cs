namespace GeoSoilDatabase.DB.Norm
{
    /// <summary>
    /// The norm code's hidden texts and switches, held by the obfuscator's runtime, which answers
    /// for them; nothing here decodes them.
    /// </summary>
    public static class ProtectedStrings
    {
        public static string Get(int index)
        {
            return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(index);
        }

        public static bool GetBoolean(int index)
        {
            return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(index);
        }
    }
}
