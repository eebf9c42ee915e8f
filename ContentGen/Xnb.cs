// Writes blank placeholder content for the games: the xnb container and its texture, song and video assets.
using K4os.Compression.LZ4;

namespace ContentGen;

static class Xnb
{
    // Reader names as XNA's pipeline writes them; MonoGame maps the XNA assemblies onto its own.
    public const string Texture2DReader = "Microsoft.Xna.Framework.Content.Texture2DReader, Microsoft.Xna.Framework.Graphics";
    const string SongReader = "Microsoft.Xna.Framework.Content.SongReader, Microsoft.Xna.Framework";
    const string Int32Reader = "Microsoft.Xna.Framework.Content.Int32Reader, Microsoft.Xna.Framework";

    /// <summary>
    /// An xnb for DesktopGL (platform 'd'), version 5, LZ4-compressed (flag 0x40, a raw LZ4 block):
    /// the reader table, no shared resources, then the asset itself, read by the first reader.
    /// </summary>
    public static byte[] Build(string[] readers, Action<BinaryWriter> asset)
    {
        var body = new MemoryStream();
        using (var w = new BinaryWriter(body))
        {
            w.Write7BitEncodedInt(readers.Length);
            foreach (string r in readers)
            {
                w.Write(r);
                w.Write(0); // reader version
            }
            w.Write7BitEncodedInt(0); // shared resources
            w.Write7BitEncodedInt(1); // the asset's reader: index + 1
            asset(w);
        }
        byte[] raw = body.ToArray();
        byte[] packed = new byte[LZ4Codec.MaximumOutputSize(raw.Length)];
        int n = LZ4Codec.Encode(raw, 0, raw.Length, packed, 0, packed.Length);
        var file = new MemoryStream();
        using (var w = new BinaryWriter(file))
        {
            w.Write("XNBd"u8);
            w.Write((byte)5);
            w.Write((byte)0x40);
            w.Write(14 + n);        // whole file
            w.Write(raw.Length);    // decompressed body
            w.Write(packed, 0, n);
        }
        return file.ToArray();
    }

    /// <summary>One flat colour: RRGGBB or RRGGBBAA from the list, else one picked from the name.</summary>
    public static byte[] Texture(int width, int height, string hex, string name)
    {
        uint rgba = hex != null ? Convert.ToUInt32(hex.Length == 6 ? hex + "FF" : hex, 16) : NameColour(name);
        byte r = (byte)(rgba >> 24), g = (byte)(rgba >> 16), b = (byte)(rgba >> 8), a = (byte)rgba;
        // SpriteBatch's default blend expects premultiplied alpha, as XNA's texture processor made it.
        byte[] pixel = { (byte)(r * a / 255), (byte)(g * a / 255), (byte)(b * a / 255), a };
        byte[] pixels = new byte[width * height * 4];
        for (int i = 0; i < pixels.Length; i += 4)
            pixel.CopyTo(pixels, i);
        return Build(new[] { Texture2DReader }, w => WriteTexture(w, width, height, pixels));
    }

    /// <summary>Texture2DReader's data: SurfaceFormat.Color, size, one mip level and its bytes.</summary>
    public static void WriteTexture(BinaryWriter w, int width, int height, byte[] rgba)
    {
        w.Write(0); // SurfaceFormat.Color
        w.Write(width);
        w.Write(height);
        w.Write(1);
        w.Write(rgba.Length);
        w.Write(rgba);
    }

    /// <summary>A distinct, steady, mid-bright opaque colour for each name (FNV-1a hash).</summary>
    static uint NameColour(string name)
    {
        uint h = 2166136261;
        foreach (char c in name)
            h = (h ^ c) * 16777619;
        uint r = 48 + (h & 0xFF) % 160, g = 48 + (h >> 8 & 0xFF) % 160, b = 48 + (h >> 16 & 0xFF) % 160;
        return r << 24 | g << 16 | b << 8 | 0xFF;
    }

    /// <summary>SongReader: the ogg's file name relative to the xnb, then its length in ms as an Int32 object.</summary>
    public static byte[] Song(string oggFile, int millis) =>
        Build(new[] { SongReader, Int32Reader }, w =>
        {
            w.Write(oggFile);
            w.Write7BitEncodedInt(2);
            w.Write(millis);
        });

    /// <summary>The game's own stand-in reader (stubs/) reads width, height and length in ms.</summary>
    public static byte[] Video(string gameAssembly, int width, int height, int millis) =>
        Build(new[] { "Microsoft.Xna.Framework.Media.VideoReader, " + gameAssembly }, w =>
        {
            w.Write(width);
            w.Write(height);
            w.Write(millis);
        });
}
