/*
 * Checks the review dialog that CheckDiqduq opens for marked words when its eighth or ninth
 * argument is true. Review runs the check while a timer finds each visible MillaDesign dialog,
 * records the word and its proposed marked form, and answers with the next scripted action. Find
 * and Press look up controls by name, and StartTests reuses them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MilelShevana;
using Xunit;

namespace MilelShevaNaDageshKamas.Tests
{
    public class ReviewDialogTests
    {
        [Fact]
        public void OkWritesTheEditedWord_SkipLeavesTheWord_CancelEndsTheRun_AndTheDialogReopensWhereItWasLeft()
        {
            TestDocument.OpenInWord("חָכְמָה יִשְׁמְרוּ קָרְבָּן שַׁבָּת\n");
            BookFile book = new BookFile();
            book.Connect("וורד");
            Point whereLeft = Point.Empty;

            // The first answer writes an edited form and moves the dialog. The second records
            // where the dialog reopened and skips the word, leaving it unmarked. Cancel on
            // קָרְבָּן ends the run, so that word and שַׁבָּת stay as they were.
            List<string> shown = Review(() => book.CheckDiqduq(true, true, true, true, 4, 0, 0, true, false, false),
                dialog =>
                {
                    Find<TextBox>(dialog, "txtFixedWord").Text = "חָ*כְמָה ";
                    dialog.Location = new Point(321, 123);
                    Press(dialog, "btnOk");
                },
                dialog =>
                {
                    whereLeft = dialog.Location;
                    Press(dialog, "btnSkip");
                },
                dialog => Press(dialog, "btnCancel"));

            Assert.Equal(new[] { "חָכְמָה |חָכְ~מָה ", "יִשְׁמְרוּ |יִשְׁמְ~רוּ ", "קָרְבָּן |קָ*רְבָּן " }, shown);
            Assert.Equal(new Point(321, 123), whereLeft);
            Assert.Equal("חָ*כְמָה יִשְׁמְרוּ קָרְבָּן שַׁבָּת\r", TestDocument.Word.Content.Text);
        }

        [Fact]
        public void OkOnAWordWithFewerSigns_TheNextWordIsOfferedAndMarked_AndTheRunEnds()
        {
            TestDocument.OpenInWord("הַמֶּלֶךְ יִשְׁמְרוּ סוֹף\n");
            BookFile book = new BookFile();
            book.Connect("וורד");

            // The first word is written without its '&'. The next word is then still offered with
            // its mark, and סוֹף opens no dialog.
            List<string> shown = Review(() => book.CheckDiqduq(true, true, true, true, 100, 0, 0, true, false, false),
                dialog =>
                {
                    Find<TextBox>(dialog, "txtFixedWord").Text = "הַמּ%ֶלֶךְ ";
                    Press(dialog, "btnOk");
                },
                dialog => Press(dialog, "btnOk"));

            Assert.Equal(new[] { "הַמֶּלֶךְ |הַמּ%ֶ&לֶךְ ", "יִשְׁמְרוּ |יִשְׁמְ~רוּ " }, shown);
            Assert.Equal("הַמּ%ֶלֶךְ יִשְׁמְ~רוּ סוֹף\r", TestDocument.Word.Content.Text);
        }

        [Fact]
        public void ShevaAfterQamasOnly_StopsOnTopOnlyOnAWordWithAQamasBeforeAMarkedSheva()
        {
            TestDocument.OpenInWord("יִשְׁמְרוּ שָׁמְרוּ שַׁבָּת\n");
            BookFile book = new BookFile();
            book.Connect("וורד");
            bool onTop = false;

            // With the ninth argument true and the eighth false, only שָׁמְרוּ is shown, on top of
            // other windows. The other words are marked without asking.
            List<string> shown = Review(() => book.CheckDiqduq(true, true, true, true, 3, 0, 0, false, true, false),
                dialog =>
                {
                    onTop = dialog.TopMost;
                    Press(dialog, "btnOk");
                });

            Assert.Equal(new[] { "שָׁמְרוּ |שָׁמְ~רוּ " }, shown);
            Assert.True(onTop);
            Assert.Equal("יִשְׁמְ~רוּ שָׁמְ~רוּ שַׁבּ%ָת\r", TestDocument.Word.Content.Text);
        }

        /// <summary>
        /// Runs pRun and answers each review dialog it opens with the next of pAnswers, as a user would;
        /// returns what each dialog showed: the word and, after '|', its marked form.
        /// </summary>
        private static List<string> Review(Action pRun, params Action<MillaDesign>[] pAnswers)
        {
            List<string> shown = new List<string>();
            MillaDesign answered = null;
            // The WinForms timer ticks on this thread only while messages are pumped, so answers
            // arrive while pRun has the dialog open.
            using (Timer timer = new Timer { Interval = 20 })
            {
                timer.Tick += delegate
                {
                    MillaDesign dialog = Application.OpenForms.OfType<MillaDesign>().FirstOrDefault(f => f.Visible);
                    // Skipping the dialog last answered keeps a dialog that is still visible from
                    // being answered twice.
                    if (dialog == null || dialog == answered)
                        return;
                    // The handler is added once, on the first show, and clears answered when the
                    // dialog hides, so the same form shown again is answered again.
                    if (shown.Count == 0)
                        dialog.VisibleChanged += delegate { answered = null; };
                    answered = dialog;
                    shown.Add(Find<Label>(dialog, "lblOriginalWord").Text + "|" + Find<TextBox>(dialog, "txtFixedWord").Text);
                    // Any dialog past the scripted answers is cancelled, which ends the run.
                    if (shown.Count <= pAnswers.Length)
                        pAnswers[shown.Count - 1](dialog);
                    else
                        Press(dialog, "btnCancel");
                };
                timer.Start();
                pRun();
            }
            return shown;
        }

        internal static T Find<T>(Control pParent, string pName) where T : Control
        {
            // Searches all nested controls; Single throws if the name matches no control or more
            // than one.
            return (T)pParent.Controls.Find(pName, true).Single();
        }

        internal static void Press(Control pParent, string pButton)
        {
            Find<Button>(pParent, pButton).PerformClick();
        }
    }
}
