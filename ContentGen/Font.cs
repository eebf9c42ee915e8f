// Writes blank placeholder content for the games: a SpriteFont xnb rasterised from Debian's DejaVu Sans.
using StbTrueTypeSharp;
using static StbTrueTypeSharp.StbTrueType;

namespace ContentGen;

static class Font
{
    /// <summary>
    /// Debian's fonts-dejavu-core package installs this font; Build throws if the file is absent.
    /// </summary>
    const string TtfPath = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
    /// <summary>
    /// Build rasterises every character from First to Last inclusive, which is the 95 printable
    /// ASCII characters, and writes Default last as the font's default character.
    /// </summary>
    const char First = ' ', Last = '~', Default = '?';
    /// <summary>
    /// The atlas width is fixed, and its height grows with the number of glyph rows.
    /// </summary>
    const int TextureWidth = 512;

    // SpriteFontReader reads its parts with ReadObject, so each list and element reader is in the table.
    static readonly string[] Readers =
    {
        "Microsoft.Xna.Framework.Content.SpriteFontReader, Microsoft.Xna.Framework.Graphics",
        Xnb.Texture2DReader,
        "Microsoft.Xna.Framework.Content.ListReader`1[[Microsoft.Xna.Framework.Rectangle, Microsoft.Xna.Framework]]",
        "Microsoft.Xna.Framework.Content.RectangleReader, Microsoft.Xna.Framework",
        "Microsoft.Xna.Framework.Content.ListReader`1[[System.Char, mscorlib]]",
        "Microsoft.Xna.Framework.Content.CharReader, Microsoft.Xna.Framework",
        "Microsoft.Xna.Framework.Content.ListReader`1[[Microsoft.Xna.Framework.Vector3, Microsoft.Xna.Framework]]",
        "Microsoft.Xna.Framework.Content.Vector3Reader, Microsoft.Xna.Framework",
    };

    /// <summary>
    /// X, Y, W and H give the glyph's rectangle in the atlas. OffsetY is the glyph's top measured
    /// from the line's top, and Left and Right are the pixel bearings.
    /// </summary>
    record Glyph(char C, int X, int Y, int W, int H, int OffsetY, float Left, float Right);

    /// <summary>ASCII 32..126 at the given pixel height, white glyphs with premultiplied alpha.</summary>
    public static unsafe byte[] Build(int pixelHeight)
    {
        if (!File.Exists(TtfPath))
            throw new FormatException(TtfPath + " is missing (Debian package fonts-dejavu-core)");
        stbtt_fontinfo font = CreateFont(File.ReadAllBytes(TtfPath), 0);
        float scale = stbtt_ScaleForPixelHeight(font, pixelHeight);
        int ascent, descent, lineGap;
        stbtt_GetFontVMetrics(font, &ascent, &descent, &lineGap);
        int baseline = (int)Math.Round(ascent * scale);
        // Descent is negative, so subtracting it adds the space below the baseline. Ceiling keeps
        // fractional line heights from clipping.
        int lineSpacing = (int)Math.Ceiling((ascent - descent + lineGap) * scale);

        var glyphs = new List<Glyph>();
        var bitmaps = new List<byte[]>();
        // Starting at 1, and stepping w + 1, leaves a one-pixel gap around every glyph.
        int x = 1, y = 1, rowHeight = 0;
        for (char c = First; c <= Last; c++)
        {
            int advance, bearing, w, h, xoff, yoff;
            stbtt_GetCodepointHMetrics(font, c, &advance, &bearing);
            byte* bmp = stbtt_GetCodepointBitmap(font, scale, scale, c, &w, &h, &xoff, &yoff);
            var pixels = new byte[w * h];
            // When no bitmap comes back, pixels stays zero-filled at size w * h.
            if (bmp != null)
            {
                new Span<byte>(bmp, w * h).CopyTo(pixels);
                // The bitmap belongs to stb, so it is copied into managed memory before being
                // freed.
                stbtt_FreeBitmap(bmp, null);
            }
            // The row wraps when the glyph plus its gap would pass the width. For example, x = 500
            // with w = 12 gives 513 > 512, so the glyph moves to the next row.
            if (x + w + 1 > TextureWidth)
            {
                x = 1;
                y += rowHeight + 1;
                rowHeight = 0;
            }
            // yoff is negative above the baseline. With baseline 15 and yoff -11, OffsetY is 4.
            // Right is advance*scale - xoff - w, so Left + W + Right equals the scaled advance.
            glyphs.Add(new Glyph(c, x, y, w, h, baseline + yoff, xoff, advance * scale - xoff - w));
            bitmaps.Add(pixels);
            x += w + 1;
            rowHeight = Math.Max(rowHeight, h);
        }
        // The height is the last row's top, plus that row's height, plus one gap row.
        int height = y + rowHeight + 1;

        byte[] rgba = new byte[TextureWidth * height * 4];
        for (int i = 0; i < glyphs.Count; i++)
        {
            var g = glyphs[i];
            for (int row = 0; row < g.H; row++)
                for (int col = 0; col < g.W; col++)
                {
                    byte a = bitmaps[i][row * g.W + col];
                    int p = ((g.Y + row) * TextureWidth + g.X + col) * 4;
                    // Each channel takes the coverage value, which gives a white glyph with
                    // premultiplied alpha.
                    rgba[p] = rgba[p + 1] = rgba[p + 2] = rgba[p + 3] = a;
                }
        }

        return Xnb.Build(Readers, w =>
        {
            // 2 is Texture2DReader's index (1) plus one. The 3, 5 and 7 below select the
            // Rectangle, Char and Vector3 list readers the same way.
            w.Write7BitEncodedInt(2);
            Xnb.WriteTexture(w, TextureWidth, height, rgba);
            WriteList(w, 3, glyphs, g => { w.Write(g.X); w.Write(g.Y); w.Write(g.W); w.Write(g.H); });
            // Cropping: where the glyph sits in its cell (its top below the line's top), cell height.
            WriteList(w, 3, glyphs, g => { w.Write(0); w.Write(g.OffsetY); w.Write(g.W); w.Write(lineSpacing); });
            WriteList(w, 5, glyphs, g => w.Write(g.C));
            w.Write(lineSpacing);
            w.Write(0f); // spacing
            // Kerning: left bearing, width, right bearing; their sum is the advance.
            WriteList(w, 7, glyphs, g => { w.Write(g.Left); w.Write((float)g.W); w.Write(g.Right); });
            // This flag marks that a default character follows.
            w.Write(true);
            w.Write(Default);
        });
    }

    /// <summary>A list object: its reader's index + 1, the count, then the raw value-type elements.</summary>
    static void WriteList(BinaryWriter w, int reader, List<Glyph> glyphs, Action<Glyph> element)
    {
        // The list's elements follow raw, with no reader id of their own.
        w.Write7BitEncodedInt(reader);
        w.Write(glyphs.Count);
        glyphs.ForEach(element);
    }
}
