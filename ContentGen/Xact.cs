// Writes blank placeholder content for the games: the XACT engine, wave bank and sound bank, all silent.
using System.Text;

namespace ContentGen;

/// <summary>
/// The three XACT files as MonoGame's AudioEngine, WaveBank and SoundBank read them. Each cue has one
/// sound with one clip whose one PlayWave event plays a silent wave as long as the cue; a looping cue
/// loops it forever (loop count 255).
/// </summary>
static class Xact
{
    public record CueInfo(string Name, string Category, int Millis, bool Loop);

    static readonly string[] Categories = { "Global", "Default", "Music" };
    const string WaveBankName = "Wave Bank";
    const int SampleRate = 8000; // 16-bit mono PCM: XACT's PCM in MonoGame is always 16-bit
    const byte ZeroDecibels = 180; // XACT's volume byte for 0 dB

    /// <summary>audio.xgs: the categories, no variables, RPC curves or DSP presets.</summary>
    public static byte[] Engine()
    {
        const int header = 77, categorySize = 10;
        int names = header + Categories.Length * categorySize;
        var (ms, w) = Writer();
        w.Write("XGSF"u8);
        w.Write((ushort)46); w.Write((ushort)42); w.Write((ushort)0); // content and tool version, crc
        w.Write(0L); w.Write((byte)1);                                  // modified time, platform
        w.Write((ushort)Categories.Length); w.Write((ushort)0);          // categories, variables
        w.Write((ushort)0); w.Write((ushort)0);
        w.Write((ushort)0); w.Write((ushort)0); w.Write((ushort)0);      // RPC curves, DSP presets, DSP parameters
        w.Write(header); w.Write(names);                                 // categories, variables
        w.Write(0); w.Write(0); w.Write(0); w.Write(0);
        w.Write(names); w.Write(names);                                  // category names, variable names
        w.Write(0); w.Write(0); w.Write(0);                              // RPC curves, DSP presets, DSP parameters
        foreach (string c in Categories)
        {
            w.Write((byte)255);                                          // no instance limit
            w.Write((ushort)0); w.Write((ushort)0);                      // fade in, fade out (ms)
            w.Write((byte)0);                                            // crossfade type, instance behaviour
            w.Write((ushort)(c == "Global" ? 0xFFFF : 0));               // parent
            w.Write(ZeroDecibels);
            w.Write((byte)(c == "Music" ? 3 : 2));                       // public, background music
        }
        foreach (string c in Categories)
            WriteCString(w, c);
        return ms.ToArray();
    }

    /// <summary>Wave Bank.xwb: an in-memory bank with one silent wave for each distinct cue length.</summary>
    public static byte[] WaveBank(List<CueInfo> cues)
    {
        var lengths = Lengths(cues);
        const int bankData = 52, bankDataSize = 96, entrySize = 24;
        int entries = bankData + bankDataSize, waves = entries + lengths.Count * entrySize;
        int waveBytes = lengths.Sum(Bytes);
        var (ms, w) = Writer();
        w.Write("WBND"u8);
        w.Write(46); w.Write(44);                                        // version, header version
        w.Write(bankData); w.Write(bankDataSize);                        // segments: bank data,
        w.Write(entries); w.Write(lengths.Count * entrySize);            // entry metadata,
        w.Write(0); w.Write(0); w.Write(0); w.Write(0);                  // seek tables, entry names,
        w.Write(waves); w.Write(waveBytes);                              // wave data
        w.Write(0);                                                      // flags: in memory, no names
        w.Write(lengths.Count);
        WriteFixed(w, WaveBankName, 64);
        w.Write(entrySize); w.Write(64); w.Write(4);                     // entry size, name size, alignment
        w.Write(0); w.Write(0L);                                         // compact format, build time
        int format = 0 | 1 << 2 | SampleRate << 5 | 2 << 23 | 1 << 31;   // PCM, mono, rate, block align 2, 16-bit
        int offset = 0;
        foreach (int millis in lengths)
        {
            w.Write(Bytes(millis) / 2 << 4);                             // duration in samples, flags
            w.Write(format);
            w.Write(offset); w.Write(Bytes(millis));
            w.Write(0); w.Write(0);                                      // loop region
            offset += Bytes(millis);
        }
        w.Write(new byte[waveBytes]);
        return ms.ToArray();
    }

    /// <summary>Sound Bank.xsb: a simple cue for each name, each with its own sound, clip and event.</summary>
    public static byte[] SoundBank(List<CueInfo> cues)
    {
        var lengths = Lengths(cues);
        if (cues.GroupBy(c => c.Name).FirstOrDefault(g => g.Count() > 1) is { } twice)
            throw new FormatException("cue listed twice: " + twice.Key);
        byte[] names = Encoding.ASCII.GetBytes(string.Concat(cues.Select(c => c.Name + "\0")));
        const int header = 74 + 64, cueSize = 5, soundSize = 19, eventsSize = 17;
        int bankNames = header, cueTable = bankNames + 64, nameTable = cueTable + cues.Count * cueSize;
        int sounds = nameTable + names.Length, events = sounds + cues.Count * soundSize;
        var (ms, w) = Writer();
        w.Write("SDBK"u8);
        w.Write((ushort)46); w.Write((ushort)43); w.Write((ushort)0);   // content and tool version, crc
        w.Write(0L); w.Write((byte)1);                                  // modified time, platform
        w.Write((ushort)cues.Count); w.Write((ushort)0);                 // simple cues, complex cues
        w.Write((ushort)0); w.Write((ushort)cues.Count);
        w.Write((byte)1); w.Write((ushort)cues.Count);                   // wave banks, sounds
        w.Write((ushort)names.Length); w.Write((ushort)0);
        w.Write(cueTable); w.Write(0); w.Write(nameTable);               // simple cues, complex cues, cue names
        w.Write(0); w.Write(0); w.Write(0);                              // -, variation tables, -
        w.Write(bankNames); w.Write(0); w.Write(0); w.Write(sounds);     // wave bank names, name hashes, sounds
        WriteFixed(w, "Sound Bank", 64);
        WriteFixed(w, WaveBankName, 64);
        for (int i = 0; i < cues.Count; i++)
        {
            w.Write((byte)0);                                            // flags
            w.Write(sounds + i * soundSize);
        }
        w.Write(names);
        for (int i = 0; i < cues.Count; i++)
        {
            int category = Array.IndexOf(Categories, cues[i].Category);
            if (category < 0)
                throw new FormatException($"cue {cues[i].Name}: category must be one of {string.Join(", ", Categories)}");
            w.Write((byte)1);                                            // complex: it has clips
            w.Write((ushort)category);
            w.Write(ZeroDecibels); w.Write((short)0);                    // volume, pitch
            w.Write((byte)0); w.Write((ushort)soundSize);                // priority, entry size
            w.Write((byte)1);                                            // one clip:
            w.Write(ZeroDecibels); w.Write(events + i * eventsSize);     // its volume, its events,
            w.Write((ushort)0); w.Write((ushort)0);                      // no filter
        }
        foreach (var cue in cues)
        {
            w.Write((byte)1);                                            // one event:
            w.Write(1); w.Write((ushort)0);                              // PlayWave at 0 ms, no random offset
            w.Write((byte)0); w.Write((byte)0);
            w.Write((ushort)lengths.IndexOf(cue.Millis)); w.Write((byte)0); // track, wave bank
            w.Write((byte)(cue.Loop ? 255 : 0));                         // loop count (255: forever)
            w.Write((ushort)0); w.Write((ushort)0);                      // pan angles
        }
        return ms.ToArray();
    }

    static List<int> Lengths(List<CueInfo> cues) => cues.Select(c => c.Millis).Distinct().Order().ToList();

    static int Bytes(int millis) => (int)((long)millis * SampleRate / 1000) * 2;

    static (MemoryStream, BinaryWriter) Writer()
    {
        var ms = new MemoryStream();
        return (ms, new BinaryWriter(ms));
    }

    static void WriteCString(BinaryWriter w, string s)
    {
        w.Write(Encoding.ASCII.GetBytes(s));
        w.Write((byte)0);
    }

    static void WriteFixed(BinaryWriter w, string s, int size)
    {
        var b = new byte[size];
        Encoding.ASCII.GetBytes(s).CopyTo(b, 0);
        w.Write(b);
    }
}
