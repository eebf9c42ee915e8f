// One short test a job of game 1 (see JOBS.md), through its real Game1 and the stand-in pad.
extern alias Game;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Game1 = Game::Dont_Give_Me_Cooties.Game1;
using Pad = Game::Microsoft.Xna.Framework.Input.GamePad;

public class JobTests
{
    static GameHarness Start() => new GameHarness(() => new Game1(), (held, connected) => Pad.SetStandIn(held, connected));

    [Fact]
    public void Start_LoadsThenSplashThenTitle()
    {
        using GameHarness h = Start();
        h.Frame();
        Assert.Equal("Load", h.State);
        Assert.Equal(1280, h.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
        h.Until(() => h.State == "Splash");
        h.ToTitle();
        Assert.True(h.Get<bool>("Press_Start"));
    }
}
