// One short test a job of game 2 (see JOBS.md), through its real Game1 and the stand-in pad.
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
using VideoPlayer = Game::Microsoft.Xna.Framework.Media.VideoPlayer;

public class JobTests
{
    internal static GameHarness Start() => new GameHarness(() => new Game1(), (held, connected) => Pad.SetStandIn(held, connected));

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
        Assert.Equal(new[] { "Play", "Music", "See ALL our Games!", "Awards and Accolades", "Unlock Full Game" }, h.Get<string[]>("Menu_Items"));
        h.Press(Buttons.DPadUp);
        Assert.Equal(4, h.Get<int>("Menu_Selection"));
        h.Press(Buttons.DPadDown);
        Assert.Equal(0, h.Get<int>("Menu_Selection"));
        h.Press(Buttons.Back);
        Assert.True(h.Get<bool>("Press_Start"));
    }

    [Fact]
    public void Music_TogglesTheMusicCategory()
    {
        using GameHarness h = Start();
        h.ToMenu();
        float[] volume = (float[])typeof(AudioCategory).GetField("_volume", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(h.Get<AudioEngine>("MyAudioEngine").GetCategory("Music"));
        h.Choose("Music");
        Assert.False(h.Get<bool>("Music_Is_On"));
        Assert.Equal(0, volume[0]);
        h.Choose("Music");
        Assert.True(h.Get<bool>("Music_Is_On"));
        Assert.Equal(1, volume[0]);
    }

    [Fact]
    public void Help_StripsScrollIntroStarts_AStartsPlay_BReturns()
    {
        using GameHarness h = Start();
        h.ToMenu();
        h.Choose("Play");
        Assert.Equal("Help", h.State);
        object strip = ((IList)h.Get("Back"))[1];
        float start = (float)strip.GetType().GetField("X").GetValue(strip);
        Assert.Equal(19, h.Get<int>("Intro_Wait"));
        for (int i = 0; i < 18; i++)
            h.Frame();
        Assert.NotEqual(MediaState.Playing, MediaPlayer.State);
        h.Frame();
        Assert.Equal(MediaState.Playing, MediaPlayer.State);
        Assert.True((float)strip.GetType().GetField("X").GetValue(strip) < start);
        h.Press(Buttons.B);
        h.ToTitle();
        h.Choose("Play");
        h.Press(Buttons.A);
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
        h.Jump(7);
        h.WaitForPrompt();
        Assert.Equal("Umm... ok, let's shake hands. Sure. No problem at all.", h.Get<string>("Text.Text_A"));
        h.Press(Buttons.A);
        Assert.Equal(8, h.Get<int>("Section.Number"));
        Assert.Equal(1 / 3f, h.Get<float>("Cooties_Target"), 3);
        Assert.True(h.Get<int>("Shake_Counter") > 0);
        Assert.Equal("hit", h.VO.Name);
        h.Until(() => h.Get<float>("Doctor.X") < 1200);
        h.Until(() => !h.Get<bool>("Section.Just_Got_Cooties"));
    }

    [Fact]
    public void Story_AInTheIntroSkipsToSection4()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Press(Buttons.A);
        Assert.Equal(4, h.Get<int>("Section.Number"));
    }

    [Fact]
    public void Battle_PassingTheTargetWins_TimeoutCostsACootie()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Jump(13);
        h.Until(() => h.Get<bool>("Minigame.Active"));
        Assert.Equal(340, h.Get<float>("Minigame.Target"));
        Assert.Equal("panic", h.Get<Cue>("Music").Name);
        for (int i = 0; i < 40 && h.Get<bool>("Minigame.Active"); i++)
            h.Press(Buttons.A);
        Assert.Equal(14, h.Get<int>("Section.Number"));
        Assert.Equal(0, h.Get<float>("Cooties_Target"));
        Assert.Equal("music_play", h.Get<Cue>("Music").Name);

        h.Jump(19);
        h.Until(() => h.Get<bool>("Minigame.Active"));
        h.Set("Minigame.Time", 5f);
        h.Until(() => !h.Get<bool>("Minigame.Active"));
        Assert.Equal(21, h.Get<int>("Section.Number"));
        Assert.Equal(1 / 3f, h.Get<float>("Cooties_Target"), 3);
    }

    [Fact]
    public void Pause_StartPausesMusicVoiceAndTrailer_AToggles_StartResumes()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Until(() => h.VO.Name == "1" && h.VO.IsPlaying);
        h.Press(Buttons.Start);
        Assert.True(h.Get<bool>("Pause"));
        Assert.True(h.Get<Cue>("Music").IsPaused);
        Assert.True(h.VO.IsPaused);
        VideoPlayer player = h.Get<VideoPlayer>("player");
        Assert.Equal(MediaState.Playing, player.State);
        h.Press(Buttons.A);
        Assert.Equal(0, player.Volume);
        h.Press(Buttons.Start);
        Assert.False(h.Get<bool>("Pause"));
        Assert.False(h.VO.IsPaused);
        Assert.Equal(MediaState.Stopped, player.State);
    }

    [Fact]
    public void Quit_KeepPlayingStays_SecondButtonReturnsToTitle()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Press(Buttons.Back);
        h.Frame();
        Assert.True(Guide.IsVisible);
        Assert.Equal("QUIT GAME?", h.Get<string>("Error.Text"));
        h.Press(Buttons.A);
        h.Frame();
        Assert.False(Guide.IsVisible);
        Assert.Equal("Play", h.State);
        h.Press(Buttons.Back);
        h.Frame();
        h.Press(Buttons.DPadDown);
        h.Press(Buttons.A);
        h.ToTitle();
    }

    [Fact]
    public void Catalogue_SlidesWithWrap_ZoomsAndCloses()
    {
        using GameHarness h = Start();
        h.ToMenu();
        h.Choose("See ALL our Games!");
        Assert.Equal("MIROVIA", h.State);
        Assert.Equal(30, h.Get<int>("MIROVIA.Image"));
        h.Set("MIROVIA.Image", 0);
        h.Frame(Buttons.DPadLeft);
        h.Until(() => h.Get<int>("MIROVIA.Move_Duration") == 0);
        Assert.Equal(59, h.Get<int>("MIROVIA.Image"));
        h.Frame(Buttons.DPadRight);
        h.Until(() => h.Get<int>("MIROVIA.Move_Duration") == 0);
        Assert.Equal(0, h.Get<int>("MIROVIA.Image"));
        h.Press(Buttons.A);
        Assert.True(h.Get<bool>("MIROVIA.Is_Zoomed"));
        h.Until(() => h.Get<float>("MIROVIA.Zoom_Timer") == 20);
        h.Press(Buttons.Back);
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
        h.Until(() => { h.Frame(Buttons.DPadDown); return h.Get<float>("Award_Y") == -28 * lines + 576; });
        h.Frame(Buttons.DPadDown);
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
        Assert.StartsWith("A signed in gamer profile is required", h.Get<string>("Error.Text"));
        h.Press(Buttons.A);
        h.Frame();
        Assert.False(Guide.IsVisible);
        Assert.True(Guide.IsTrialMode);

        h.SetPurchased(true);
        h.Set("Menu_Selection", 4);
        h.Frame();
        Assert.Equal(0, h.Get<int>("Menu_Selection"));
        h.Press(Buttons.DPadUp);
        Assert.Equal(3, h.Get<int>("Menu_Selection"));
    }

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

    [Fact]
    public void Shot_TwoCirclesAndTwoXLowerTheMeterOnce()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Jump(7);
        h.WaitForPrompt();
        h.Press(Buttons.A);
        h.Until(() => h.Get<float>("Cooties") > 0.1f);
        foreach (Buttons dir in new[] { Buttons.DPadUp, Buttons.DPadRight, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadUp })
            h.Frame(dir);
        Assert.Equal("C", h.Get<string>("Shot.Combo"));
        foreach (Buttons dir in new[] { Buttons.DPadRight, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadUp })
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
    public void PadLost_OpensTheDisconnectedBox()
    {
        using GameHarness h = Start();
        h.ToPlay();
        h.Frame(0, false);
        h.Frame(0, false);
        Assert.True(Guide.IsVisible);
        Assert.Equal("GAMEPAD 1 DISCONNECTED", h.Get<string>("Error.Title"));
        h.Press(Buttons.A);
        h.Frame();
        Assert.False(Guide.IsVisible);
    }
}
