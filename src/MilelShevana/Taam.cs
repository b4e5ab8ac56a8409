/*
 * Decides whether a pointed Hebrew word is milel (stressed on the next-to-last syllable), places
 * cantillation marks and meteg, checks a chosen mark, and classifies a sheva or a qamats. IsMilel
 * applies vowel-pattern and suffix rules to the word with its marks removed. InsertTaam and
 * InsertMeteg take a milel flag and insert marks by counting vowels back from the word's end.
 * IsValidTaam checks a mark against the text around a cursor with TaamInPreviousWord and
 * IsTaamInFirstIsur. IsShevaNaInTaamedWord and IsQamasQatanInTaamedWord read marks already in the
 * word, and every Taam member is static.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MilelShevana
{
    /// <summary>
    /// Result of IsValidTaam: when Valid is false ErrorText holds the message, and when Valid is
    /// true ErrorText is left null.
    /// </summary>
    public class ValidateResult
    {
        public bool Valid { get; set; }

        public string ErrorText { get; set; }
    }

    class Taam
    {
        #region constants

        public static char Meteg = 'ֽ';
        public static char Gag = 'ֿ';

        public static char Pashta = '\u0599';
        public static char Mahpach = '\u05A4';
        public static char Kadma = '\u05A8';
        public static char Munah = '\u05A3';
        public static char Qaton = '֔';
        public static char Gadol = '֕';
        public static char Mercha = '֥';
        public static char Tippecha = '\u0596';
        public static char Etnahta = '֑';
        public static char Pazer = '֡';
        public static char TelishaQetanna = '\u05A9';
        public static char TelishaGedola = '\u05A0';
        public static char Azla = '֜';
        /// <summary>
        /// Pasek is the ASCII vertical bar, so IsTaam also reports a '|' typed in the text as a
        /// taam.
        /// </summary>
        public static char Pasek = '|';
        public static char Revia = '\u0597';
        public static char Darga = '\u05A7';
        public static char Tevir = '֛';
        public static char Yetiv = '֚';
        public static char Zarqa = '֘';
        public static char Segol = '֒';
        public static char SofPasuk = '\u05BD';
        public static char Gershayim = '\u059E';

        #endregion

        public enum ShevaNaAnswer { Yes, No, NotSure };

        public static bool IsMilel(string pWord)
        {
            // Teamim are removed first so the scan below sees only pointing; later rules that read
            // pWord work on this stripped form too.
            pWord = Dot.WithoutTeamim(pWord);

            // get only consonants and vowels
            string lWord = "";
            for (int b = 0; b < pWord.Length; b++)
                if (Dot.IsOt(pWord[b]) || Dot.IsTenua(pWord, b))
                    lWord += pWord[b].ToString();

            // With fewer than four kept characters the word is reported as not milel before any
            // rule runs.
            if (lWord.Length < 4)
                return false;

            // get last dot (the one on which the taam is)
            char teva = ' ';
            // teva receives the last nikkud in lWord and lastTenuaKalah the nikkud before it;
            // lindex and lindex2 hold their positions.
            char lastTenuaKalah = ' ';
            int lindex=0;
            int lindex2 = 0;
            // The first nikkud found from the end sets teva and the inner loop searches further
            // back for the previous one. With fewer than two nikkud, lastTenuaKalah stays a space
            // and the method returns false.
            for (int b = lWord.Length - 1; b >= 0; b-- )
            {
                if (Dot.IsNikkud(lWord[b]))
                {
                    teva = lWord[b];
                    lindex = b;
                    for (int b2 = b-1; b2 >= 0; b2--)
                    {
                        if (Dot.IsNikkud(lWord[b2]))
                        {
                            lastTenuaKalah = lWord[b2];
                            lindex2 = b2;
                            break;
                        }
                    }
                }
                if (lastTenuaKalah != ' ')
                    break;
            }
            if (lastTenuaKalah == ' ')
                return false;

            // This suffix is tested before every rule that returns true, so a word ending in it is
            // never milel.
            if (lWord.EndsWith("כֶם"))
                return false;

            // Patah on both of the last two vowels with a throaty letter before the last is milel,
            // unless the earlier vowel follows alef, the later one follows het, and the word ends
            // in one of the three listed letters.
            if (teva == Dot.Patah && lastTenuaKalah == Dot.Patah && Dot.IsThroaty(lWord[lindex-1])
              && !((lWord[lindex2 - 1] == 'א' && lWord[lindex - 1] == 'ח') && "רדת".Contains(lWord.Last()))
              )
                return true;

            if (lWord.Last()==Dot.Patah && Dot.IsThroaty(lWord[lWord.Length - 2]))
                return true;

            bool rule2 = (lastTenuaKalah == Dot.Segol || lastTenuaKalah == Dot.Holam || lastTenuaKalah == Dot.Sere)
              && teva == Dot.Patah
              && Dot.IsThroaty(lWord[lindex + 1])
              && !Dot.IsThroaty(lWord[lindex - 1]);

            if (rule2)
                return true;

            // Segol, holam or sere before a final segol is milel when the next character is not
            // one of the three listed letters and the letter before the segol is not throaty. A
            // throaty letter is still allowed when the four characters from lindex-2 match the
            // fixed segol sequence and lindex-3 is one of two listed letters. The length test
            // short-circuits first, so lindex+1 is read only when it exists.
            bool rule4=(lastTenuaKalah == Dot.Segol || lastTenuaKalah == Dot.Holam || lastTenuaKalah == Dot.Sere)
              && teva == Dot.Segol
              && (lWord.Length <= lindex + 1 || !"החע".Contains(lWord[lindex + 1]))
              && (!Dot.IsThroaty(lWord[lindex - 1])
                || (lWord.Substring(lindex - 2, 4) == Dot.Segol + "חֶם" && "לר".Contains(lWord[lindex - 3])))
              ;

            if (rule4)
                return true;

            bool rule7 = lastTenuaKalah == Dot.Kamas && teva == Dot.Segol &&
                !Dot.IsThroaty(lWord[lindex + 1]) &&
                !Dot.IsThroaty(lWord[lindex - 1]);

            if (rule7)
                return true;

            // Holam before a final vav with shuruk is milel unless the fifth character from the
            // end is a vav.
            if ((lastTenuaKalah == Dot.Holam && lWord.EndsWith("וּ"))
              && !(lWord[lWord.Length - 5] == 'ו'))
                return true;

            // Patah or qamats before a hirik on a yod is milel, except for the two excluded
            // endings.
            if (((lastTenuaKalah == Dot.Patah || lastTenuaKalah == Dot.Kamas) && teva == Dot.Hirik && lWord[lindex - 1] == 'י' &&
              !lWord.EndsWith("חֳלָיִם")) && !lWord.EndsWith("חַיִים"))
                return true;

            if (lastTenuaKalah == Dot.Segol && lWord.EndsWith("ִי"))
                return true;

            // tzeire + hey in the end makes mila
            if (lWord.EndsWith("" + Dot.Sere + "הוּ"))
                return true;

            // segol + nun with dagesh
            if (pWord.EndsWith(Dot.Segol + "נּוּ") || pWord.EndsWith(Dot.Segol + "נָּה"))
                return true;

            // segol + nun + qamatz
            if (lWord.EndsWith("ֶינָה"))
                return true;

            // qamatz + nun + qibutz
            if (lWord.EndsWith("לָנוּ"))
                return true;

            if (lWord.EndsWith("ִינוּ") || lWord.EndsWith("ִיתִי") || lWord.EndsWith("ִיתָ"))
                return true;

            // segol, then final kaf with qamatz
            if (teva == Dot.Kamas && lastTenuaKalah == Dot.Segol && lWord[lWord.Length - 2] == 'ך')
                return true;

            if (lWord.EndsWith("ֵנוּ") || lWord.EndsWith("ֵינוּ"))
                return true;

            // The three whole words compared here share the ending but are excluded by exact
            // match.
            if (lWord.EndsWith("ָנוּ") && lWord != "פָנוּ" && lWord != "שָנוּ" && lWord != "עָנוּ")
                return true;

            // tav + qamatz + nun
            if (lWord.EndsWith("תָנוּ"))
                return true;

            if (lWord.EndsWith("וּנוּ"))
                return true;

            // Length above 6 makes index Length-6 valid. That index is the vowel on the letter
            // before the sheva's letter; for a seven-character word it reads lWord[1].
            if (lWord.EndsWith("ְנוּ") && lWord.Length > 6 && lWord[lWord.Length - 6] == Dot.Patah)
                return true;

            // Length-5 is likewise the vowel on the letter before the sheva's letter in this
            // three-character ending.
            if (lWord.EndsWith("ְתָ") && lWord[lWord.Length - 5] == Dot.Patah)
                return true;

            // two qamatzim, ends with hey
            if (teva == Dot.Kamas && lastTenuaKalah == Dot.Kamas && lWord.Last() == 'ה' && pWord[pWord.Length - 3] == Dot.Dagesh)
                return true;

            // Reading back from lindex2, the hirik and yod sit at lindex2 and lindex2+1 and a
            // sheva or hataf sits at lindex2-2. A patah, hirik or segol sits at lindex2-4 on a
            // letter at lindex2-5, which must be one of three listed letters. The length guard
            // keeps these reads inside longer words.
            if (lWord.Length > 9 && lWord.EndsWith("וּ") && lWord.Substring(lindex2, 2) == "ִי" &&
              (lWord[lindex2 - 2] == 'ְ' || lWord[lindex2 - 2] == 'ֱ' || lWord[lindex2 - 2] == 'ֲ') &&
              (lWord[lindex2 - 4] == Dot.Patah || lWord[lindex2 - 4] == Dot.Hirik || lWord[lindex2 - 4] == Dot.Segol) &&
              "יתה".Contains(lWord[lindex2 - 5]))
                return true;

            // suffix containing shuruk + final kaf + qammatz
            if (lWord.EndsWith("וּךָ"))
                return true;

            // These fixed endings are milel whatever the earlier vowel rules said.
            if (lWord.EndsWith("לַיְלָה") || lWord.EndsWith("לָיְלָה") ||
              lWord.EndsWith("אַרְצָה") || lWord.EndsWith("אָנוּ") || lWord.EndsWith("בָאוּ") ||
              lWord.EndsWith("חֵצִי") || lWord.EndsWith("אֵלוּ") || lWord.EndsWith("הֵנָה") ||
              lWord.EndsWith("מֵתוּ") || lWord.EndsWith("מֵתָה") || lWord.EndsWith("הָ"))
                return true;

            // Sere as the next-to-last vowel right after a dagesh is the final rule; a word
            // matching no rule is reported as not milel.
            if (lastTenuaKalah == Dot.Sere && lWord[lindex - 1] == Dot.Dagesh)
                return true;
            return false;
        }

        /// <summary>
        /// Keeps only nikkud, letters and the maqaf, dropping taam marks, spaces and anything else.
        /// </summary>
        private static string DeleteTeamim(string pWord)
        {
            string mOut = string.Empty;
            foreach (char lChar in pWord)
                if (Dot.IsNikkud(lChar) || Dot.IsOt(lChar)
                  || lChar == '־')
                    mOut += lChar.ToString();

            return mOut;
        }

        /// <summary>
        /// Returns the word with pTaam inserted. Where it goes depends on the mark's group and, for
        /// most marks, on the milel flag.
        /// </summary>
        public static string InsertTaam(string pWord, char pTaam, bool pIsMilel)
        {
            // These marks are written at the very end of the word whatever the stress.
            if (pTaam == Pashta || pTaam == Zarqa || pTaam == TelishaQetanna
              || pTaam == Segol || pTaam == Pasek)
            {
                pWord += pTaam.ToString();
                // For a milel word a second copy goes right after the second position, counting
                // back, that Dot.IsTenua accepts. For Pashta that second copy is Kadma instead.
                if (pIsMilel)
                {
                    int ltenuot = 0;
                    for (int b = pWord.Length - 1; b >= 0; b--)
                        if (Dot.IsTenua(pWord, b))
                        {
                            ltenuot++;
                            if (ltenuot == 2)
                            {
                                if (pTaam != Pashta)
                                    pWord = pWord.Insert(b + 1, pTaam.ToString());
                                else
                                    pWord = pWord.Insert(b + 1, Kadma.ToString());
                                break;
                            }
                        }
                }
            }
            else if (pTaam == TelishaGedola || pTaam == Yetiv)
            {
                // Telisha gedola and yetiv go just before the second letter, after the first
                // letter and its marks. A word with fewer than two letters comes back unchanged.
                int lot = 0;
                for (int b = 0; b < pWord.Length; b++)
                    if (Dot.IsOt(pWord[b]))
                    {
                        lot++;
                        if (lot == 2)
                        {
                            pWord = pWord.Insert(b, pTaam.ToString());
                            break;
                        }
                    }
            }
            else
            {
                // lsyl counts vowels back from the end: one for the last syllable, two when milel.
                int lsyl;
                if (pIsMilel)
                    lsyl = 2;
                else
                    lsyl = 1;

                // The loop stops at b = 1 because each test reads pWord[b-1].
                for (int b = pWord.Length - 1; b > 0; b--)
                {
                    // A holam or shuruk vav counts as a syllable, but the mark is placed before
                    // the vav rather than after the point.
                    if ((pWord[b] == Dot.Shuruk || pWord[b] == Dot.Holam) && (pWord[b - 1] == 'ו'))
                    {
                        lsyl--;
                        if (lsyl == 0)
                        {
                            pWord = pWord.Insert(b - 1, pTaam.ToString());
                            break;
                        }
                    }
                    else
                        if ((pWord[b] == 'י' && (pWord[b - 1] == Dot.Hirik || pWord[b - 1] == Dot.Sere))
                            || (pWord[b] == 'א' && (pWord[b - 1] == Dot.Kamas || pWord[b - 1] == Dot.Segol)))
                        continue;
                    else
                    if (Dot.IsTenua(pWord, b))
                    {
                        lsyl--;
                        if (lsyl == 0)
                        {
                            // Otherwise the mark goes right after the counted vowel; if too few
                            // vowels are found, nothing is inserted.
                            pWord = pWord.Insert(b + 1, pTaam.ToString());
                            break;
                        }
                    }
                }
            }
            return pWord;
        }

        /// <summary>
        /// Adds meteg to a word that already has a taam, walking back from the first mark found. If
        /// the word has no mark, mTaamLoc stays 0, the loop never runs, and the word is returned
        /// unchanged.
        /// </summary>
        private static string InsertMeteg(string pWord, bool pIsMilel)
        {
            int mTaamLoc = 0;
            bool mNeckarim = false;
            for (int i = 0; i < pWord.Length; i++)
            {
                if (IsTaam(pWord[i]))
                {
                    mTaamLoc = i;
                    if (pWord[i] == Zarqa || pWord[i] == Segol || pWord[i] == TelishaQetanna || pWord[i] == Pashta)
                        mNeckarim = true;
                    break;
                }
            }

            // Counting back from mTaamLoc-2, the second vowel reached gets a meteg. A postpositive
            // mark appended at the word's end in a non-milel word is not over the stressed vowel,
            // so one more vowel is skipped.
            int mNekudotToIgnore = 2;
            if (mNeckarim && !pIsMilel)
                mNekudotToIgnore++;

            // Scanning backward means an insert at i+1 or i-1 leaves every position still below
            // the insertion point at its old index.
            for (int i = mTaamLoc - 2; i > 0; i--)
            {
                if (Dot.IsTenua(pWord, i))
                {
                    mNekudotToIgnore--;
                    if (mNekudotToIgnore == 0)
                    {
                        // The syllable counts as closed when a dagesh is two places on, or a sheva
                        // two places on after patah, kubbus, hirik or segol. A maqaf two places on
                        // also closes it, unless the vowel is in one of the three listed vowel
                        // pairs or the next letter is alef or he.
                        bool mHaserBefore;
                        if (pWord[i + 2] == Dot.Dagesh)
                            mHaserBefore=true;
                        else if (i<pWord.Length - 2 && pWord[i+2] == '־' && !(pWord.Substring(i,2)=="ִי")
                          && !(pWord.Substring(i, 2) == "וֹ") && !(pWord.Substring(i, 2) == "וּ")
                          && pWord[i + 1] != 'א' && pWord[i + 1] != 'ה')
                            mHaserBefore=true;
                        else
                        {
                            mHaserBefore=pWord[i + 2]==Dot.Sheva && (pWord[i] == Dot.Patah || pWord[i]==Dot.Kubbus || pWord[i]==Dot.Hirik || pWord[i]==Dot.Segol);
                        }

                        // An open syllable gets a meteg unless it is a dagesh at index 1. Holam
                        // and shuruk vav take it before the vav.
                        if (!mHaserBefore
                            && !(i == 1 && pWord[i] == Dot.Dagesh))
                        {
                            if ((pWord[i] == Dot.Shuruk || pWord[i] == Dot.Holam) && pWord[i - 1] == 'ו')
                                pWord = pWord.Insert(i - 1, Meteg.ToString());
                            else
                                pWord = pWord.Insert(i + 1, Meteg.ToString());

                            // After a meteg the next one is two vowels further back; after a
                            // closed syllable the very next vowel is a candidate.
                            mNekudotToIgnore = 2;
                        }
                        else
                            mNekudotToIgnore = 1;
                    }
                }
                else
                {
                    // A sheva or hataf makes the next vowel back a candidate.
                    if (pWord[i]==Dot.Sheva || pWord[i]==Dot.HtfSegol || pWord[i]==Dot.HtfPatah || pWord[i]==Dot.HtfKamas)
                    {
                        mNekudotToIgnore = 1;
                        continue;
                    }
                }
            }
            return pWord;
        }

        public static bool IsTaam(char pChar)
        {
            // Builds the set on every call: every constant except Gag and SofPasuk, plus Meteg and
            // one more literal mark. Because Meteg is included, a word with only a meteg counts as
            // taamed.
            return (Mahpach + "" + Kadma + "" + Munah + "" + Qaton + "" + Gadol + "" + Mercha + "" + Darga +
              "" + Tevir + "" + Pazer + "" + Revia + "" + Etnahta + "" + Tippecha + "" + Azla + "" + Gershayim +
              "" + Pashta + "" + TelishaQetanna + "" + Zarqa + "" + Segol + "" + Pasek + "" + TelishaGedola +
              "" + Yetiv + "" + Meteg + "" + "֮").Contains(pChar);
        }

        public static bool IsTaamedWord(string pWord)
        {
            foreach (char mChar in pWord)
                if (IsTaam(mChar))
                    return true;
            return false;
        }

        /// <summary>
        /// Checks run in order and the first that fails sets the message. Gershayim fails in a
        /// milel word. Azla fails in a non-milel word unless the previous taam is Kadma. Yetiv
        /// fails unless IsTaamInFirstIsur accepts the word; every other mark is valid.
        /// </summary>
        internal static ValidateResult IsValidTaam(char pTaam, string pText, int pCursorLocation,
          bool pIsMilel)
        {
            ValidateResult mOut = new ValidateResult();
            if (pIsMilel && pTaam == Taam.Gershayim)
            {
                mOut.Valid = false;
                mOut.ErrorText = "גרשיים חייב להיות במילה שהיא מלרע. בחר באזלא (גרש).";
            }
            else if (!pIsMilel
              && pTaam == Taam.Azla
              && TaamInPreviousWord(pText, pCursorLocation) != Taam.Kadma)
            {
                mOut.Valid = false;
                mOut.ErrorText = "אזלא (גרש) חייב להיות במילה שהיא מלעיל או שיש לפניה קדמא. בחר בגרשיים.";
            }
            else if (pTaam == Taam.Yetiv
              && !IsTaamInFirstIsur(pText, pCursorLocation, pIsMilel))
            {
                mOut.Valid = false;
                mOut.ErrorText = "יתיב חייב להיות במילה שההטעמה היא בעיצור הראשון שבה. בחר בפשטא.";
            }
            else mOut.Valid = true;

            return mOut;
        }

        /// <summary>
        /// Steps back from pIndex, clamped to the last index, to a space or newline, then on to the
        /// nearest taam, which can belong to an earlier word. It stops at index 0 and returns that
        /// character if no taam was met. For "ab cd" with pIndex 4 it stops on the space at 2,
        /// steps down to 0 and returns 'a'.
        /// </summary>
        private static char TaamInPreviousWord(string pText, int pIndex)
        {
            int lStart = Math.Min(pIndex, pText.Length - 1);
            while (lStart > 0 && pText[lStart] != ' ' && pText[lStart] != '\n')
                lStart--;

            while (lStart > 0 && !Taam.IsTaam(pText[lStart]))
                lStart--;

            return pText[lStart];
        }

        /// <summary>
        /// Rebuilds the word around the cursor, bounded by spaces or newlines, from both sides. It
        /// accepts at most two vowels, two only when milel, and no sheva or hataf before the first
        /// vowel. A word with no vowel is accepted.
        /// </summary>
        private static bool IsTaamInFirstIsur(string pText, int pCursorLocation, bool pIsMilel)
        {
            string mWord = string.Empty;
            for (int i = pCursorLocation; i < pText.Length && pText[i] != ' ' && pText[i] != '\n'; i++)
                mWord += pText[i].ToString();
            for (int i = pCursorLocation - 1; i >= 0 && pText[i] != ' ' && pText[i] != '\n'; i--)
                mWord = pText[i] + mWord;

            int mNumDots = 0;
            for (int i = 0; i < mWord.Length; i++)
                if (Dot.IsTenua(mWord, i))
                    mNumDots++;
            if (mNumDots > 2)
                return false;

            if (mNumDots == 2 && !pIsMilel)
                return false;

            for (int i = 0; i < mWord.Length; i++)
            {
                if (Dot.IsTenua(mWord, i))
                    break;
                else
                {
                    if (mWord[i] == Dot.Sheva || mWord[i] == Dot.HtfSegol || mWord[i] == Dot.HtfPatah || mWord[i] == Dot.HtfKamas)
                        return false;
                }
            }

            return true;
        }

        public static ShevaNaAnswer IsShevaNaInTaamedWord(string Teva, int pShevaLoc)
        {
            if (Teva.Length <= pShevaLoc + 1 || Teva[pShevaLoc] != Dot.Sheva)
                return ShevaNaAnswer.No; // not a sheva, or last char of the word

            int mSylLoc; // the number of syllables that preceed the sheva
            // mSylLoc is used below as the sheva's index in mWord, so mWord[mSylLoc-1] is just
            // before it and mWord[mSylLoc+1] just after.
            string mWord = Dot.GetNetoWord(Teva, pShevaLoc, out mSylLoc);

            // A sheva at index 1 sits under the first letter, and a maqaf two places back means
            // its letter starts a word after the maqaf; both give na.
            if (mSylLoc == 1
              || mSylLoc > 1 && mWord[mSylLoc - 2] == '־')
                return ShevaNaAnswer.Yes;

            // A sheva two places back means two shevas in a row, and from index 5 on the second is
            // taken as na.
            if (mSylLoc >= 5 && mWord[mSylLoc - 2] == Dot.Sheva)
                return ShevaNaAnswer.Yes;


            // c'niah - closed syllable before open by sheva
            if (mSylLoc > 2 && mWord[mSylLoc - 1] != 'ך' && Dot.IsTenua(mWord, mSylLoc - 2)
              && Dot.IsTenuaGedola(mWord, mSylLoc - 2)
              && !((mWord.Last() == 'א') && mSylLoc == mWord.Length - 2)
              && !(mSylLoc < mWord.Length - 2 && (mWord[mSylLoc + 2] == Dot.Sheva
              || (mWord[mSylLoc + 2] == Dot.Dagesh && mWord[mSylLoc + 3] == Dot.Sheva))))
            {
                // check if closed syllable has taam on itself
                int mClosedTaamLoc = pShevaLoc - 2;
                // The closed syllable's mark is looked for two characters before the sheva in
                // Teva, stepping back once over ש and twice over a shuruk vav.
                if (Teva[mClosedTaamLoc] == 'ש')
                    mClosedTaamLoc--;
                else if (Teva[mClosedTaamLoc] == Dot.Shuruk && Teva[mClosedTaamLoc - 1] == 'ו')
                    mClosedTaamLoc -= 2;

                // A real taam there with no taam later in the word means the stress closes that
                // syllable, giving No; a later taam gives Yes.
                if (IsTaam(Teva[mClosedTaamLoc]) && Teva[mClosedTaamLoc] != Taam.Meteg)
                {
                    if (!IsTaamedWord(Teva.Substring(mClosedTaamLoc + 1)))
                        return ShevaNaAnswer.No;
                    else return ShevaNaAnswer.Yes;
                }
                else if (Teva[mClosedTaamLoc] == Taam.Meteg)
                {
                    // A meteg there gives No only when no taam follows and the listed mark does
                    // not appear before it.
                    if (!IsTaamedWord(Teva.Substring(mClosedTaamLoc + 1))
                      && !(Teva.Substring(0, mClosedTaamLoc - 1).Contains('֭')))
                        return ShevaNaAnswer.No;

                    return ShevaNaAnswer.Yes;
                }
                else
                {
                    // With no mark on the syllable, a qamats before the letter gives No and
                    // anything else gives Yes.
                    if (mWord[mSylLoc - 2] == 'ָ')
                        return ShevaNaAnswer.No;

                    return ShevaNaAnswer.Yes;
                }
            }

            else if (mWord.Substring(0, 2) == "שֶ" && mSylLoc == 3
              && Dot.IsAntiDagesh(mWord[mSylLoc - 1]))
                return ShevaNaAnswer.Yes;
            else if (mSylLoc != 0 && mWord[mSylLoc - 1] == Dot.Dagesh && mSylLoc != mWord.Length - 1)
                return ShevaNaAnswer.Yes;


            // The same letter on both sides of the sheva gives Yes.
            if (mSylLoc < mWord.Length - 1 && mWord[mSylLoc - 1] == mWord[mSylLoc + 1])
                return ShevaNaAnswer.Yes;

            return ShevaNaAnswer.No;
        }

        /// <summary>
        /// Decides whether the qamats at pIndex is qatan from the characters after it: a close
        /// maqaf, a following sheva or dagesh, or the word ending right after its next letter.
        /// </summary>
        public static bool IsQamasQatanInTaamedWord(string pWord, int pIndex)
        {
            // if the last char is a space, ignore it
            if (pWord.Last()==' ')
                pWord = pWord.Remove(pWord.Length - 1);

            // if there is a makaf right after the syllable - qamatz is always Qatan

            int lmaqafIndex = pWord.IndexOf('־', pIndex);
            
            // IndexOf gives -1 when there is no maqaf, which can never equal pIndex+2 or pIndex+3.
            // With a ש after the qamats the maqaf may be one place further on. Alef or he after
            // the qamats and one whole word are excluded.
            if (((lmaqafIndex == pIndex + 2 || (lmaqafIndex == pIndex + 3 && pWord[pIndex + 1] == 'ש'))
              && (pWord[pIndex+1]!='ה' && pWord[pIndex+1]!='א')
              && Dot.WithoutDots(pWord.Substring(0, lmaqafIndex))!="משגב"))
                return true; //Qatan

            // Applies only when no taam follows the qamats directly, a postpositive mark does not
            // end a word of length pIndex+3, and the next letter is not he or alef and passes
            // Dot.IsPartOfMillaNew.
            if (!(Taam.IsTaam(pWord[pIndex + 1]) ||
              (pWord.Length == pIndex + 3 &&
              ("" + Pashta + Zarqa + Segol + TelishaQetanna).Contains(pWord.Last()))) &&
              !(pWord[pIndex + 1] == 'ה' || pWord[pIndex + 1] == 'א')
              && Dot.IsPartOfMillaNew(pWord[pIndex + 1]))
            {
                // Qatan when the word ends after the next letter, or a dagesh or sheva follows it,
                // with a shin's sheva allowed one place further on. It is also qatan when a word
                // of length pIndex+3 ends in a taam.
                if (pWord.Length == pIndex + 2 || pWord[pIndex + 2] == Dot.Dagesh
                    || pWord[pIndex + 2] == Dot.Sheva || (pWord[pIndex + 1] == 'ש' && pWord[pIndex + 3] == Dot.Sheva)
                  || (Taam.IsTaam(pWord.Last()) && pWord.Length == pIndex + 3))
                    return true; // Qatan
                else return false;
            }

            return false;
        }
    }
}
