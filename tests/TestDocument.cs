using System;
using System.IO;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MilelShevaNaDageshKamas.Tests
{
    /// <summary>
    /// The documents that the tests open in the Word and InDesign stand-ins, and what a run left in them.
    /// Hebrew is written as it is typed in Word: the letter, its shin dot and dagesh, then its vowel.
    /// </summary>
    static class TestDocument
    {
        public static void OpenInWord(string pText)
        {
            // Each call writes a new temp file and points WORD_DOCUMENT at its path. The file is
            // not deleted here.
            Environment.SetEnvironmentVariable("WORD_DOCUMENT", Write(pText));
        }

        public static void OpenInInDesign(string pText)
        {
            Environment.SetEnvironmentVariable("INDESIGN_DOCUMENT", Write(pText));
        }

        public static void CloseAll()
        {
            // Clearing both paths and quitting Word leaves no document open, which the no-document
            // test relies on.
            Environment.SetEnvironmentVariable("WORD_DOCUMENT", null);
            Environment.SetEnvironmentVariable("INDESIGN_DOCUMENT", null);
            // Quit takes its three optional arguments by ref, so one null object is passed for all
            // of them.
            object none = null;
            ((Word._Application)new Word.Application()).Quit(ref none, ref none, ref none);
        }

        public static Word.Document Word
        {
            // Each read takes the active document afresh, so it shows what the last run left.
            get { return new Word.Application().ActiveDocument; }
        }

        public static InDesign.Story InDesignStory
        {
            get { return new InDesign.Application().ActiveDocument.Selection[1].ParentStory; }
        }

        private static string Write(string pText)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, pText);
            return path;
        }
    }
}
