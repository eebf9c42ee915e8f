// Game 1's tests: the shared jobs and rules (GameTests) with what game 1 differs in, and its ending.
extern alias Game;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Game1 = Game::Dont_Give_Me_Cooties.Game1;
using MediaPlayer = Game::Microsoft.Xna.Framework.Media.MediaPlayer;
using MediaState = Microsoft.Xna.Framework.Media.MediaState;
using Pad = Game::Microsoft.Xna.Framework.Input.GamePad;

public class DontGiveMeCootiesTests : GameTests
{
    protected override GameHarness Start() => new GameHarness(() => new Game1(), (held, connected) => Pad.SetStandIn(held, connected));
    protected override string CatalogueItem => "DalsaZa Games";
    protected override int Covers => 56;
    protected override float CootieStep => 0.1f;
    protected override string[] NamedCues => new[] { "intro" };

    [Fact]
    public void Section59ShowsTheDoctorWithTheWinSongThenEndsOnTheTitle()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Jump(58);
        h.WaitForPrompt();
        h.Press(Buttons.A);
        Assert.Equal(59, h.Get<int>("Section.Number"));
        Assert.Equal(-102, h.Get<float>("Bar_X_Target"));
        h.Until(() => h.VO.Name == "59");
        Assert.Equal(MediaState.Playing, MediaPlayer.State);
        h.WaitForPrompt();
        h.Press(Buttons.A);
        h.ToTitle();
        Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
    }
}
