/*
 * Connects to a document of the file type chosen in the combo box, then marks its words with the
 * options the user has ticked. Both buttons share the one mBookFile, so Connect has to succeed
 * before CheckDiqduq is run.
 */
using System;
using System.Windows.Forms;

namespace MilelShevaNaDageshKamas
{
    /// <summary>
    /// החלון הראשי: התחברות לוורד או לאינדיזיין וסימון המילים מהסמן והלאה
    /// </summary>
    public partial class MainForm : Form
    {
        private MilelShevana.BookFile mBookFile = new MilelShevana.BookFile();

        public MainForm()
        {
            InitializeComponent();
            // Starts the combo box on its first entry instead of no selection, so Connect always
            // gets a file type.
            cmbFileType.SelectedIndex = 0;
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            string msg;
            try
            {
                msg = mBookFile.Connect(cmbFileType.Text);
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            lblMessage.Text = msg;
            // Connect returns an empty string on success, so any message, including an exception's
            // text, turns Run off again.
            btnRun.Enabled = msg == string.Empty;
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            // The numeric box's decimal value is cast to int, so any fraction is dropped.
            mBookFile.CheckDiqduq(chkMilel.Checked, chkShevaNa.Checked, chkDagesh.Checked, chkKamas.Checked,
                (int)numNumOfWords.Value, Left, Top, chkPopupWindow.Checked, chkShevaAfterQamasOnly.Checked,
                chkFirstShevaNa.Checked);
        }
    }
}
