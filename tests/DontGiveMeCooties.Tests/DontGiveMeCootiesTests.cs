// Game 1's tests: the shared jobs and rules (GameTests) with what game 1 differs in.
extern alias Game;
using Xunit;
using Game1 = Game::Dont_Give_Me_Cooties.Game1;
using MediaPlayer = Game::Microsoft.Xna.Framework.Media.MediaPlayer;
using MediaState = Microsoft.Xna.Framework.Media.MediaState;
using Pad = Game::Microsoft.Xna.Framework.Input.GamePad;

/// <summary>
/// Game 1 has 56 catalogue covers, a meter step of 0.1 and only "intro" beyond the shared cues; it
/// adds no checks on hit, in battle or while paused.
/// </summary>
public class DontGiveMeCootiesTests : GameTests
{
    protected override GameHarness Start() => new GameHarness(() => new Game1(), (held, connected) => Pad.SetStandIn(held, connected));
    protected override string CatalogueItem => "DalsaZa Games";
    protected override int Covers => 56;
    protected override float CootieStep => 0.1f;
    protected override string[] NamedCues => new[] { "intro" };

    /// <summary>
    /// Game 1 has no section 60 and goes back to the title, where the win song must have stopped.
    /// </summary>
    protected override void AfterSection59(GameHarness h)
    {
        h.ToTitle();
        Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
    }
}
