/*
 * Turns a license key into another string over the same alphabet and back again. Encryption
 * upper-cases the input, swaps each character through a fixed table, then reorders the first
 * sixteen results; decryption applies the reverse table and then the reverse ordering. The table
 * works on one character at a time and the reordering only moves positions, so the two steps can
 * run in either order. As a result, DecryptKey undoes EncryptKey for any key of sixteen letters
 * and digits.
 */
using System;

namespace eProjectLib.LIC
{
    public class EncDec
    {

        #region EncDec
        /// <summary>
        /// Upper-casing first makes lower-case letters encode like capitals. The key needs at least
        /// sixteen characters, because EChangeMe indexes up to 15 and throws
        /// IndexOutOfRangeException on shorter input. Characters after the sixteenth are dropped,
        /// so the result is always exactly sixteen characters long.
        /// </summary>
        public string EncryptKey(string Key)
        {
            Key = Key.ToUpper();
            string EK = "";
            foreach (char C in Key)
            {
                // Characters outside A–Z and 0–9 come out as '@', which DecryptKey cannot turn
                // back into the original character.
                EK += EReplace(C).ToString();
             
            }
            return EChangeMe(EK);
        }

        /// <summary>
        /// Builds the output one position at a time from a fixed list of source indexes: position 0
        /// takes index 12, position 1 takes index 7, and so on. Every index from 0 to 15 appears
        /// exactly once, so no character is lost or repeated.
        /// </summary>
        private string EChangeMe(string Key)
        {
            string sa = "";
            sa += Key[12].ToString();
            sa += Key[7].ToString();
            sa += Key[1].ToString();
            sa += Key[13].ToString();
            sa += Key[2].ToString();
            sa += Key[9].ToString();
            sa += Key[14].ToString();
            sa += Key[6].ToString();
            sa += Key[15].ToString();
            sa += Key[10].ToString();
            sa += Key[0].ToString();
            sa += Key[4].ToString();
            sa += Key[3].ToString();
            sa += Key[8].ToString();
            sa += Key[5].ToString();
            sa += Key[11].ToString();
            return sa;
        }

        /// <summary>
        /// One-to-one table over the 36 upper-case letters and digits: every output is also a
        /// letter or digit, and no two inputs share an output. DReplace depends on this to reverse
        /// the mapping case by case.
        /// </summary>
        private char EReplace(char c)
        {
            switch (c)
            {
                case 'A': return 'D';
                case 'B': return '6';
                case 'C': return 'C';
                case 'D': return '0';
                case 'E': return 'P';
                case 'F': return 'B';
                case 'G': return '5';
                case 'H': return 'Q';
                case 'I': return 'E';
                case 'J': return '8';
                case 'K': return 'Z';
                case 'L': return '3';
                case 'M': return 'G';
                case 'N': return '9';
                case 'O': return 'A';
                case 'P': return '4';
                case 'Q': return 'I';
                case 'R': return 'H';
                case 'S': return '7';
                case 'T': return 'T';
                case 'U': return 'R';
                case 'V': return 'U';
                case 'W': return 'M';
                case 'X': return '1';
                case 'Y': return 'F';
                case 'Z': return 'N';
                case '1': return 'O';
                case '2': return 'L';
                case '3': return 'J';
                case '4': return 'Y';
                case '5': return 'S';
                case '6': return 'W';
                case '7': return 'K';
                case '8': return 'X';
                case '9': return 'V';
                case '0': return '2';
                default : return '@';
            }

        }

        /// <summary>
        /// Reverses EChangeMe's ordering. For example, EChangeMe moves index 0 to position 10, and
        /// this method reads position 10 back into position 0. Running one after the other returns
        /// the sixteen characters in their first order.
        /// </summary>
        private string DChangeMe(string Key)
        {
            string sa = "";
            sa += Key[10].ToString();
            sa += Key[2].ToString();
            sa += Key[4].ToString();
            sa += Key[12].ToString();
            sa += Key[11].ToString();
            sa += Key[14].ToString();
            sa += Key[7].ToString();
            sa += Key[1].ToString();
            sa += Key[13].ToString();
            sa += Key[5].ToString();
            sa += Key[9].ToString();
            sa += Key[15].ToString();
            sa += Key[0].ToString();
            sa += Key[3].ToString();
            sa += Key[6].ToString();
            sa += Key[8].ToString();
            return sa;
        }

        /// <summary>
        /// Has the same sixteen-character precondition as EncryptKey. CheakLic reads fixed offsets
        /// from this result, so its length is always sixteen.
        /// </summary>
        public string DecryptKey(string Key)
        {
            Key = Key.ToUpper();
            string DK = "";
            foreach (char C in Key)
            { 
                DK += DReplace(C).ToString();
            }
             DK= DChangeMe(DK);
            return DK;
        }

        /// <summary>
        /// Each case reverses one EReplace case. '@' and any other character that EReplace never
        /// produces fall to the default and stay '@'.
        /// </summary>
        private char DReplace(char c)
        {
            switch (c)
            {
                case 'D': return 'A';
                case '6': return 'B';
                case 'C': return 'C';
                case '0': return 'D';
                case 'P': return 'E';
                case 'B': return 'F';
                case '5': return 'G';
                case 'Q': return 'H';
                case 'E': return 'I';
                case '8': return 'J';
                case 'Z': return 'K';
                case '3': return 'L';
                case 'G': return 'M';
                case '9': return 'N';
                case 'A': return 'O';
                case '4': return 'P';
                case 'I': return 'Q';
                case 'H': return 'R';
                case '7': return 'S';
                case 'T': return 'T';
                case 'R': return 'U';
                case 'U': return 'V';
                case 'M': return 'W';
                case '1': return 'X';
                case 'F': return 'Y';
                case 'N': return 'Z';
                case 'O': return '1';
                case 'L': return '2';
                case 'J': return '3';
                case 'Y': return '4';
                case 'S': return '5';
                case 'W': return '6';
                case 'K': return '7';
                case 'X': return '8';
                case 'V': return '9';
                case '2': return '0';
                default: return '@';
            }

        }
        #endregion
    }
}
