// Stand-in for Adobe InDesign's scripting object model (namespace InDesign), which this machine
// does not have. It holds only the members that InDesignFile calls. The document is one story:
// a UTF-8 text file kept in memory as plain text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace InDesign
{
    public enum idSelectionOptions { idReplaceWith }

    /// <summary>
    /// The running InDesign: one per process, so that every Application sees the same document.
    /// It has open the file named by INDESIGN_DOCUMENT, read when it is not the document already open.
    /// </summary>
    public class Application
    {
        private static Document sActive;

        public Document ActiveDocument
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("INDESIGN_DOCUMENT");
                if (string.IsNullOrEmpty(path))
                    throw new InvalidOperationException("No document is open.");
                if (sActive == null || sActive.FullName != Path.GetFullPath(path))
                    sActive = new Document(path);
                return sActive;
            }
        }
    }

    public class Document
    {
        private readonly Story mStory;
        internal Text mSelected;

        internal Document(string pPath)
        {
            FullName = Path.GetFullPath(pPath);
            mStory = new Story(this, File.ReadAllText(FullName, Encoding.UTF8));
            mSelected = new Text(mStory, 0, 0);
        }

        public string FullName { get; private set; }

        public string Name
        {
            get { return Path.GetFileName(FullName); }
        }

        public Selection Selection
        {
            get { return new Selection(mSelected); }
        }

        public void Undo()
        {
            mStory.Undo();
        }

        public void Save(object pTo, bool pStationery, object pVersionComments, bool pForceSave)
        {
            File.WriteAllText(FullName, mStory.Contents, new UTF8Encoding(false));
        }
    }

    /// <summary>
    /// What is selected: Selection[1] is the insertion point, word or character last selected.
    /// </summary>
    public class Selection
    {
        private readonly Text mText;

        internal Selection(Text pText)
        {
            mText = pText;
        }

        public Text this[int pIndex]
        {
            get
            {
                if (pIndex != 1)
                    throw new ArgumentOutOfRangeException("pIndex");
                return mText;
            }
        }
    }

    public class Story
    {
        private readonly Stack<string> mUndo = new Stack<string>();
        internal readonly Document mDocument;

        internal Story(Document pDocument, string pContents)
        {
            mDocument = pDocument;
            Contents = pContents;
        }

        public string Contents { get; private set; }

        public Words Words
        {
            get { return new Words(this); }
        }

        public Characters Characters
        {
            get { return new Characters(this, 0, Contents.Length); }
        }

        internal void Replace(int pStart, int pLength, string pText)
        {
            mUndo.Push(Contents);
            Contents = Contents.Substring(0, pStart) + pText + Contents.Substring(pStart + pLength);
        }

        internal void Undo()
        {
            if (mUndo.Count > 0)
                Contents = mUndo.Pop();
        }

        /// <summary>
        /// A word is a run of characters between spaces or line breaks: its start and its length.
        /// </summary>
        internal List<KeyValuePair<int, int>> WordSpans()
        {
            List<KeyValuePair<int, int>> spans = new List<KeyValuePair<int, int>>();
            int start = -1;
            for (int i = 0; i <= Contents.Length; i++)
            {
                bool separator = i == Contents.Length || " \r\n".IndexOf(Contents[i]) >= 0;
                if (separator && start >= 0)
                {
                    spans.Add(new KeyValuePair<int, int>(start, i - start));
                    start = -1;
                }
                else if (!separator && start < 0)
                    start = i;
            }
            return spans;
        }
    }

    /// <summary>
    /// A run of a story's characters, from 1-based Index on.
    /// </summary>
    public class Text
    {
        internal readonly Story mStory;
        internal readonly int mStart;
        internal readonly int mLength;

        internal Text(Story pStory, int pStart, int pLength)
        {
            mStory = pStory;
            mStart = pStart;
            mLength = pLength;
        }

        public Story Parent
        {
            get { return mStory; }
        }

        public Story ParentStory
        {
            get { return mStory; }
        }

        public int Index
        {
            get { return mStart + 1; }
        }

        public string Contents
        {
            get { return mStory.Contents.Substring(mStart, mLength); }
            // Writing text makes no inline object: an object's placeholder (U+FFFC) in it is dropped.
            set { mStory.Replace(mStart, mLength, value.Replace("\uFFFC", string.Empty)); }
        }

        public Characters Characters
        {
            get { return new Characters(mStory, mStart, mLength); }
        }
    }

    public class Word : Text
    {
        internal Word(Story pStory, int pStart, int pLength)
            : base(pStory, pStart, pLength)
        {
        }

        public void Select(idSelectionOptions pExistingSelection)
        {
            mStory.mDocument.mSelected = this;
        }
    }

    public class Character : Text
    {
        internal Character(Story pStory, int pStart)
            : base(pStory, pStart, 1)
        {
        }

        public void Delete()
        {
            Contents = string.Empty;
        }

        public void Select()
        {
            mStory.mDocument.mSelected = this;
        }
    }

    public class Words
    {
        private readonly Story mStory;

        internal Words(Story pStory)
        {
            mStory = pStory;
        }

        public int Count
        {
            get { return mStory.WordSpans().Count; }
        }

        public Word this[int pIndex]
        {
            get
            {
                KeyValuePair<int, int> span = mStory.WordSpans()[pIndex - 1];
                return new Word(mStory, span.Key, span.Value);
            }
        }
    }

    public class Characters
    {
        private readonly Story mStory;
        private readonly int mStart;

        internal Characters(Story pStory, int pStart, int pCount)
        {
            mStory = pStory;
            mStart = pStart;
            Count = pCount;
        }

        public int Count { get; private set; }

        public Character this[int pIndex]
        {
            get
            {
                if (pIndex < 1 || pIndex > Count)
                    throw new ArgumentOutOfRangeException("pIndex");
                return new Character(mStory, mStart + pIndex - 1);
            }
        }
    }
}
