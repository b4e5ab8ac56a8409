using MilelShevana;
using Xunit;

namespace MilelShevaNaDageshKamas.Tests
{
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

        [Theory]
        [InlineData("מֶלֶךְ", '&', true, "מֶ&לֶךְ")]
        [InlineData("דָּבָר", '\u05BD', false, "דָּבָ\u05BDר")]
        [InlineData("תֹּהוּ", '\u05BD', false, "תֹּה\u05BDוּ")]  // before a shuruk's vav
        [InlineData("בְּרֵאשִׁית", '&', false, "בְּרֵאשִׁ&ית")] // past a hiriq's yod
        public void InsertTaam(string pWord, char pTaam, bool pIsMilel, string pExpected)
        {
            Assert.Equal(pExpected, Taam.InsertTaam(pWord, pTaam, pIsMilel));
        }

        [Fact]
        public void TaamimVariants_ReadTheAccents()
        {
            // חָכְמָה with a munah only: hochma, qamats qatan and a resting sheva
            Assert.True(Taam.IsTaamedWord("חָכְמָ\u05A3ה"));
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
