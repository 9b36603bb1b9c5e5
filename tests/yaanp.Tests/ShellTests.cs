using System;
using System.IO;
using Common.Settings;
using Xunit;

namespace yaanp.Tests
{
    /// <summary>
    /// The shell's settings: the theme choice is saved with the program's folder as the place.
    /// </summary>
    public class ShellTests
    {
        [Fact]
        public void SettingsGivenAFolderKeepTheirFileInIt()
        {
            var dir = Path.Combine(Path.GetTempPath(), "ShellTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                new Settings(dir).SetValueByKey("Theme", "IsBlueTheme");

                Assert.Equal("IsBlueTheme", new Settings(dir).GetValueByKey("Theme"));
                Assert.Single(Directory.GetFiles(dir));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
