/*
 * Classifies and rewrites pointed Hebrew text. Character constants name the vowel points, and
 * small membership tests sort characters into letters, points and letter groups. Most routines
 * separate letters from points through IsOt and IsNikkud, then compare, count or rebuild strings.
 * DotPrefixOld passes to DotSegolitPrefix, which relies on NumOfHavarot and IsWordSegolit, and
 * CutPrefix takes prefix letters off again. Vowel analysis first cleans a word with GetNetoWord;
 * IsQamasQatan then calls IsTenuaGedola and IsShevaNa, and IsShevaNa calls IsTenuaGedola, all on
 * that cleaned form. No field changes at run time, so calls need no set order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MilelShevana
{
    /// <summary>
    /// Every member is const or static. WithoutDots and NumOfHavarot are extension methods, which
    /// C# allows only inside a static class.
    /// </summary>
    static class Dot
    {
        /// <summary>
        /// Points are compared one char at a time, so each constant must be the single combining
        /// mark exactly as it follows its letter in the input strings.
        /// </summary>
        public const char Patah = 'ַ';
        public const char Sheva = 'ְ';
        public const char HtfSegol = 'ֱ';
        public const char HtfPatah = 'ֲ';
        public const char HtfKamas = 'ֳ';
        public const char Hirik = 'ִ';
        /// <summary>
        /// The F strings hold a letter and its point in text order: FHirik is hirik then yod, while
        /// FHolam and FShuruk are vav then its mark. They are used with Substring, EndsWith and
        /// Insert.
        /// </summary>
        public const String FHirik = "ִי";
        public const char Sere = 'ֵ';
        public const char Segol = 'ֶ';
        public const char Kamas = 'ָ';
        public const char LeftShin = 'ׂ';
        public const char RightShin = 'ׁ';
        public const char Holam = 'ֹ';
        public const String FHolam = "וֹ";
        public const char Dagesh = 'ּ';
        /// <summary>
        /// Shuruk is the same character as Dagesh, so code can tell them apart only by checking for
        /// a vav before it, as NumOfHavarot and IsTenua do.
        /// </summary>
        public const char Shuruk = 'ּ';
        public const String FShuruk = "וּ";
        public const char Kubbus = 'ֻ';
        /// <summary>
        /// IsOt accepts '^' as a letter, so it survives WithoutDots and counts as a letter in
        /// CutPrefix and IsShoresh.
        /// </summary>
        public const char DBLeftShin = '^';


        /// <summary>
        /// מדיח את כל הניקוד מהמילה
        /// </summary>
        /// <param name="DottedWord">מילה מנוקדת</param>
        /// <returns>המילה ללא הניקוד</returns>
        public static String WithoutDots(this String DottedWord)
        {
            // Keeps only characters that IsOt accepts, so points, cantillation, maqaf and spaces
            // all drop out: "שָׁלוֹם" gives "שלום", and empty input gives an empty string.
            String ReturnWord = "";
            foreach (char Letter in DottedWord)
            {
                if (IsOt(Letter))
                    ReturnWord += Letter.ToString();
            }
            return ReturnWord;
        }

        /// <summary>
        /// מדיח את כל הטעמים מהמילה
        /// </summary>
        /// <param name="DottedMutamWord">מילה מנוקדת</param>
        /// <returns>המילה ללא הטעמים</returns>
        public static String WithoutTeamim(String DottedMutamWord)
        {
            String ReturnWord = "";
            foreach (char Letter in DottedMutamWord)
            {
                // Letters and IsNikkud points pass, so shin dots and dagesh stay, and any mark
                // outside that set is dropped.
                if (IsOt(Letter) || IsNikkud(Letter))
                    ReturnWord += Letter.ToString();
            }
            return ReturnWord;
        }


        /// <summary>
        /// מתמודד עם ניקוד התחלה 
        /// </summary>
        /// <param name="PPrefix">אות ההתחלה כגון: ו,ל וכו</param>
        /// <param name="PWord">המילה הבאה אחרי אות ההתחלה</param>
        /// <returns>אות ההתחלה מנוקדת יחד עם המילה או **ניקוד כפול באם יש צורך</returns>
        public static List<String> DotPrefixOld(char PPrefix, string PWord)
        {
            List<String> ReturnList = new List<string>();


            // A word under two characters has no vowel to inspect, so the prefix always takes
            // sheva here.
            if (PWord.Length < 2)
                ReturnList.Add(PPrefix.ToString() + Sheva + PWord);
            else
            {
                char FirstLetter = PWord[0];
                char SecondLetter = PWord[1];

                String FPrefix = PPrefix.ToString();
                // The first vowel may sit behind a shin dot or dagesh on the first letter, or
                // behind two such marks, so the lookup moves to index 2 or 3. The word must be
                // long enough to reach that index.
                if (SecondLetter == RightShin || SecondLetter == LeftShin || SecondLetter == Dagesh)
                {
                    if (PWord[2] == RightShin || PWord[2] == LeftShin || PWord[2] == Dagesh)
                        SecondLetter = PWord[3];
                    else
                        SecondLetter = PWord[2];
                }


                // The prefix vowel follows the word's first vowel: a hataf gives its full vowel, a
                // sheva gives hirik, and anything else gives sheva. Example: 'ל' with "חֲלוֹם"
                // finds hataf patah and yields "לַחֲלוֹם".
                switch (SecondLetter)
                {
                    case HtfSegol:
                        FPrefix += Segol;
                        break;
                    case HtfPatah:
                        FPrefix += Patah;
                        break;
                    case HtfKamas:
                        FPrefix += Kamas;
                        break;
                    case Sheva:
                        FPrefix += Hirik;
                        // When the first letter is yod, the sheva at index 1 is removed;
                        // Substring(2) drops exactly that one character. CutPrefix puts a sheva
                        // back on a bare leading yod.
                        if (FirstLetter == 'י')
                            PWord = PWord[0].ToString() + PWord.Substring(2);//הורדת השווא
                        break;
                    default:
                        FPrefix += Sheva;
                        break;
                }

                FPrefix += PWord;

                // The regular form is always the first entry. The kamas form from DotSegolitPrefix
                // follows it when that method returns one.
                ReturnList.Add(FPrefix);

                if (PPrefix != 'ד')
                    FPrefix = DotSegolitPrefix(PPrefix, PWord);


                if (FPrefix != null)
                    ReturnList.Add(FPrefix);

            }
            return ReturnList;
        }

        public static String DotSegolitPrefix(char PPrefix, string PWord)
        {
            // Null means there is no kamas variant; DotPrefixOld checks for null before adding.
            String ReturnStr = null;
            Int32 PrefixesLength = NumOfHavarot(PWord);
            // The kamas form applies in two cases. The first is one syllable whose first point is
            // not sheva, excluding a shin dot followed by sheva and a bare opening yod that has no
            // holam-vav or shuruk-vav after it. The second is two syllables in the IsWordSegolit
            // shape. Because && binds tighter than ||, it sets the grouping inside the negation.
            // Example: 'ל' with "כֵן" counts one syllable with sere at index 1 and no yod, so it
            // returns "לָכֵן".
            if (PrefixesLength == 1 && PWord[1] != Sheva && !((PWord[1] == RightShin || PWord[1] == LeftShin) && PWord[2] == Sheva || PWord[0] == 'י' && !IsNikkud(PWord[1]) && PWord.Substring(1, 2) != FShuruk && PWord.Substring(1, 2) != FHolam) || PrefixesLength == 2 && IsWordSegolit(PWord))
            {
                ReturnStr = PPrefix.ToString() + Kamas + PWord;
            }
            return ReturnStr;
        }

        public static Int32 NumOfHavarot(this String PWord)
        {//Note that תְּ shouldn't be counted
            // Counts points that carry a syllable. Shin dots and sheva never count, and dagesh
            // counts only right after a vav. "שָׁלוֹם" counts kamas and holam, giving 2; hataf
            // points count as well.
            Int32 ReturnNum = 0;
            for (Int32 i = 0; i < PWord.Length; i++)
            {
                if (IsNikkud(PWord[i]) && PWord[i] != RightShin && PWord[i] != LeftShin && PWord[i] != Sheva && (PWord[i] != Dagesh || PWord[i - 1] == 'ו'))
                    ReturnNum++;
            }
            return ReturnNum;
        }

        public static String CutPrefix(String PWord, Decimal PrefixesNum)
        {
            // OtCounter counts the letters seen. The loop stops just after letter number
            // PrefixesNum + 1, so i - 1 is the index of the first letter after the prefixes. For
            // PrefixesNum 1 and "וְהַבַּיִת", the loop passes ו, stops after ה, and leaves
            // "הַבַּיִת".
            Int32 OtCounter = 0;
            Int32 i = 0;
            while (OtCounter <= PrefixesNum)
            {
                if (Dot.IsOt(PWord[i]))
                    OtCounter++;
                i++;
            }
            String ReturnWord = PWord.Substring(i - 1);
            // Scans only the marks on the new first letter and stops at the next letter. It
            // deletes the first dagesh it finds, in whatever position among those marks, so
            // "בֵּית" becomes "בֵית".
            for (int j = 1; j < ReturnWord.Length; j++)
            {
                if (IsOt(ReturnWord[j]))
                    break;
                if (ReturnWord[j] == Dagesh)//ניקוד כפול טיפול
                {
                    ReturnWord = ReturnWord.Remove(j, 1);
                    break;
                }
            }
            // A bare yod at the start, with no point next and no holam-vav or shuruk-vav after it,
            // gets a sheva inserted after it. Each length test guards the index it protects, so a
            // lone "י" also gets the sheva.
            if (ReturnWord[0] == 'י' && ((ReturnWord.Length <= 1 || !IsNikkud(ReturnWord[1])) && (ReturnWord.Length <= 2 || !(ReturnWord.Substring(1, 2) == FHolam) && !(ReturnWord.Substring(1, 2) == FShuruk))))
                ReturnWord = "יְ" + ReturnWord.Substring(1);

            return ReturnWord;
        }

        //
        //פעולות המרה של אותיות מנצפ"ך
        //
        /// <summary>
        /// מחזירה את הצורה הסופית של אות מנצפ"ך
        /// </summary>
        /// <param name="Letter">אות</param>
        /// <returns>האות הסופית או '\0' אם אין כזו</returns>
        public static Char GetMansefachSofit(Char Letter)
        {
            // Returns '\0' instead of throwing for letters without a final form, so callers can
            // test for '\0'.
            switch (Letter)
            {
                case 'כ':
                    return 'ך';
                case 'מ':
                    return 'ם';
                case 'נ':
                    return 'ן';
                case 'פ':
                    return 'ף';
                case 'צ':
                    return 'ץ';
                default:
                    return '\0';
            }
        }

        /// <summary>
        /// The inverse of GetMansefachSofit, with the same '\0' result for other letters.
        /// </summary>
        public static Char GetMansefachKefufa(Char Letter)
        {
            switch (Letter)
            {
                case 'ך':
                    return 'כ';
                case 'ם':
                    return 'מ';
                case 'ן':
                    return 'נ';
                case 'ף':
                    return 'פ';
                case 'ץ':
                    return 'צ';
                default:
                    return '\0';
            }
        }

        /// <summary>
        /// מתרגמת מקש במקלדת אל תו הניקוד המתאים לו
        /// </summary>
        /// <param name="pKeyChar">המקש</param>
        /// <returns>ה-Char שמייצג את הניקוד</returns>
        public static Char NumberToDot(Char pKeyChar)
        {
            // Keys without a case come back unchanged, so the caller gets either a point or the
            // original key. The mapped keys are the digits, ';', '-', '=' and '\\'.
            Char charToReturn = pKeyChar;//ברירת מחדל
            switch (pKeyChar)
            {
                case ';':
                    charToReturn = 'ְ';//שוה
                    break;
                case '1':
                    charToReturn = 'ֱ';//חטף סגול
                    break;
                case '2':
                    charToReturn = 'ֲ';//חטף פתח
                    break;
                case '3':
                    charToReturn = 'ֳ';//חטף קמץ
                    break;
                case '4':
                    charToReturn = 'ִ';//חירק
                    break;
                case '5':
                    charToReturn = 'ֵ';//צירה
                    break;
                case '6':
                    charToReturn = 'ֶ';//סגול
                    break;
                case '7':
                    charToReturn = 'ַ';//פתח
                    break;
                case '8':
                    charToReturn = 'ָ';//קמץ
                    break;
                case '9':
                    charToReturn = 'ׂ';//ש' שמאלית
                    break;
                case '0':
                    charToReturn = 'ׁ';//ש' ימנית
                    break;
                case '-':
                    charToReturn = 'ֹ';//חולם
                    break;
                case '=':
                    charToReturn = 'ּ';//דגש
                    break;
                case '\\':
                    charToReturn = 'ֻ';//קובוץ
                    break;
            }
            return charToReturn;
        }

        //
        //פעולות ללא חוקי דקדוק
        //

        /// <summary>
        /// מחזירה את מיקום האות במילה המנוקדת לפי מיקומה במילה שאינה מנוקדת
        /// </summary>
        /// <param name="pNotDotted">המילה ללא ניקוד</param>
        /// <param name="pDotted">המילה המנוקדת</param>
        /// <param name="pPosition">מיקום האות במילה ללא ניקוד</param>
        /// <returns>המיקום במילה המנוקדת</returns>
        public static int IndexInDottedWord(String pNotDotted, String pDotted, int pPosition)
        {
            // Maps an index in the bare word to an index in the pointed word. For each letter up
            // to pPosition, it steps one character and then scans forward to the next matching
            // letter. Position 0 returns 0. Example: "שלום" with "שָׁלוֹם" at position 2 reaches ל
            // at 3, then ו at 4, and returns 4.
            int iPosition = 0;
            // If neither spelling case holds, iPosition stays 0 and 0 is returned.
            if (WithoutDots(pDotted) == pNotDotted)//מקרה הרגיל
            {
                for (int i = 1; i <= pPosition; i++)
                {
                    iPosition++;
                    while ((iPosition < pDotted.Length) && (pDotted[iPosition] != pNotDotted[i]))
                        iPosition++;
                }
            }
            else if (WithoutDots(pDotted).Length + 1 <= pNotDotted.Length) //מקרה בו מדובר בכתיב חסר
            {
                for (int i = 1; i <= pPosition; i++)
                {
                    iPosition++;
                    while ((iPosition < pDotted.Length) && ((pDotted[iPosition] != pNotDotted[i]) && ((pDotted[iPosition] != Hirik || pNotDotted[i] != 'י') && (pDotted[iPosition] != Kubbus || pNotDotted[i] != 'ו')))) //  חיריק במקום י' או קובוץ במקום ו'
                        iPosition++;
                    // Running off the end means the letter never appeared, and -1 tells
                    // IsHaserEqual that the match failed.
                    if (iPosition == pDotted.Length)
                    {
                        iPosition = -1;
                        break;
                    }
                }
            }
            return iPosition;
        }
        #region private static bool IsWordSegolit(string Word)
        /// <summary>
        /// בודק האם המילה היא מילה סגולית
        /// </summary>
        private static bool IsWordSegolit(String Word)
        {
            // Shin dots and sheva are removed first, so the tested pattern is a five-character
            // string with vowels at indexes 1 and 3.
            String SegolitWord = "";
            foreach (char ch in Word)
            {
                if (ch != LeftShin && ch != RightShin && ch != Sheva)
                    SegolitWord += ch.ToString();
            }
            // Index 1 must be holam, segol, sere or kamas, or patah before a throaty letter. Index
            // 3 must be segol, except when the last letter is ה in a word other than "הגה", or
            // patah beside a throaty letter. "מֶלֶךְ" reduces to "מֶלֶך" with segol at 1 and 3, so
            // it passes.
            return SegolitWord.Length == 5 && (SegolitWord[1] == Holam || SegolitWord[1] == Segol || SegolitWord[1] == Sere || SegolitWord[1] == Kamas || SegolitWord[1] == Patah && IsThroaty(SegolitWord[2])) && (SegolitWord[3] == Segol && !(SegolitWord[4] == 'ה' && WithoutDots(SegolitWord) != "הגה") || SegolitWord[3] == Patah && (IsThroaty(SegolitWord[2]) || IsThroaty(SegolitWord[4])));
        }
        #endregion

        #region public static bool IsOt(char Letter)
        /// <summary>
        /// בודק האם אות היא אות או ניקוד
        /// </summary>
        /// <param name="Letter">האות הנבדקת</param>
        /// <returns>נכון אם זו אות אחרת שקר</returns>
        public static bool IsOt(char Letter)
        {
            // The aleph-to-tav range also holds the final letter forms, so those count as letters.
            return ((Letter <= 'ת') && (Letter >= 'א')) || Letter == '^';
        }
        #endregion

        #region public static bool IsMosheVechalev(char Letter)
        /// <summary>
        /// בודק האם האות היא מאותיות מש"ה וכל"ב
        /// </summary>
        /// <param name="Letter">אות</param>
        /// <returns>נכון אם זו אות מש"ה וכל"ב אחרת שקר</returns>
        public static bool IsMosheVechalev(char Letter)
        {
            // The set holds eight letters, including ד.
            return "משהוכלבד".Contains(Letter);
        }
        #endregion

        #region public static bool IsNikkud(char Letter)
        /// <summary>
        /// בודק האם תו הוא תו ניקוד
        /// </summary>
        /// <param name="Letter">התו הנבדק</param>
        /// <returns>נכון אם התו הוא תו ניקוד ושקר אם לא</returns>
        public static bool IsNikkud(Char Letter)
        {
            // Besides the vowels, the set includes dagesh and both shin dots. Callers that want
            // vowels alone must exclude the shin dots themselves, as NumOfHavarot and GetNetoWord
            // do.
            return ("ְֱֲֳִֵֶַָֹֻּׁׂ").Contains(Letter);
        }
        #endregion

        #region public static bool IsBumaf(char Letter)
        public static bool IsBumaf(char Letter)
        {
            return "בומפ".Contains(Letter);
        }

        #endregion

        #region public static bool IsLiNakam(char Letter)
        public static bool IsLiNakam(char Letter)
        {
            return "לינקמו".Contains(Letter);
        }
        #endregion

        #region public static bool IsThroaty(char Letter)
        /// <summary>
        /// מזהה אות גרונית
        /// </summary>
        public static bool IsThroaty(Char Letter)
        {
            return ("אהחע").Contains(Letter);
        }
        #endregion

        #region public static bool IsBegedKefet(Char Letter)
        /// <summary>
        /// בודק האם האות היא מאותיות בגד"כפ"ת
        /// </summary>
        /// <param name="Letter">אות לבדיקה</param>
        /// <returns>נכון אם זיהינו אותה אחרת שקר</returns>
        public static Boolean IsBegedKefet(Char Letter)
        {
            return "בגדכפת".Contains(Letter);
        }
        #endregion

        #region public static bool EndWithOpenHavara(Word)
        /// <summary>
        /// מזהה האם המילה מסתיימת בהברה פתוחה
        /// </summary>
        public static Boolean EndsWithOpenHavara(String Word)
        {
            // True for a final ה or א, a yod after sere or hirik, a word ending in holam-vav or
            // shuruk-vav, or a final patah or kamas. Last() throws on an empty string.
            return (Word.Last() == 'ה' || Word.Last() == 'א' || (Word.Last() == 'י' && Word.Length > 1 && (Word[Word.Length - 2] == Sere || Word[Word.Length - 2] == Hirik)) || Word.EndsWith(Dot.FShuruk) || Word.EndsWith(Dot.FHolam) || Word.Last() == Patah) || Word.Last() == Kamas;
        }
        #endregion

        #region public static bool IsVeheemanty(char Letter)
        /// <summary>
        /// בודק האם האות היא מאותיות "והאמנתי"
        /// </summary>
        /// <param name="Letter">אות</param>
        /// <returns>שקר או אמת</returns>
        public static bool IsVeheemanty(char Letter)
        {
            return "והאמםנןתי".Contains(Letter);
        }
        #endregion

        #region public static bool IsEthan(char Letter)
        /// <summary>
        /// בודק האם האות היא מאותיות אית"ן
        /// </summary>
        public static bool IsEthan(char Letter)
        {
            return "אינת".Contains(Letter);
        }
        #endregion

        #region public static bool IsEthana(char Letter)
        /// <summary>
        /// בודק האם האות היא מאותיות אית"ן או ה'
        /// </summary>
        public static bool IsEthana(char Letter)
        {
            return "אהינת".Contains(Letter);
        }
        #endregion

        #region public static bool IsLidroshLiskhok(string TwoLetters)
        /// <summary>
        /// בודק האם זוג האותיות הוא אחד מהצירופים שברשימה
        /// </summary>
        public static bool IsLidroshLiskhok(String TwoLetters)
        {
            // Throws unless given exactly two characters. The pair must then equal one of the
            // listed bare-letter strings, so a pointed pair never matches.
            if (TwoLetters.Length != 2) throw new Exception("קלט לא תקין בבדיקת לדרש לצחק");
            return TwoLetters == "לד" || TwoLetters == "דע" || TwoLetters == "רד" || TwoLetters == "שב" || TwoLetters == "לכ" || TwoLetters == "לך" || TwoLetters == "צא" || TwoLetters == "חד" || TwoLetters == "קע";
        }
        #endregion

        #region public static bool IsShoresh(string Word)
        /// <summary>
        /// בודק אם מדובר בשורש - 2-4 אותיות
        /// </summary>
        public static bool IsShoresh(String Word)
        {
            // Only unpointed strings of two to four letters pass, since any point fails IsOt.
            return (Word.Length == 2 && IsOt(Word[0]) && IsOt(Word[1])) || (Word.Length == 3 && IsOt(Word[0]) && IsOt(Word[1]) && IsOt(Word[2])) || (Word.Length == 4 && IsOt(Word[0]) && IsOt(Word[1]) && IsOt(Word[2]) && IsOt(Word[3]));
        }
        #endregion

        #region IsBikatGer(char Letter)
        public static bool IsBikatGer(char Letter)
        {
            return "בקעתגר".Contains(Letter);
        }
        #endregion

        #region Mansefach
        public static bool IsMansefach(char Letter)
        {
            return "מנצפכ".Contains(Letter);
        }

        public static bool IsMansefachSofit(char Letter)
        {
            return "םןץףך".Contains(Letter);
        }
        #endregion

        #region public static bool IsAntiDagesh(char Letter)
        public static bool IsAntiDagesh(char Letter)
        {
            // The throaty letters plus ר.
            return (IsThroaty(Letter) || Letter == 'ר');
        }
        #endregion

        #region public static bool IsPartOfMillaNew(char pLetter)
        public static bool IsPartOfMillaNew(char pLetter)
        {
            // Letters, IsNikkud points and the two Taam marks count as word characters.
            return IsOt(pLetter) || IsNikkud(pLetter) || pLetter == Taam.Meteg || pLetter == Taam.Gag;
        }
        #endregion

        #region public static bool IsDotted(string pWord)
        public static bool IsDotted(String pWord)
        {
            // Any IsNikkud character counts, including a shin dot or dagesh; an empty string
            // returns false.
            Boolean dotted = false;
            foreach (char ch in pWord)
            {
                if (Dot.IsNikkud(ch))
                {
                    dotted = true;
                    break;
                }
            }
            return dotted;
        }
        #endregion

        #region public static bool IsHaserEqual(string pDottedWord, string pNotDottedWord)
        #region private static bool IsHaserEqual(string pDottedWord, string pNotDottedWord, char pChar)
        /// <summary>
        /// Tests whether pNotDottedWord is pDottedWord with one pChar written out. Only the first
        /// pChar found is tried, and it may not be the first or last letter.
        /// </summary>
        private static bool IsHaserEqual(String pDottedWord, String pNotDottedWord, char pChar)
        {
            int haserIndex;
            int dottedIndex;
            Boolean haserEqualByChar = false;
            haserIndex = pNotDottedWord.IndexOf(pChar);
            if (haserIndex != -1 && haserIndex != 0 && haserIndex != pNotDottedWord.Length - 1)
            {
                String NewNotDotted = pNotDottedWord.Remove(haserIndex, 1);

                // After the letter is removed, the bare forms must match exactly before any points
                // are checked.
                if (NewNotDotted == Dot.WithoutDots(pDottedWord))
                {
                    // dottedIndex finds the letter before the missing one, and the point after it
                    // must suit pChar. For vav that is kubbus or holam, with a dagesh or shin dot
                    // allowed in between. For yod it is hirik, sere or segol, or dagesh followed
                    // by hirik or sere. Example: "כול" against "כֹּל" removes ו to give "כל",
                    // dottedIndex is 0, and dagesh then holam follow, so the result is true.
                    dottedIndex = IndexInDottedWord(NewNotDotted, pDottedWord, haserIndex - 1);
                    if (dottedIndex == -1)
                        haserEqualByChar = false;
                    else if (dottedIndex >= pDottedWord.Length - 1)
                        haserEqualByChar = false;
                    else if (pDottedWord.Length <= 2)
                        haserEqualByChar = false;
                    else if (pChar == 'ו' && (pDottedWord[dottedIndex + 1] == Kubbus || pDottedWord.Length > dottedIndex + 2 && pDottedWord[dottedIndex + 1] == Dagesh && pDottedWord[dottedIndex + 2] == Kubbus || pDottedWord[dottedIndex + 1] == Holam || pDottedWord.Length > dottedIndex + 2 && pDottedWord[dottedIndex + 2] == Holam && (pDottedWord[dottedIndex + 1] == Dagesh || pDottedWord[dottedIndex + 1] == RightShin || pDottedWord[dottedIndex + 1] == LeftShin)) || pChar == 'י' && (pDottedWord[dottedIndex + 1] == Hirik || pDottedWord[dottedIndex + 1] == Sere || pDottedWord[dottedIndex + 1] == Segol || pDottedWord.Length > dottedIndex + 2 && pDottedWord[dottedIndex + 1] == Dagesh && (pDottedWord[dottedIndex + 2] == Hirik || pDottedWord[dottedIndex + 2] == Sere)))//check cholam dagesh
                        haserEqualByChar = true;
                    else
                        haserEqualByChar = false;
                }
            }
            return haserEqualByChar;
        }
        #endregion
        /// <summary>
        /// Vav is tried before yod. A word that lacks neither letter, or lacks two letters, returns
        /// false.
        /// </summary>
        public static bool IsHaserEqual(String pDottedWord, String pNotDottedWord)
        {
            if (IsHaserEqual(pDottedWord, pNotDottedWord, 'ו'))
                return true;
            else if (IsHaserEqual(pDottedWord, pNotDottedWord, 'י'))
                return true;
            else
                return false;
        }
        #endregion

        #region public static bool IsTenua(string pWord, int pIndex)
        public static bool IsTenua(string pWord, int pIndex)
        {
            // An index past the end throws instead of returning false.
            if (pWord.Length <= pIndex)
                throw new Exception("בדיקה האם תנועה: האינדקס גדול מאורך המילה");
            // These vowels exclude sheva and the hatafs. The later tests also accept the dagesh of
            // a shuruk vav, an aleph that follows a point and has no point, holam-vav or
            // shuruk-vav after it, and a yod after sere or hirik.
            if ((Dot.Hirik.ToString() + Dot.Kamas + Dot.Kubbus + Dot.Sere + Dot.Segol + Dot.Patah + Dot.Holam).Contains(pWord[pIndex]))
                return true;
            else if (pIndex > 0 && pWord.Substring(pIndex - 1, 2) == Dot.FShuruk)
                return true;
            else if (pWord[pIndex] == 'א' && pIndex > 0 && Dot.IsNikkud(pWord[pIndex - 1]) && !(pWord.Length > pIndex + 1 && Dot.IsNikkud(pWord[pIndex + 1]) || (pWord.Length > pIndex + 1 && pWord[pIndex + 1] == 'ו' && (pWord.Length > pIndex + 2 && pWord[pIndex + 2] == Dot.Shuruk || (pWord.Length > pIndex + 2 && pWord[pIndex + 2] == Dot.Holam)))))
                return true;
            else if (pWord[pIndex] == 'י' && pIndex > 0 && (pWord[pIndex - 1] == Dot.Sere || pWord[pIndex - 1] == Dot.Hirik))
                return true;
            else
                return false;
        }
        #endregion

        /// <summary>
        /// מקבלת מספר ומוציאה גימטריא
        /// </summary>
        public static String Gimatry(int pNumber)
        {
            // The input is zero-based: pNumber is raised by one first, so 0 gives "א".
            pNumber++;
            String gimatry = String.Empty;
            // Only a hundreds digit of 1 writes a letter (ק). For example, 119 becomes 120 and
            // gives "קכ".
            int hundreds = pNumber / 100;
            if (hundreds == 1)
                gimatry = "ק";
            int tens = (pNumber - hundreds * 100) / 10;
            if (tens == 1)
                gimatry += "י";
            if (tens == 2)
                gimatry += "כ";
            if (tens == 3)
                gimatry += "ל";
            if (tens == 4)
                gimatry += "מ";
            if (tens == 5)
                gimatry += "נ";
            if (tens == 6)
                gimatry += "ס";
            if (tens == 7)
                gimatry += "ע";
            if (tens == 8)
                gimatry += "פ";
            if (tens == 9)
                gimatry += "צ";
            // Ones come from pNumber % 10, and zero adds no letter.
            int ones = pNumber % 10;
            if (ones == 1)
                gimatry += "א";
            if (ones == 2)
                gimatry += "ב";
            if (ones == 3)
                gimatry += "ג";
            if (ones == 4)
                gimatry += "ד";
            if (ones == 5)
                gimatry += "ה";
            if (ones == 6)
                gimatry += "ו";
            if (ones == 7)
                gimatry += "ז";
            if (ones == 8)
                gimatry += "ח";
            if (ones == 9)
                gimatry += "ט";
            // Fifteen and sixteen are rewritten after assembly: input 14 becomes 15, is built as
            // "יה" and returned as "טו".
            return gimatry.Replace("יה", "טו").Replace("יו", "טז");
        }

        /// <summary>
        /// הופכת מילה מנוקדת בכתיב חסר לכתיב מלא לפי המילה המלאה
        /// </summary>
        public static String TurnHaserToMale(String pDottedWord, String pFullWord)
        {
            // i walks the pointed word while dottedIndex walks the letters of pFullWord. Each
            // inserted letter is consumed from pFullWord in the same step.
            int dottedIndex = 0;
            String ReturnWord = pDottedWord;
            for (int i = 0; i < pDottedWord.Length && pFullWord.Length > dottedIndex; i++)
            {
                // A letter is missing where the pointed letter differs from the full word's next
                // letter, or where a holam stands at a place the full word fills with vav. In the
                // plain case, the full word's letter is inserted before position i, so a holam
                // ends up after an inserted vav and forms FHolam.
                if (IsOt(ReturnWord[i]) && ReturnWord[i] != pFullWord[dottedIndex] || ReturnWord[i] == Holam && pFullWord[dottedIndex] == 'ו')
                {
                    // A kubbus before the missing letter, either directly or before a dagesh, is
                    // replaced by a shuruk vav. Example: "סֻכָּה" with "סוכה": at כ the full word
                    // expects ו, so the kubbus is removed and "וּ" inserted, giving "סוּכָּה".
                    if (i > 1 && ReturnWord[i - 1] == Kubbus || i > 2 && ReturnWord[i - 1] == Dagesh && ReturnWord[i - 2] == Kubbus)
                    {
                        if (ReturnWord[i - 1] == Kubbus)
                            ReturnWord = ReturnWord.Remove(i - 1, 1);
                        else
                            ReturnWord = ReturnWord.Remove(i - 2, 1);
                        // Inserting at i - 1 places the vav after any dagesh that remains on the
                        // previous letter.
                        ReturnWord = ReturnWord.Insert(i - 1, FShuruk);
                    }
                    else
                        ReturnWord = ReturnWord.Insert(i, pFullWord[dottedIndex].ToString());
                    dottedIndex++;
                }
                else if (IsOt(ReturnWord[i]))
                    dottedIndex++;
            }
            return ReturnWord;
        }

        public static Boolean IsShevaNa(String Teva, int pShevaLoc)
        {
            // Only a sheva that is not the last character is considered; anything else returns
            // false at once.
            if (Teva.Length <= pShevaLoc + 1 || Teva[pShevaLoc] != Dot.Sheva)
                return false;

            int curLoc;
            // The rules run on the word with shin dots and any other characters that GetNetoWord
            // drops removed, and curLoc is the sheva's index there.
            String NetoWord = GetNetoWord(Teva, pShevaLoc, out curLoc);
            // The rules in order: a sheva under the first letter; a letter right after a maqaf; a
            // sheva two places after another sheva, from index 5 on; a sheva after a long vowel,
            // with exceptions for final kaf, an aleph ending and a following sheva; a word opening
            // "שֶ" with a throaty letter or ר; a letter with dagesh; a letter equal to the next
            // one. Example: "שֹׁמְרִים" gives curLoc 3, holam two places back and hirik after ר,
            // so the result is true.
            if (curLoc == 1)
                return true;
            else if (curLoc > 1 && NetoWord[curLoc - 2] == '־')
                return true;
            else if (curLoc >= 5 && NetoWord[curLoc - 2] == Dot.Sheva)
                return true;
            else if ((curLoc > 2 && NetoWord[curLoc - 1] != 'ך' && IsTenua(NetoWord, curLoc - 2) && IsTenuaGedola(NetoWord, curLoc - 2) && (NetoWord.Last() != 'א' || curLoc != NetoWord.Length - 2) && (curLoc >= NetoWord.Length - 2 || (NetoWord[curLoc + 2] != Dot.Sheva && !(NetoWord[curLoc + 2] == Dot.Shuruk && NetoWord[curLoc + 3] == Dot.Sheva)))))
                return true;
            else if (NetoWord.Substring(0, 2) == "שֶ" && curLoc == 3 && IsAntiDagesh(NetoWord[curLoc - 1]))
                return true;
            else if (curLoc != 0 && NetoWord[curLoc - 1] == 'ּ' && curLoc != NetoWord.Length - 1)
                return true;
            else if (curLoc < NetoWord.Length - 1 && NetoWord[curLoc - 1] == NetoWord[curLoc + 1])
                return true;
            else
                return false;
        }

        public static Boolean IsTenuaGedola(String pWord, int pIndex)
        {
            if (pWord.Length <= pIndex)
                throw new Exception("האינדקס גדול מאורך המילה");
            // Patah and segol give false, sere and holam give true, and hirik gives true only when
            // yod follows it. After the kamas branch, the dagesh of a shuruk vav gives true unless
            // it is at index 1. For אהוי after index 1, the result comes from the character
            // before, by recursion.
            if (pWord[pIndex] == Patah || pWord[pIndex] == Segol)
                return false;
            else if (pWord[pIndex] == Sere || pWord[pIndex] == Holam)
                return true;
            else if (pWord[pIndex] == Hirik)
            {
                if (pWord[pIndex + 1] == 'י')
                    return true;
                else
                    return false;
            }
            else if (pWord[pIndex] == 'ָ')
            {
                // Kamas gives false in these cases: a dagesh after the next letter, outside the
                // listed endings; a sheva on the next letter followed by a begedkefet letter with
                // dagesh, outside the listed suffixes, or followed by a second sheva; a kamas just
                // before the last letter of a word ending כל; the listed "ִית" ending; or the
                // "אָזְנ" sequence. Every other case gives true.
                String mill = "";

                int curLoc = pIndex;
                // Callers pass words that are already cleaned, so cleaning again drops nothing and
                // curLoc equals pIndex.
                mill = GetNetoWord(pWord, pIndex, out curLoc);
                if ((mill.Length > curLoc + 2 && mill[curLoc + 2] == Dot.Shuruk && !mill.EndsWith("אָתְּ") || mill.Length > curLoc + 3 && Dot.IsNikkud(mill[curLoc + 2]) && mill[curLoc + 3] == Dot.Shuruk) && (mill[curLoc + 1] != 'ה' && !mill.EndsWith("שָמָּה") && !mill.EndsWith("אָתָּה") && !mill.EndsWith("לָמָּה")) && !mill.EndsWith("יָמָּה"))
                    return false;
                else if (mill.Length > curLoc + 4 && mill[curLoc + 2] == Dot.Sheva && (IsBegedKefet(mill[curLoc + 3]) && (mill[curLoc + 4] == Dot.Shuruk || IsNikkud(mill[curLoc + 4]) && mill[curLoc + 5] == Dot.Shuruk) && !(curLoc == mill.Length - 7 && mill.EndsWith(Dot.Sheva + "תִּי") || curLoc == mill.Length - 6 && mill.EndsWith(Dot.Sheva + "נוּ") || curLoc == mill.Length - 6 && mill.EndsWith(Dot.Sheva + "תָּ")) || mill[curLoc + 4] == Dot.Sheva))
                    return false;
                else if (WithoutDots(mill).EndsWith("כל") && curLoc == mill.Length - 3)
                    return false;
                else if (curLoc == mill.Length - 7 && mill.EndsWith("ִית") && mill[mill.Length - 5] == Dot.Sheva)//לֵאלֹהִית
                    return false;
                else if (mill.Length - curLoc > 5 && mill.Substring(curLoc - 1, 5) == "אָזְנ")
                    return false;
                else
                    return true;
            }
            else if (pWord.Substring(pIndex - 1, 2) == Dot.FShuruk)
                return (pIndex == 1) ? false : true;
            else if ("אהוי".Contains(pWord[pIndex]) && pIndex > 1 && IsTenuaGedola(pWord, pIndex - 1))
                return true;
            else
                return false;
        }

        /// <summary>
        /// מסירה מהמילה את כל התווים שאינם אותיות, ניקוד או מקף (כולל נקודות השי"ן) לצורך בדיקת התנועות
        /// </summary>
        /// <param name="pWord">המילה המלאה</param>
        /// <param name="pIndex">אינדקס התנועה שאמורה להישאר</param>
        /// <param name="pNewLoc">האינדקס החדש במילה הנקייה</param>
        /// <returns>מחזירה את המילה המנוקה</returns>
        public static String GetNetoWord(String pWord, int pIndex, out int pNewLoc)
        {
            // pNewLoc starts at pIndex and drops by one for each removed character at or before
            // pIndex. If the character at pIndex is itself removed, pNewLoc lands on the kept
            // character before it. Example: a shin dot at index 1 with pIndex 2 moves pNewLoc to
            // 1.
            String netoWord = "";
            pNewLoc = pIndex;
            for (int i = 0; i < pWord.Length; i++)
            {
                // Letters, points other than shin dots, and maqaf are kept; dagesh stays.
                if (IsOt(pWord[i]) || (IsNikkud(pWord[i]) && pWord[i] != RightShin && pWord[i] != LeftShin) || pWord[i] == '־')
                    netoWord += pWord[i].ToString();
                else if (i <= pIndex)
                    pNewLoc = pNewLoc - 1;

            }
            return netoWord;
        }

        public static Boolean IsQamasQatan(String pWord, int pIndex)
        {
            String mill = "";
            int curLoc = pIndex;
            // A maqaf right after the next letter returns true, unless that letter is ה or א or
            // the text before the maqaf spells "משגב".
            int LocOfMakaf = pWord.IndexOf('־', pIndex);
            if (LocOfMakaf == pIndex + 2 && pWord[pIndex + 1] != 'ה' && pWord[pIndex + 1] != 'א' && WithoutDots(pWord.Substring(0, LocOfMakaf)) != "משגב")
                return true;

            // The remaining tests use the cleaned word. Each returns true: a kamas that
            // IsTenuaGedola rejects; kamas on כ (with or without dagesh) before a ל that ends the
            // word or comes before a maqaf; the "אָזְנ" sequence; or a next letter whose sheva
            // IsShevaNa rejects, unless the word ends in aleph right there.
            mill = GetNetoWord(pWord, pIndex, out curLoc);
            if (!IsTenuaGedola(mill, curLoc))
                return true;
            else if (mill.Length > curLoc + 1 && mill[curLoc + 1] == 'ל' && (mill[curLoc - 1] == 'כ' || mill[curLoc - 1] == Dot.Dagesh && mill[curLoc - 2] == 'כ') && (mill.Length == curLoc + 2 || mill[curLoc + 2] == '־'))
                return true;
            else if (mill.Length - curLoc > 5 && mill.Substring(curLoc - 1, 5) == "אָזְנ")
                return true;
            else if (mill.Length > curLoc + 3 && mill[curLoc + 2] == Dot.Sheva && !IsShevaNa(mill, curLoc + 2) && (mill.Last() != 'א' || curLoc + 2 != mill.Length - 2))
                return true;
            else
                return false;
        }
    }
}
