using Xunit;
public class Smoke
{
    [Fact]
    public void MainMenuStarts()
    {
        Game.Start();
        Assert.NotNull(Game.Find("Canvas"));
    }
}
