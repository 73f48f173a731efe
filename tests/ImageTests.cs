/*
 * Exercises AgkImage and Agk.GetImagePtr against the native engine. Small helpers build a 2 x 2
 * quad, save it to a temporary PNG and read pixels back as RGBA bytes, and each test compares
 * those bytes, sizes and flags. Several calls touch engine-wide state, such as the ID table, the
 * pixel cache and SaveAllImages/ReloadAllImages, and test parallelization is off for the assembly.
 * Finalization is tested by dropping wrappers inside non-inlined helpers and forcing a collection.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Evvedex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Evvedex.Tests;

public class ImageTests
{
    /// <summary>
    /// setenv and unsetenv change the native process environment, which
    /// Environment.SetEnvironmentVariable does not do on Unix; they point Image_ChooseFromSystem at
    /// a file.
    /// </summary>
    [DllImport("libc")]
    static extern int setenv(string name, string value, int overwrite);

    [DllImport("libc")]
    static extern int unsetenv(string name);

    /// <summary>
    /// A 2 x 2 image: red, green over blue, black.
    /// </summary>
    internal static AgkImage Quad() =>
        new AgkImage(2, 2, new[] { Pixel(255, 0, 0), Pixel(0, 255, 0), Pixel(0, 0, 255), Pixel(0, 0, 0) });

    /// <summary>
    /// Bytes go in red, green, blue, alpha order and BitConverter.ToInt32 reads them in machine
    /// order, so on a little-endian host the int's memory holds the same bytes GetRawData returns:
    /// Pixel(255, 0, 0) reads back as 255, 0, 0, 255.
    /// </summary>
    internal static int Pixel(byte red, byte green, byte blue, byte alpha = 255) =>
        BitConverter.ToInt32(new[] { red, green, blue, alpha });

    internal static string SavedPng(AgkImage image)
    {
        string file = Path.Combine(Path.GetTempPath(), $"evvedex-{Guid.NewGuid():N}.png");
        image.Save(file);
        return file;
    }

    /// <summary>
    /// GetRawData fills the array and returns its byte count; an uncreated image gives 0 and an
    /// empty array.
    /// </summary>
    static byte[] Raw(AgkImage image)
    {
        image.GetRawData(out byte[] data);
        return data;
    }

    /// <summary>
    /// Rounds up to whole ints and copies the bytes into their memory, so 13 bytes become 4 ints
    /// with the last three bytes zero; LoadPNGFromMemory takes its file and text this way.
    /// </summary>
    static int[] Packed(byte[] bytes)
    {
        var ints = new int[(bytes.Length + 3) / 4];
        Buffer.BlockCopy(bytes, 0, ints, 0, bytes.Length);
        return ints;
    }

    [Fact]
    public void BlankImageHasItsSize()
    {
        var image = new AgkImage(64, 32);
        Assert.Equal(64, image.Width);
        Assert.Equal(32, image.Height);
        Assert.Equal(1u, image.Created);
    }

    [Fact]
    public void MakesImagesFromColourPixelsAndFiles()
    {
        Assert.Equal(0u, new AgkImage().Created);
        Assert.Equal(new byte[] { 10, 20, 30, 40 }, Raw(new AgkImage(10, 20, 30, 40)));
        var quad = Quad();
        Assert.Equal(new byte[] { 255, 0, 0, 255, 0, 255, 0, 255, 0, 0, 255, 255, 0, 0, 0, 255 }, Raw(quad));
        string file = SavedPng(quad);
        var loaded = new AgkImage(file);
        Assert.Equal(file, loaded.Path);
        Assert.Equal(Raw(quad), Raw(loaded));
        Assert.NotEqual(quad.ImageID, loaded.ImageID);
    }

    [Fact]
    public void FindsAnImageByItsId()
    {
        var image = Quad();
        Assert.Equal(image.Image, new AgkImage(image.ImageID).Image);
        Assert.Equal(image.Image, Agk.GetImagePtr(image.ImageID));
        Assert.Equal(IntPtr.Zero, Agk.GetImagePtr(0));
    }

    /// <summary>
    /// Kept out of line so the quad wrapper is unreachable once this returns and only its native
    /// pointer survives.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static IntPtr DroppedImage() => Quad().Image;

    [MethodImpl(MethodImplOptions.NoInlining)]
    static uint DropWrappers(IntPtr pointer, AgkSprite sprite)
    {
        _ = sprite.Image.Width;
        _ = new AgkImage(sprite.GetImage().ImageID).Width;
        return new AgkImage(pointer).ImageID;
    }

    [Fact]
    public void FinalizedWrapperReleasesItsImage()
    {
        IntPtr pointer = DroppedImage();
        var kept = Quad();
        var sprite = new AgkSprite(kept);
        uint id = DropWrappers(pointer, sprite);
        GC.Collect();
        GC.WaitForPendingFinalizers();
        // After finalizers run, the image whose first wrapper was dropped is gone from the ID
        // table and a new wrapper over its pointer reports Deleting, while the kept image survives
        // its dropped extra wrappers.
        Assert.Equal(IntPtr.Zero, Agk.GetImagePtr(id));
        Assert.True(new AgkImage(pointer).Deleting);
        Assert.Equal(kept.Image, Agk.GetImagePtr(kept.ImageID));
        Assert.False(kept.Deleting);
        GC.KeepAlive(sprite);
    }

    [Fact]
    public void WritesPixelRegions()
    {
        var image = new AgkImage(3, 1);
        // A blank image is all zero bytes, so a 2 x 1 region at x 1 fills pixels 1 and 2 and
        // leaves pixel 0 as four zeros.
        image.LoadSubRegionFromData(1, 0, 2, 1, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
        Assert.Equal(new byte[] { 0, 0, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8 }, Raw(image));

        var copy = new AgkImage();
        copy.Image_CopyFrom(Quad().Image, 1, 1, 1, 1);
        Assert.Equal(new byte[] { 0, 0, 0, 255 }, Raw(copy));

        var grown = Quad();
        // 4 x 4 pixels at 4 bytes make 64 bytes; the grown image's second pixel still matches the
        // quad's red first pixel.
        grown.Resize(4, 4);
        Assert.Equal(64, Raw(grown).Length);
        Assert.Equal(Raw(Quad())[..4], Raw(grown)[4..8]);
    }

    [Fact]
    public void MasksAndKeysOutColours()
    {
        var image = Quad();
        Assert.False(image.Transparent);
        // Keying out green clears the alpha of pixel 1, byte 7, and sets Transparent.
        image.SetTransparentColor(0, 255, 0);
        Assert.True(image.Transparent);
        Assert.Equal(0, Raw(image)[7]);

        var masked = new AgkImage(2, 2);
        // Only the alpha byte of the top-right pixel comes out 255; every other byte of the blank
        // target stays 0.
        masked.SetMask(Quad(), 4, 1, 1, 0);
        Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0, 255, 0, 0, 0, 0, 0, 0, 0, 0 }, Raw(masked));

        var screen = new AgkImage();
        screen.CreateFromScreen(0, 0, 8, 6);
        Assert.Equal(8 * 6 * 4, Raw(screen).Length);
    }

    [Fact]
    public void LoadsAndSavesFiles()
    {
        string file = SavedPng(Quad());
        var image = new AgkImage();
        // With true, the black pixel's alpha at byte 15 loads as 0 while red keeps 255 at byte 3.
        Assert.True(image.Load(file, true));
        Assert.Equal(0, Raw(image)[15]);
        Assert.Equal(255, Raw(image)[3]);

        Assert.True(image.LoadResized(file, 2, 2, 0));
        Assert.Equal(4, image.Width);
        Assert.Equal(2f, image.ScaledAmount);
    }

    [Fact]
    public void LoadResizedTakesPreCachedPixels()
    {
        string file = SavedPng(Quad());
        // The file is deleted after caching, so only the last argument decides: 1 takes the cached
        // half-size pixels, width 2 × 0.5 = 1, while 0 fails.
        AgkImage.PreCache(file, 0.5f, 0.5f);
        Assert.Equal(1, AgkImage.GetCachingFinished());
        File.Delete(file);
        var image = new AgkImage();
        Assert.True(image.LoadResized(file, 0.5f, 0.5f, 1));
        Assert.Equal(1, image.Width);
        Assert.False(new AgkImage().LoadResized(file, 0.5f, 0.5f, 0));
    }

    [Fact]
    public void LoadsPngFromMemoryWithSubImages()
    {
        byte[] png = File.ReadAllBytes(SavedPng(Quad()));
        // ASCII, NUL-terminated and packed into ints like the PNG; each line names a region, and
        // 'bottom 0 1 2 1' yields the quad's second row, bytes 8 onward.
        int[] lines = Packed(Encoding.ASCII.GetBytes("top 0 0 2 1\nbottom 0 1 2 1\0"));
        var atlas = new AgkImage();
        Assert.True(atlas.LoadPNGFromMemory(Packed(png), lines, 2));
        Assert.Equal(Raw(Quad()), Raw(atlas));
        Assert.True(atlas.Atlas);

        var bottom = new AgkImage();
        Assert.True(bottom.LoadSubImage(atlas, "bottom", true));
        Assert.Equal(Raw(Quad())[8..], Raw(bottom));
        Assert.False(new AgkImage().LoadSubImage(atlas, "left", true));
    }

    [Fact]
    public void ReloadAllImagesPutsBackSavedPixels()
    {
        var image = Quad();
        var child = Quad();
        // After ReloadAllImages the resized image holds the quad pixels saved here again, and the
        // child's red pixel has alpha 0 from the key set before SaveSubImages.
        AgkImage.SaveAllImages();
        image.Resize(1, 1);
        image.AddChild(child);
        child.SetTransparentColor(255, 0, 0);
        image.SaveSubImages();
        child.Resize(3, 3);
        AgkImage.ReloadAllImages();
        Assert.Equal(Raw(Quad()), Raw(image));
        Assert.Equal(0, Raw(child)[3]);
    }

    [Fact]
    public void SubImagesTakeRegionsOfTheirParent()
    {
        var parent = new AgkImage(8, 4);
        var sub = new AgkImage();
        // Region (2, 1, 4, 2) of an 8 x 4 parent gives U1 = 2 / 8 = 0.25, V1 = 1 / 4 = 0.25, U2 =
        // 6 / 8 = 0.75 and V2 = 3 / 4 = 0.75, with the parent's size as totals.
        sub.ManualSubImage(parent, 2, 1, 4, 2);
        Assert.True(sub.HasParent());
        Assert.True(sub.ExistsUVBounds);
        Assert.Equal(parent.Image, sub.Parent.Image);
        Assert.Equal((0.25f, 0.25f, 0.75f, 0.75f), (sub.U1, sub.V1, sub.U2, sub.V2));
        Assert.Equal((4, 2, 8, 4), (sub.Width, sub.Height, sub.TotalWidth, sub.TotalHeight));

        var odd = new AgkImage(5, 3);
        // The UVs passed are taken as given, while TotalWidth2 and TotalHeight2 still read the
        // first parent's 8 x 4, not 5 x 3.
        sub.OverrideSubImage(odd, 3, 3, 0.4f, 0, 1, 1);
        Assert.Equal((0.4f, 1f, 8, 4), (sub.U1, sub.V2, sub.TotalWidth2, sub.TotalHeight2));
        Assert.False(parent.HasParent());
        Assert.Equal(IntPtr.Zero, parent.GetParent().Image);
    }

    [Fact]
    public void ChildrenMakeAnAtlas()
    {
        var parent = Quad();
        var child = Quad();
        parent.AddChild(child);
        Assert.True(parent.Atlas);
        parent.RemoveChild(child);
        Assert.False(parent.Atlas);
        var sprite = new AgkSprite(parent);
        parent.AddSprite(sprite);
        parent.RemoveSprite(sprite);
    }

    [Fact]
    public void TextureSettingsReachTheEngine()
    {
        var image = Quad();
        image.MagFilter = EMinMagFilter.Nearest;
        image.MinFilter = EMinMagFilter.Nearest;
        image.WrapU = EWrapUV.Repeat;
        image.WrapV = EWrapUV.Repeat;
        image.GenerateMipmaps();
        image.Bind(1);
        AgkImage.BindTexture(image.TextureID, 2);
        image.UnBind();
        image.OverrideTexture(77, 16, 8);
        Assert.Equal((77u, 16, 8), (image.TextureID, image.Width, image.Height));
        Assert.Equal(1, AgkImage.GetSupportsNPOT());
        Assert.Equal(4096, AgkImage.MaxTextureSize);
    }

    [Fact]
    public void AlphaMapReadsByPixelAndUV()
    {
        var image = Quad();
        image.SetTransparentColor(0, 0, 255);
        // After keying out blue, the map reads 0 at blue pixel (0, 1), 255 at UV (0.75, 0.75)
        // inside pixel (1, 1), and 0 at column 2, past the width.
        image.CheckAndBuildAlphaPixels();
        Assert.Equal(0, image.GetAlphaPixel(0, 1));
        Assert.Equal(255, image.GetAlphaPixelUV(0.75f, 0.75f));
        Assert.Equal(0, image.GetAlphaPixel(2, 0));

        // A map from CreateAlphaPixels keeps its values through CheckAndBuildAlphaPixels: index 3
        // is row 1 × width 2 + column 1, so (1, 1) reads 9, and (0, 0) reads 0 though red is
        // opaque.
        image.CreateAlphaPixels(4);
        image.SetAlphaPixel(3, 9);
        image.CheckAndBuildAlphaPixels();
        Assert.Equal(9, image.GetAlphaPixel(1, 1));
        Assert.Equal(0, image.GetAlphaPixel(0, 0));
    }

    [Fact]
    public void QRCodeDecodesToItsText()
    {
        var image = new AgkImage();
        Assert.True(image.EncodeQR("Evvedex 42", 2));
        Assert.Equal(1, image.DecodeQR(out string code));
        Assert.Equal("Evvedex 42", code);
        Assert.Equal(0, new AgkImage(64, 64).DecodeQR(out code));
        Assert.Equal("", code);
    }

    [Fact]
    public void DevicesGiveBlankOrChosenImages()
    {
        var camera = new AgkImage();
        Assert.True(camera.CaptureFromCamera());
        Assert.Equal((640, 480, false), (camera.Width, camera.Height, camera.Transparent));
        camera.Print(1.5f);

        var chosen = new AgkImage();
        unsetenv("EVVEDEX_CHOOSE_IMAGE");
        Assert.False(chosen.Image_ChooseFromSystem());
        setenv("EVVEDEX_CHOOSE_IMAGE", SavedPng(Quad()), 1);
        Assert.True(chosen.Image_ChooseFromSystem());
        unsetenv("EVVEDEX_CHOOSE_IMAGE");
        Assert.Equal(Raw(Quad()), Raw(chosen));
    }

    [Fact]
    public void RawDataBufferFitsTheImage()
    {
        var image = new AgkImage(64, 32);
        Assert.Equal(8192, image.GetRawData(out byte[] data));
        Assert.Equal(8192, data.Length);
        Assert.Equal(0, new AgkImage().GetRawData(out data));
        Assert.Empty(data);
    }

    [Fact]
    public void MissingFileLeavesTheImageUncreated()
    {
        string missing = Path.Combine(Path.GetTempPath(), "evvedex-missing.png");
        // A missing file leaves Created at 0 and Load returns false; three zero ints are refused
        // as a PNG.
        Assert.Equal(0u, new AgkImage(missing).Created);
        var image = new AgkImage();
        Assert.False(image.Load(missing));
        Assert.Equal(0u, image.GetCreated());
        Assert.False(image.LoadPNGFromMemory(new[] { 0, 0, 0 }, new int[0], 0));
    }
}
