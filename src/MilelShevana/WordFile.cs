using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Linq;

using Word = Microsoft.Office.Interop.Word;
using WW = Microsoft.Office.Interop.Word.WdWindowState;
using WU = Microsoft.Office.Interop.Word.WdUnits;

namespace MilelShevana
{
    class WordFile
    {
        public List<string> AllWords;

        private Word.Application WordApp;
        private Word.Document docs;
        private Word.Range _currRange;

        private int mTextLength
        {
            get
            {
                return docs.ActiveWindow.Selection.StoryLength - 1;
            }
        }

        public int TextLength
        {
            get
            {
                return mTextLength;
            }
        }

        public int SelectionStart
        {
            get
            {
                return docs.ActiveWindow.Selection.Start;
            }
        }

        private int SelectionEnd
        {
            get
            {
                return docs.ActiveWindow.Selection.End;
            }
        }

        public string FullName
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public bool IsOnTop
        {
            get
            {
                return true;
            }
        }


        public WordFile(string FileName)
        {
            this.FullName = FileName;
            Open(true);
        }

        public WordFile(string FileName, bool pIsVisible)
        {
            this.FullName = FileName;
            Open(pIsVisible);
        }

        public WordFile()//פתיחת קובץ קיים
        {

            try { WordApp = (Word.Application)Marshal.GetActiveObject("Word.Application"); }
            catch (NotImplementedException) { WordApp = new Word.Application(); }//אין COM (Mono)
            if (WordApp.Documents.Count > 0)
            {
                docs = WordApp.ActiveDocument;
                FullName = docs.FullName;
                Name = docs.Name;
            }
            else
                throw new Exception("לא נמצא קובץ וורד פתוח");
        }

        /// <summary>
        /// יצירת קובץ וורד דמה
        /// </summary>
       private void Open(bool pIsVisible)
        {
            WordApp = new Word.Application() as Microsoft.Office.Interop.Word.Application;
            docs = new Word.Document();
            object FileToOpen = FullName;
            object missing = System.Reflection.Missing.Value;
            object WordAsReadOnly = false;
            object isVisible = pIsVisible;
            try
            {

                docs = WordApp.Documents.Open(ref FileToOpen, ref missing,
                    ref WordAsReadOnly, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref isVisible, ref missing, ref missing, ref missing, ref missing);

                WordApp.Visible = pIsVisible;
                InitWordsList();
            }
            catch (Exception ex)
            {
                string t = ex.Message;
                if (docs.ActiveWindow.Active) this.Close();

                throw;
            }
        }

        public void InitWordsList()
        {
            AllWords = new List<string>();
            foreach (Word.Range rng in docs.Words)
            {
                AllWords.Add(rng.Text);
            }

        }

        private void BringNikkudToFront(object sender, EventArgs e)
        {
        }

        public void Save()
        {
            try
            {
                docs.Save();
            }
            catch (COMException) { }
        }


        public void Close()
        {
            object missing = System.Reflection.Missing.Value;
            object SaveOption = Word.WdSaveOptions.wdDoNotSaveChanges;
            try
            {
                ((Word._Application)docs.Application).Quit(ref SaveOption, ref missing, ref missing);
            }
            catch (COMException) { }
        }

        public void SetSelectionStart(int Position)
        {
            docs.ActiveWindow.Selection.Start = Position;
        }

        public void DotCurrentWord(string pDottedWord)
        {
            docs.ActiveWindow.Selection.Text = pDottedWord;
            docs.ActiveWindow.Selection.Start = docs.ActiveWindow.Selection.End;
        }

        public void Focus()
        {
            try
            {
                docs.ActiveWindow.SetFocus();
            }
            catch (COMException)
            { }
        }

        public void DeselectAll()
        {
            docs.ActiveWindow.Selection.End = docs.ActiveWindow.Selection.Start;
        }

        public void MultiplyWithHighlight()
        {

            object unit = Word.WdUnits.wdCharacter;
            object wdunit = WU.wdWord;
            object count = 1;
            object doubleCount = 2;
            object missing = Type.Missing;

            Highlight();
            docs.ActiveWindow.Selection.Copy();
            docs.ActiveWindow.Selection.MoveRight(ref unit, ref count, ref missing);
            docs.ActiveWindow.Selection.TypeText("/");
            docs.ActiveWindow.Selection.PasteAndFormat(Word.WdRecoveryType.wdFormatOriginalFormatting);
            docs.ActiveWindow.Selection.MoveLeft(ref wdunit, ref count, ref missing);
            docs.ActiveWindow.Selection.TypeBackspace();
            docs.ActiveWindow.Selection.MoveLeft(ref wdunit, ref doubleCount, ref missing);
        }

        public void Highlight()
        {
            docs.ActiveWindow.Selection.Range.HighlightColorIndex = Word.WdColorIndex.wdYellow;
        }

        public char CharInPos(int pPos)
        {
            return docs.Characters[pPos + 1].Text[0];
        }

        public void Select(int pStart, int pEnd)
        {
            object missing = true;
            docs.ActiveWindow.Selection.SetRange(pStart, pEnd);
            docs.ActiveWindow.ScrollIntoView(docs.ActiveWindow.Selection.Range, ref missing);
        }

        public void Cancel()
        {
            object steps = 1;
            docs.Undo(ref steps);
        }

        private string NextCharsFootnote(int pLength)
        {
            string txt = string.Empty;
            foreach (Word.Footnote note in docs.ActiveWindow.Selection.Footnotes)
            {
                txt += "☺ " + note.Range.Text + "\r";
                if (txt.Length - pLength >= SelectionStart)
                    break;
            }

            if (txt.Length < SelectionStart + pLength) pLength = Math.Max(txt.Length - SelectionStart, 0);
            return txt.Substring(Math.Min(SelectionStart, txt.Length), pLength);


        }

        internal string NextChars(int pLength)
        {
            string retVal = null;
            int TextEnd = mTextLength;
            int TextStart = docs.ActiveWindow.Selection.Start;
            Word.Range fotRange = null;

            if (docs.ActiveWindow.Panes.Count > 1 && docs.ActiveWindow.Panes[2].Selection.Active == true)
            {
                retVal = NextCharsFootnote(pLength);
            }
            else
            {
                int len = pLength;
                if (TextEnd - TextStart > pLength)
                {
                    len = pLength;
                    _currRange = docs.Range(TextStart, TextStart + len);
                    while (_currRange.Text == null)
                    {
                        len += pLength;
                        _currRange = docs.Range(TextStart, TextStart + len);
                    }
                }
                else
                    _currRange = docs.Range(TextStart, TextEnd - 1);
                retVal = _currRange.Text;
                if (fotRange != null) retVal += fotRange.Text;
                if (retVal == null) retVal = string.Empty;
            }

            return retVal;
        }

        internal void MultipleWithParentheses()
        {
            object unit = Word.WdUnits.wdCharacter;
            object count = 1;
            int start = this.SelectionStart;
            int end = SelectionEnd;
            int len = end - start;

            object steps = len;


            docs.ActiveWindow.Selection.Copy();
            docs.ActiveWindow.Selection.MoveLeft(ref unit, ref count, Type.Missing);
            docs.ActiveWindow.Selection.TypeText("(");
            docs.ActiveWindow.Selection.MoveRight(ref unit, ref steps, Type.Missing);
            docs.ActiveWindow.Selection.TypeText(") ");
            docs.ActiveWindow.Selection.PasteAndFormat(Word.WdRecoveryType.wdFormatOriginalFormatting);

            Select(start + len + 3, end + len + 3);
        }

        public bool IsTrackMode()
        {
            try
            {
                return docs.Application.ActiveDocument.TrackRevisions;
            }
            catch
            {
                return false;
            }
        }

        internal void ColorSelectedWord()
        {
            docs.ActiveWindow.Selection.Range.Shading.BackgroundPatternColor = Word.WdColor.wdColorLavender;
        }

        internal void RemoveColor(int pStart, int pLength)
        {
            docs.Range(pStart, pStart + pLength).Shading.BackgroundPatternColor = Word.WdColor.wdColorAutomatic;
        }

        public bool IsNextWordBold(int pLengthBeforeWord)
        {

            var tmp = _currRange.Characters[pLengthBeforeWord + 2];

            if (tmp.BoldBi == -1)
                return true;
            else
                return false;
        }

        public string NextWordFont(int pLengthBeforeWord)
        {
            var tmp = _currRange.Characters[pLengthBeforeWord + 1];
            return tmp.Font.Name;
        }

        public void MoveCursor(int CharsToMove)
        {
            object unit = Word.WdUnits.wdCharacter;
            object count = CharsToMove;
            docs.ActiveWindow.Selection.MoveRight(ref unit, ref count, Type.Missing);
        }

        internal object AllText()
        {
            return docs.Content.Text;
        }

        public string GetWord(int pIndex)
        {
            return docs.Words[pIndex].Text;
        }

        public void DotWord(int pIndex, string pDottedWord)
        {
            AllWords[pIndex - 1] = pDottedWord;
            docs.Words[pIndex].Text = pDottedWord;
        }


        internal void ColorWord(int pIndex)
        {
            docs.Words[pIndex].HighlightColorIndex = Word.WdColorIndex.wdGray25;
        }

        internal void RemoveColor(int pIndex)
        {
            docs.Words[pIndex].HighlightColorIndex = Word.WdColorIndex.wdAuto;
        }


        public void SelectWord(int pIndex)
        {
            docs.Words[pIndex].Select();

        }

        public int GetSelectedWordIndex()
        {
            int beg = SelectionStart - 1;
            int b = -1;
            int e = -1;
            int m = -1;
            int l = 1;
            int r = docs.Words.Count;
            bool found = false;
            while (!found && l < r)
            {
                m = (l + r) / 2;
                b = docs.Words[m].Start - 1;
                e = docs.Words[m + 1].Start - 1;
                if (e <= beg)
                    l = m + 1;
                else if (b > beg)
                    r = m;
                else
                    found = true;
            }

            return (found ? m : l) - 1;
        }

        internal int GetNumOfWords()
        {
            return docs.Words.Count;
        }

        public void ReplaceWord(int pIndex, string pWord)
        {
            string specialSigns = "&*%^~";
            bool isSpecial = pWord.Any(t => specialSigns.Contains(t));

            if (!isSpecial)
                docs.Words[pIndex + 1].Text = pWord;
            else
            {
                GoToWord(pIndex - 1);
                DeselectAll();
                int CharsTraversed = 0;
                for (int i = 0; i < pWord.Length; i++)
                {
                    if (specialSigns.Contains(pWord[i]))
                    {
                        object unit = WU.wdCharacter;
                        object count = i - CharsTraversed;
                        docs.ActiveWindow.Selection.MoveRight(ref unit, ref count, Type.Missing);
                        docs.ActiveWindow.Selection.Text = pWord[i].ToString();
                        CharsTraversed = i;
                    }
                }

            }
        }

        internal void PushIntoText(int pLocation, string pTextToPush)
        {
            docs.Range(pLocation, pLocation).InsertAfter(pTextToPush);
        }

        public void GoToWord(int pIndex)
        {
            Word.Range rng = docs.Words[pIndex + 2];
            rng.Select();
        }
    }
}
