using MilelShevana;
using Xunit;

namespace MilelShevaNaDageshKamas.Tests
{
    /// <summary>
    /// Checks the Dot and Taam rules word by word. An index counts every letter and mark as one
    /// char, so in שְׁמַע the shin is 0, its dot 1 and the sheva 2; the index names the sheva or
    /// qamats itself.
    /// </summary>
    public class RuleTests
    {
        [Theory]
        [InlineData("שְׁמַע", 2, true)]        // under the first letter
        [InlineData("שָׁמְרוּ", 4, true)]      // after a long vowel
        [InlineData("לִמְדוּ", 3, false)]      // after a short vowel
        [InlineData("יִשְׁמְרוּ", 6, true)]    // the second of two shevas
        [InlineData("הִנְנִי", 3, true)]       // between two like letters
        [InlineData("דִּבְּרוּ", 5, true)]     // under a strong dagesh
        [InlineData("קָרְבָּן", 3, false)]     // after a qamats qatan
        [InlineData("מֶלֶךְ", 5, false)]       // at the end of the word
        public void IsShevaNa(string pWord, int pIndex, bool pExpected)
        {
            Assert.Equal(pExpected, Dot.IsShevaNa(pWord, pIndex));
        }

        [Theory]
        [InlineData("כָּל", 2, true)]          // kol
        [InlineData("כָּל־הָעָם", 2, true)]    // before a maqaf
        [InlineData("קָרְבָּן", 1, true)]      // in a closed syllable
        [InlineData("אָזְנַיִם", 1, true)]     // ozen
        [InlineData("דָּבָר", 2, false)]       // in an open syllable
        [InlineData("שָׁמְרוּ", 2, false)]     // before a sheva na
        public void IsQamasQatan(string pWord, int pIndex, bool pExpected)
        {
            Assert.Equal(pExpected, Dot.IsQamasQatan(pWord, pIndex));
        }

        /// <summary>
        /// A one-syllable word is never milel, since there is no earlier syllable to stress.
        /// </summary>
        [Theory]
        [InlineData("מֶלֶךְ", true)]           // segolate
        [InlineData("נַעַר", true)]            // two patahs with a guttural
        [InlineData("אָזְנַיִם", true)]        // patah, yod, hiriq
        [InlineData("דָּבָר", false)]
        [InlineData("כָּל", false)]            // one syllable
        public void IsMilel(string pWord, bool pExpected)
        {
            Assert.Equal(pExpected, Taam.IsMilel(pWord));
        }

        /// <summary>
        /// The accent goes right after the vowel of the stressed syllable: the first segol of
        /// מֶלֶךְ when milel, the last qamats of דָּבָר when not. It goes before a shuruk's vav, or
        /// past a hiriq's yod. A one-syllable word comes back unchanged.
        /// </summary>
        [Theory]
        [InlineData("מֶלֶךְ", '&', true, "מֶ&לֶךְ")]
        [InlineData("דָּבָר", '\u05BD', false, "דָּבָ\u05BDר")]
        [InlineData("תֹּהוּ", '\u05BD', false, "תֹּה\u05BDוּ")]  // before a shuruk's vav
        [InlineData("בְּרֵאשִׁית", '&', false, "בְּרֵאשִׁ&ית")] // past a hiriq's yod
        [InlineData("אֵל", '&', true, "אֵל")]                 // one syllable, from an alef
        public void InsertTaam(string pWord, char pTaam, bool pIsMilel, string pExpected)
        {
            Assert.Equal(pExpected, Taam.InsertTaam(pWord, pTaam, pIsMilel));
        }

        [Theory]
        [InlineData('\u059C', "דָּבָר", 0, false, false)]  // azla with no kadma before it
        [InlineData('\u059C', "דָּבָר", 6, false, false)]  // the cursor at the text's end
        [InlineData('\u059A', "מֶלֶךְ", 1, true, true)]    // yetiv, the cursor inside the word
        [InlineData('\u059A', "יֶלֶד", 0, true, true)]     // yetiv on a word from a yod
        public void IsValidTaam(char pTaam, string pText, int pCursor, bool pIsMilel, bool pExpected)
        {
            // Only the Valid part of the result is compared.
            Assert.Equal(pExpected, Taam.IsValidTaam(pTaam, pText, pCursor, pIsMilel).Valid);
        }

        [Fact]
        public void CutPrefix_DropsTheDageshAfterAShinDot()
        {
            // The dagesh comes after the shin dot, not right after the letter, so the cut has to
            // look past the dot to drop it.
            Assert.Equal("שׁ\u05B7בָּת", Dot.CutPrefix("הַשׁ\u05BC\u05B7בָּת", 1));
        }

        [Theory]
        [InlineData(14, "טו")]
        [InlineData(15, "טז")]
        public void Gimatry(int pNumber, string pExpected)
        {
            Assert.Equal(pExpected, Dot.Gimatry(pNumber));
        }

        [Fact]
        public void TaamimVariants_ReadTheAccents()
        {
            // חָכְמָה with a munah only: hochma, qamats qatan and a resting sheva
            Assert.True(Taam.IsTaamedWord("חָכְמָ\u05A3ה"));
            // With no accent at all the word is not taamed, so the taamed rules below do not apply
            // to it.
            Assert.False(Taam.IsTaamedWord("חָכְמָה"));
            Assert.Equal(Taam.ShevaNaAnswer.No, Taam.IsShevaNaInTaamedWord("חָכְמָ\u05A3ה", 3));
            Assert.True(Taam.IsQamasQatanInTaamedWord("חָכְמָ\u05A3ה", 1));

            // with a meteg on the qamats too: hakhma, qamats gadol and a sheva na
            Assert.Equal(Taam.ShevaNaAnswer.Yes, Taam.IsShevaNaInTaamedWord("חָ\u05BDכְמָ\u05A3ה", 4));
            Assert.False(Taam.IsQamasQatanInTaamedWord("חָ\u05BDכְמָ\u05A3ה", 1));

            Assert.Equal(Taam.ShevaNaAnswer.Yes, Taam.IsShevaNaInTaamedWord("יִשְׁמְר\u05A3וּ", 6));
            Assert.True(Taam.IsQamasQatanInTaamedWord("כָּל־", 2));
        }
    }
}
