/*
 * Drives a running InDesign instance through its COM automation model to walk the words of the
 * text holding the current selection and overwrite them one at a time. Open connects to the
 * application, then reads the active document and the selection's words into fields that later
 * calls rely on. InitCursor re-reads those fields and aligns the 1-based word cursor with the
 * selection. MoveCursor, NextWords, DotWord, SelectCurrentWord and IsLastWord all work from that
 * shared cursor. ReplaceWord and ReplaceWordWithObject instead take a 0-based index and add 1 to
 * reach InDesign's 1-based collections.
 */
using System;
using System.Linq;
using InDesign;

namespace MilelShevana
{
    class InDesignFile 
    {
        private Document doc;
        private Application app;
        private Story story;
        /// <summary>
        /// Words of the element containing the selection, indexed from 1; _selectedWordIndex
        /// follows that numbering.
        /// </summary>
        private Words wrds;

        public int TextLength
        {
            get
            {
                return doc.Selection[1].Parent.Contents.Length;
            }
        }

        public int SelectionStart
        {
            get
            {
                // Selection Index is treated as 1-based and shifted to a 0-based offset, which
                // NextChars passes to Substring.
                return doc.Selection[1].Index - 1;
            }
        }

        /// <summary>
        /// 1-based position in wrds, stepped by MoveCursor and reset by InitCursor.
        /// </summary>
        private int _selectedWordIndex = 1;

        public InDesignFile()
        {
            // Open's status string is not kept here, but exceptions thrown when no document or
            // text is selected still propagate.
            Open();
        }

        public string Open()
        {
            Type t;
            try { t = Type.GetTypeFromProgID("InDesign.Application"); }
            catch (NotImplementedException) { t = typeof(Application); }//אין COM (Mono)
            try
            {
                // Each failure becomes a Hebrew message returned to the caller rather than an
                // exception, chosen by matching substrings of the error text.
                app = (Application)Activator.CreateInstance(t);
            }
            catch (Exception e)
            {
                if (e.Message.Contains("CO_E_SERVER_EXEC_FAILURE"))
                    return "רב-נקד הופעל כמנהל ואינדיזיין לא, או ההפך. הפעל את שניהם באותה רמת הרשאה.";

                if (e.Message.Contains("E_NOINTERFACE"))
                    return "על מנת לאפשר לאינדיזיין לעבוד עם יישומי Microsoft Visual Studio, בהפעלה ראשונה יש למחוק את הקובץ Resources for Visual Basic.tlb מהתיקיה המתאימה לגירסת אינדיזיין שעליה אתם עובדים, בתוך C:\\ProgramData\\Adobe\\InDesign." +
                                "\nלאחר מכן יש להפעיל את אינדיזיין כמנהל.";

               	return "בעיה בהתקשרות ליישום אינדיזיין."
			     	+ "\n" + e.Message;
            }

            // Runs only once app is set, because it reads ActiveDocument from it; the empty string
            // below signals success.
            InitializeSelectedWordIndex();           

            return string.Empty;
        }
        private void InitializeSelectedWordIndex()
        {
            try
            {
                doc = app.ActiveDocument;
            }
            catch (Exception e)
            {
                throw new Exception("אין באינדיזיין מסמך פתוח.", e);
            }

            try
            {
                // Both reads go through Selection[1], so a selection without parent text fails
                // here and is rethrown with a Hebrew message.
                this.story = doc.Selection[1].ParentStory;
                this.wrds = doc.Selection[1].Parent.Words;
            }
            catch (Exception e)
            {
                throw new Exception("לא נבחר טקסט/תיבת טקסט באינדיזיין.", e);
            }
        }

        internal void MoveCursor(int pCharsToMove)
        {
            // Only the sign matters: any positive count advances one word, any negative count
            // steps back one, and zero leaves the cursor where it is.
            if (pCharsToMove > 0)
                _selectedWordIndex++;
            else if (pCharsToMove < 0)
                _selectedWordIndex--;
        }

        internal void DotWord(string pDottedWord)
        {
            string word = wrds[_selectedWordIndex].Contents;

            // When the word holds U+FFFC, the object replacement character, it is rewritten
            // character by character instead of all at once.
            int p = word.IndexOf('￼');

            if (p >= 0)
            {
                Characters chars = wrds[_selectedWordIndex].Characters;

                if (p > 0) // if nekuda isn't the first char in the word, delete all letters
                {
                    // Deletes from the end down to index 2, keeping the first and last characters;
                    // a 3-char word loses only char 2, then char 1 takes the dotted text.
                    for (int i = chars.Count - 1; i > 1; i--)
                        chars[i].Delete();

                    chars[1].Contents = pDottedWord;
                }
                else
                {
                    // Object at the front: everything after char 2 is deleted, so char 1 stays and
                    // char 2 receives the dotted text.
                    for (int i = chars.Count; i > 2; i-- )
                        chars[i].Delete();

                    chars[2].Contents = pDottedWord;
                }
            }
            else
            {
                wrds[_selectedWordIndex].Contents = pDottedWord;
            }
        }

        internal string NextChars(int pLength)
        {
            string word = doc.Selection[1].Parent.Contents;
            int offset = this.SelectionStart;

            // Clamps to the end of the text: with 10 chars, offset 7 and pLength 5, only 3 chars
            // come back.
            if (pLength < word.Length - offset)
                return word.Substring(offset, pLength);
            else
                return word.Substring(offset, word.Length - offset);
        }

        internal string[] NextWords()
        {
            // Returns the current and the following word, padding with empty strings once the
            // cursor reaches or passes the last word.
            if (_selectedWordIndex < wrds.Count)
            {
                return new string[] { wrds[_selectedWordIndex].Contents, wrds[_selectedWordIndex + 1].Contents };
            }
            else if (_selectedWordIndex <= wrds.Count)
            {
                return new string[] { wrds[_selectedWordIndex].Contents, string.Empty };
            }
            else
            {
                return new string[] { string.Empty, string.Empty };
            }
        }

        internal void Cancel()
        {
            doc.Undo();
        }

        internal void InitCursor()
        {
            InitializeSelectedWordIndex();
            // GetSelectedWordIndex is 0-based, so adding 1 matches the 1-based cursor.
            _selectedWordIndex = GetSelectedWordIndex() + 1;
        }

        internal string GetFileName()
        {
            return doc.Name;
        }

        internal string GetFileFullName()
        {
            return doc.FullName;
        }

        internal void Save()
        {
            // Type.Missing leaves the optional COM arguments at their defaults.
            doc.Save(Type.Missing, false, Type.Missing, false);
        }

        internal bool IsLastWord()
        {
            // True only after the cursor has moved past the final word, not while it is on it.
            return wrds.Count < _selectedWordIndex;
        }

        internal void SelectCurrentWord()
        {
            wrds[_selectedWordIndex].Select(idSelectionOptions.idReplaceWith);
        }

        internal int GetNumOfWords()
        {
            return wrds.Count;
        }

        internal string GetWordInIndex(int pIndex)
        {
            // Unlike ReplaceWord, pIndex is used here directly as a 1-based index.
            return wrds[pIndex].Contents;
        }

        public int GetSelectedWordIndex()
        {
            int offset = this.SelectionStart + 1;
            
            /* Find selected word (find a cursor will be between)
            * Searching through area between first word index, and last word index
            */

            int startrange = -1, endrange = -1, halfrange = -1;
			int fromindex = 1, toindex = wrds.Count;
			bool found = false;
			// Binary search over 1-based words that compares offset with the span from the middle
			// word's Index-1 to the next word's Index-1. With words at Index 1, 5, 9 and offset 6,
			// middle word 2 spans 4 to 8, so it is found and 1 is returned. halfrange stays below
			// toindex, so halfrange+1 never exceeds Count.
			while (!found && fromindex < toindex)
			{
				halfrange = (fromindex+toindex)/2;
				startrange = wrds[halfrange].Index -1;
				endrange = wrds[halfrange+1].Index -1;
				if (endrange <= offset)
					fromindex = halfrange + 1;
				else if (startrange > offset)
					toindex = halfrange;
				else
				{
					found = true;
				}			
			}
			// Without a hit, fromindex is where the range closed; in either case subtracting 1
			// yields a 0-based index.
			return ((found ? halfrange : fromindex) - 1);
        }

        public void ReplaceWord(int pIndex, string pWord)
        {
            wrds[pIndex+1].Contents = pWord;
        }

        // text with char 65532 (ObjChar type)
        public void ReplaceWordWithObject(int pIndex, string pWord)
        {
            Characters chars = wrds[pIndex+1].Characters;
            int totalchars = chars.Count;
            int cindex = 1; // the first char index in word sequence (chars of)
            int c;
            // Walks pWord with c and the document characters with cindex in step, copying
            // differing letters and stepping over U+FFFC on either side so document object
            // characters stay in place. Example: chars x, U+FFFC, y and pWord "xy": x matches, the
            // object advances only cindex, then the last char y receives the rest of pWord.
            for (c = 0; c < pWord.Length;)
            {
                if (chars[cindex].Contents != "￼" && pWord[c] != '￼') // no object char
                {
                    if (cindex < totalchars)
                    {
                        // When the only remaining character is an object, the rest of pWord goes
                        // into the current character, so the trailing object is kept.
                        if (((cindex + 1) == totalchars) && chars[cindex + 1].Contents == "￼")
                        {
                            chars[cindex].Contents = pWord.Substring(c);
                            break;
                        }
                        if (chars[cindex].Contents != pWord[c].ToString())
                            chars[cindex].Contents = pWord[c].ToString();
                        cindex = cindex + 1;
                        c = c + 1;
                    }
                    else
                    {
                        // On the word's last character, all leftover pWord text is written into it
                        // at once.
                        chars[cindex].Contents = pWord.Substring(c);
                        break;
                    }
                }
                else // objt char
                {
                    if (pWord[c] == '￼')
                        c = c + 1;
                    else if((cindex-1) < pWord.Length)
                    {
                        cindex = cindex + 1;
                        // A space in pWord that faces a document object is consumed along with it.
                        if (pWord[c] == ' ')
                            c++;
                    }
                }
             }
        }

        public void GoToWord(int pIndex)
        {
            // pIndex+2 addresses the word after the 0-based pIndex; its Index-1 then picks a
            // character in the parent text, which is selected.
            Word w = wrds[pIndex + 2];
            Characters cs = doc.Selection[1].Parent.Characters;
            cs[w.Index -1].Select();
        }
    }
}
