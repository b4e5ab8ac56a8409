/*
 * Drives MainForm the way a user would, and checks the licence refusal. The window tests pick the
 * program, connect, set the options and run, then read back the document or the message label.
 */
using System.Windows.Forms;
using Xunit;
using static MilelShevaNaDageshKamas.Tests.ReviewDialogTests;

namespace MilelShevaNaDageshKamas.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindow_ConnectsToWord_AndMarksTheWordsAsked()
        {
            TestDocument.OpenInWord("הַמֶּלֶךְ מְלָכִים קָרְבָּן שַׁבָּת\n");
            using (MainForm window = new MainForm())
            {
                window.Show();
                Find<ComboBox>(window, "cmbFileType").SelectedItem = "וורד";
                Press(window, "btnConnect");
                // These check boxes match the four boolean arguments in BookFileTests, so מְלָכִים
                // also gets '~'. Three words leave שַׁבָּת unmarked.
                foreach (string check in new[] { "chkMilel", "chkShevaNa", "chkKamas", "chkFirstShevaNa" })
                    Find<CheckBox>(window, check).Checked = true;
                Find<NumericUpDown>(window, "numNumOfWords").Value = 3;
                Press(window, "btnRun");
            }

            Assert.Equal("הַמֶּ&לֶךְ מְ~לָכִים קָ*רְבָּן שַׁבָּת\r", TestDocument.Word.Content.Text);
        }

        [Fact]
        public void MainWindow_WithNoDocumentOpen_ShowsTheProgramsMessage_AndCannotRun()
        {
            TestDocument.CloseAll();
            using (MainForm window = new MainForm())
            {
                window.Show();
                ComboBox fileType = Find<ComboBox>(window, "cmbFileType");
                Label message = Find<Label>(window, "lblMessage");

                fileType.SelectedItem = "וורד";
                Press(window, "btnConnect");
                Assert.Equal("לא נמצא קובץ וורד פתוח", message.Text);

                fileType.SelectedItem = "אינדיזיין";
                Press(window, "btnConnect");
                Assert.Equal("אין באינדיזיין מסמך פתוח.", message.Text);
                // After a failed connect, the message label shows the text Connect returned or
                // threw, and Run stays disabled.
                Assert.False(Find<Button>(window, "btnRun").Enabled);
            }
        }

        [Fact]
        public void Licence_IsNotInstalledHere_AndAWrongPasswordIsRefused()
        {
            Security.Install install = new Security.Install("רב נקד");

            // The install is checked before and after the wrong password, and ReadWrite is
            // expected at neither point.
            Assert.NotEqual(Security.Install.PermissionLevel.ReadWrite, install.CheckIsInstalled());
            Assert.False(install.InstallProgram("12345"));
            Assert.NotEqual(Security.Install.PermissionLevel.ReadWrite, install.CheckIsInstalled());
        }
    }
}
