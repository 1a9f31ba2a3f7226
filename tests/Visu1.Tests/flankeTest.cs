using Xunit;

namespace Visu1.Tests
{
    public class flankeTest
    {
        /*
         * Positive Flanke: nur der Wechsel von false auf true liefert true.
         * So setzt LSH003 die Beckensperre und LSL004 hebt sie auf.
         */
        [Fact]
        public void flankepos_nurBeiSteigenderFlanke()
        {
            flanke flk = new flanke();

            Assert.False(flk.flankepos(false));     // bleibt low
            Assert.True(flk.flankepos(true));       // steigt
            Assert.False(flk.flankepos(true));      // bleibt high
            Assert.False(flk.flankepos(false));     // fällt
            Assert.True(flk.flankepos(true));       // steigt erneut
        }
    }
}
