/*
 * Helpers for delimited strings: GetFirstToken takes the text before the first delimiter, and
 * IsOutDated compares dotted version strings numerically.
 */
using System;

namespace AlmeZo.GardeVan
{
    public class StringUtils
    {
        public static string GetFirstToken(string str, char[] delimiters)
        {
            // With no delimiter, Split returns the whole string as its only element, so the input
            // comes back unchanged.
            string[] s = str.Split(delimiters);
            return s[0];
        }

        public static bool IsOutDated(string ver, string baseVer)
        {
            bool rtn = false;

            // An empty base or an empty version counts as not out of date.
            if (baseVer != string.Empty)
            {
                if (ver != string.Empty)
                {
                    string[] verToken = ver.Split('.');
                    string[] baseToken = baseVer.Split('.');
                    // The loop runs over the base's parts; a part missing from a shorter version
                    // counts as 0, so "9.3" is "9.3.0.0".
                    for (int i = 0; i < baseToken.Length; i++)
                    {
                        // For "9.3.9500.10" against "9.2.3300.0", 9 equals 9, then 3 is above 2,
                        // so the loop stops and returns false.
                        int verPart = i < verToken.Length ? Convert.ToInt32(verToken[i]) : 0;
                        int basePart = Convert.ToInt32(baseToken[i]);
                        if (verPart < basePart)
                        {
                            rtn = true;
                            break;
                        }
                        if (verPart > basePart)
                            break;
                    }
                }
            }

            return rtn;
        }
    }
}
