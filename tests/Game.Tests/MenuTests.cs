using Xunit;

public class MenuTests
{
    [Fact]
    public void MusicToggleIsSaved()
    {
        using (var run = new Run("BeginScene"))
        {
            Assert.Contains("musicOn = 0", run.Do("tap Settings", "tap SettingsMusic", "prefs musicOn"));
        }
    }
}
