/*
 * Exercises AgkSprite against the native engine, mostly on 4 x 2 boxes from a helper, checking
 * placement, sizing, look, animation, hit tests, collision filtering, shapes and physics through
 * read-back values. The asserted physics moves match one 1/60 s step per UpdatePhysics. Point
 * arrays for shape calls are pinned by a helper, and the contact test drops its wrapper in a
 * non-inlined helper before forcing a collection.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Evvedex;
using Xunit;

namespace Evvedex.Tests;

public class SpriteTests
{
    /// <summary>
    /// Each box is a sprite over a blank 4 x 2 image, so it is 4 wide and 2 tall, with its offset
    /// at (2, 1).
    /// </summary>
    static AgkSprite Box(float x, float y) => new AgkSprite(new AgkImage(4, 2)) { Position = new AGKVector2(x, y) };

    /// <summary>
    /// Pins the array so native shape calls get a fixed address for its x, y pairs, and frees the
    /// pin in finally even if the callback throws.
    /// </summary>
    static void WithPoints(float[] points, Action<IntPtr> use)
    {
        var handle = GCHandle.Alloc(points, GCHandleType.Pinned);
        try { use(handle.AddrOfPinnedObject()); }
        finally { handle.Free(); }
    }

    [Fact]
    public void MakesSpritesBlankFromImagesFilesAndCopies()
    {
        var blank = new AgkSprite();
        Assert.Equal((1u, 0f, IntPtr.Zero), (blank.Created, blank.Width, blank.Image.Image));
        var image = ImageTests.Quad();
        var fromImage = new AgkSprite(image) { Name = "hero", X = 5 };
        Assert.Equal((image.Image, 2f, "hero"), (fromImage.Image.Image, fromImage.Height, fromImage.Name));
        var fromFile = new AgkSprite(ImageTests.SavedPng(new AgkImage(3, 5)));
        Assert.Equal((3f, 5f), (fromFile.Width, fromFile.Height));
        var copy = new AgkSprite(fromImage);
        Assert.Equal(("hero", 5f, image.Image), (copy.GetName(), copy.X, copy.GetImage().Image));
        Assert.True(copy.SpriteID > fromImage.SpriteID);
        copy.SetID(99);
        Assert.Equal(99u, copy.SpriteID);
    }

    [Fact]
    public void PlacesSpritesByCornerAndOffset()
    {
        var sprite = Box(10, 20);
        sprite.Z = 3;
        Assert.Equal((10f, 20f, 3f), (sprite.X, sprite.Y, sprite.GetZ()));
        // The default offset is half the 4 x 2 size, so the offset point sits at (10 + 2, 20 + 1).
        Assert.Equal(new AGKVector2(2, 1), sprite.Offset);
        Assert.Equal((12f, 21f), (sprite.GetXByOffset(), sprite.GetYByOffset()));
        sprite.Offset = new AGKVector2(0, 0);
        sprite.SetPositionByOffset(50, 60);
        Assert.Equal(new AGKVector2(50, 60), sprite.Position);
        sprite.Angle = 90;
        Assert.Equal(MathF.PI / 2, sprite.AngleRad, 5);
        sprite.AngleRad = MathF.PI;
        Assert.Equal(180f, sprite.Angle, 3);
        sprite.Depth = 7;
        Assert.Equal(7, sprite.GetDepth());
    }

    [Fact]
    public void SizesAndScalesKeepTheirRules()
    {
        var sprite = Box(0, 0);
        // One-value SetSize keeps the image's 2:1 aspect, so width 8 gives height 4; a 4 x 2 size
        // at scale (2, 3) then reads 8 x 6.
        sprite.SetSize(8);
        Assert.Equal(new AGKVector2(8, 4), sprite.Size);
        sprite.Size = new AGKVector2(4, 2);
        sprite.Scale = new AGKVector2(2, 3);
        Assert.Equal((8f, 6f, 2f, 3f), (sprite.Width, sprite.Height, sprite.ScaleX, sprite.GetScaleY()));
        sprite.SetScale(1, 1);
        // Back at 4 x 2 the offset point is (2, 1); scaling by 2 about it makes an 8 x 4 box with
        // offset (4, 2), so the corner moves to (2 − 4, 1 − 2) = (−2, −1).
        sprite.SetScaleByOffset(2, 2);
        Assert.Equal((2f, 1f, -2f, -1f), (sprite.GetXByOffset(), sprite.GetYByOffset(), sprite.X, sprite.Y));
    }

    [Fact]
    public void FixedSnapAndScrollMode()
    {
        var sprite = Box(0, 0);
        Assert.Equal(1, sprite.ScrollMode);
        sprite.Fixed = true;
        sprite.Snap = true;
        Assert.Equal((true, true, 0), (sprite.Fixed, sprite.Snap, sprite.GetScrollMode()));
        sprite.FixToScreen(false);
        Assert.Equal(1, sprite.ScrollMode);
    }

    [Fact]
    public void LookFollowsImagesColoursAndFlags()
    {
        var sprite = new AgkSprite();
        var image = ImageTests.Quad();
        sprite.Image = image;
        Assert.Equal((image.Image, 2f), (sprite.Image.Image, sprite.Width));
        // Setting an image raises TextureChanged; CheckTextureChanged returns true once and clears
        // it, and the depth flag below works the same way.
        Assert.True(sprite.TextureChanged);
        Assert.True(sprite.CheckTextureChanged());
        Assert.False(sprite.IsTextureChanged);
        sprite.SetImage(ImageTests.SavedPng(new AgkImage(6, 6)));
        Assert.Equal(6, sprite.Image.Width);
        sprite.SwitchImage(image, true);
        Assert.Equal(image.Image, sprite.Image.Image);
        Assert.Equal(0, sprite.HasAdditionalImages());
        sprite.SetAdditionalImage(image, 1);
        Assert.Equal(1, sprite.ExistsAdditionalImages);

        Assert.Equal((255u, 255u, 255u, 255u), (sprite.ColorRed, sprite.ColorGreen, sprite.ColorBlue, sprite.ColorAlpha));
        sprite.SetColor(1, 2, 3);
        sprite.ColorAlpha = 4;
        sprite.SetGreen(20);
        Assert.Equal((1u, 20u, 3u, 4u), (sprite.GetColorRed(), sprite.GetColorGreen(), sprite.GetColorBlue(), sprite.GetColorAlpha()));

        sprite.Depth = 3;
        Assert.True(sprite.GetDepthChanged());
        Assert.True(sprite.CheckDepthChanged());
        Assert.False(sprite.IsDepthChanged);
        Assert.False(sprite.TransparencyChanged);
        sprite.Transparency = ETransparencyMode.Additive;
        Assert.Equal((ETransparencyMode.Additive, 2, true), (sprite.GetTransparencyModeEnum(), sprite.GetTransparencyMode(), sprite.GetTransparencyChanged()));

        sprite.Visible = false;
        sprite.SetActive(false);
        Assert.Equal((false, false), (sprite.GetVisible(), sprite.Active));
        sprite.SetFlip(true, false);
        sprite.UVBorder = 0.5f;
        sprite.UVOffset = new AGKVector2(0.1f, 0.2f);
        sprite.UVScale = new AGKVector2(2, 2);
        sprite.SetUV(new AGKVector2(0, 0), new AGKVector2(0, 1), new AGKVector2(1, 0), new AGKVector2(1, 1));
        sprite.ResetUV();
        sprite.SetManageImages(true);
        sprite.FontImage = image;
        Assert.Equal(image.Image, sprite.FontImage.Image);
    }

    [Fact]
    public void ScissorGivesWholePixelClipValues()
    {
        var sprite = Box(0, 0);
        Assert.False(sprite.ScissorOn);
        sprite.SetScissor(new AGKVector2(1.5f, 2.5f), new AGKVector2(10.2f, 20));
        sprite.GetClipValues(out int x, out int y, out int width, out int height);
        Assert.Equal((true, 1, 2, 10, 18), (sprite.GetScissorOn(), x, y, width, height));
    }

    [Fact]
    public void SpriteIsInScreenWhileItsBoxMeetsIt()
    {
        // A 4-wide box at X 1020 spans 1020 to 1024 and still meets the screen; at 1030 it lies
        // wholly past the right edge, and at −10 it ends at −6.
        Assert.True(Box(1020, 0).InScreen);
        Assert.False(Box(1030, 0).GetInScreen());
        Assert.False(Box(-10, 0).InScreen);
    }

    [Fact]
    public void AnimationPlaysStopsAndLoops()
    {
        var sprite = new AgkSprite(new AgkImage(8, 2));
        sprite.SetAnimation(2, 2, 4);
        Assert.Equal((4, 1), (sprite.FrameCount, sprite.Frame));
        sprite.Play(10, false);
        // 0.15 s at 10 fps covers 1.5 frames, so the animation moves one whole frame to 2.
        sprite.Update(0.15f);
        Assert.Equal((true, 2), (sprite.Playing, sprite.GetCurrentFrame()));
        sprite.Stop();
        sprite.UpdateAnimation(1);
        Assert.Equal((false, 2), (sprite.Playing, sprite.Frame));
        // A 1 s update covers 10 frames; without looping it stops on the last frame, 4, and
        // Playing reads 0.
        sprite.Resume();
        sprite.UpdateAnimation(1);
        Assert.Equal((0, 4), (sprite.GetPlaying(), sprite.Frame));

        // Looping frames 2 to 3 at 20 fps, 0.1 s covers 2 frames: 2 to 3, then back to 2.
        sprite.Play(10, true, 2, 3);
        sprite.SetSpeed(20);
        sprite.Update(0.1f);
        Assert.Equal((1, 2), (sprite.GetPlaying(), sprite.Frame));
        sprite.Frame = 9;
        Assert.Equal(4, sprite.Frame);

        // The 4 x 2 image cut into 2 x 2 frames adds 2 and AddAnimationFrame adds 1: 4 + 2 + 1 =
        // 7.
        sprite.AppendAnimation(new AgkImage(4, 2), 2, 2, 5);
        sprite.AddAnimationFrame(new AgkImage(1, 1));
        Assert.Equal(7, sprite.GetFrameCount());
        sprite.ExpandAnimationArray(10);
        Assert.Equal(10, sprite.FrameCount);
        sprite.CheckImages();
        sprite.Draw();
        sprite.ClearAnimationFrames();
        Assert.Equal((0, 0, false), (sprite.FrameCount, sprite.Frame, sprite.Playing));
    }

    [Fact]
    public void UserDataIsKeptByIndex()
    {
        var sprite = new AgkSprite();
        sprite.UserData = new IntPtr(1234);
        sprite.SetUserInt(3, 7);
        sprite.SetUserFloat(0, 1.5f);
        sprite.SetUserString(2, "key");
        Assert.Equal((new IntPtr(1234), 7, 0, 1.5f), (sprite.GetUserData(), sprite.GetUserInt(3), sprite.GetUserInt(0), sprite.GetUserFloat(0)));
        Assert.Equal(("key", null), (sprite.GetUserString(2), sprite.GetUserString(5)));
    }

    [Fact]
    public void FindsPointsInAndAroundTheSprite()
    {
        // The box spans 10 to 14 by 10 to 12: (15, 11) is outside, a box reaching (10, 10) touches
        // its corner, and (16, 11) is 2 from edge point (14, 11), so radius 2 reaches it and 1.9
        // does not.
        var sprite = Box(10, 10);
        Assert.True(sprite.GetHitTest(12, 11));
        Assert.False(sprite.GetHitTest(15, 11));
        Assert.True(sprite.InBox(0, 0, 10, 10));
        Assert.False(sprite.InBox(0, 0, 9, 9));
        Assert.True(sprite.InCircle(16, 11, 2));
        Assert.False(sprite.InCircle(16, 11, 1.9f));

        // At 8 x 4 over a 4 x 2 image each pixel is 2 units: pixel 2 maps to 4 on both axes, X 4
        // to pixel 2 and Y 2 to pixel 1.
        sprite.SetSize(8, 4);
        Assert.Equal((4f, 4f, 2, 1), (sprite.GetXFromPixel(2), sprite.GetYFromPixel(2), sprite.GetPixelFromX(4), sprite.GetPixelFromY(2)));
    }

    [Fact]
    public void WorldPointsTurnWithTheAngle()
    {
        var sprite = Box(0, 0);
        // Points are measured from (2, 1): turning (1, 0) by 90 degrees gives (0, 1), plus (2, 1)
        // is (2, 2), and the world-to-sprite calls undo it.
        sprite.Angle = 90;
        Assert.Equal(2f, sprite.GetWorldXFromPoint(1, 0), 4);
        Assert.Equal(2f, sprite.GetWorldYFromPoint(1, 0), 4);
        Assert.Equal(1f, sprite.GetXFromWorld(2, 2), 4);
        Assert.Equal(0f, sprite.GetYFromWorld(2, 2), 4);
    }

    [Fact]
    public void CollisionAndDistanceUseTheBoxes()
    {
        var a = Box(0, 0);
        var b = Box(10, 0);
        // Boxes at 0 and 10 leave a gap of 10 − 4 = 6 between nearest points (4, 1) and (10, 1);
        // at X 3 they overlap and the distance is 0.
        Assert.False(a.GetCollision(b));
        Assert.Equal(6f, a.GetDistance(b));
        Assert.Equal((new AGKVector2(4, 1), new AGKVector2(10, 1)), (a.DistancePoint1, a.DistancePoint2));
        b.X = 3;
        Assert.True(a.GetCollision(b));
        Assert.Equal(0f, a.GetDistance(b));
        Assert.Equal(3.5f, a.DistancePoint2X);
    }

    [Fact]
    public void ShouldCollideFollowsGroupsThenBits()
    {
        var a = Box(0, 0);
        var b = Box(0, 0);
        // Default filters collide; after the category and collide-bit changes below each pair is
        // kept apart.
        Assert.True(a.GetShouldCollide(b));
        a.SetCategoryBits(2);
        b.SetCollideBit(2, 0);
        Assert.False(a.GetShouldCollide(b));
        b.SetCollideBits(0xFFFF);
        a.SetCategoryBit(2, 1);
        a.SetCollideBit(1, 0);
        Assert.False(b.GetShouldCollide(a));
        // A shared positive group makes them collide despite the bits; a shared negative group
        // keeps them apart even with every collide bit set.
        a.Group = 2;
        b.SetGroup(2);
        Assert.Equal(2, a.GetGroup());
        Assert.True(a.GetShouldCollide(b));
        a.Group = -2;
        b.Group = -2;
        a.SetCollideBits(0xFFFF);
        Assert.False(a.GetShouldCollide(b));
    }

    [Fact]
    public void ShapesAreSetAddedAndCleared()
    {
        var sprite = Box(0, 0);
        // A box shape has 4 vertices, the third at (4, 2); a circle has none, and each Set call
        // leaves a single shape.
        sprite.SetShapeBox(0, 0, 4, 2);
        Assert.Equal((1, 4, 4f, 2f), (sprite.NumShapes, sprite.GetShapeNumVertices(0), sprite.GetShapeVertexX(0, 2), sprite.GetShapeVertexY(0, 2)));
        sprite.AddShapeCircle(1, 1, 3);
        sprite.AddShapeBox(0, 0, 1, 1, 90);
        Assert.Equal((3, 0), (sprite.GetNumShapes(), sprite.GetShapeNumVertices(1)));
        Assert.Equal(1f, sprite.GetShapeVertexX(2, 0), 4);
        WithPoints(new float[] { 0, 0, 4, 0, 2, 3 }, points => sprite.SetShapePolygon(3, points));
        Assert.Equal((1, 3, 3f), (sprite.NumShapes, sprite.GetShapeNumVertices(0), sprite.GetShapeVertexY(0, 2)));
        sprite.SetShapeCircle(2, 2, 1, 0);
        Assert.Equal((1, 0), (sprite.NumShapes, sprite.GetShapeNumVertices(0)));

        // Point-by-point polygons add their shape only when the last of the 3 points arrives, so
        // the count stays 1 until index 2.
        sprite.AddShapePolygon(3, 0, 0, 0);
        sprite.AddShapePolygon(3, 1, 5, 0);
        Assert.Equal(1, sprite.NumShapes);
        sprite.AddShapePolygon(3, 2, 5, 5);
        Assert.Equal((2, 5f), (sprite.NumShapes, sprite.GetShapeVertexY(1, 2)));
        sprite.SetShapePolygon(2, 0, 1, 1, 1);
        sprite.SetShapePolygon(2, 1, 2, 2, 1);
        sprite.SetShapeChain(2, 0, 0, 7, 7, 5);
        sprite.SetShapeChain(2, 1, 0, 8, 8, 5);
        WithPoints(new float[] { 0, 0, 1, 1, 2, 0, 3, 1 }, points =>
        {
            sprite.AddShapeChain(4, points, 1);
            sprite.AddShapePolygon(3, points);
        });
        sprite.AddShapeChain(2, 0, 0, 9, 9);
        sprite.AddShapeChain(2, 1, 0, 6, 6);
        // Shape 3 is the four-point chain and shape 5 the chain starting at (9, 9); shapes 1 and 2
        // hold the (2, 2) polygon point and the (8, 8) chain point.
        Assert.Equal((6, 2f, 4, 9f), (sprite.NumShapes, sprite.GetShapeVertexX(1, 1), sprite.GetShapeNumVertices(3), sprite.GetShapeVertexX(5, 0)));
        Assert.Equal(8f, sprite.GetShapeVertexY(2, 1));
        WithPoints(new float[] { 0, 0, 1, 1 }, points => sprite.SetShapeChain(2, points, 0, -1));
        sprite.AddShapeCircle(0, 0, 1);
        sprite.ClearAdditionalShapes();
        Assert.Equal((1, 2), (sprite.NumShapes, sprite.GetShapeNumVertices(0)));
    }

    [Fact]
    public void PhysicsStepMovesDynamicSprites()
    {
        var sprite = Box(0, 0);
        sprite.SetPhysicsOn(ESpritePhysicsMode.Dynamic);
        sprite.SetPhysicsFriction(0.5f);
        sprite.SetPhysicsRestitution(0.2f);
        sprite.SetPhysicsDensity(3);
        sprite.SetPhysicsIsSensor(false);
        sprite.PhysicsIsBullet = true;
        sprite.PhysicsDamping = 0.1f;
        sprite.PhysicsAngularDamping = 0.1f;
        Assert.Equal(1f, sprite.PhysicsMass);
        sprite.PhysicsMass = 2;
        sprite.PhysicsVelocity = new AGKVector2(60, 0);
        sprite.SetPhysicsForce(new AGKVector2(0, 0), new AGKVector2(0, 240));
        sprite.SetPhysicsLinearImpulse(0, 0, 0, -4);
        sprite.SetPhysicsAngularImpulse(2);
        sprite.PhysicsTorque = 120;
        // X moves 60 / 60 = 1 and the angle turns 2 rad/s × 1/60 s, compared in degrees; a force
        // of 240 over 1/60 s gives 4, matching the −4 impulse, and the velocity stays (60, 0).
        sprite.UpdatePhysics();
        Assert.Equal(new AGKVector2(60, 0), sprite.PhysicsVelocity);
        Assert.Equal((2f, 2f), (sprite.GetPhysicsAngularVelocity(), sprite.GetPhysicsMass()));
        Assert.Equal(1f, sprite.X, 4);
        Assert.Equal(2f / 60 * 180 / MathF.PI, sprite.Angle, 4);

        // With rotation off the sprite still moves to X 2 but keeps its angle; with physics off it
        // stops moving.
        sprite.PhysicsCanRotate = false;
        sprite.UpdatePhysics();
        Assert.Equal(2f, sprite.X, 4);
        Assert.Equal(2f / 60 * 180 / MathF.PI, sprite.Angle, 4);
        sprite.SetPhysicsOff();
        sprite.UpdatePhysics();
        Assert.Equal(2f, sprite.X, 4);

        sprite.CalculatePhysicsCOM();
        Assert.Equal(new AGKVector2(2, 1), sprite.PhysicsCOM);
        sprite.SetPhysicsCOM(0.5f, 0.25f);
        Assert.Equal((0.5f, 0.25f), (sprite.GetPhysicsCOMX(), sprite.PhysicsCOMY));
        sprite.SetBone(new IntPtr(1));
    }

    [Fact]
    public void SetPhysicsOnSendsTheModeOneBelowTheEnum()
    {
        var still = Box(0, 0);
        still.SetPhysicsOn(ESpritePhysicsMode.Static);
        still.SetPhysicsVelocity(60, 60);
        still.UpdatePhysics();
        Assert.Equal(new AGKVector2(0, 0), still.Position);
        var pushed = Box(0, 0);
        pushed.SetPhysicsOn(ESpritePhysicsMode.Kinematic);
        pushed.SetPhysicsVelocity(60, 60);
        pushed.UpdatePhysics();
        Assert.Equal(1f, pushed.Y, 4);
    }

    /// <summary>
    /// Kept out of line so the contact wrapper becomes unreachable on return, letting the test
    /// collect it before walking contacts again.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static IntPtr ContactSprite(AgkSprite sprite) => sprite.GetContactSprite2().Sprite;

    [Fact]
    public void PhysicsCollisionAndContactsWalkOverlappingSprites()
    {
        // Boxes at (10000, 0) and (10002, 1) overlap over x 10002 to 10004 and y 1 to 2, centre
        // (10003, 1.5); relative to a's centre (10002, 1) that is (1, 0.5). c touches neither.
        var a = Box(10000, 0);
        var b = Box(10002, 1);
        var c = Box(10100, 0);
        Assert.False(a.GetPhysicsCollision(b));
        foreach (var sprite in new[] { a, b, c })
            sprite.SetPhysicsOn(ESpritePhysicsMode.Dynamic);
        Assert.True(a.GetPhysicsCollision(b));
        Assert.Equal(new AGKVector2(10003, 1.5f), a.PhysicsCollisionWorld);
        Assert.Equal(new AGKVector2(1, 0.5f), a.PhysicsCollision);

        Assert.Equal(1, a.GetFirstContact());
        Assert.Equal(b.Sprite, ContactSprite(a));
        Assert.Equal(new AGKVector2(10003, 1.5f), a.ContactWorld);
        // Only b is in contact, so the next contact returns 0; after collection the walk still
        // finds b.
        Assert.Equal(0, a.GetNextContact());
        GC.Collect();
        GC.WaitForPendingFinalizers();
        Assert.Equal(1, a.GetFirstContact());
        Assert.Equal(b.Sprite, ContactSprite(a));
        a.PrepareToClearPhysicsContacts();
        Assert.Equal(IntPtr.Zero, a.GetContactSprite2().Sprite);
        b.SetPhysicsDelete();
        Assert.Equal(0, a.GetFirstContact());
    }
}
