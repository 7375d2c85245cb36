using System.Text;

namespace lorlavan.src
{
    public static class CEncodings
    {
        /// <summary>
        /// Reads each character code 0..255 as a byte of the local ANSI code page (CP1250 on a
        /// Czech system, CP1251 on a Ukrainian one); ASCII stays as it is. Text with other
        /// characters is local already and comes back unchanged.
        /// </summary>
        public static string ASCIICharToLocal(string character)
        {
            foreach (char c in character)
            {
                if (c > 0xFF)
                {
                    return character;
                }
            }
            return Encoding.Default.GetString(Encoding.GetEncoding(28591).GetBytes(character));
        }
    }
}
