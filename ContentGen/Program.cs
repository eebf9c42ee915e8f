// Writes blank placeholder content for the games: reads a plain asset list, writes what MonoGame loads.
using System.Reflection;
using System.Text.RegularExpressions;

namespace ContentGen;

static class Program
{
    /// <summary>
    /// Set by Main before any Save call; Save resolves every relative path against it and bumps the
    /// two counters, which Main prints at the end.
    /// </summary>
    static string outDir;
    static int written, unchanged;

    /// <summary>
    /// Returns 2 on a wrong argument count, 1 on a bad list line (printed as file(line): error),
    /// else 0. Cues from all lines are collected first so the three XACT files are written once, at
    /// the end.
    /// </summary>
    static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("usage: ContentGen <assetListFile> <outputContentDir> <gameAssemblyName>");
            return 2;
        }
        outDir = args[1];
        string gameAssembly = args[2];
        var cues = new List<Xact.CueInfo>();
        int lineNo = 0;
        try
        {
            foreach (string raw in File.ReadAllLines(args[0]))
            {
                // Counted before parsing so an error names its own line; an error raised while
                // writing the banks reports the last line read.
                lineNo++;
                // Everything after the first # is a comment, and blank or comment-only lines are
                // skipped.
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0)
                    continue;
                // A token is a run of non-blanks or a "quoted string" (for names with spaces).
                var t = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
                // Kind, name and one argument are the minimum; video and cue also read t[3], so a
                // missing fourth field throws IndexOutOfRangeException, which the catch below
                // reports like any other format error.
                if (t.Length < 3)
                    throw new FormatException("too few fields");
                // Each name from a range gets the same kind and arguments.
                foreach (string name in Expand(t[1]))
                {
                    switch (t[0])
                    {
                        case "texture":
                            var (w, h) = Size(t[2]);
                            Save(name + ".xnb", Xnb.Texture(w, h, t.Length > 3 ? t[3] : null, name));
                            break;
                        case "font":
                            Save(name + ".xnb", Font.Build(int.Parse(t[2])));
                            break;
                        case "song":
                            Song(name, double.Parse(t[2], System.Globalization.CultureInfo.InvariantCulture));
                            break;
                        case "video":
                            var (vw, vh) = Size(t[2]);
                            Save(name + ".xnb", Xnb.Video(gameAssembly, vw, vh, Millis(t[3])));
                            break;
                        case "cue":
                            // The loop flag is set only when a fifth field is exactly "loop".
                            cues.Add(new Xact.CueInfo(name, t[2], Millis(t[3]), t.Length > 4 && t[4] == "loop"));
                            break;
                        default:
                            throw new FormatException("unknown kind " + t[0]);
                    }
                }
            }
            // Lists without cues get no audio engine or banks.
            if (cues.Count > 0)
            {
                Save("audio.xgs", Xact.Engine());
                Save("Wave Bank.xwb", Xact.WaveBank(cues));
                Save("Sound Bank.xsb", Xact.SoundBank(cues));
            }
        }
        catch (Exception e) when (e is FormatException or IndexOutOfRangeException or ArgumentException)
        {
            Console.Error.WriteLine($"{args[0]}({lineNo}): error: {e.Message}");
            return 1;
        }
        Console.WriteLine($"ContentGen: {written} written, {unchanged} unchanged in {outDir}");
        return 0;
    }

    /// <summary>"screen/{1..3}" gives screen/1, screen/2, screen/3; a name without a range gives itself.</summary>
    static IEnumerable<string> Expand(string pattern)
    {
        // Only the first {a..b} is expanded; "screen/{1..3}" matches at index 7, which is removed
        // and replaced by 1, 2, then 3. When b < a - 1, Enumerable.Range throws an
        // ArgumentOutOfRangeException, and when b = a - 1 no names result.
        var m = Regex.Match(pattern, @"\{(\d+)\.\.(\d+)\}");
        if (!m.Success)
            return new[] { pattern };
        int a = int.Parse(m.Groups[1].Value), b = int.Parse(m.Groups[2].Value);
        return Enumerable.Range(a, b - a + 1).Select(i => pattern.Remove(m.Index, m.Length).Insert(m.Index, i.ToString()));
    }

    static (int, int) Size(string s)
    {
        // "640x480" gives (640, 480); without an x, p[1] throws IndexOutOfRangeException.
        var p = s.Split('x');
        return (int.Parse(p[0]), int.Parse(p[1]));
    }

    /// <summary>
    /// "1.5" gives 1500; the invariant culture keeps the dot as the decimal point.
    /// </summary>
    static int Millis(string seconds) =>
        (int)Math.Round(double.Parse(seconds, System.Globalization.CultureInfo.InvariantCulture) * 1000);

    /// <summary>
    /// Read once, and every song shares this one array.
    /// </summary>
    static readonly Lazy<byte[]> Silence = new(() =>
    {
        using var res = Assembly.GetExecutingAssembly().GetManifestResourceStream("silence.ogg");
        var ogg = new MemoryStream();
        res.CopyTo(ogg);
        return ogg.ToArray();
    });

    /// <summary>
    /// The silent ogg goes beside the song's xnb. DesktopGL takes a song's length from the ogg itself,
    /// so the listed length must be the ogg's.
    /// </summary>
    static void Song(string name, double seconds)
    {
        byte[] bytes = Silence.Value;
        double length = OggSeconds(bytes);
        // Because every song uses the same ogg, each listed song length must be within 0.05 s of
        // that file's length.
        if (Math.Abs(length - seconds) > 0.05)
            throw new FormatException($"song {name}: silence.ogg lasts {length:0.##} s, not {seconds} s");
        // "music/title" gives music/title.xnb referring to title.ogg, and music/title.ogg beside
        // it.
        string file = Path.GetFileName(name) + ".ogg";
        Save(name + ".xnb", Xnb.Song(file, (int)Math.Round(length * 1000)));
        Save(Path.Combine(Path.GetDirectoryName(name), file), bytes);
    }

    /// <summary>Length of an Ogg Vorbis file: last page's granule position over the sample rate.</summary>
    static double OggSeconds(byte[] b)
    {
        int id = IndexOf(b, "\u0001vorbis"u8.ToArray(), 0);
        // The sample rate follows the 7-byte "\x01vorbis" tag, a 4-byte version and a 1-byte
        // channel count.
        int rate = BitConverter.ToInt32(b, id + 12);
        long granule = 0;
        for (int p = IndexOf(b, "OggS"u8.ToArray(), 0); p >= 0; p = IndexOf(b, "OggS"u8.ToArray(), p + 4))
            granule = BitConverter.ToInt64(b, p + 6);
        return (double)granule / rate;
    }

    static int IndexOf(byte[] b, byte[] what, int from) => b.AsSpan(from).IndexOf(what) is int i && i >= 0 ? from + i : -1;

    /// <summary>Writes a file under the output folder unless it already holds these very bytes.</summary>
    static void Save(string relative, byte[] bytes)
    {
        string path = Path.Combine(outDir, relative);
        // The length check avoids reading files whose size already differs; an identical file is
        // left untouched, timestamp included.
        if (File.Exists(path) && new FileInfo(path).Length == bytes.Length && File.ReadAllBytes(path).AsSpan().SequenceEqual(bytes))
        {
            unchanged++;
            return;
        }
        // Creates subfolders for names such as "screen/1".
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
        written++;
    }
}
