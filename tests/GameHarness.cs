// Starts a game's real Game1 as Program does and runs it a frame at a time while it holds the
// stand-in pad's buttons; reads and sets the game's own fields by reflection ("Section.Number").
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameHarness : IDisposable
{
    /// <summary>Every game started stays referenced: a finalized Game would free GL objects off the game thread.</summary>
    static readonly System.Collections.Generic.List<Game> Started = new System.Collections.Generic.List<Game>();
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    public readonly Game Game;
    readonly Action<Buttons, bool> pad;

    public GameHarness(Func<Game> start, Action<Buttons, bool> pad)
    {
        Environment.SetEnvironmentVariable("ALSOFT_DRIVERS", "null");
        this.pad = pad;
        pad(0, true);
        Game = start();
        Started.Add(Game);
        Game.IsFixedTimeStep = false;
        Game.Exiting += (sender, e) => Exited = true;
        SetPurchased(false);
    }

    /// <summary>The stand-in Guide's test-only switch between trial and bought.</summary>
    public void SetPurchased(bool bought) =>
        Game.GetType().Assembly.GetType("Microsoft.Xna.Framework.GamerServices.Guide")
            .GetMethod("SimulatePurchase", Fields).Invoke(null, new object[] { bought });

    public object Get(string path)
    {
        object target = Game;
        foreach (string name in path.Split('.'))
            target = Field(target, name).GetValue(target);
        return target;
    }

    public T Get<T>(string path) => (T)Get(path);

    public void Set(string path, object value)
    {
        int dot = path.LastIndexOf('.');
        object target = dot < 0 ? Game : Get(path.Substring(0, dot));
        Field(target, path.Substring(dot + 1)).SetValue(target, value);
    }

    public object Call(string method, params object[] args) =>
        Game.GetType().GetMethod(method, Fields).Invoke(Game, args);

    static FieldInfo Field(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, Fields);
            if (field != null)
                return field;
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    public bool Exited { get; private set; }

    public string State => Get("State").ToString();
    public bool Still => Get<int>("Fade") == 0 && Get<int>("Fade_Target") == 0;

    public void Frame(Buttons held = 0, bool connected = true)
    {
        pad(held, connected);
        Game.RunOneFrame();
    }

    /// <summary>Presses the buttons for one frame, then lets them go for one.</summary>
    public void Press(Buttons buttons)
    {
        Frame(buttons);
        Frame();
    }

    /// <summary>Runs frames until the condition holds; fails after the given seconds.</summary>
    public void Until(Func<bool> condition, double seconds = 20)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Frame();
        }
    }

    /// <summary>Waits for the fade to end and lets one frame read the pad, as a player would.</summary>
    public void Settle()
    {
        Until(() => Still);
        Frame();
    }

    public void ToTitle()
    {
        Until(() => State == "Title", 60);
        Settle();
    }

    public void ToMenu()
    {
        ToTitle();
        Press(Buttons.Start);
        Assert.False(Get<bool>("Press_Start"));
    }

    /// <summary>Picks the menu item with that text, presses A and waits for the next screen.</summary>
    public void Choose(string item)
    {
        int index = Array.IndexOf(Get<string[]>("Menu_Items"), item);
        Set("Menu_Selection", index);
        Press(Buttons.A);
        Settle();
    }

    /// <summary>From the start through the menu and the help screen into section 1 of the story.</summary>
    public void ToPlay()
    {
        ToMenu();
        Choose("Play");
        Assert.Equal("Help", State);
        Press(Buttons.A);
        Until(() => State == "Play");
        Settle();
    }

    /// <summary>Moves the story to the last frame of a section, as if its images had run.</summary>
    public void Jump(int section)
    {
        Set("Section.Number", section);
        Call("Init_Section");
        Set("Section.Frame", Get<System.Collections.Generic.List<System.Collections.Generic.List<int>>>("Stat")[section].Count - 1);
    }

    public Cue VO => Get<Cue>("VO");

    /// <summary>Runs until the section's prompt (Continue or two answers) is up.</summary>
    public void WaitForPrompt() => Until(() => Get<bool>("Text.Active") && Get<float>("Text.Target_Y") != 790);

    /// <summary>
    /// Silences the game's sound and frees its content. The game itself is not disposed: disposing a
    /// Game shuts MonoGame's OpenAL down for the rest of the process.
    /// </summary>
    public void Dispose()
    {
        // Paused, not stopped: MonoGame hands a stopped looping cue's OpenAL source on still
        // looping, and a song that later streams through it stalls.
        AudioEngine engine = (AudioEngine)Get("MyAudioEngine");
        engine.GetCategory("Default").Pause();
        engine.GetCategory("Music").Pause();
        Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
        if (!Exited)
            Game.Content.Unload();
        pad(0, true);
    }
}
