/*
 * Boots a new player and checks that the intro scene comes first, then after six seconds the menu
 * showing Level 1.
 */
using Xunit;

public class BootTests
{
    [Fact]
    public void NewPlayerBootsThroughIntroToTheMenuAtLevelOne()
    {
        TestHost.Boot();
        Assert.Contains("IntroScene", TestHost.Run("scene"));

        string output = TestHost.Run("wait 6", "scene", "show LevelText");

        Assert.Contains("FirstScene", output);
        Assert.Contains("label=\"Level 1\"", output);
    }
}
