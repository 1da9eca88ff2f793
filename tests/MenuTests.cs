/*
 * Checks from a fresh start each time that one menu tap opens the race, another track creation,
 * and a miss keeps the menu.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayLoadsRaceAndCreateLoadsTrackCreation()
    {
        Host.Start();
        Assert.Contains("drawn: \"   3...\"", Lines.Play("tap 706 732", "1"));
        Assert.Equal("race", Lines.Scene);
        Host.Start();
        Lines.Play("tap 1216 732");
        Assert.Equal("trackCreation", Lines.Scene);
        Host.Start();
        Lines.Play("tap 100 100");
        Assert.Equal("menu", Lines.Scene);
    }
}
