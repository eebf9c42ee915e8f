// Game 2's tests: the shared jobs and rules (GameTests) with what game 2 differs in (section 60
// among it), the intro skip, the scrolling strips, the trial stop at section 28 and the cooties shot.
extern alias Game;
using System.Collections;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Game1 = Game::Cooties_Patient_Zero.Game1;
using Guide = Game::Microsoft.Xna.Framework.GamerServices.Guide;
using MediaPlayer = Game::Microsoft.Xna.Framework.Media.MediaPlayer;
using MediaState = Microsoft.Xna.Framework.Media.MediaState;
using Pad = Game::Microsoft.Xna.Framework.Input.GamePad;

/// <summary>
/// Fills the shared tests with game 2's values and checks, and adds game 2's own tests; each test
/// builds a fresh harness from Start and disposes it through using.
/// </summary>
public class CootiesPatientZeroTests : GameTests
{
    /// <summary>
    /// One full turn of the d-pad ends on the direction it began with, so in the shot test the
    /// second circle reuses that last Up as its start and sends only Circle[1..], four more frames.
    /// </summary>
    static readonly Buttons[] Circle = { Buttons.DPadUp, Buttons.DPadRight, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadUp };

    protected override GameHarness Start() => new GameHarness(() => new Game1(), (held, connected) => Pad.SetStandIn(held, connected));
    protected override string CatalogueItem => "See ALL our Games!";
    /// <summary>
    /// The catalogue test expects to open on cover Covers / 2 = 30 and to wrap left from 0 to
    /// Covers - 1 = 59.
    /// </summary>
    protected override int Covers => 60;
    /// <summary>
    /// Three steps fill the meter: in the full-meter test the target starts at 1 - 1/6 = 5/6, and
    /// one more step reaches the cap of 1.
    /// </summary>
    protected override float CootieStep => 1 / 3f;
    /// <summary>
    /// These cue names are looked up in the sound bank after the shared list.
    /// </summary>
    protected override string[] NamedCues => new[] { "panic", "hit 2", "slide1", "slide2", "combo", "complete" };

    protected override void OnHit(GameHarness h) => Assert.True(h.Get<int>("Shake_Counter") > 0);

    protected override void InBattle(GameHarness h) => Assert.Equal("panic", h.Get<Cue>("Music").Name);

    protected override void WhilePaused(GameHarness h) => Assert.True(h.VO.IsPaused);

    /// <summary>
    /// ToPlay stops at section 1; a single A there jumps straight to section 4.
    /// </summary>
    [Fact]
    public void Story_AInTheIntroSkipsToSection4()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Press(Buttons.A);
        Assert.Equal(4, h.Get<int>("Section.Number"));
    }

    [Fact]
    public void HelpAndPlay_TheBackgroundStripsScroll()
    {
        using GameHarness h = Start();
        h.ToMenu();
        h.Choose("Play");
        // The strip's element type belongs to the game, so its X is read by reflection; one frame
        // must move the second strip exactly 0.25 to the left.
        object strip = ((IList)h.Get("Back"))[1];
        float start = (float)strip.GetType().GetField("X").GetValue(strip);
        h.Frame();
        Assert.Equal(start - 0.25f, (float)strip.GetType().GetField("X").GetValue(strip));
    }

    /// <summary>
    /// Game 2 goes on to a section 60 in which the win song is no longer playing.
    /// </summary>
    protected override void AfterSection59(GameHarness h)
    {
        Assert.Equal(60, h.Get<int>("Section.Number"));
        Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
        // Setting Section.Frame moves the section on without Jump, which would also run
        // Init_Section again.
        h.Set("Section.Frame", 3);
        h.WaitForPrompt();
        Assert.Equal("The End...?     Yeah, it's the end.", h.Get<string>("Text.Text_A"));
        // B on the end prompt is ignored, and only A leads back to the title.
        h.Press(Buttons.B);
        Assert.Equal(60, h.Get<int>("Section.Number"));
        h.Press(Buttons.A);
        h.ToTitle();
    }

    /// <summary>
    /// The harness starts every game in trial mode. A on section 28's prompt opens the guide box
    /// instead of going on, A closes the box, and B afterwards leaves the story at 28.
    /// </summary>
    [Fact]
    public void Unlock_TrialStopsAtSection28_AShowsTheBox_BReturnsToTitle()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Jump(28);
        h.WaitForPrompt();
        h.Press(Buttons.A);
        h.Frame();
        Assert.True(Guide.IsVisible);
        Assert.Equal(28, h.Get<int>("Section.Number"));
        h.Press(Buttons.A);
        h.Frame();
        Assert.False(Guide.IsVisible);
        h.Press(Buttons.B);
        Assert.Equal(28, h.Get<int>("Section.Number"));
        h.ToTitle();
    }

    /// <summary>
    /// Buying before ToPlay lets the same A on section 28's prompt lead to section 29.
    /// </summary>
    [Fact]
    public void BoughtTheStoryGoesOnPastSection28()
    {
        using GameHarness h = Start();
        h.SetPurchased(true);
        h.ToPlay();
        h.Jump(28);
        h.WaitForPrompt();
        h.Press(Buttons.A);
        Assert.Equal(29, h.Get<int>("Section.Number"));
    }

    [Fact]
    public void Shot_TwoCirclesAndTwoXLowerTheMeterOnce()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Jump(7);
        h.WaitForPrompt();
        h.Press(Buttons.A);
        // Answering section 7 with A raises the meter, and the shot combo only counts once the
        // meter is up.
        h.Until(() => h.Get<float>("Cooties") > 0.1f);
        foreach (Buttons dir in Circle)
            h.Frame(dir);
        // Each finished circle adds "C" to Shot.Combo, and each X adds "D"; after "CCDD" the shot
        // fires, drops Cooties_Target to 0 and sets Taken_Shot.
        Assert.Equal("C", h.Get<string>("Shot.Combo"));
        foreach (Buttons dir in Circle[1..])
            h.Frame(dir);
        Assert.Equal("CC", h.Get<string>("Shot.Combo"));
        h.Press(Buttons.X);
        Assert.Equal("CCD", h.Get<string>("Shot.Combo"));
        h.Press(Buttons.X);
        Assert.Equal("CCDD", h.Get<string>("Shot.Combo"));
        h.Until(() => h.Get<bool>("Shot.Get_Shot"));
        Assert.Equal(0, h.Get<float>("Cooties_Target"));
        Assert.True(h.Get<bool>("Taken_Shot"));
    }

    [Fact]
    public void TheShotNeedsAHitAndComesOnceAGame()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Jump(4);
        foreach (Buttons dir in Circle)
            h.Frame(dir);
        // At section 4 the meter is still empty, so a full circle adds nothing.
        Assert.Equal("", h.Get<string>("Shot.Combo"));
        // These values fake a shot that was already taken and a meter one step up, so the circle
        // is refused because of Taken_Shot alone.
        h.Set("Taken_Shot", true);
        h.Set("Cooties_Target", 1 / 3f);
        h.Until(() => h.Get<float>("Cooties") > 0.1f);
        foreach (Buttons dir in Circle)
            h.Frame(dir);
        Assert.Equal("", h.Get<string>("Shot.Combo"));
    }
}
