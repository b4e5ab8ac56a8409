/*
 * The program's entry point checks the install permission before opening the main window. Without
 * read-write permission it shows the computer's code and exits without running the form.
 */
using System;
using System.Windows.Forms;

namespace MilelShevaNaDageshKamas
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Every level other than ReadWrite, read-only included, stops the program here.
            if (new Security.Install("רב נקד").CheckIsInstalled() != Security.Install.PermissionLevel.ReadWrite)
            {
                MessageBox.Show("רב-נקד אינו מותקן במחשב זה.\nלקבלת סיסמה יש לשלוח את קוד המחשב: "
                    + Security.Install.GetEncriptedComputerName(), "רב-נקד", MessageBoxButtons.OK,
                    MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                return;
            }

            Application.Run(new MainForm());
        }
    }
}
