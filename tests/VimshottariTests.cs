using Rennenia.BusinessLogic.Astrology.Panchanga;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    public class VimshottariTests
    {
        [Fact]
        public void DashaStringFollowsTheExamplesInItsComments()
        {
            // The Moon at 10 degrees (Ashwini, Ketu) on 1 March 2001: birth 2001 + 60/365, balance
            // 200' * 7 / 800 = 1.75 years, sub lord the seventh part's: Jupiter. Ketu's period
            // began 1995.914, so its sub-periods up to Saturn's fall before birth.
            string[] dasha = new Vimshottari(10, 2001, 3, 1).GetDashaString();

            Assert.Equal(81, dasha.Length);
            Assert.Equal("Ke/Ju: 3/1/2001", dasha[0]);
            Assert.All(dasha[1..8], d => Assert.Equal("", d));
            // Ketu-Mercury at 2001.923, day 337; Venus' own period at 2002.914, day 334.
            Assert.Equal("Ke/Me: 12/03/2001 00:00:00", dasha[8]);
            Assert.Equal("Ve/Ve: 11/30/2002 00:00:00", dasha[9]);
            Assert.Equal("Ve/Su", dasha[10].Substring(0, 5));
            Assert.Equal("Me/Sa", dasha[80].Substring(0, 5));
        }
    }
}
