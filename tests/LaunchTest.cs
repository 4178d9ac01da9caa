/*
 * Checks launch: the studio logo shows at about 1.02 s, the main menu replaces it by 3.5 s, and an
 * unknown command is refused.
 */
using Xunit;

public class LaunchTest : Play
{
    [Fact]
    public void StudioLogoThenMainMenu()
    {
        Assert.StartsWith("Time 1.02 s; showing: StudioLogoCanvas,", Run("wait 1"));
        string screen = Run("wait 2.5");
        Assert.Contains("showing: MainMenuCanvas", screen);
        Assert.DoesNotContain("StudioLogoCanvas", screen);
        Assert.Equal("Not understood: 'click nothing'.", Run("click nothing").Split(" Commands")[0]);
    }
}
