// Stand-in for Microsoft Word's object model (Microsoft.Office.Interop.Word), which this machine
// does not have. It holds only the members that WordFile calls. The document is a UTF-8 text file
// kept in memory as plain text, with Word's paragraph marks; it has no formatting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Word
{
    public enum WdUnits { wdCharacter, wdWord }

    public enum WdSaveOptions { wdDoNotSaveChanges }

    public enum WdRecoveryType { wdFormatOriginalFormatting }

    public enum WdColorIndex { wdAuto, wdYellow, wdGray25 }

    public enum WdColor { wdColorAutomatic, wdColorLavender }

    public interface _Application
    {
        void Quit(ref object pSaveChanges, ref object pOriginalFormat, ref object pRouteDocument);
    }

    /// <summary>
    /// The running Word: one per process, so that every Application sees the same documents.
    /// It opens the file named by WORD_DOCUMENT when that file is not the active document.
    /// </summary>
    public class Application : _Application
    {
        private static readonly Documents sDocuments = new Documents();

        public Documents Documents
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("WORD_DOCUMENT");
                if (!string.IsNullOrEmpty(path)
                    && (sDocuments.Count == 0 || sDocuments.Active.FullName != Path.GetFullPath(path)))
                    sDocuments.Open(path);
                return sDocuments;
            }
        }

        public Document ActiveDocument
        {
            get { return Documents.Active; }
        }

        public bool Visible { get; set; }

        /// <summary>
        /// Closes every document without saving it.
        /// </summary>
        public void Quit(ref object pSaveChanges, ref object pOriginalFormat, ref object pRouteDocument)
        {
            sDocuments.Close();
        }
    }

    public class Documents
    {
        private readonly List<Document> mOpen = new List<Document>();

        public int Count
        {
            get { return mOpen.Count; }
        }

        internal Document Active
        {
            get
            {
                if (mOpen.Count == 0)
                    throw new InvalidOperationException("No document is open.");
                return mOpen[mOpen.Count - 1];
            }
        }

        public Document Open(ref object pFileName, ref object p2, ref object pReadOnly, ref object p4,
            ref object p5, ref object p6, ref object p7, ref object p8, ref object p9, ref object p10,
            ref object p11, ref object pVisible, ref object p13, ref object p14, ref object p15, ref object p16)
        {
            // Every argument but the file name is ignored, so read-only or visibility options have
            // no effect, unlike Word, which honours them.
            return Open((string)pFileName);
        }

        internal Document Open(string pPath)
        {
            Document doc = new Document(pPath);
            mOpen.Add(doc);
            return doc;
        }

        internal void Close()
        {
            mOpen.Clear();
        }
    }

    public class Document
    {
        internal string mText = "\r";
        private readonly Stack<string> mUndo = new Stack<string>();
        private readonly Window mWindow;

        public Document()
        {
            mWindow = new Window(this);
        }

        internal Document(string pPath)
            : this()
        {
            FullName = Path.GetFullPath(pPath);
            string text = File.ReadAllText(FullName, Encoding.UTF8).Replace("\r\n", "\r").Replace('\n', '\r');
            mText = text.EndsWith("\r") ? text : text + "\r";
        }

        public string FullName { get; private set; }

        public string Name
        {
            get { return Path.GetFileName(FullName); }
        }

        public Window ActiveWindow
        {
            get { return mWindow; }
        }

        public Words Words
        {
            get { return new Words(this); }
        }

        public Characters Characters
        {
            get { return new Characters(this, 0); }
        }

        public Range Content
        {
            get { return new Range(this, 0, mText.Length); }
        }

        /// <summary>
        /// Only stored: later edits are applied outright, while Word records them as tracked
        /// revisions when this is true.
        /// </summary>
        public bool TrackRevisions { get; set; }

        public Application Application
        {
            get { return new Application(); }
        }

        public Range Range(int pStart, int pEnd)
        {
            return new Range(this, pStart, pEnd);
        }

        public void Save()
        {
            File.WriteAllText(FullName, mText.Replace('\r', '\n'), new UTF8Encoding(false));
        }

        public bool Undo(ref object pTimes)
        {
            for (int i = 0; i < (int)pTimes; i++)
            {
                if (mUndo.Count == 0)
                    return false;
                mText = mUndo.Pop();
            }
            return true;
        }

        internal void Replace(int pStart, int pEnd, string pText)
        {
            mUndo.Push(mText);
            mText = mText.Substring(0, pStart) + pText + mText.Substring(pEnd);
        }

        /// <summary>
        /// A word is a run of letters, digits and combining marks (points, accents, and a maqaf inside
        /// a word), or any other character alone; with the spaces after it.
        /// </summary>
        internal List<int> WordStarts()
        {
            List<int> starts = new List<int>();
            int i = 0;
            while (i < mText.Length)
            {
                starts.Add(i);
                if (!IsWordChar(i))
                    i++;
                else
                    while (i < mText.Length && IsWordChar(i))
                        i++;
                while (i < mText.Length && mText[i] == ' ')
                    i++;
            }
            return starts;
        }

        private bool IsWordChar(int pIndex)
        {
            if (mText[pIndex] == '\u05BE')
                return pIndex > 0 && pIndex < mText.Length - 1
                    && IsLetterOrMark(mText[pIndex - 1]) && IsLetterOrMark(mText[pIndex + 1]);
            return IsLetterOrMark(mText[pIndex]);
        }

        private static bool IsLetterOrMark(char pChar)
        {
            UnicodeCategory category = char.GetUnicodeCategory(pChar);
            return char.IsLetterOrDigit(pChar) || category == UnicodeCategory.NonSpacingMark
                || category == UnicodeCategory.SpacingCombiningMark || category == UnicodeCategory.EnclosingMark;
        }
    }

    public class Window
    {
        private readonly Selection mSelection;
        private readonly Panes mPanes;

        internal Window(Document pDocument)
        {
            mSelection = new Selection(pDocument);
            mPanes = new Panes(mSelection);
        }

        public Selection Selection
        {
            get { return mSelection; }
        }

        public bool Active
        {
            get { return true; }
        }

        public Panes Panes
        {
            get { return mPanes; }
        }

        public void SetFocus()
        {
        }

        /// <summary>
        /// This empty body scrolls nothing, while Word scrolls the document window so that the
        /// given range is visible.
        /// </summary>
        public void ScrollIntoView(Range pRange, ref object pStart)
        {
        }
    }

    /// <summary>
    /// A window without footnotes has one pane.
    /// </summary>
    public class Panes
    {
        private readonly Pane mPane;

        internal Panes(Selection pSelection)
        {
            mPane = new Pane(pSelection);
        }

        public int Count
        {
            get { return 1; }
        }

        public Pane this[int pIndex]
        {
            get
            {
                if (pIndex != 1)
                    throw new ArgumentOutOfRangeException("pIndex");
                return mPane;
            }
        }
    }

    public class Pane
    {
        internal Pane(Selection pSelection)
        {
            Selection = pSelection;
        }

        public Selection Selection { get; private set; }
    }

    public class Selection
    {
        private static string sClipboard = string.Empty;
        private readonly Document mDocument;
        private int mStart;
        private int mEnd;

        internal Selection(Document pDocument)
        {
            mDocument = pDocument;
        }

        public int Start
        {
            get { return mStart; }
            set
            {
                mStart = value;
                if (mEnd < value)
                    mEnd = value;
            }
        }

        public int End
        {
            get { return mEnd; }
            set
            {
                mEnd = value;
                if (mStart > value)
                    mStart = value;
            }
        }

        public int StoryLength
        {
            get { return mDocument.mText.Length; }
        }

        public string Text
        {
            get { return mDocument.mText.Substring(mStart, mEnd - mStart); }
            set
            {
                mDocument.Replace(mStart, mEnd, value);
                mEnd = mStart + value.Length;
            }
        }

        public Range Range
        {
            get { return new Range(mDocument, mStart, mEnd); }
        }

        /// <summary>
        /// Always gives an empty array here, while Word's Selection.Footnotes is a collection of
        /// the footnotes in the selection.
        /// </summary>
        public Footnote[] Footnotes
        {
            get { return new Footnote[0]; }
        }

        public bool Active
        {
            get { return true; }
        }

        public void SetRange(int pStart, int pEnd)
        {
            mStart = pStart;
            mEnd = pEnd;
        }

        public void Copy()
        {
            // The copied text goes to a private field shared by all selections, not to the system
            // clipboard as in Word, and PasteAndFormat types it back as plain text.
            sClipboard = Text;
        }

        public void PasteAndFormat(WdRecoveryType pType)
        {
            TypeText(sClipboard);
        }

        public void TypeText(string pText)
        {
            Text = pText;
            mStart = mEnd;
        }

        public void TypeBackspace()
        {
            if (mStart == mEnd && mStart > 0)
                mStart--;
            Text = string.Empty;
        }

        public int MoveRight(ref object pUnit, ref object pCount, ref object pExtend)
        {
            return Move((WdUnits)pUnit, (int)pCount);
        }

        public int MoveRight(ref object pUnit, ref object pCount, object pExtend)
        {
            return Move((WdUnits)pUnit, (int)pCount);
        }

        public int MoveLeft(ref object pUnit, ref object pCount, ref object pExtend)
        {
            return Move((WdUnits)pUnit, -(int)pCount);
        }

        public int MoveLeft(ref object pUnit, ref object pCount, object pExtend)
        {
            return Move((WdUnits)pUnit, -(int)pCount);
        }

        /// <summary>
        /// Moves the insertion point; on a selection that is not collapsed the first step only
        /// collapses it to its end (right) or its start (left).
        /// </summary>
        private int Move(WdUnits pUnit, int pCount)
        {
            int position = pCount > 0 ? mEnd : mStart;
            int steps = Math.Abs(pCount);
            if (mStart != mEnd && steps > 0)
                steps--;
            for (; steps > 0; steps--)
            {
                if (pUnit == WdUnits.wdCharacter)
                    position += Math.Sign(pCount);
                else
                {
                    List<int> starts = mDocument.WordStarts();
                    starts.Add(mDocument.mText.Length);
                    position = pCount > 0 ? starts.Find(s => s > position) : starts.FindLast(s => s < position);
                }
            }
            position = Math.Max(0, Math.Min(position, mDocument.mText.Length - 1));
            mStart = mEnd = position;
            // Always reports the full count asked for, even when clamping stopped the move early,
            // while Word returns the number of units actually moved.
            return Math.Abs(pCount);
        }
    }

    public class Range
    {
        private readonly Document mDocument;
        private readonly Shading mShading = new Shading();
        private readonly Font mFont = new Font();

        internal Range(Document pDocument, int pStart, int pEnd)
        {
            mDocument = pDocument;
            Start = pStart;
            End = pEnd;
        }

        public int Start { get; private set; }

        public int End { get; private set; }

        public string Text
        {
            get { return mDocument.mText.Substring(Start, End - Start); }
            set
            {
                mDocument.Replace(Start, End, value);
                End = Start + value.Length;
            }
        }

        /// <summary>
        /// Only stored, with no effect on the text, while in Word it sets the range's highlight
        /// formatting.
        /// </summary>
        public WdColorIndex HighlightColorIndex { get; set; }

        public Shading Shading
        {
            get { return mShading; }
        }

        public Characters Characters
        {
            get { return new Characters(mDocument, Start); }
        }

        /// <summary>
        /// Plain text is never bold.
        /// </summary>
        public int BoldBi
        {
            get { return 0; }
        }

        public Font Font
        {
            get { return mFont; }
        }

        public void Select()
        {
            mDocument.ActiveWindow.Selection.SetRange(Start, End);
        }

        public void InsertAfter(string pText)
        {
            mDocument.Replace(End, End, pText);
            End += pText.Length;
        }
    }

    public class Shading
    {
        public WdColor BackgroundPatternColor { get; set; }
    }

    public class Font
    {
        public string Name { get; set; }
    }

    public class Footnote
    {
        public Range Range { get; private set; }
    }

    public class Words : IEnumerable
    {
        private readonly Document mDocument;

        internal Words(Document pDocument)
        {
            mDocument = pDocument;
        }

        public int Count
        {
            get { return mDocument.WordStarts().Count; }
        }

        public Range this[int pIndex]
        {
            get
            {
                List<int> starts = mDocument.WordStarts();
                if (pIndex < 1 || pIndex > starts.Count)
                    throw new ArgumentOutOfRangeException("pIndex");
                int end = pIndex < starts.Count ? starts[pIndex] : mDocument.mText.Length;
                return new Range(mDocument, starts[pIndex - 1], end);
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++)
                yield return this[i];
        }
    }

    public class Characters
    {
        private readonly Document mDocument;
        private readonly int mStart;

        internal Characters(Document pDocument, int pStart)
        {
            mDocument = pDocument;
            mStart = pStart;
        }

        public Range this[int pIndex]
        {
            // No bounds check here: an index outside the range gives a Range past its end or
            // before its start, while Word throws for a member of the collection that does not
            // exist.
            get { return new Range(mDocument, mStart + pIndex - 1, mStart + pIndex); }
        }
    }
}
