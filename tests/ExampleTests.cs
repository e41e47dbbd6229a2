/*
 * Runs Main with a short argument list and then a full one, capturing standard output and error in
 * one writer, and checks fragments of each report.
 */
using System;
using System.IO;
using Xunit;

namespace Rennenia.Panchanga.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void ExamplePrintsEachJobsBlockOrItsUsage()
        {
            TextWriter output = Console.Out, error = Console.Error;
            var printed = new StringWriter();
            try
            {
                Console.SetOut(printed);
                Console.SetError(printed);
                Assert.Equal(2, Program.Main(new[] { "1990-05-15", "10:30" }));
                Assert.Contains("usage:", printed.ToString());

                Assert.Equal(0, Program.Main(new[] { "1990-05-15", "10:30:00", "12:58:00", "77:35:00", "05:30:00" }));
            }
            finally
            {
                // Restoring in finally keeps a failed assertion from leaving later tests writing
                // into this writer.
                Console.SetOut(output);
                Console.SetError(error);
            }
            string text = printed.ToString();
            Assert.Contains("Moon     Sag 29:50:32 UttaraAshadha    1 Sun      Rahu", text);
            Assert.Contains("Tithi:  KrishnaPanchami", text);
            Assert.Contains("Hora:   Moon", text);
            Assert.Contains("MC detail: Asa0404223801085000000000", text);
            Assert.Contains("Saturn   Aqu at 05 03 1993", text);
            Assert.Contains("Cap from 15 05 1990 10:48:29", text);
            // Only the prefix is checked, since the count after it depends on the day the test
            // runs.
            Assert.Contains("Saturn's transit code from the natal Moon: TSaIN", text);
        }
    }
}
