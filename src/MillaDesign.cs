/*
 * A dialog that shows one word as it was and as it will be marked, with the marked form open for
 * editing. The constructor builds a legend of only the marks being checked. A caller loads the
 * words with FeedWords and reads the edited text back with GetFixedWord.
 */
using System.Windows.Forms;

namespace MilelShevaNaDageshKamas
{
    /// <summary>
    /// חלון הצגת המילה לפני סימונה: המילה המקורית והמילה המסומנת, שאפשר לתקן
    /// </summary>
    public partial class MillaDesign : Form
    {
        public MillaDesign(bool pCheckDagesh, bool pCheckKamas, bool pCheckMilel, bool pCheckShevaNa)
        {
            InitializeComponent();
            // Each legend entry ends in spaces and Trim strips the last ones: milel and dagesh
            // alone give "& מלעיל   % דגש חזק", and no options give an empty legend.
            string signs = string.Empty;
            if (pCheckMilel)
                signs += "& מלעיל   ";
            if (pCheckShevaNa)
                signs += "~ שווא נע   ";
            if (pCheckDagesh)
                signs += "% דגש חזק   ";
            if (pCheckKamas)
                signs += "* קמץ קטן";
            lblSigns.Text = signs.Trim();
        }

        public void FeedWords(string pOriginalWord, string pFixedWord)
        {
            lblOriginalWord.Text = pOriginalWord;
            txtFixedWord.Text = pFixedWord;
        }

        public string GetFixedWord()
        {
            // Returns whatever is in the text box, edits included, unchecked.
            return txtFixedWord.Text;
        }

        public void SetLocation(int pLeft, int pTop)
        {
            Location = new System.Drawing.Point(pLeft, pTop);
        }
    }
}
