/*
 * Checks the section reader against a temporary file, against empty or missing paths, and against
 * the Uninstaller.ini and string table expected beside the test assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Uninstaller.Common;
using Xunit;

namespace Uninstaller.Tests
{
    public class IniFileTests
    {
        [Fact]
        public void EnumKeyValuesGivesOnlyTheAskedSectionsPairs()
        {
            string path = Path.GetTempFileName();
            // The text holds a comment, a line without '=', a value containing '=' and same-named
            // keys in other sections. Only Title should survive, with everything after its first
            // '='.
            File.WriteAllText(path, "[Other]\nTitle=Wrong\n\n[StringTable]\n; Cancel=comment\n Title = Uninstall = Remove \nNoSeparator\n[Last]\nCancel=Wrong\n");

            Dictionary<string, string> section = new IniFile(path).EnumKeyValues("STRINGTABLE");
            File.Delete(path);

            Assert.Equal(new Dictionary<string, string> { { "Title", "Uninstall = Remove" } }, section);
        }

        [Theory]
        [InlineData("")]
        [InlineData("no-such-file.ini")]
        public void EmptyOrMissingPathGivesAnEmptyTable(string path)
        {
            Assert.Empty(new IniFile(path).EnumKeyValues("STRINGTABLE"));
        }

        [Fact]
        public void ShippedSettingsNameTheDefaultLanguagesStringTable()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // FilePath is a format string; string.Format inserts a culture name to locate that
            // language's string table.
            string format = new IniFile(Path.Combine(folder, "Uninstaller.ini")).EnumKeyValues("LanguageInfo")["FilePath"];
            string stringPath = Path.Combine(folder, string.Format(format, "en-US"));

            Assert.Contains("Title", new IniFile(stringPath).EnumKeyValues("STRINGTABLE").Keys);
        }
    }
}
