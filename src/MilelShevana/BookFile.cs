using System.Linq;

namespace MilelShevana
{
    public class BookFile
    {
        private InDesignFile indi;
        private WordFile wd;



        enum FileType
        {
            Indesign,
            Word
        };

        private FileType fileType;

        /// <summary>
        /// פתיחת in design  או Word
        /// </summary>
        /// <param name="pFileType"></param>
        /// <returns>מחזירה הודעת שגיאה אם אין אינדזיין או חלונות לפתיחה</returns>
        public string Connect(string pFileType)
        {
            string msg = "";
            if (pFileType == "אינדיזיין")
            {
                indi = new InDesignFile();
                msg = indi.Open();
                if (msg == string.Empty)
                    fileType = FileType.Indesign; 
            }
            else if (pFileType == "וורד")
            {
                try
                {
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

        public void CheckDiqduq(bool pCheckMilel, bool pCheckShevaNa, int pNumOfWords)
        {
            int numOfWordsInFile = GetWordsInFile();
            int beggining;
            if (fileType == FileType.Indesign)
                beggining = indi.GetSelectedWordIndex();
            else
                beggining = wd.GetSelectedWordIndex();
            for (int i = beggining; i < numOfWordsInFile && i < beggining + pNumOfWords; i++)
            {
                string originalWrd = GetWordByIndex(i);
                string CurrWord = originalWrd;
                if (pCheckMilel)
                {
                    bool isHavarMilel = Taam.IsMilel(CurrWord);
                    if (isHavarMilel)
                        CurrWord = Taam.InsertTaam(CurrWord, Taam.Meteg, true);
                }
                if (pCheckShevaNa)
                {
                    for (int ind = 3; ind < CurrWord.Length - 1; ind++)
                        //הוספת גרש באות ולא במלרע
                        if (CurrWord[ind] == Dot.Sheva)
                        {


                            if (Dot.IsShevaNa(CurrWord, ind)
                                && CurrWord[ind - 1] != Taam.Gag)
                            {
                                CurrWord = CurrWord.Insert(ind, Taam.Gag.ToString());
                                ind++;
                            }
                        }
                }

                if (CurrWord != originalWrd)
                    ReplaceWord(i, CurrWord);
            }
            GoToWord(System.Math.Min(beggining + pNumOfWords - 1, numOfWordsInFile - 2));
        }

        public void CheckDiqduq(bool pCheckMilel, bool pCheckShevaNa, bool pCheckDagesh, bool pCheckKamas, int pNumOfWords)
        {
            int numOfWordsInFile = GetWordsInFile();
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
                    bool isHavarMilel = Taam.IsMilel(CurrWord);
                    if (isHavarMilel)
                    {
                        CurrWord = Taam.InsertTaam(CurrWord, '&', true);
                        WordDelta += 2;
                    }
                }
                if (pCheckShevaNa)
                {
                    //הוספת גרש באות ולא במלרע
                    for (int ind = 1; ind < CurrWord.Length - 1; ind++)
                        if (CurrWord[ind] == Dot.Sheva)
                        {
                            bool isShevaNa = Dot.IsShevaNa(CurrWord, ind);

                            if (isShevaNa)
                            {
                                string misparSurik = "~";
                                if (ind < 3)
                                    misparSurik = "^";
                                CurrWord = CurrWord.Insert(ind + 1, misparSurik);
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
                    if (WordDelta != 0 && fileType == FileType.Word)
                    {
                        i += WordDelta;
                        Delta += WordDelta;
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


        public void CheckDiqduq(bool pCheckMilel, bool pCheckShevaNa, bool pCheckDagesh, bool pCheckKamas, int pNumOfWords,
            int pWindowXpos, int pWindowYpos, bool pPopupWindow, bool pShevaAfterQamasOnly, bool pCheckFirstShevaNa)
        {
            MilelShevaNaDageshKamas.MillaDesign mySumDesignForm = new MilelShevaNaDageshKamas.MillaDesign(pCheckDagesh, pCheckKamas,
                pCheckMilel, pCheckShevaNa);


            int WindowLeft = mySumDesignForm.Left;
            int WindowTop = mySumDesignForm.Top;

            if (pShevaAfterQamasOnly)
                mySumDesignForm.TopMost = true;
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
                bool isDageshMisparNeeded = false;
                for (int j = 0; j < originalWrd.Length; j++)
                    if (Dot.IsOt(originalWrd[j]))
                    {
                        isDageshMisparNeeded = true;
                        break;
                    }
                if (isDageshMisparNeeded)
                {
                    bool isShevaNa = false;
                    bool isDagesh = false;
                    bool isTaameadNikkudValuMufchaz = false;
                    int numofHavarot = 0;
                    if (pCheckMilel)
                    {

                        numofHavarot = CurrWord.NumOfHavarot();
                        if (numofHavarot > 1)
                        {
                            bool isHavarMilel = Taam.IsMilel(CurrWord);
                            if (isHavarMilel)
                            {
                                CurrWord = Taam.InsertTaam(CurrWord, '&', true);
                                if (fileType == FileType.Word)
                                    WordDelta += 2;
                            }
                        }
                    }
                    if (pCheckShevaNa && !CurrWord.WithoutDots().EndsWith("יהוה"))
                    {
                        //הוספת גרש באות ולא במלרע

                        int start = 1;//קביעה האם שווא ראשון יקבל נקודת שווא (לפעמים אין צורך)
                        if (!pCheckFirstShevaNa)
                            start = 3;
                        for (int ind = start; ind < CurrWord.Length - 2; ind++)
                            if (CurrWord[ind] == Dot.Sheva)
                            {
                                isTaameadNikkudValuMufchaz = true;
                                bool isShevaNaWord = false;
                                bool isWordWtaam = Taam.IsTaamedWord(CurrWord);
                                if (isWordWtaam)
                                {
                                    Taam.ShevaNaAnswer ans = Taam.IsShevaNaInTaamedWord(CurrWord, ind);

                                    if (ans == Taam.ShevaNaAnswer.Yes)
                                        isShevaNaWord = true;
                                }
                                else
                                {
                                    int indOfMetagInNekuda;
                                    string wrdtmp = Dot.GetNetoWord(CurrWord, ind, out indOfMetagInNekuda);
                                    //למנוע בעיות עם שווא נע בסוף מילה
                                    bool isLastCharPatahImmediatley = !((indOfMetagInNekuda == wrdtmp.Length - 5) &&
                                                                        wrdtmp.EndsWith(Dot.Sheva + "תִּי")) && !((indOfMetagInNekuda == wrdtmp.Length - 4) &&
                                                                        wrdtmp.EndsWith(Dot.Sheva + "נוּ")
                                                                         && wrdtmp[indOfMetagInNekuda - 1] != Dot.Dagesh)
                                                                        && !(
                                                                        indOfMetagInNekuda == wrdtmp.Length - 4
                                                                        && wrdtmp.EndsWith(Dot.Sheva + "תָּ")
                                                                        );

                                    if (isLastCharPatahImmediatley)
                                    {
                                        isShevaNaWord = Dot.IsShevaNa(CurrWord, ind);
                                    }
                                }
                                if (isShevaNaWord)
                                {
                                    string misparSurik = "~";
                                    CurrWord = CurrWord.Insert(ind + 1, misparSurik);
                                    ind++;
                                    if (fileType == FileType.Word)
                                        WordDelta += 2;
                                }
                            }
                    }

                    if (pCheckDagesh)
                    {

                        bool isQamatsMuchalfalat = false;
                        for (int ind = 1; ind < CurrWord.Length - 1; ind++)
                            if (CurrWord[ind] == Dot.Dagesh)
                            {
                                isDagesh = true;
                                int last2;
                                string netoWord = Dot.GetNetoWord(CurrWord, ind, out last2);

                                if (netoWord[last2 - 1] == 'ה')
                                { }
                                else if (Dot.IsOt(netoWord[last2 - 1]) &&
                                        !"בגדוכךפףת".Contains(netoWord[last2 - 1]))
                                    isQamatsMuchalfalat = true;

                                else if (last2 >= 3 && Dot.IsTenua(netoWord, last2 - 2))
                                    isQamatsMuchalfalat = true;



                                if (isQamatsMuchalfalat)
                                {
                                    CurrWord = CurrWord.Insert(ind + 1, "%");
                                    if (fileType == FileType.Word)
                                        WordDelta += 2;
                                    isQamatsMuchalfalat = false;
                                }
                            }
                    }

                    if (pCheckKamas)
                    {
                        for (int ind = 1; ind < CurrWord.Length - 1; ind++)
                            if (CurrWord[ind] == Dot.Kamas)
                            {
                                isDagesh = true;
                                bool isQamatsQatan = false;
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

                    if (isDagesh | numofHavarot > 1 | isTaameadNikkudValuMufchaz)
                    {
                        bool bringPopup = pPopupWindow ||
                           (pShevaAfterQamasOnly && isTaameadNikkudValuMufchaz && IsQamasBeforeSheva(CurrWord));
                        if (bringPopup)
                        {
                            mySumDesignForm.FeedWords(originalWrd, CurrWord);
                            mySumDesignForm.SetLocation(WindowLeft, WindowTop);
                            if (pShevaAfterQamasOnly)
                                System.Console.Beep(3600, 400);
                            mySumDesignForm.ShowDialog();
                            WindowLeft = mySumDesignForm.Left;
                            WindowTop = mySumDesignForm.Top;
                        }

                        if ((!bringPopup) ||
                            mySumDesignForm.DialogResult == System.Windows.Forms.DialogResult.OK)
                        {
                            if (bringPopup)
                            {
                                CurrWord = mySumDesignForm.GetFixedWord();
                                if (fileType == FileType.Word)
                                    WordDelta = 2 * CurrWord.Count(c => "&*%^~".Contains(c));
                            }

                            if (CurrWord != originalWrd)
                            {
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
                        else if (mySumDesignForm.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                        {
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

        private bool IsQamasBeforeSheva(string pWord)
        {
            for (int i = pWord.IndexOf('~'); i != -1; i = pWord.IndexOf('~', i + 1))
            {
                if (i > 3)
                {
                    if (pWord[i - 3] == Dot.Kamas)
                        return true;

                    if ((pWord[i - 3] == '\u05C1'
                        || pWord[i - 3] == '\u05C2'
                        || pWord[i - 3] == Dot.Dagesh)
                        && pWord[i - 4] == Dot.Kamas)
                        return true;

                }

            }
            return false;
        }

        private void ReplaceWord(int pIndex, string wrd)
        {

            if (fileType == FileType.Indesign)
                indi.ReplaceWord(pIndex, wrd);
            else
                wd.ReplaceWord(pIndex, wrd);

        }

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
        public void GoToWord(int pIndex)
        {
            if (fileType == FileType.Indesign)
                indi.GoToWord(pIndex);
            else
                wd.GoToWord(pIndex);
        }

    }

}
