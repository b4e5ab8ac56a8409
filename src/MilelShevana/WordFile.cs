/*
 * Wraps a Word document through COM interop. It attaches to a running Word or opens a named file,
 * reads and replaces words through the one-based Words collection, and finds the word under the
 * cursor. It inserts marker characters in place and offers selection, highlighting, undo and
 * duplication helpers. Most members act on doc.ActiveWindow.Selection, so their effect depends on
 * where earlier calls left the cursor. _currRange is shared state: NextChars sets it, and
 * IsNextWordBold and NextWordFont read it. AllWords is filled only when a file is opened by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Linq;

using Word = Microsoft.Office.Interop.Word;
using WU = Microsoft.Office.Interop.Word.WdUnits;

namespace MilelShevana
{
    class WordFile
    {
        /// <summary>
        /// Filled by InitWordsList, which only Open calls. DotWord keeps it in step with the
        /// document at index - 1.
        /// </summary>
        public List<string> AllWords;

        private Word.Application WordApp;
        private Word.Document doc;
        /// <summary>
        /// Range from the last NextChars call; the bold and font queries index into it.
        /// </summary>
        private Word.Range _currRange;

        private int mTextLength
        {
            get
            {
                return doc.ActiveWindow.Selection.StoryLength - 1;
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
                return doc.ActiveWindow.Selection.Start;
            }
        }

        private int SelectionEnd
        {
            get
            {
                return doc.ActiveWindow.Selection.End;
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


        /// <summary>
        /// Opens FileName in a new, visible Word instance and fills AllWords.
        /// </summary>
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

            // Attaches to a running Word instance. Only NotImplementedException leads to a new
            // instance; other failures propagate.
            try { WordApp = (Word.Application)Marshal.GetActiveObject("Word.Application"); }
            catch (NotImplementedException) { WordApp = new Word.Application(); }//אין COM (Mono)
            // Takes whichever document is active. When Word has none it throws, and
            // BookFile.Connect returns that message.
            if (WordApp.Documents.Count > 0)
            {
                doc = WordApp.ActiveDocument;
                FullName = doc.FullName;
                Name = doc.Name;
            }
            else
                throw new Exception("לא נמצא קובץ וורד פתוח");
        }

        /// <summary>
        /// יצירת קובץ וורד דמה
        /// </summary>
       private void Open(bool pIsVisible)
        {
            // Always starts a new Word instance. doc gets a placeholder Document first, so the
            // catch block has an object to test when Documents.Open fails.
            WordApp = new Word.Application();
            doc = new Word.Document();
            object FileToOpen = FullName;
            object missing = System.Reflection.Missing.Value;
            object WordAsReadOnly = false;
            object isVisible = pIsVisible;
            try
            {

                // Arguments are positional: the third is ReadOnly, set to false, and the twelfth
                // is Visible; the rest stay Missing.
                doc = WordApp.Documents.Open(ref FileToOpen, ref missing,
                    ref WordAsReadOnly, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref isVisible, ref missing, ref missing, ref missing, ref missing);

                WordApp.Visible = pIsVisible;
                InitWordsList();
            }
            catch (Exception)
            {
                // On failure, Word is quit without saving if the window is active, and the
                // original exception is rethrown.
                if (doc.ActiveWindow.Active) this.Close();

                throw;
            }
        }

        public void InitWordsList()
        {
            AllWords = new List<string>();
            // Stores each range's text in collection order, so AllWords[k] matches doc.Words[k +
            // 1].
            foreach (Word.Range rng in doc.Words)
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
                // COM failures while saving are ignored.
                doc.Save();
            }
            catch (COMException) { }
        }


        public void Close()
        {
            object missing = System.Reflection.Missing.Value;
            object SaveOption = Word.WdSaveOptions.wdDoNotSaveChanges;
            // Quits the whole Word application, not just this document, and discards unsaved
            // changes; COM errors are ignored.
            try
            {
                ((Word._Application)doc.Application).Quit(ref SaveOption, ref missing, ref missing);
            }
            catch (COMException) { }
        }

        public void SetSelectionStart(int Position)
        {
            doc.ActiveWindow.Selection.Start = Position;
        }

        /// <summary>
        /// Replaces the selection with pDottedWord, then collapses the cursor to just after it.
        /// </summary>
        public void DotCurrentWord(string pDottedWord)
        {
            doc.ActiveWindow.Selection.Text = pDottedWord;
            doc.ActiveWindow.Selection.Start = doc.ActiveWindow.Selection.End;
        }

        public void Focus()
        {
            try
            {
                doc.ActiveWindow.SetFocus();
            }
            catch (COMException)
            { }
        }

        public void DeselectAll()
        {
            doc.ActiveWindow.Selection.End = doc.ActiveWindow.Selection.Start;
        }

        /// <summary>
        /// Highlights the selection yellow, then types a '/' after it and pastes a copy with its
        /// original formatting. Finally it moves back by words, deleting one character on the way.
        /// </summary>
        public void MultiplyWithHighlight()
        {

            object unit = Word.WdUnits.wdCharacter;
            object wdunit = WU.wdWord;
            object count = 1;
            object doubleCount = 2;
            object missing = Type.Missing;

            Highlight();
            doc.ActiveWindow.Selection.Copy();
            doc.ActiveWindow.Selection.MoveRight(ref unit, ref count, ref missing);
            doc.ActiveWindow.Selection.TypeText("/");
            doc.ActiveWindow.Selection.PasteAndFormat(Word.WdRecoveryType.wdFormatOriginalFormatting);
            doc.ActiveWindow.Selection.MoveLeft(ref wdunit, ref count, ref missing);
            doc.ActiveWindow.Selection.TypeBackspace();
            doc.ActiveWindow.Selection.MoveLeft(ref wdunit, ref doubleCount, ref missing);
        }

        public void Highlight()
        {
            doc.ActiveWindow.Selection.Range.HighlightColorIndex = Word.WdColorIndex.wdYellow;
        }

        public char CharInPos(int pPos)
        {
            // Characters is one-based, so zero-based pPos reads character pPos + 1.
            return doc.Characters[pPos + 1].Text[0];
        }

        public void Select(int pStart, int pEnd)
        {
            object start = true;
            doc.ActiveWindow.Selection.SetRange(pStart, pEnd);
            // Scrolls so that the new selection is visible, aligned by its start.
            doc.ActiveWindow.ScrollIntoView(doc.ActiveWindow.Selection.Range, ref start);
        }

        public void Cancel()
        {
            object steps = 1;
            doc.Undo(ref steps);
        }

        /// <summary>
        /// Joins the selection's footnotes as '☺ ' + text + '\r', stopping once the string is long
        /// enough. It then cuts pLength characters from offset SelectionStart, shortened or empty
        /// near the end. With SelectionStart 10 and pLength 5, it stops at the first footnote that
        /// brings the length to 15 or more and returns characters 10 to 14.
        /// </summary>
        private string NextCharsFootnote(int pLength)
        {
            string txt = string.Empty;
            foreach (Word.Footnote note in doc.ActiveWindow.Selection.Footnotes)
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
            int TextStart = doc.ActiveWindow.Selection.Start;

            // When a second pane exists and its selection is active, the text comes from the
            // footnotes instead of the main story.
            if (doc.ActiveWindow.Panes.Count > 1 && doc.ActiveWindow.Panes[2].Selection.Active == true)
            {
                retVal = NextCharsFootnote(pLength);
            }
            else
            {
                int len = pLength;
                // With more than pLength characters left, the range grows by pLength at a time
                // until Word returns text for it. With pLength 10 it tries 10, then 20, and so on.
                // Near the end, the range runs to TextEnd - 1.
                if (TextEnd - TextStart > pLength)
                {
                    len = pLength;
                    _currRange = doc.Range(TextStart, TextStart + len);
                    while (_currRange.Text == null)
                    {
                        len += pLength;
                        _currRange = doc.Range(TextStart, TextStart + len);
                    }
                }
                else
                    _currRange = doc.Range(TextStart, TextEnd - 1);
                retVal = _currRange.Text;
                if (retVal == null) retVal = string.Empty;
            }

            return retVal;
        }

        /// <summary>
        /// Turns a selection X into '(X) X' and selects the pasted copy. For a selection at 100 of
        /// length 5, '(' and ') ' add three characters before the copy, so the copy spans 100 + 5 +
        /// 3 = 108 to 105 + 5 + 3 = 113.
        /// </summary>
        internal void MultipleWithParentheses()
        {
            object unit = Word.WdUnits.wdCharacter;
            object count = 1;
            int start = this.SelectionStart;
            int end = SelectionEnd;
            int len = end - start;

            object steps = len;


            doc.ActiveWindow.Selection.Copy();
            doc.ActiveWindow.Selection.MoveLeft(ref unit, ref count, Type.Missing);
            doc.ActiveWindow.Selection.TypeText("(");
            doc.ActiveWindow.Selection.MoveRight(ref unit, ref steps, Type.Missing);
            doc.ActiveWindow.Selection.TypeText(") ");
            doc.ActiveWindow.Selection.PasteAndFormat(Word.WdRecoveryType.wdFormatOriginalFormatting);

            Select(start + len + 3, end + len + 3);
        }

        public bool IsTrackMode()
        {
            try
            {
                // Any failure while reading TrackRevisions is reported as false.
                return doc.Application.ActiveDocument.TrackRevisions;
            }
            catch
            {
                return false;
            }
        }

        internal void ColorSelectedWord()
        {
            doc.ActiveWindow.Selection.Range.Shading.BackgroundPatternColor = Word.WdColor.wdColorLavender;
        }

        internal void RemoveColor(int pStart, int pLength)
        {
            doc.Range(pStart, pStart + pLength).Shading.BackgroundPatternColor = Word.WdColor.wdColorAutomatic;
        }

        public bool IsNextWordBold(int pLengthBeforeWord)
        {

            // Word reports -1 for true. This reads _currRange, so NextChars must have run first.
            // It checks one-based character pLengthBeforeWord + 2 of that range.
            if (_currRange.Characters[pLengthBeforeWord + 2].BoldBi == -1)
                return true;
            else
                return false;
        }

        public string NextWordFont(int pLengthBeforeWord)
        {
            return _currRange.Characters[pLengthBeforeWord + 1].Font.Name;
        }

        public void MoveCursor(int CharsToMove)
        {
            object unit = Word.WdUnits.wdCharacter;
            object count = CharsToMove;
            doc.ActiveWindow.Selection.MoveRight(ref unit, ref count, Type.Missing);
        }

        internal object AllText()
        {
            return doc.Content.Text;
        }

        /// <summary>
        /// pIndex is one-based, as in Word's Words collection.
        /// </summary>
        public string GetWord(int pIndex)
        {
            return doc.Words[pIndex].Text;
        }

        /// <summary>
        /// pIndex is one-based for doc.Words and shifted down by one for AllWords, so both stay in
        /// step.
        /// </summary>
        public void DotWord(int pIndex, string pDottedWord)
        {
            AllWords[pIndex - 1] = pDottedWord;
            doc.Words[pIndex].Text = pDottedWord;
        }


        internal void ColorWord(int pIndex)
        {
            doc.Words[pIndex].HighlightColorIndex = Word.WdColorIndex.wdGray25;
        }

        internal void RemoveColor(int pIndex)
        {
            doc.Words[pIndex].HighlightColorIndex = Word.WdColorIndex.wdAuto;
        }


        public void SelectWord(int pIndex)
        {
            doc.Words[pIndex].Select();

        }

        /// <summary>
        /// Binary search over the one-based Words collection for the word whose span holds the
        /// cursor; the result is zero-based. For words starting at 0, 5 and 10 with the cursor at
        /// 7, beg is 6 and the first midpoint m = 2 has b = 4 and e = 9. Since 4 &lt;= 6 &lt; 9 it
        /// is found, and the method returns 1.
        /// </summary>
        public int GetSelectedWordIndex()
        {
            int beg = SelectionStart - 1;
            int b = -1;
            int e = -1;
            int m = -1;
            int l = 1;
            int r = doc.Words.Count;
            bool found = false;
            while (!found && l < r)
            {
                m = (l + r) / 2;
                b = doc.Words[m].Start - 1;
                e = doc.Words[m + 1].Start - 1;
                if (e <= beg)
                    l = m + 1;
                else if (b > beg)
                    r = m;
                else
                    found = true;
            }

            // On a miss, l - 1 is returned, the word at which the search narrowed.
            return (found ? m : l) - 1;
        }

        internal int GetNumOfWords()
        {
            return doc.Words.Count;
        }

        /// <summary>
        /// Without marker characters, the whole word text is replaced at one-based index pIndex +
        /// 1. With markers, only the marker characters are typed in place, and the other characters
        /// of pWord are not written.
        /// </summary>
        public void ReplaceWord(int pIndex, string pWord)
        {
            string specialSigns = "&*%^~";
            bool isSpecial = pWord.Any(t => specialSigns.Contains(t));

            if (!isSpecial)
                doc.Words[pIndex + 1].Text = pWord;
            else
            {
                // GoToWord(pIndex - 1) selects doc.Words[pIndex + 1], the target word, and
                // deselecting leaves the cursor at its start.
                GoToWord(pIndex - 1);
                DeselectAll();
                int CharsTraversed = 0;
                for (int i = 0; i < pWord.Length; i++)
                {
                    if (specialSigns.Contains(pWord[i]))
                    {
                        object unit = WU.wdCharacter;
                        // The move is the gap between successive marker indexes in pWord. For
                        // 'ab~cd&' the cursor moves 2 and types '~', then moves 6 - 2 = 4 and
                        // types '&'.
                        object count = i - CharsTraversed;
                        doc.ActiveWindow.Selection.MoveRight(ref unit, ref count, Type.Missing);
                        doc.ActiveWindow.Selection.Text = pWord[i].ToString();
                        CharsTraversed = i;
                    }
                }

            }
        }

        internal void PushIntoText(int pLocation, string pTextToPush)
        {
            // Inserts pTextToPush at character position pLocation of the document.
            doc.Range(pLocation, pLocation).InsertAfter(pTextToPush);
        }

        public void GoToWord(int pIndex)
        {
            // pIndex is zero-based in BookFile's counting, so adding 2 selects the word after it
            // in the one-based collection.
            Word.Range rng = doc.Words[pIndex + 2];
            rng.Select();
        }
    }
}
