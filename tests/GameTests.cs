// The jobs (JOBS.md) and the rules under them that both games share, each run through a game's real
// Game1 and the stand-in pad; each test project names its game and what differs, and adds its own.
extern alias Game;
using System.Reflection;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Guide = Game::Microsoft.Xna.Framework.GamerServices.Guide;
using MediaPlayer = Game::Microsoft.Xna.Framework.Media.MediaPlayer;
using MediaState = Microsoft.Xna.Framework.Media.MediaState;
using VideoPlayer = Game::Microsoft.Xna.Framework.Media.VideoPlayer;

/// <summary>
/// Every [Fact] starts its own harness through Start, and each subclass supplies its game's values
/// and hooks.
/// </summary>
public abstract class GameTests
{
    protected abstract GameHarness Start();
    protected abstract string CatalogueItem { get; }
    /// <summary>
    /// The catalogue test opens on Covers / 2 and wraps between 0 and Covers - 1.
    /// </summary>
    protected abstract int Covers { get; }
    /// <summary>
    /// This is the rise of Cooties_Target for each wrong answer or lost battle, compared to three
    /// decimal places.
    /// </summary>
    protected abstract float CootieStep { get; }
    protected abstract string[] NamedCues { get; }

    /// <summary>Checks what a game adds on a hit, while a battle runs, or while paused.</summary>
    protected virtual void OnHit(GameHarness h) { }
    protected virtual void InBattle(GameHarness h) { }
    protected virtual void WhilePaused(GameHarness h) { }

    /// <summary>Checks what follows A on section 59's prompt, up to the title.</summary>
    protected abstract void AfterSection59(GameHarness h);

    /// <summary>
    /// The first frame is still in Load with a 1280 by 720 back buffer. Back on the title raises
    /// Exiting, which sets the harness's Exited flag.
    /// </summary>
    [Fact]
    public void Start_LoadsThenSplashThenTitle_AndBackExits()
    {
        using GameHarness h = Start();
        h.Frame();
        Assert.Equal("Load", h.State);
        Assert.Equal(1280, h.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
        Assert.Equal(720, h.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
        h.Until(() => h.State == "Splash");
        h.ToTitle();
        Assert.True(h.Get<bool>("Press_Start"));
        h.Press(Buttons.Back);
        Assert.True(h.Exited);
    }

    [Fact]
    public void Menu_StartShowsItWrapsAndBReturns()
    {
        using GameHarness h = Start();
        h.ToMenu();
        Assert.Equal(0, h.Get<int>("Primary_Pad"));
        // Item 4 is "Unlock Full Game", so Up from item 0 wraps to 4 and Down from 4 wraps to 0.
        Assert.Equal(new[] { "Play", "Music", CatalogueItem, "Awards and Accolades", "Unlock Full Game" }, h.Get<string[]>("Menu_Items"));
        h.Press(Buttons.DPadUp);
        Assert.Equal(4, h.Get<int>("Menu_Selection"));
        h.Press(Buttons.DPadDown);
        Assert.Equal(0, h.Get<int>("Menu_Selection"));
        h.Press(Buttons.B);
        Assert.True(h.Get<bool>("Press_Start"));
    }

    [Fact]
    public void Music_TogglesTheMusicCategory()
    {
        using GameHarness h = Start();
        h.ToMenu();
        // The category's private volume array is read once, before either toggle, so the checks
        // depend on the category writing into this same array.
        float[] volume = (float[])typeof(AudioCategory).GetField("_volume", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(h.Get<AudioEngine>("MyAudioEngine").GetCategory("Music"));
        h.Choose("Music");
        Assert.False(h.Get<bool>("Music_Is_On"));
        Assert.Equal(0, volume[0]);
        h.Choose("Music");
        Assert.True(h.Get<bool>("Music_Is_On"));
        Assert.Equal(1, volume[0]);
    }

    [Fact]
    public void Help_IntroStartsAfter20Frames_AStartsPlay_BReturns()
    {
        using GameHarness h = Start();
        h.ToMenu();
        h.Choose("Play");
        Assert.Equal("Help", h.State);
        // Intro_Wait is 19 once Choose returns; 18 more frames leave the song stopped, and the
        // 19th starts it.
        Assert.Equal(19, h.Get<int>("Intro_Wait"));
        for (int i = 0; i < 18; i++)
            h.Frame();
        Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
        h.Frame();
        Assert.Equal(MediaState.Playing, MediaPlayer.State);
        h.Press(Buttons.B);
        h.ToTitle();
        h.Choose("Play");
        h.Press(Buttons.A);
        // A on the help screen sets the cooties bar's target to 128, and the story then opens on
        // section 1.
        Assert.Equal(128, h.Get<float>("Bar_X_Target"));
        h.Until(() => h.State == "Play" && h.Still);
        Assert.Equal(1, h.Get<int>("Section.Number"));
    }

    [Fact]
    public void Story_VoiceThenPromptThenBranches()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Until(() => h.VO.Name == "1" && h.VO.IsPlaying);
        h.Jump(3);
        h.WaitForPrompt();
        Assert.Equal("Continue", h.Get<string>("Text.Text_A"));
        h.Press(Buttons.A);
        Assert.Equal(4, h.Get<int>("Section.Number"));
        // The answered prompt is still sliding off, so this A must not skip section 4.
        h.Press(Buttons.A); // the answered prompt is still sliding off
        Assert.Equal(4, h.Get<int>("Section.Number"));
        h.Jump(4);
        h.WaitForPrompt();
        Assert.Equal("Sure, have a seat.", h.Get<string>("Text.Text_B"));
        h.Press(Buttons.B);
        // The B answer on section 4 skips section 5, adds one CootieStep and plays the "hit"
        // voice.
        Assert.Equal(6, h.Get<int>("Section.Number"));
        Assert.Equal(CootieStep, h.Get<float>("Cooties_Target"), 3);
        Assert.Equal("hit", h.VO.Name);
        OnHit(h);
        h.Until(() => h.Get<float>("Doctor.X") < 1200);
        // The hit ends once the doctor has moved left of X 1200 and Just_Got_Cooties is cleared.
        h.Until(() => !h.Get<bool>("Section.Just_Got_Cooties"));
    }

    [Fact]
    public void Section59ShowsTheDoctorWithTheWinSong_ThenTheEnd()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Jump(58);
        h.WaitForPrompt();
        h.Press(Buttons.A);
        Assert.Equal(59, h.Get<int>("Section.Number"));
        // At section 59 the bar's target moves to -102, away from its 128 in play.
        Assert.Equal(-102, h.Get<float>("Bar_X_Target"));
        h.Until(() => h.VO.Name == "59");
        Assert.Equal(MediaState.Playing, MediaPlayer.State);
        h.WaitForPrompt();
        h.Press(Buttons.A);
        AfterSection59(h);
    }

    [Fact]
    public void Battle_PassingTheTargetWins_TimeoutCostsACootie()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Jump(13);
        h.Until(() => h.Get<bool>("Minigame.Active"));
        Assert.Equal(340, h.Get<float>("Minigame.Target"));
        InBattle(h);
        // Each Press is two frames; the cap of 60 presses keeps a battle that never ends from
        // looping, and the section check below then fails.
        for (int i = 0; i < 60 && h.Get<bool>("Minigame.Active"); i++)
            h.Press(Buttons.A);
        Assert.Equal(14, h.Get<int>("Section.Number"));
        Assert.Equal(0, h.Get<float>("Cooties_Target"));

        h.Jump(19);
        h.Until(() => h.Get<bool>("Minigame.Active"));
        // Setting Minigame.Time to 5 makes the battle end without any presses. The loss then skips
        // section 20 and adds one CootieStep.
        h.Set("Minigame.Time", 5f);
        h.Until(() => !h.Get<bool>("Minigame.Active"));
        Assert.Equal(21, h.Get<int>("Section.Number"));
        Assert.Equal(CootieStep, h.Get<float>("Cooties_Target"), 3);
    }

    [Fact]
    public void Pause_StartPausesWithTrailer_AToggles_BResumes()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Until(() => h.VO.Name == "1" && h.VO.IsPlaying);
        h.Press(Buttons.Start);
        Assert.True(h.Get<bool>("Pause"));
        Assert.True(h.Get<Cue>("Music").IsPaused);
        WhilePaused(h);
        VideoPlayer player = h.Get<VideoPlayer>("player");
        Assert.Equal(MediaState.Playing, player.State);
        h.Press(Buttons.A);
        // A while paused sets the trailer's volume to 0.
        Assert.Equal(0, player.Volume);
        h.Press(Buttons.B);
        Assert.False(h.Get<bool>("Pause"));
        Assert.False(h.Get<Cue>("Music").IsPaused);
        Assert.Equal(MediaState.Stopped, player.State);
    }

    [Fact]
    public void Quit_KeepPlayingOrNoAnswerStays_SecondButtonReturnsToTitle()
    {
        using GameHarness h = Start();
        h.ToPlay();
        // A and B each close the quit box and leave the game running and unpaused, with
        // Fade_Target at 0.
        foreach (Buttons answer in new[] { Buttons.A, Buttons.B })
        {
            h.Press(Buttons.Back);
            // The extra frame after the press is the one after which the guide box shows; the same
            // pattern is used for the other boxes.
            h.Frame();
            Assert.True(Guide.IsVisible);
            Assert.Equal("QUIT GAME?", h.Get<string>("Error.Text"));
            h.Press(answer);
            h.Frame();
            Assert.False(Guide.IsVisible);
            Assert.False(h.Get<bool>("Pause"));
            Assert.Equal(0, h.Get<int>("Fade_Target"));
        }
        h.Press(Buttons.Back);
        h.Frame();
        // Down moves to the box's second button, and A on it leaves for the title.
        h.Press(Buttons.DPadDown);
        h.Press(Buttons.A);
        h.ToTitle();
    }

    [Fact]
    public void Catalogue_SlidesWithWrap_ZoomsAndCloses()
    {
        using GameHarness h = Start();
        h.ToMenu();
        h.Choose(CatalogueItem);
        Assert.Equal("MIROVIA", h.State);
        // The catalogue opens on the middle cover; from 0, Left wraps to Covers - 1 and Right
        // wraps back to 0.
        Assert.Equal(Covers / 2, h.Get<int>("MIROVIA.Image"));
        h.Set("MIROVIA.Image", 0);
        h.Frame(Buttons.DPadLeft);
        // A Move_Duration of 0 marks the end of a slide.
        h.Until(() => h.Get<int>("MIROVIA.Move_Duration") == 0);
        Assert.Equal(Covers - 1, h.Get<int>("MIROVIA.Image"));
        h.Frame(Buttons.DPadRight);
        h.Until(() => h.Get<int>("MIROVIA.Move_Duration") == 0);
        Assert.Equal(0, h.Get<int>("MIROVIA.Image"));
        h.Press(Buttons.A);
        Assert.True(h.Get<bool>("MIROVIA.Is_Zoomed"));
        // While zoomed, Zoom_Timer rises to 20, and after B it falls back to 0.
        h.Until(() => h.Get<float>("MIROVIA.Zoom_Timer") == 20);
        h.Press(Buttons.B);
        Assert.False(h.Get<bool>("MIROVIA.Is_Zoomed"));
        h.Until(() => h.Get<float>("MIROVIA.Zoom_Timer") == 0);
        h.Press(Buttons.Back);
        h.ToTitle();
    }

    [Fact]
    public void Awards_ScrollStopsAtBothEnds_BReturns()
    {
        using GameHarness h = Start();
        h.ToMenu();
        h.Choose("Awards and Accolades");
        int lines = h.Get<string[]>("Comments").Length;
        // Until calls the lambda before each of its own frames, so frames alternate between Down
        // held and released. The scroll stops at -28 * lines + 576; with 30 lines that is -264.
        h.Until(() => { h.Frame(Buttons.DPadDown); return h.Get<float>("Award_Y") == -28 * lines + 576; });
        h.Frame(Buttons.DPadDown);
        // Holding Down one frame longer must leave Award_Y at the limit.
        Assert.Equal(-28 * lines + 576, h.Get<float>("Award_Y"));
        h.Until(() => { h.Frame(Buttons.DPadUp); return h.Get<float>("Award_Y") == 0; });
        h.Press(Buttons.B);
        h.ToTitle();
    }

    [Fact]
    public void Unlock_InTrialShowsTheSignInBox_BoughtHidesTheItem()
    {
        using GameHarness h = Start();
        h.ToMenu();
        h.Choose("Unlock Full Game");
        h.Frame();
        Assert.True(Guide.IsVisible);
        // In trial mode the box asks for a signed-in profile, and closing it leaves the game in
        // trial.
        Assert.StartsWith("A signed in gamer profile is required", h.Get<string>("Error.Text"));
        h.Press(Buttons.A);
        h.Frame();
        Assert.False(Guide.IsVisible);
        Assert.True(Guide.IsTrialMode);

        h.SetPurchased(true);
        h.Set("Menu_Selection", 4);
        h.Frame();
        // Once bought, a selection on item 4 moves to 0 within a frame, and Up from 0 wraps to 3,
        // so the unlock item can no longer be chosen.
        Assert.Equal(0, h.Get<int>("Menu_Selection"));
        h.Press(Buttons.DPadUp);
        Assert.Equal(3, h.Get<int>("Menu_Selection"));
    }

    [Fact]
    public void PadLost_OpensTheDisconnectedBox()
    {
        using GameHarness h = Start();
        h.ToPlay();
        // The test sends two frames with the pad unplugged before it checks that the box is up.
        h.Frame(0, false);
        h.Frame(0, false);
        Assert.True(Guide.IsVisible);
        Assert.Equal("GAMEPAD 1 DISCONNECTED", h.Get<string>("Error.Title"));
        h.Press(Buttons.A);
        h.Frame();
        Assert.False(Guide.IsVisible);
    }

    [Fact]
    public void AFullMeterLosesAfterTheLoseLine()
    {
        using GameHarness h = Start();
        h.ToPlay();
        // The meter starts half a step below full (0.95 in game 1); the A answer on section 7 adds
        // a full step, which is capped at 1, and the game goes to the lose line in section 8.
        h.Set("Cooties_Target", 1 - CootieStep / 2);
        h.Jump(7);
        h.WaitForPrompt();
        h.Press(Buttons.A);
        Assert.Equal(8, h.Get<int>("Section.Number"));
        Assert.True(h.Get<bool>("Lose"));
        Assert.Equal(1, h.Get<float>("Cooties_Target"));
        Assert.Equal("lose", h.VO.Name);
        h.ToTitle();
    }

    [Fact]
    public void AContinuePromptIgnoresB()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Jump(5);
        h.WaitForPrompt();
        Assert.Equal("Continue", h.Get<string>("Text.Text_A"));
        h.Press(Buttons.B);
        Assert.Equal(5, h.Get<int>("Section.Number"));
        // A Target_Y of 578 means the prompt is still up: WaitForPrompt waits until the value
        // moves off 790.
        Assert.Equal(578, h.Get<float>("Text.Target_Y"));
    }

    [Fact]
    public void BackThatLeftTheMenuMustBeLetGoBeforeItExits()
    {
        using GameHarness h = Start();
        h.ToMenu();
        // Back held over two frames returns the menu to the title without exiting. Only a fresh
        // press after the release frame exits.
        h.Frame(Buttons.Back);
        h.Frame(Buttons.Back);
        Assert.True(h.Get<bool>("Press_Start"));
        Assert.False(h.Exited);
        h.Frame();
        h.Press(Buttons.Back);
        Assert.True(h.Exited);
    }

    [Fact]
    public void TheHelpBarSlidesInAt25SecondsOfTheIntro()
    {
        using GameHarness h = Start();
        h.ToMenu();
        h.Choose("Play");
        // The wait is allowed 40 seconds because the bar only comes in after 25 seconds of the
        // intro song.
        h.Until(() => h.Get<bool>("Show_Cooties_Bar"), 40);
        Assert.True(MediaPlayer.PlayPosition.TotalSeconds > 25);
        Assert.Equal(128, h.Get<float>("Bar_X_Target"));
    }

    [Fact]
    public void EveryCueTheGamePlaysIsInItsSoundBank()
    {
        using GameHarness h = Start();
        // One frame is run before the sound bank field is read.
        h.Frame();
        SoundBank bank = h.Get<SoundBank>("MySoundBank");
        foreach (string name in new[] { "music_title", "music_play", "hit", "lose", "click", "nav", "dalsaza" })
            Assert.Equal(name, bank.GetCue(name).Name);
        foreach (string name in NamedCues)
            Assert.Equal(name, bank.GetCue(name).Name);
        // Every section from 1 to 60 needs a cue named by its number, in both games.
        for (int section = 1; section <= 60; section++)
            Assert.Equal(section + "", bank.GetCue(section + "").Name);
    }
}
