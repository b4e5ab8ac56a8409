/*
 * Runs Hebrew pointing checks over a run of words in an open InDesign or Word document, starting
 * at the word under the cursor. Connect attaches to one backend and records it in fileType. Each
 * private helper then forwards to that backend for the word count, reading, replacing and moving,
 * so Connect must succeed before any CheckDiqduq overload runs. Each overload reads a word and
 * builds a marked copy by inserting signs. It writes the copy back only when it differs, then
 * moves the cursor near the last word handled. The last overload can show each candidate word in a
 * dialog so the user can accept, edit or stop.
 */
using System.Linq;

namespace MilelShevana
{
    public class BookFile
    {
        /// <summary>
        /// Connect creates only the backend matching the chosen type, so the other one stays null.
        /// </summary>
        private InDesignFile indi;
        private WordFile wd;



        enum FileType
        {
            Indesign,
            Word
        };

        /// <summary>
        /// Decides which backend every helper at the end of the class forwards to; only Connect
        /// sets it.
        /// </summary>
        private FileType fileType;

        /// <summary>
        /// פתיחת in design  או Word
        /// </summary>
        /// <param name="pFileType"></param>
        /// <returns>מחזירה הודעת שגיאה אם אין אינדזיין או חלונות לפתיחה</returns>
        public string Connect(string pFileType)
        {
            // An empty result means success. The InDesign Open message and the Word constructor's
            // exception text both end up here. Any other pFileType value leaves msg empty and
            // opens nothing.
            string msg = "";
            if (pFileType == "אינדיזיין")
            {
                indi = new InDesignFile();
                msg = indi.Open();
                // fileType switches to InDesign only when Open reported no error.
                if (msg == string.Empty)
                    fileType = FileType.Indesign; 
            }
            else if (pFileType == "וורד")
            {
                try
                {
                    // The parameterless WordFile constructor attaches to a running Word and throws
                    // when no document is open, so fileType is set only after it succeeds.
                    wd = new WordFile();
                    fileType = FileType.Word; 
                }
                catch (System.Exception ex)
                {

                    msg = ex.Message;
                }
            }

            return msg;
        }

        /// <summary>
        /// Marks up to pNumOfWords words, starting at the selected word. It inserts Taam.Meteg into
        /// words that Taam.IsMilel accepts, and Taam.Gag before each sheva that Dot.IsShevaNa
        /// accepts.
        /// </summary>
        public void CheckDiqduq(bool pCheckMilel, bool pCheckShevaNa, int pNumOfWords)
        {
            int numOfWordsInFile = GetWordsInFile();
            int beggining;
            if (fileType == FileType.Indesign)
                beggining = indi.GetSelectedWordIndex();
            else
                beggining = wd.GetSelectedWordIndex();
            // Indexes here are zero-based; GetWordByIndex and the backends add one where they need
            // to.
            for (int i = beggining; i < numOfWordsInFile && i < beggining + pNumOfWords; i++)
            {
                string originalWrd = GetWordByIndex(i);
                string CurrWord = originalWrd;
                if (pCheckMilel)
                {
                    if (Taam.IsMilel(CurrWord))
                        CurrWord = Taam.InsertTaam(CurrWord, Taam.Meteg, true);
                }
                if (pCheckShevaNa)
                {
                    // The scan starts at the fourth character and stops before the last, so a
                    // sheva in the first three characters or in the last one is never marked.
                    for (int ind = 3; ind < CurrWord.Length - 1; ind++)
                        //הוספת גרש באות ולא במלרע
                        if (CurrWord[ind] == Dot.Sheva)
                        {


                            // Checking the preceding character keeps a sheva that already has a
                            // Gag before it from getting a second one.
                            if (Dot.IsShevaNa(CurrWord, ind)
                                && CurrWord[ind - 1] != Taam.Gag)
                            {
                                // Inserting at ind puts the Gag just before the sheva. ind++ steps
                                // onto the moved sheva, so the next pass looks past it instead of
                                // finding it again.
                                CurrWord = CurrWord.Insert(ind, Taam.Gag.ToString());
                                ind++;
                            }
                        }
                }

                if (CurrWord != originalWrd)
                    ReplaceWord(i, CurrWord);
            }
            // Clamping keeps the target inside the document. With 100 words, a start of 95 and
            // pNumOfWords 10, the target is min(104, 98) = 98. The Word backend then selects word
            // 98 + 2 = 100 of its one-based collection.
            GoToWord(System.Math.Min(beggining + pNumOfWords - 1, numOfWordsInFile - 2));
        }

        /// <summary>
        /// Marks words with single marker characters instead of points: '&amp;' through
        /// Taam.InsertTaam for milel, '~' or '^' right after a sheva na, '%' right after a dagesh,
        /// and '*' right after a kamas that Dot.IsTenuaGedola rejects.
        /// </summary>
        public void CheckDiqduq(bool pCheckMilel, bool pCheckShevaNa, bool pCheckDagesh, bool pCheckKamas, int pNumOfWords)
        {
            int numOfWordsInFile = GetWordsInFile();
            // Delta totals the extra words the markers add in Word. It widens both loop bounds so
            // the run still covers pNumOfWords of the original words. last records where the loop
            // stopped, for the final GoToWord.
            int last = 0, Delta = 0;
            int beggining;
            if (fileType == FileType.Indesign)
                beggining = indi.GetSelectedWordIndex();
            else
                beggining = wd.GetSelectedWordIndex();
            for (int i = beggining; i < numOfWordsInFile + Delta && i < beggining + pNumOfWords + Delta; i++)
            {
                string originalWrd = GetWordByIndex(i);
                string CurrWord = originalWrd;
                int WordDelta = 0;
                if (pCheckMilel)
                {
                    if (Taam.IsMilel(CurrWord))
                    {
                        CurrWord = Taam.InsertTaam(CurrWord, '&', true);
                        // Each marker is counted as two extra entries in Word's word collection;
                        // the loop skips them after the write.
                        WordDelta += 2;
                    }
                }
                if (pCheckShevaNa)
                {
                    //הוספת גרש באות ולא במלרע
                    for (int ind = 1; ind < CurrWord.Length - 1; ind++)
                        if (CurrWord[ind] == Dot.Sheva)
                        {
                            if (Dot.IsShevaNa(CurrWord, ind))
                            {
                                string shevaNaSign = "~";
                                // A sheva within the first three characters gets '^'; any later
                                // one gets '~'.
                                if (ind < 3)
                                    shevaNaSign = "^";
                                // The marker goes after the sheva, and ind++ skips it so it is not
                                // scanned again.
                                CurrWord = CurrWord.Insert(ind + 1, shevaNaSign);
                                ind++;
                                WordDelta += 2;
                            }
                        }
                }

                if (pCheckDagesh)
                {
                    for (int ind = 1; ind < CurrWord.Length - 1; ind++)
                        if (CurrWord[ind] == Dot.Dagesh)
                        {
                            // Only a dagesh after a letter in the listed set can be marked, and
                            // only when Dot.IsTenua finds a vowel two characters back, which needs
                            // ind >= 3. No ind++ is needed, because the next character checked is
                            // the inserted '%'.
                            if (!"בגדוכפת".Contains(CurrWord[ind - 1]))
                            { }
                            else if (ind >= 3 && Dot.IsTenua(CurrWord, ind - 2))
                            {
                                CurrWord = CurrWord.Insert(ind + 1, "%");
                                WordDelta += 2;
                            }
                        }
                }

                if (pCheckKamas)
                {
                    for (int ind = 1; ind < CurrWord.Length - 1; ind++)
                        if (CurrWord[ind] == Dot.Kamas && !Dot.IsTenuaGedola(CurrWord, ind))
                        {

                            CurrWord = CurrWord.Insert(ind + 1, "*");
                            ind++;
                            WordDelta += 2;
                        }
                }


                if (CurrWord != originalWrd)
                {
                    ReplaceWord(i, CurrWord);
                    // Only the Word backend shifts indexes; InDesign word counts are treated as
                    // unchanged. Example: a word given both '&' and '~' has WordDelta 4, so i
                    // skips four entries and both loop bounds grow by four.
                    if (WordDelta != 0 && fileType == FileType.Word)
                    {
                        i += WordDelta;
                        Delta += WordDelta;
                    }
                }
                last = i;
            }

            // If selecting last fails, the word before it is tried; a second failure propagates to
            // the caller.
            try
            {
                GoToWord(last);
            }
            catch (System.Exception)
            {
                GoToWord(last - 1);
            }
        }


        /// <summary>
        /// Interactive version of the checks above. It skips words with no Hebrew letter and
        /// applies separate rules to words that already carry taamim. It can show each candidate in
        /// a MillaDesign dialog whose screen position is kept from one word to the next.
        /// </summary>
        public void CheckDiqduq(bool pCheckMilel, bool pCheckShevaNa, bool pCheckDagesh, bool pCheckKamas, int pNumOfWords,
            int pWindowXpos, int pWindowYpos, bool pPopupWindow, bool pShevaAfterQamasOnly, bool pCheckFirstShevaNa)
        {
            MilelShevaNaDageshKamas.MillaDesign millaDesign = new MilelShevaNaDageshKamas.MillaDesign(pCheckDagesh, pCheckKamas,
                pCheckMilel, pCheckShevaNa);


            int WindowLeft = millaDesign.Left;
            int WindowTop = millaDesign.Top;

            // In the mode that prompts only for a sheva after a kamas, the dialog stays on top and
            // a beep announces each prompt.
            if (pShevaAfterQamasOnly)
                millaDesign.TopMost = true;
            int numOfWordsInFile = GetWordsInFile();
            int beggining;
            int last = 0;
            int Delta = 0;
            if (fileType == FileType.Indesign)
                beggining = indi.GetSelectedWordIndex();
            else
                beggining = wd.GetSelectedWordIndex();
            for (int i = beggining; i < numOfWordsInFile + Delta && i < beggining + pNumOfWords + Delta; i++)
            {
                string originalWrd = GetWordByIndex(i);
                string CurrWord = originalWrd;
                int WordDelta = 0;
                bool isHebrewWord = false;
                // A word counts as Hebrew if any character passes Dot.IsOt; other words are passed
                // over unchanged.
                for (int j = 0; j < originalWrd.Length; j++)
                    if (Dot.IsOt(originalWrd[j]))
                    {
                        isHebrewWord = true;
                        break;
                    }
                if (isHebrewWord)
                {
                    bool hasDageshOrKamas = false;
                    bool hasSheva = false;
                    int numofHavarot = 0;
                    if (pCheckMilel)
                    {

                        // numofHavarot stays 0 unless the milel check runs, so the popup condition
                        // below counts syllables only in that mode. Words of one syllable are
                        // never marked '&'.
                        numofHavarot = CurrWord.NumOfHavarot();
                        if (numofHavarot > 1)
                        {
                            if (Taam.IsMilel(CurrWord))
                            {
                                CurrWord = Taam.InsertTaam(CurrWord, '&', true);
                                if (fileType == FileType.Word)
                                    WordDelta += 2;
                            }
                        }
                    }
                    // Words whose undotted form ends with the given four letters get no sheva
                    // markers.
                    if (pCheckShevaNa && !CurrWord.WithoutDots().EndsWith("יהוה"))
                    {
                        //הוספת גרש באות ולא במלרע

                        int start = 1;//קביעה האם שווא ראשון יקבל נקודת שווא (לפעמים אין צורך)
                        // Without pCheckFirstShevaNa the scan starts at index 3, so a sheva in the
                        // first three characters is never marked. The loop also stops two
                        // characters before the end.
                        if (!pCheckFirstShevaNa)
                            start = 3;
                        for (int ind = start; ind < CurrWord.Length - 2; ind++)
                            if (CurrWord[ind] == Dot.Sheva)
                            {
                                hasSheva = true;
                                bool isShevaNaWord = false;
                                // Words that already carry taamim are decided by
                                // Taam.IsShevaNaInTaamedWord, and only a Yes answer marks them.
                                // Other words go through the pointing-only rules below.
                                if (Taam.IsTaamedWord(CurrWord))
                                {
                                    Taam.ShevaNaAnswer ans = Taam.IsShevaNaInTaamedWord(CurrWord, ind);

                                    if (ans == Taam.ShevaNaAnswer.Yes)
                                        isShevaNaWord = true;
                                }
                                else
                                {
                                    int netoLoc;
                                    // netoLoc is the sheva's position inside the form
                                    // Dot.GetNetoWord returns, and the ending tests below measure
                                    // from that form's length.
                                    string netoWord = Dot.GetNetoWord(CurrWord, ind, out netoLoc);
                                    //למנוע בעיות עם שווא נע בסוף מילה
                                    bool isNotBeforeVerbEnding = !((netoLoc == netoWord.Length - 5) &&
                                                                        netoWord.EndsWith(Dot.Sheva + "תִּי")) && !((netoLoc == netoWord.Length - 4) &&
                                                                        netoWord.EndsWith(Dot.Sheva + "נוּ")
                                                                         && netoWord[netoLoc - 1] != Dot.Dagesh)
                                                                        && !(
                                                                        netoLoc == netoWord.Length - 4
                                                                        && netoWord.EndsWith(Dot.Sheva + "תָּ")
                                                                        );

                                    // Dot.IsShevaNa is not consulted when the sheva opens one of
                                    // the listed endings at the end of netoWord. That is netoLoc
                                    // at Length - 5 for the four-character ending, or Length - 4
                                    // for the two three-character ones. The second ending is
                                    // excluded only when the character before the sheva is not a
                                    // dagesh.
                                    if (isNotBeforeVerbEnding)
                                    {
                                        isShevaNaWord = Dot.IsShevaNa(CurrWord, ind);
                                    }
                                }
                                if (isShevaNaWord)
                                {
                                    // '~' goes after the sheva and ind++ skips it; only in Word
                                    // does each marker add two to WordDelta.
                                    CurrWord = CurrWord.Insert(ind + 1, "~");
                                    ind++;
                                    if (fileType == FileType.Word)
                                        WordDelta += 2;
                                }
                            }
                    }

                    if (pCheckDagesh)
                    {

                        // Reset after each insertion, so every dagesh is judged on its own.
                        bool isDageshHazak = false;
                        for (int ind = 1; ind < CurrWord.Length - 1; ind++)
                            if (CurrWord[ind] == Dot.Dagesh)
                            {
                                hasDageshOrKamas = true;
                                int netoLoc;
                                string netoWord = Dot.GetNetoWord(CurrWord, ind, out netoLoc);

                                // After 'ה' a dagesh is never marked, and after any other letter
                                // outside the listed set it is always marked. After a listed
                                // letter it is marked only when Dot.IsTenua finds a vowel two
                                // places back in netoWord, which needs netoLoc >= 3.
                                if (netoWord[netoLoc - 1] == 'ה')
                                { }
                                else if (Dot.IsOt(netoWord[netoLoc - 1]) &&
                                        !"בגדוכךפףת".Contains(netoWord[netoLoc - 1]))
                                    isDageshHazak = true;

                                else if (netoLoc >= 3 && Dot.IsTenua(netoWord, netoLoc - 2))
                                    isDageshHazak = true;



                                if (isDageshHazak)
                                {
                                    // No ind++ here: the next position checked holds the inserted
                                    // '%', which is not a dagesh.
                                    CurrWord = CurrWord.Insert(ind + 1, "%");
                                    if (fileType == FileType.Word)
                                        WordDelta += 2;
                                    isDageshHazak = false;
                                }
                            }
                    }

                    if (pCheckKamas)
                    {
                        for (int ind = 1; ind < CurrWord.Length - 1; ind++)
                            if (CurrWord[ind] == Dot.Kamas)
                            {
                                hasDageshOrKamas = true;
                                bool isQamatsQatan = false;
                                // As with sheva, words carrying taamim use the Taam rule and all
                                // other words use the Dot rule.
                                if (Taam.IsTaamedWord(CurrWord))
                                {
                                    isQamatsQatan = Taam.IsQamasQatanInTaamedWord(CurrWord, ind);
                                }
                                else //לא מנוקד בטעמים
                                    isQamatsQatan = Dot.IsQamasQatan(CurrWord, ind);

                                if (isQamatsQatan)
                                {

                                    CurrWord = CurrWord.Insert(ind + 1, "*");
                                    ind++;
                                    if (fileType == FileType.Word)
                                        WordDelta += 2;
                                }
                            }
                    }

                    // A word can be shown or written back only if it had a dagesh, kamas or sheva
                    // in the checked modes, or more than one syllable in milel mode.
                    if (hasDageshOrKamas | numofHavarot > 1 | hasSheva)
                    {
                        // With pPopupWindow every such word is shown. Otherwise a word is shown
                        // only in the kamas-before-sheva mode, when IsQamasBeforeSheva finds a '~'
                        // in that position.
                        bool bringPopup = pPopupWindow ||
                           (pShevaAfterQamasOnly && hasSheva && IsQamasBeforeSheva(CurrWord));
                        if (bringPopup)
                        {
                            // The dialog opens where the user last left it, and its new position
                            // is kept for the next word.
                            millaDesign.FeedWords(originalWrd, CurrWord);
                            millaDesign.SetLocation(WindowLeft, WindowTop);
                            if (pShevaAfterQamasOnly)
                                System.Console.Beep(3600, 400);
                            millaDesign.ShowDialog();
                            WindowLeft = millaDesign.Left;
                            WindowTop = millaDesign.Top;
                        }

                        if ((!bringPopup) ||
                            millaDesign.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            if (bringPopup)
                            {
                                // The user may add or remove markers, so WordDelta is recounted
                                // from the accepted word, at two per marker character, instead of
                                // reusing the count built above.
                                CurrWord = millaDesign.GetFixedWord();
                                if (fileType == FileType.Word)
                                    WordDelta = 2 * CurrWord.Count(c => "&*%^~".Contains(c));
                            }

                            if (CurrWord != originalWrd)
                            {
                                // A word holding the object replacement character U+FFFC goes
                                // through the InDesign backend's ReplaceWordWithObject instead of
                                // the plain replace.
                                if (!originalWrd.Contains("￼"))
                                    ReplaceWord(i, CurrWord);
                                else
                                    indi.ReplaceWordWithObject(i, CurrWord);
                            }

                            if (WordDelta != 0)
                            {
                                i += WordDelta;
                                Delta += WordDelta;
                            }
                        }
                        else if (millaDesign.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                        {
                            // Cancel ends the whole run at once and skips the final GoToWord. A
                            // result other than OK or Cancel leaves the word unchanged and moves
                            // on.
                            return;

                        }
                    }
                }
                last = i;
            }

            try
            {
                GoToWord(last);
            }
            catch (System.Exception)
            {
                GoToWord(last - 1);
            }
        }

        /// <summary>
        /// Reports whether any '~' marker follows a kamas. That kamas is three characters before
        /// the marker, or four when a shin dot or dagesh sits between. For a '~' at index 6, index
        /// 3 is tested for a kamas; otherwise index 3 must be a shin dot or dagesh with the kamas
        /// at index 2. Markers at index 3 or lower are ignored.
        /// </summary>
        private bool IsQamasBeforeSheva(string pWord)
        {
            for (int i = pWord.IndexOf('~'); i != -1; i = pWord.IndexOf('~', i + 1))
            {
                if (i > 3)
                {
                    if (pWord[i - 3] == Dot.Kamas)
                        return true;

                    if ((pWord[i - 3] == Dot.RightShin
                        || pWord[i - 3] == Dot.LeftShin
                        || pWord[i - 3] == Dot.Dagesh)
                        && pWord[i - 4] == Dot.Kamas)
                        return true;

                }

            }
            return false;
        }

        /// <summary>
        /// Passes the zero-based index through unchanged; WordFile.ReplaceWord adds one itself.
        /// </summary>
        private void ReplaceWord(int pIndex, string wrd)
        {

            if (fileType == FileType.Indesign)
                indi.ReplaceWord(pIndex, wrd);
            else
                wd.ReplaceWord(pIndex, wrd);

        }

        /// <summary>
        /// The backends count words from one, so word i here is word i + 1 there.
        /// </summary>
        private string GetWordByIndex(int pIndex)
        {

            if (fileType == FileType.Indesign)
            {
                return indi.GetWordInIndex(pIndex + 1);
            }
            return wd.GetWord(pIndex + 1);

        }

        private int GetWordsInFile()
        {
            if (fileType == FileType.Indesign)
            {
                return indi.GetNumOfWords();
            }
            return wd.GetNumOfWords();

        }
        /// <summary>
        /// In Word this selects doc.Words[pIndex + 2], which is the word after pIndex in this
        /// class's zero-based counting.
        /// </summary>
        public void GoToWord(int pIndex)
        {
            if (fileType == FileType.Indesign)
                indi.GoToWord(pIndex);
            else
                wd.GoToWord(pIndex);
        }

    }

}
