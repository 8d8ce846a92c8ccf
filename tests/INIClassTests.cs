/*
 * One test writes a temporary INI file and expects IniReadValue to find a key only inside the
 * matching section, ignore case, trim values and give "" for a missing key, section or file.
 */
using System.IO;
using Xunit;

namespace NetMassUpdate.Tests
{
    public class INIClassTests
    {
        [Fact]
        public void ReadsTheKeyOfItsOwnSectionAndEmptyWhenAbsent()
        {
            string path = Path.GetTempFileName();
            // [OTHER] also holds CurLanguage, with 7, so a result of "7" would show the section
            // was ignored; " Curlanguage = 1 " tests trimming and case.
            File.WriteAllText(path, "[OTHER]\r\nCurLanguage=7\r\n\r\n[language]\r\n Curlanguage = 1 \r\n");
            try
            {
                INIClass ini = new INIClass(path);
                Assert.Equal("1", ini.IniReadValue("LANGUAGE", "CurLanguage"));
                Assert.Equal("", ini.IniReadValue("LANGUAGE", "Missing"));
                Assert.Equal("", ini.IniReadValue("NONE", "CurLanguage"));
                Assert.Equal("", new INIClass(path + ".absent").IniReadValue("LANGUAGE", "CurLanguage"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
