/*
 * Checks EvletixCommon's pure helpers against fixed inputs: the version text built from a Version,
 * the comma-joined word list, the baud rate text and the port number parsed from a port name.
 */
using System;
using Lormerio.Common;
using Xunit;

namespace Tests
{
    public class CommonTests
    {
        [Fact]
        public void GetVersionSplitsTheMinorIntoMinorAndPatch()
        {
            // The minor part 1005 splits into minor 1005 / 100 = 10 and patch 1005 % 100 = 5, and
            // revision 3012 adds "B12". Revision 0 adds nothing.
            Assert.Equal("2.10.5.7B12", EvletixCommon.GetVersion(new Version(2, 1005, 7, 3012)));
            Assert.Equal("2.0.42.7", EvletixCommon.GetVersion(new Version(2, 42, 7, 0)));
            Assert.Equal("1.0.0.0", EvletixCommon.GetVersion());
        }

        /// <summary>
        /// The thousands digit of the revision picks the release tag, and the rest is appended.
        /// 2000 leaves a rest of 0, so "T" gets no digit.
        /// </summary>
        [Theory]
        [InlineData(1005, "D5")]
        [InlineData(2000, "T")]
        [InlineData(4003, "RC3")]
        public void GetVersionNamesTheOtherReleasesFromTheRevision(int revision, string release)
        {
            Assert.Equal("1.0.0.0" + release, EvletixCommon.GetVersion(new Version(1, 0, 0, revision)));
        }

        [Fact]
        public void FormatStrJoinsWordsAndBreaksBeforeTheEleventhWord()
        {
            // The leading and trailing spaces yield no empty items. Every word but the last gets
            // ", ", and a newline follows the tenth.
            Assert.Equal("a, b, c, d, e, f, g, h, i, j, \nk, l", EvletixCommon.FormatStr(" a b c d e f g h i j k l "));
        }

        [Fact]
        public void BaudRateToStringGivesTheNumber()
        {
            Assert.Equal("115200", EvletixCommon.BaudRateToString(BaudRate._115200));
        }

        [Fact]
        public void ComPortStringToIntReadsThePortNumber()
        {
            Assert.Equal(12, EvletixCommon.ComPortStringToInt("COM12"));
            // Text after the digits is not read, so "COM3 USB" still gives 3.
            Assert.Equal(3, EvletixCommon.ComPortStringToInt("COM3 USB"));
            // "CO" is shorter than the prefix, so taking the text after it throws before any
            // parsing.
            Assert.Throws<ArgumentOutOfRangeException>(() => EvletixCommon.ComPortStringToInt("CO"));
            Assert.Throws<FormatException>(() => EvletixCommon.ComPortStringToInt("COMX"));
        }
    }
}
