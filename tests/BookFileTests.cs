/*
 * Runs BookFile against Word and InDesign documents opened through TestDocument and compares the
 * whole text after each CheckDiqduq run. Each test connects with the program's Hebrew name and
 * places the cursor, either by selecting a word or by calling GoToWord, before it runs. A later
 * run on the same BookFile goes on from the word after the previous run's last word. The
 * characters '%', '&', '~', '*' and '^' in the expected text show where marks landed. Word gives
 * back its text ending in \r, while InDesign keeps the \n it was written with.
 */
using System;
using System.Threading.Tasks;
using MilelShevana;
using Xunit;

namespace MilelShevaNaDageshKamas.Tests
{
    public class BookFileTests
    {
        private const string Text = "שַׁבָּת הַמֶּלֶךְ יִשְׁמְרוּ קָרְבָּן מְלָכִים שַׁבָּת סוֹף";

        [Fact]
        public void Word_MarksTheWordsFromTheCursorOn_AndTheNextRunGoesOnAfterThem()
        {
            TestDocument.OpenInWord(Text + "\n");
            BookFile book = new BookFile();
            Assert.Equal(string.Empty, book.Connect("וורד"));
            // Word's Words collection counts from 1 and each word takes its trailing space, so
            // Words[2] is הַמֶּלֶךְ, and the run starts from it.
            TestDocument.Word.Words[2].Select();

            // This run of four covers הַמֶּלֶךְ, יִשְׁמְרוּ, קָרְבָּן and מְלָכִים. With the last
            // argument false, the sheva under the first letter of מְלָכִים gets no '~'.
            book.CheckDiqduq(true, true, true, true, 4, 0, 0, false, false, false);
            Assert.Equal("שַׁבָּת הַמּ%ֶ&לֶךְ יִשְׁמְ~רוּ קָ*רְבָּן מְלָכִים שַׁבָּת סוֹף\r", TestDocument.Word.Content.Text);

            // The cursor was not moved, so this run of one carries on with שַׁבָּת instead of
            // starting again at the selection.
            book.CheckDiqduq(true, true, true, true, 1, 0, 0, false, false, false);
            Assert.Equal("שַׁבָּת הַמּ%ֶ&לֶךְ יִשְׁמְ~רוּ קָ*רְבָּן מְלָכִים שַׁבּ%ָת סוֹף\r", TestDocument.Word.Content.Text);

            // the cursor right after a word, before its space
            TestDocument.OpenInWord(Text + "\n");
            book = new BookFile();
            book.Connect("וורד");
            // The start of the third word less one is the space after הַמֶּלֶךְ. The run of one
            // marks הַמֶּלֶךְ, so a cursor at a word's end makes that word the first of the run.
            TestDocument.Word.ActiveWindow.Selection.Start = TestDocument.Word.Words[3].Start - 1;
            book.CheckDiqduq(true, true, true, true, 1, 0, 0, false, false, false);
            Assert.Equal("שַׁבָּת הַמּ%ֶ&לֶךְ יִשְׁמְרוּ קָרְבָּן מְלָכִים שַׁבָּת סוֹף\r", TestDocument.Word.Content.Text);
        }

        [Fact]
        public void InDesign_MarksTheWordsFromTheCursorOn_WithTheFirstSheva_AndTheNextRunGoesOnAfterThem()
        {
            TestDocument.OpenInInDesign(Text + "\n");
            BookFile book = new BookFile();
            Assert.Equal(string.Empty, book.Connect("אינדיזיין"));
            TestDocument.InDesignStory.Words[2].Select(InDesign.idSelectionOptions.idReplaceWith);

            // This is the same run as in Word but with the last argument true, so מְלָכִים gets
            // '~' as well.
            book.CheckDiqduq(true, true, true, true, 4, 0, 0, false, false, true);
            Assert.Equal("שַׁבָּת הַמּ%ֶ&לֶךְ יִשְׁמְ~רוּ קָ*רְבָּן מְ~לָכִים שַׁבָּת סוֹף\n", TestDocument.InDesignStory.Contents);

            book.CheckDiqduq(true, true, true, true, 1, 0, 0, false, false, true);
            Assert.Equal("שַׁבָּת הַמּ%ֶ&לֶךְ יִשְׁמְ~רוּ קָ*רְבָּן מְ~לָכִים שַׁבּ%ָת סוֹף\n", TestDocument.InDesignStory.Contents);
        }

        [Fact]
        public void CheckDiqduq_MarksOnlyTheChecksAsked_AndLeavesAVerbEndingAndTheName()
        {
            TestDocument.OpenInWord("קָמְתִּי שָׁמְרוּ לְיהוָה דִּבֵּר הַמֶּלֶךְ\n");
            BookFile book = new BookFile();
            book.Connect("וורד");

            // With the first argument false, no '&' appears. The sheva of קָמְתִּי and the sheva
            // under the first letter of לְיהוָה stay unmarked even with the last argument true.
            book.CheckDiqduq(false, true, true, false, 5, 0, 0, false, false, true);

            Assert.Equal("קָמְתִּי שָׁמְ~רוּ לְיהוָה דִּבּ%ֵר הַמּ%ֶלֶךְ\r", TestDocument.Word.Content.Text);
        }

        [Fact]
        public void OlderRuleSet_MarksWithoutTheDialog_InWordAndInInDesign()
        {
            const string text = "הַמֶּלֶךְ מְלָכִים קָרְבָּן שַׁבָּת דִּבֵּר סוֹף\n";
            TestDocument.OpenInWord(text);
            BookFile book = new BookFile();
            book.Connect("וורד");

            // The five-argument overload marks a sheva under the first letter with '^' rather than
            // '~', and it writes no '%' in הַמֶּלֶךְ. A run of four leaves דִּבֵּר untouched.
            book.CheckDiqduq(true, true, true, true, 4);

            Assert.Equal("הַמֶּ&לֶךְ מְ^לָכִים קָ*רְבָּן שַׁבּ%ָת דִּבֵּר סוֹף\r", TestDocument.Word.Content.Text);

            TestDocument.OpenInInDesign(text);
            book = new BookFile();
            book.Connect("אינדיזיין");

            book.CheckDiqduq(true, true, true, true, 4);
            Assert.Equal("הַמֶּ&לֶךְ מְ^לָכִים קָ*רְבָּן שַׁבּ%ָת דִּבֵּר סוֹף\n", TestDocument.InDesignStory.Contents);

            // This run resumes at דִּבֵּר and stops at the end of the text, well short of 100
            // words.
            book.CheckDiqduq(true, true, true, true, 100);
            Assert.Equal("הַמֶּ&לֶךְ מְ^לָכִים קָ*רְבָּן שַׁבּ%ָת דִּבּ%ֵר סוֹף\n", TestDocument.InDesignStory.Contents);
        }

        [Fact]
        public void RealSigns_PutAMetegOnTheMilelAndARafeOnTheShevaNa()
        {
            TestDocument.OpenInWord("הַמֶּלֶךְ יִשְׁמְרוּ שָׁמְרוּ\n");
            BookFile book = new BookFile();
            book.Connect("וורד");

            // The three-argument overload inserts real points: a meteg (U+05BD) after the stressed
            // vowel of הַמֶּלֶךְ, and a rafe (U+05BF) between mem and its sheva. A run of two
            // stops before שָׁמְרוּ.
            book.CheckDiqduq(true, true, 2);
            Assert.Equal("הַמֶּ\u05BDלֶךְ יִשְׁמ\u05BFְרוּ שָׁמְרוּ\r", TestDocument.Word.Content.Text);

            book.CheckDiqduq(true, true, 100);
            Assert.Equal("הַמֶּ\u05BDלֶךְ יִשְׁמ\u05BFְרוּ שָׁמ\u05BFְרוּ\r", TestDocument.Word.Content.Text);

            // again over the same words: no second rafe
            book.GoToWord(-1);
            // GoToWord(-1) brought the cursor back to the first word, so this run goes over words
            // already marked, and the text must not change.
            book.CheckDiqduq(false, true, 100);
            Assert.Equal("הַמֶּ\u05BDלֶךְ יִשְׁמ\u05BFְרוּ שָׁמ\u05BFְרוּ\r", TestDocument.Word.Content.Text);
        }

        [Fact]
        public void CursorInTheLastWord_TheRunEnds_InWordAndInInDesign()
        {
            const string text = "הָאָרֶץ שָׁמְרוּ הַמֶּלֶךְ";
            TestDocument.OpenInWord(text);
            BookFile book = new BookFile();
            book.Connect("וורד");
            book.GoToWord(2);
            // GoToWord(2) leaves no word after the cursor in this three-word text. Wait(10000)
            // fails the test if the run does not end, and the text must stay as written.
            Assert.True(Task.Run(() => book.CheckDiqduq(true, true, true, true, 5, 0, 0, false, false, true)).Wait(10000));
            Assert.Equal(text + "\r", TestDocument.Word.Content.Text);

            TestDocument.OpenInInDesign(text);
            book = new BookFile();
            book.Connect("אינדיזיין");
            // GoToWord(1) here leads to הַמֶּלֶךְ, the last word, which is marked before the run
            // ends.
            book.GoToWord(1);
            Assert.True(Task.Run(() => book.CheckDiqduq(true, true, true, true, 5, 0, 0, false, false, true)).Wait(10000));
            Assert.Equal("הָאָרֶץ שָׁמְרוּ הַמּ%ֶ&לֶךְ", TestDocument.InDesignStory.Contents);
        }

        [Fact]
        public void InDesign_AnObjectAtAWordsEnd_IsKeptOnce()
        {
            TestDocument.OpenInInDesign("שָׁמְרוּ הָאָרֶץ\uFFFC סוֹף אֵת");
            BookFile book = new BookFile();
            book.Connect("אינדיזיין");

            book.CheckDiqduq(true, true, true, true, 3, 0, 0, false, false, true);

            // The object replacement character U+FFFC after הָאָרֶץ is still there exactly once,
            // and סוֹף is unchanged.
            Assert.Equal("שָׁמְ~רוּ הָאָ&רֶץ\uFFFC סוֹף אֵת", TestDocument.InDesignStory.Contents);
        }

        [Fact]
        public void GoToWord_PutsTheCursorOnTheWordAfterIt()
        {
            TestDocument.OpenInWord(Text + "\n");
            BookFile book = new BookFile();
            book.Connect("וורד");
            // GoToWord(n) makes the next run start at word n+1 counted from zero, here יִשְׁמְרוּ,
            // and GoToWord(2) below leads to קָרְבָּן.
            book.GoToWord(1);
            book.CheckDiqduq(true, true, true, true, 1, 0, 0, false, false, false);
            Assert.Equal("שַׁבָּת הַמֶּלֶךְ יִשְׁמְ~רוּ קָרְבָּן מְלָכִים שַׁבָּת סוֹף\r", TestDocument.Word.Content.Text);

            TestDocument.OpenInInDesign(Text + "\n");
            book = new BookFile();
            book.Connect("אינדיזיין");
            book.GoToWord(2);
            book.CheckDiqduq(true, true, true, true, 1, 0, 0, false, false, false);
            Assert.Equal("שַׁבָּת הַמֶּלֶךְ יִשְׁמְרוּ קָ*רְבָּן מְלָכִים שַׁבָּת סוֹף\n", TestDocument.InDesignStory.Contents);
        }

        [Fact]
        public void InDesign_InitCursor_StartsAtTheSelectedWord()
        {
            TestDocument.OpenInInDesign(Text);
            InDesignFile file = new InDesignFile();
            // InDesign's Words collection also counts from 1, so Words[3] is יִשְׁמְרוּ, which
            // InitCursor makes the first of NextWords.
            TestDocument.InDesignStory.Words[3].Select(InDesign.idSelectionOptions.idReplaceWith);
            file.InitCursor();
            Assert.Equal("יִשְׁמְרוּ", file.NextWords()[0]);
        }

        [Fact]
        public void Connect_WithNoDocumentOpen_GivesTheProgramsMessage()
        {
            TestDocument.CloseAll();

            Assert.Equal("לא נמצא קובץ וורד פתוח", new BookFile().Connect("וורד"));
            // Word reports a missing document through Connect's return value, while InDesign
            // reports it through an exception carrying the message.
            Exception ex = Assert.ThrowsAny<Exception>(() => new BookFile().Connect("אינדיזיין"));
            Assert.Equal("אין באינדיזיין מסמך פתוח.", ex.Message);
        }
    }
}
