/*
 * Tests the PFS helper functions, which work on documents through IntPtr handles. They create
 * documents, add targets, sections and keywords, write to a file, load text, and read typed values
 * by keyword, occurrence and position. Most tests write through a callback, save to a temporary
 * file, close the written document, reload it, and read from target T. A read returns its default
 * when the keyword, occurrence, position or handle is absent, but throws PfsLoadException when a
 * present value cannot be converted. Each test that obtains a document closes it with pfsClose,
 * which also zeroes the handle.
 */
using System;
using System.Drawing;
using System.IO;
using LANNOLOR.LayoutIO.PfsHelp;
using Xunit;

namespace ProjectLoaderPFS.Tests
{
    public class PfsHelpFunctionCommonTests
    {
        #region Helpers
        /// <summary>Writes a document with one target "T", saves it, reloads it and returns the target handle.</summary>
        private static IntPtr WriteAndLoad(Action<IntPtr> writeTargetContent, out IntPtr document, out string text)
        {
            // The callback receives the document handle, not a target. What it writes is still
            // read back from target T, so writes go into the target most recently added.
            IntPtr created = PfsHelpFunctionCommon.pfsCreate();
            PfsHelpFunctionCommon.PfsAddTarget(created, "T");
            writeTargetContent(created);
            string path = Path.GetTempFileName();
            try
            {
                // The written document is closed before loading, so the returned target belongs
                // only to the reloaded copy. The finally block deletes the file whether writing or
                // loading throws.
                PfsHelpFunctionCommon.pfsWrite(created, path);
                PfsHelpFunctionCommon.pfsClose(ref created);
                text = File.ReadAllText(path);
                document = PfsHelpFunctionCommon.pfsLoadFile(path, true);
            }
            finally
            {
                File.Delete(path);
            }
            // A zero handle means the text failed to load, as the invalid-text rows below show.
            Assert.NotEqual(IntPtr.Zero, document);
            return PfsHelpFunctionCommon.PfsTargetByNameNum(document, "T", 1);
        }

        /// <summary>
        /// Writes raw text to a temporary file and returns the loaded handle, which is zero when
        /// loading fails; the file is deleted in either case.
        /// </summary>
        private static IntPtr LoadText(string content)
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, content);
                return PfsHelpFunctionCommon.pfsLoadFile(path, true);
            }
            finally
            {
                File.Delete(path);
            }
        }
        #endregion

        [Fact]
        public void RoundTrip_StringsFileNamesAndSeveralValues()
        {
            IntPtr t = WriteAndLoad(h =>
            {
                // Three string values on one line: one containing a comma and //, one containing
                // an apostrophe, and null. The null reads back as an empty string at position 3.
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "text", "a, b // c", "O'Brien", null);
                // Mixed types share one keyword line. Writing nums again adds a second occurrence
                // rather than replacing the first, and it is read as occurrence 2.
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "nums", new object[] { 7, 0.1 + 0.2, -1e-7f, true, 12345678901L });
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "nums", 8);
                // File names keep their commas and backslashes. The null file name reads back as
                // an empty string.
                PfsHelpFunctionCommon.PfsWriteFilename(h, "file", @"C:\model\net, work.mdb");
                PfsHelpFunctionCommon.PfsWriteFilename(h, "file", null);
            }, out IntPtr doc, out _);

            // The arguments after the keyword are the 1-based occurrence, the 1-based position
            // within the line, and the default, whose type selects the conversion.
            Assert.Equal("a, b // c", PfsHelpFunctionCommon.PfsReadParam(t, "text", 1, 1, "x"));
            Assert.Equal("O'Brien", PfsHelpFunctionCommon.PfsReadParam(t, "text", 1, 2, "x"));
            Assert.Equal("", PfsHelpFunctionCommon.PfsReadParam(t, "text", 1, 3, "x"));
            Assert.Equal(7, PfsHelpFunctionCommon.PfsReadParam(t, "nums", 1, 1, 0));
            // 0.1 + 0.2 and -1e-7f must come back exactly equal, so the written text keeps their
            // full precision.
            Assert.Equal(0.1 + 0.2, PfsHelpFunctionCommon.PfsReadParam(t, "nums", 1, 2, 0.0));
            Assert.Equal(-1e-7f, PfsHelpFunctionCommon.PfsReadParam(t, "nums", 1, 3, 0f));
            Assert.True(PfsHelpFunctionCommon.PfsReadParam(t, "nums", 1, 4, false));
            Assert.Equal(12345678901L, PfsHelpFunctionCommon.PfsReadParam(t, "nums", 1, 5, 0L));
            Assert.Equal(8, PfsHelpFunctionCommon.PfsReadParam(t, "nums", 2, 1, 0));
            Assert.Equal(@"C:\model\net, work.mdb", PfsHelpFunctionCommon.PfsReadFilename(t, "file", 1, 1, "x"));
            Assert.Equal("", PfsHelpFunctionCommon.PfsReadFilename(t, "file", 2, 1, "x"));
            PfsHelpFunctionCommon.pfsClose(ref doc);
        }

        [Fact]
        public void RoundTrip_NestedSectionsAndNthSectionOfAName()
        {
            IntPtr t = WriteAndLoad(h =>
            {
                // Style opens inside the first Layer, and each PfsEndSection closes the innermost
                // open section. After two ends, the second Layer opens directly in T, and after
                // its end, after is written into T itself.
                PfsHelpFunctionCommon.PfsAddSection(h, "Layer");
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "id", 1);
                PfsHelpFunctionCommon.PfsAddSection(h, "Style");
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "width", 3);
                PfsHelpFunctionCommon.PfsEndSection(h);
                PfsHelpFunctionCommon.PfsEndSection(h);
                PfsHelpFunctionCommon.PfsAddSection(h, "Layer");
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "id", 2);
                PfsHelpFunctionCommon.PfsEndSection(h);
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "after", "yes");
            }, out IntPtr doc, out string text);

            // Indentation grows by three spaces per level (Layer at 3, width at 9), and each
            // EndSect is followed by a // comment naming its section.
            Assert.Contains("[T]", text);
            Assert.Contains("\n   [Layer]", text);
            Assert.Contains("\n         width = 3", text);
            Assert.Contains("\n      EndSect  // Style", text);
            Assert.Contains("EndSect  // T", text);
            IntPtr first = PfsHelpFunctionCommon.PfsGetSection(t, "Layer");
            // The third argument selects the nth section of that name, counting from 1; when
            // omitted it selects the first.
            IntPtr second = PfsHelpFunctionCommon.PfsGetSection(t, "Layer", 2);
            Assert.Equal(1, PfsHelpFunctionCommon.PfsReadParam(first, "id", 1, 1, 0));
            Assert.Equal(2, PfsHelpFunctionCommon.PfsReadParam(second, "id", 1, 1, 0));
            Assert.Equal(3, PfsHelpFunctionCommon.PfsReadParam(PfsHelpFunctionCommon.PfsGetSection(first, "Style"), "width", 1, 1, 0));
            Assert.Equal("yes", PfsHelpFunctionCommon.PfsReadParam(t, "after", 1, 1, "no"));
            // A count past the last match, a name differing only in case, and a second T target
            // all give IntPtr.Zero. Section lookup is case-sensitive, as is keyword lookup below.
            Assert.Equal(IntPtr.Zero, PfsHelpFunctionCommon.PfsGetSection(t, "Layer", 3));
            Assert.Equal(IntPtr.Zero, PfsHelpFunctionCommon.PfsGetSection(t, "layer"));
            Assert.Equal(IntPtr.Zero, PfsHelpFunctionCommon.PfsTargetByNameNum(doc, "T", 2));
            PfsHelpFunctionCommon.pfsClose(ref doc);
        }

        [Fact]
        public void ReadParam_AbsentValuesGiveDefault()
        {
            IntPtr t = WriteAndLoad(h =>
            {
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "k", 1, 2);
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "empty", (object)null);
            }, out IntPtr doc, out _);

            // Each read returns the default -1: a missing keyword, a keyword in the wrong case,
            // position 3 of a two-value line, occurrence 2 of a single occurrence, and a null
            // value read as int.
            Assert.Equal(-1, PfsHelpFunctionCommon.PfsReadParam(t, "missing", 1, 1, -1));
            Assert.Equal(-1, PfsHelpFunctionCommon.PfsReadParam(t, "K", 1, 1, -1));
            Assert.Equal(-1, PfsHelpFunctionCommon.PfsReadParam(t, "k", 1, 3, -1));
            Assert.Equal(-1, PfsHelpFunctionCommon.PfsReadParam(t, "k", 2, 1, -1));
            Assert.Equal(-1, PfsHelpFunctionCommon.PfsReadParam(t, "empty", 1, 1, -1));
            // The same null value read with a string default gives the empty string, not the
            // default.
            Assert.Equal("", PfsHelpFunctionCommon.PfsReadParam(t, "empty", 1, 1, "d"));
            Assert.Equal(IntPtr.Zero, PfsHelpFunctionCommon.PfsGetSection(t, "none"));
            // A zero handle yields zero or the default rather than throwing.
            Assert.Equal(IntPtr.Zero, PfsHelpFunctionCommon.PfsGetSection(IntPtr.Zero, "none"));
            Assert.Equal("d", PfsHelpFunctionCommon.PfsReadParam(IntPtr.Zero, "k", 1, 1, "d"));
            Assert.Equal("d", PfsHelpFunctionCommon.PfsReadFilename(IntPtr.Zero, "k", 1, 1, "d"));
            PfsHelpFunctionCommon.pfsClose(ref doc);
        }

        [Fact]
        public void RoundTrip_EnumColorFontDateTimeGuid()
        {
            // The values stress precision and metadata: a fractional font size, a color with alpha
            // 128, a UTC time with sub-second ticks, and a local time.
            Font font = new Font(FontFamily.GenericSansSerif, 12.5f, FontStyle.Bold);
            Color color = Color.FromArgb(128, 10, 20, 30);
            DateTime utc = new DateTime(2024, 2, 29, 13, 45, 10, DateTimeKind.Utc).AddTicks(1234567);
            DateTime local = new DateTime(2023, 7, 1, 8, 0, 0, DateTimeKind.Local);
            Guid guid = Guid.NewGuid();
            IntPtr t = WriteAndLoad(h =>
            {
                // StringAlignment.Far is written as the integer 2. Both 'center' and 1 read back
                // as StringAlignment.Center, so enum reads accept either a name or a number.
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "align", StringAlignment.Far, "center", 1);
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "color", color);
                // The font is written once whole and once as its name alone. Reading the bare name
                // with a 20-point default keeps the name and takes the size from the default.
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "font", font, font.Name);
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "time", utc, local);
                PfsHelpFunctionCommon.PfsWriteKeyword(h, "id", guid);
            }, out IntPtr doc, out string text);

            Assert.Contains("align = 2, 'center', 1", text);
            Assert.Equal(StringAlignment.Far, PfsHelpFunctionCommon.PfsReadParam(t, "align", 1, 1, StringAlignment.Near));
            Assert.Equal(StringAlignment.Center, PfsHelpFunctionCommon.PfsReadParam(t, "align", 1, 2, StringAlignment.Near));
            Assert.Equal(StringAlignment.Center, PfsHelpFunctionCommon.PfsReadParam(t, "align", 1, 3, StringAlignment.Near));
            Assert.Equal(color.ToArgb(), PfsHelpFunctionCommon.PfsReadParam(t, "color", 1, 1, Color.Black).ToArgb());
            Font read = PfsHelpFunctionCommon.PfsReadParam(t, "font", 1, 1, (Font)null);
            Assert.Equal(font.Name, read.Name);
            Assert.Equal(font.Size, read.Size);
            Font bare = PfsHelpFunctionCommon.PfsReadParam(t, "font", 1, 2, new Font(font.FontFamily, 20f));
            Assert.Equal(font.Name, bare.Name);
            Assert.Equal(20f, bare.Size);
            // Kind is checked separately because DateTime equality ignores Kind. The UTC value
            // must keep both its ticks and its UTC kind.
            DateTime readUtc = PfsHelpFunctionCommon.PfsReadParam(t, "time", 1, 1, DateTime.MinValue);
            Assert.Equal(utc, readUtc);
            Assert.Equal(DateTimeKind.Utc, readUtc.Kind);
            Assert.Equal(local, PfsHelpFunctionCommon.PfsReadParam(t, "time", 1, 2, DateTime.MinValue));
            Assert.Equal(guid, PfsHelpFunctionCommon.PfsReadParam(t, "id", 1, 1, Guid.Empty));
            PfsHelpFunctionCommon.pfsClose(ref doc);
        }

        [Fact]
        public void LoadFile_ReadsHandWrittenText()
        {
            // Hand-written text with a leading comment line, CRLF endings, a trailing // comment
            // after a value, a blank line, and nested sections closed by commented EndSect lines.
            IntPtr doc = LoadText(
                "// comments\r\n[MIKE_URBAN]\r\n   DBType = 1\r\n   ServerName = 'localhost'  // host\r\n" +
                "   DBFilePath = |model\\network.mdb|\r\n\r\n   color = 255, 0, 0\r\n   [Setup]\r\n      [Modules]\r\n" +
                "         moduletype = 0\r\n      EndSect  // Modules\r\n   EndSect  // Setup\r\nEndSect  // MIKE_URBAN\r\n");

            IntPtr target = PfsHelpFunctionCommon.PfsTargetByNameNum(doc, "MIKE_URBAN", 1);
            Assert.Equal(1, PfsHelpFunctionCommon.PfsReadParam(target, "DBType", 1, 1, 0));
            Assert.Equal("localhost", PfsHelpFunctionCommon.PfsReadParam(target, "ServerName", 1, 1, ""));
            Assert.Equal(@"model\network.mdb", PfsHelpFunctionCommon.PfsReadFilename(target, "DBFilePath", 1, 1, ""));
            // Position 3 of color = 255, 0, 0 is 0, so values are split on commas.
            Assert.Equal(0, PfsHelpFunctionCommon.PfsReadParam(target, "color", 1, 3, -1));
            IntPtr modules = PfsHelpFunctionCommon.PfsGetSection(PfsHelpFunctionCommon.PfsGetSection(target, "Setup"), "Modules");
            Assert.Equal(0, PfsHelpFunctionCommon.PfsReadParam(modules, "moduletype", 1, 1, -1));
            PfsHelpFunctionCommon.pfsClose(ref doc);
        }

        /// <summary>
        /// Each row is malformed: a target never closed, an extra EndSect, a keyword outside any
        /// section, a line without =, and a quoted string never closed.
        /// </summary>
        [Theory]
        [InlineData("[A]\n   k = 1\n")]
        [InlineData("[A]\nEndSect\nEndSect\n")]
        [InlineData("k = 1\n")]
        [InlineData("[A]\n   just text\nEndSect\n")]
        [InlineData("[A]\n   k = 'open, 1\nEndSect\n")]
        public void LoadFile_InvalidTextGivesZero(string content)
        {
            Assert.Equal(IntPtr.Zero, LoadText(content));
        }

        [Fact]
        public void LoadFile_MissingFileGivesZero()
        {
            // A file that does not exist also gives zero instead of an exception.
            Assert.Equal(IntPtr.Zero, PfsHelpFunctionCommon.pfsLoadFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pfs"), true));
        }

        [Fact]
        public void ReadParam_UnconvertibleValueThrowsPfsLoadException()
        {
            // k holds a string and a float. Reading either as int, or reading the string as bool,
            // Guid or enum, cannot convert.
            IntPtr t = WriteAndLoad(h => PfsHelpFunctionCommon.PfsWriteKeyword(h, "k", "abc", 1.5), out IntPtr doc, out _);

            // The message names both the keyword and the offending value, and the underlying
            // conversion error is kept as InnerException.
            PfsLoadException ex = Assert.Throws<PfsLoadException>(() => PfsHelpFunctionCommon.PfsReadParam(t, "k", 1, 1, 0));
            Assert.Contains("k", ex.Message);
            Assert.Contains("abc", ex.Message);
            Assert.NotNull(ex.InnerException);
            Assert.Throws<PfsLoadException>(() => PfsHelpFunctionCommon.PfsReadParam(t, "k", 1, 2, 0));
            Assert.Throws<PfsLoadException>(() => PfsHelpFunctionCommon.PfsReadParam(t, "k", 1, 1, false));
            Assert.Throws<PfsLoadException>(() => PfsHelpFunctionCommon.PfsReadParam(t, "k", 1, 1, Guid.Empty));
            Assert.Throws<PfsLoadException>(() => PfsHelpFunctionCommon.PfsReadParam(t, "k", 1, 1, StringAlignment.Near));
            PfsHelpFunctionCommon.pfsClose(ref doc);
        }

        [Fact]
        public void Close_ZeroesHandleAndFreesSectionHandles()
        {
            IntPtr t = WriteAndLoad(h => PfsHelpFunctionCommon.PfsWriteKeyword(h, "k", 5), out IntPtr doc, out _);
            Assert.Equal(5, PfsHelpFunctionCommon.PfsReadParam(t, "k", 1, 1, 0));

            // After closing, doc is zero and the old target handle reads as absent, so the read
            // returns the default 0.
            PfsHelpFunctionCommon.pfsClose(ref doc);

            Assert.Equal(IntPtr.Zero, doc);
            Assert.Equal(0, PfsHelpFunctionCommon.PfsReadParam(t, "k", 1, 1, 0));
        }
    }
}
