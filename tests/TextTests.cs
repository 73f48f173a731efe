/*
 * Exercises AgkText layout, placement, colour, change flags and per-character control. Sizes
 * follow one rule throughout: each character is half the font size wide and one size tall, plus
 * any spacing.
 */
using System;
using Evvedex;
using Xunit;
using static Evvedex.Globals;

namespace Evvedex.Tests;

public class TextTests
{
    [Fact]
    public void MakesTextAndSetsItsString()
    {
        // 'Hi' at 20 spans 2 × 10 = 20, and bold does not change that.
        var text = new AgkText("Hi", 20, true);
        Assert.Equal(("Hi", 2u, 20f, true, 1u), (text.Label, text.Length, text.Size, text.Bold, text.Created));
        Assert.Equal(20f, text.TotalWidth);
        // The one-number constructor gives an empty label at size 12.
        var empty = new AgkText(8);
        Assert.Equal(("", 0u, 12f, false), (empty.Label, empty.GetLength(), empty.GetSize(), empty.Bold));
        // Length counts the five characters of 'héllo', accented one included; at size 10 they
        // span 5 × 5 = 25.
        empty.Label = "héllo";
        Assert.Equal(5u, empty.Length);
        empty.SetSize(10);
        empty.SetBold(true);
        Assert.Equal((10f, 25f), (empty.Size, empty.GetTotalWidth()));
    }

    [Fact]
    public void PlacesAndTurnsText()
    {
        var text = new AgkText("abcd", 10);
        text.Position = new AGKVector2(100, 50);
        text.ShiftPosition(5, -5);
        Assert.Equal(new AGKVector2(105, 45), text.Position);
        text.SetPosition(1, 2);
        text.X = 3;
        text.SetY(4);
        Assert.Equal((3f, 4f), (text.GetX(), text.Y));
        text.Angle = 180;
        Assert.Equal(MathF.PI, text.AngleRad, 4);
        text.SetAngleRad(MathF.PI / 2);
        Assert.Equal(90f, text.GetAngle(), 3);
        text.Depth = 5;
        Assert.Equal((5, 5f), (text.GetDepth(), text.GetZ()));
        text.Visible = false;
        Assert.False(text.GetVisible());
        text.SetScissor(0, 0, 10, 10);
        text.OverrideScissor = true;
        text.Fixed = true;
        text.ChangedAspect();
        text.Draw();
        text.Update(0.5f);
        Assert.False(text.Managed);
    }

    [Fact]
    public void LaysOutLinesBySpacingAndMaxWidth()
    {
        // 'Hello' at 10 is 25 by 10; spacing 1 between five characters adds 4, giving 29, and puts
        // character 1 at 5 + 1 = 6.
        var text = new AgkText("Hello", 10);
        Assert.Equal((25f, 10f), (text.TotalWidth, text.TotalHeight));
        text.Spacing = 1;
        Assert.Equal((1f, 29f, 6f), (text.GetSpacing(), text.TotalWidth, text.GetCharX(1)));

        // Two lines of two: width 2 × 5 + 1 = 11, height 10 + 2 + 10 = 22, and 'c', index 3 after
        // the newline, starts the second line at (0, 12).
        text.Label = "ab\ncd";
        text.LineSpacing = 2;
        Assert.Equal((2f, 11f, 22f), (text.GetLineSpacing(), text.TotalWidth, text.GetTotalHeight()));
        Assert.Equal((0f, 12f), (text.GetCharX(3), text.GetCharY(3)));

        // 'abcd' is 20 wide, over MaxWidth 12, so it wraps into 'ab' and 'cd': 10 wide, 22 tall
        // with line spacing 2, character 2 starting the second line.
        text.Spacing = 0;
        text.Label = "abcd";
        text.MaxWidth = 12;
        Assert.Equal((10f, 22f), (text.TotalWidth, text.TotalHeight));
        Assert.Equal((0f, 12f), (text.GetCharX(2), text.GetCharY(2)));
    }

    [Fact]
    public void AlignmentPlacesLinesAboutX()
    {
        // Left-aligned the 20 x 10 box starts at X 100, so 119 hits and 99 misses; centred it
        // spans 90 to 110, character 0 at −10, character 3 at −10 + 3 × 5 = 5, and y 61 misses
        // rows 50 to 60.
        var text = new AgkText("abcd", 10) { Position = new AGKVector2(100, 50) };
        Assert.True(text.GetHitTest(119, 55));
        Assert.False(text.GetHitTest(99, 55));
        text.Alignment = EAlignment.Center;
        Assert.Equal((-10f, 5f), (text.GetCharX(0), text.GetCharX(3)));
        Assert.True(text.GetHitTest(91, 59));
        Assert.False(text.GetHitTest(91, 61));
        // Right alignment ends the line at X, putting character 0 at −20; 0 converts to Left.
        text.SetAlignment(EAlignment.Right);
        Assert.Equal(-20f, text.GetCharX(0));
        text.SetAlignment(0);
        Assert.Equal(0f, text.GetCharX(0));
    }

    [Fact]
    public void ColourReachesEveryCharacter()
    {
        var text = new AgkText("ab");
        Assert.Equal((255u, 255u, 255u, 255u), (text.Red, text.Green, text.Blue, text.Alpha));
        text.SetColor(1, 2, 3, 4);
        Assert.Equal((1u, 2u, 3u, 4u), (text.GetRed(), text.GetGreen(), text.GetBlue(), text.GetAlpha()));
        Assert.Equal((1u, 2u, 3u, 4u), (text.GetCharRed(1), text.GetCharGreen(1), text.GetCharBlue(1), text.GetCharAlpha(1)));
        text.Red = 10;
        text.SetGreen(20);
        text.Blue = 30;
        text.SetAlpha(40);
        Assert.Equal((10u, 20u, 30u, 40u), (text.GetCharRed(0), text.GetCharGreen(0), text.GetCharBlue(0), text.GetCharAlpha(0)));
        // Three-value SetColor sets every character's alpha back to 255.
        text.SetColor(5, 6, 7);
        Assert.Equal(255u, text.GetCharAlpha(0));
    }

    [Fact]
    public void ChangeFlagsFollowDepthTransparencyAndFont()
    {
        var text = new AgkText("ab");
        Assert.Equal((false, false, false), (text.DepthChanged, text.TransparencyChanged, text.TextureChanged));
        // CheckDepthChanged returns true once and clears the flag, so a second call gives false.
        text.SetDepth(3);
        Assert.True(text.GetDepthChanged());
        Assert.True(text.CheckDepthChanged());
        Assert.False(text.CheckDepthChanged());
        text.SetTransparency(ETransparencyMode.Additive);
        Assert.Equal((ETransparencyMode.Additive, 2, true), (text.GetTransparencyEnum(), text.GetTransparency(), text.GetTransparencyChanged()));
        text.SetFontImage(ImageTests.Quad());
        Assert.True(text.GetTextureChanged());
    }

    [Fact]
    public void CharactersMoveTurnAndColourAlone()
    {
        var text = new AgkText("abc", 10);
        // Characters are 5 wide at size 10 and an index past the end reads width 0; Refresh and
        // ReAlignSprites put moved characters back at their laid-out places.
        Assert.Equal((5f, 5f, 0f), (text.GetCharWidth(0), text.GetCharX(1), text.GetCharWidth(3)));
        text.SetCharX(1, 30);
        text.SetCharY(1, 7);
        text.SetCharPosition(2, 40, 8);
        Assert.Equal((30f, 7f, 40f, 8f), (text.GetCharX(1), text.GetCharY(1), text.GetCharX(2), text.GetCharY(2)));
        text.Refresh();
        Assert.Equal((5f, 0f), (text.GetCharX(1), text.GetCharY(1)));
        text.SetCharX(1, 30);
        text.ReAlignSprites();
        Assert.Equal(5f, text.GetCharX(1));

        text.SetCharAngle(0, 90);
        text.SetCharAngleRad(1, MathF.PI);
        Assert.Equal(MathF.PI / 2, text.GetCharAngleRad(0), 4);
        Assert.Equal(180f, text.GetCharAngle(1), 3);
        text.SetCharColor(1, 9, 8, 7, 6);
        text.SetCharRed(0, 50);
        text.SetCharGreen(0, 51);
        text.SetCharBlue(0, 52);
        text.SetCharAlpha(0, 53);
        text.SetCharBold(2, 1);
        Assert.Equal((9u, 8u, 7u, 6u), (text.GetCharRed(1), text.GetCharGreen(1), text.GetCharBlue(1), text.GetCharAlpha(1)));
        Assert.Equal((50u, 51u, 52u, 53u, 255u), (text.GetCharRed(0), text.GetCharGreen(0), text.GetCharBlue(0), text.GetCharAlpha(0), text.GetCharRed(2)));
    }

    [Fact]
    public void FontImagesAreKeptAndDropped()
    {
        var text = new AgkText("ab");
        var font = ImageTests.Quad();
        var extended = ImageTests.Quad();
        text.FontImage = font;
        text.ExtendedFontImage = extended;
        text.SetExtendedFontImage(font);
        Assert.Equal((font, extended), (text.FontImage, text.ExtendedFontImage));
        text.ImageDeleting(font);
        Assert.Throws<NullReferenceException>(() => text.FontImage = null);
        Assert.Null(text.FontImage);
    }
}
