/*
 * Wraps one native sprite handle in a managed object whose methods and properties forward to
 * exported native functions, passing the stored handle as the first argument. A sprite is either
 * created through the native library, and then released by the finalizer, or adopted from an
 * existing pointer and never released here. Most getters read live native state on each call. A
 * handful of properties instead return a managed copy of the last value set through that same
 * property: Snap, UVBorder, Fixed, Speed and several physics settings. Images and contact sprites
 * come back as new wrapper objects around native pointers, and the imports at the end bind each
 * call by exported name with the Cdecl convention.
 */
using System;
using System.Runtime.InteropServices;

namespace Evvedex;

/// <summary>
/// No member checks the handle before using it, so a wrapper holding IntPtr.Zero passes zero to
/// every native call. There is no Dispose, so a created sprite lives until the collector finalizes
/// this wrapper. Keep a reference to the wrapper for as long as the native sprite is in use.
/// </summary>
public class AgkSprite
{    
    /// <summary>
    /// The native handle this wrapper forwards to. It is set once in a constructor and never
    /// changes. A wrapper whose constructor made the native sprite releases it in the finalizer.
    /// </summary>
    public IntPtr Sprite { get; }
    
    /// <summary>
    /// Wraps a pointer the caller already holds. No native sprite is created here, and this wrapper
    /// does not release it when it is collected.
    /// </summary>
    public AgkSprite(IntPtr pSprite)
    {
        // The pointer is stored exactly as given, and IntPtr.Zero is accepted without a check.
        Sprite = pSprite;
        // Removing this object from finalization is what stops the adopted pointer from being
        // released. Without this call, ~AgkSprite would free a sprite the wrapper does not own,
        // such as the other sprite of a physics contact.
        GC.SuppressFinalize(this);
    }
    
    /// <summary>
    /// Stores whatever the native create returns, without checking it. Unlike a wrapper built from
    /// a pointer, this object stays registered for finalization and will release the sprite.
    /// </summary>
    public AgkSprite() => 
        Sprite = Sprite_CreateSprite0();
    
    /// <summary>
    /// Passes the other wrapper's handle to a separate native create entry, and a null Other throws
    /// NullReferenceException before any native call. The new handle belongs to this wrapper, while
    /// Other keeps its own handle and its own release.
    /// </summary>
    public AgkSprite(AgkSprite Other) => 
        Sprite = Sprite_CreateSprite1(Other.Sprite);
		
    /// <summary>
    /// The file name crosses as a zero-terminated ANSI string, as set by the import's LPStr
    /// attribute. A null name is passed as a null pointer.
    /// </summary>
    public AgkSprite(String File) => 
        Sprite = Sprite_CreateSprite2(File);

    /// <summary>
    /// Only the image's native pointer is passed, and this wrapper keeps no reference to the
    /// AgkImage object. A null Image throws NullReferenceException before the native call.
    /// </summary>
    public AgkSprite(AgkImage Image) => 
        Sprite = Sprite_CreateSprite3(Image.Image);
    
    /// <summary>
    /// Runs on the finalizer thread at a time the garbage collector chooses, only for a wrapper that
    /// made its sprite. Wrappers built from an existing pointer, such as the ones returned by
    /// GetContactSprite2, release nothing.
    /// </summary>
    ~AgkSprite() => 
        Sprite_ReleaseSprite(Sprite);


    /// <summary>
    /// Marshal.PtrToStringAnsi copies the native characters up to the first zero byte into a new
    /// managed string, so each call allocates. A zero pointer from the native side yields null
    /// rather than an empty string.
    /// </summary>
    public String GetName() => Marshal.PtrToStringAnsi(Sprite_GetName(Sprite));
    /// <summary>
    /// Reads the same way as GetName. The setter hands the managed string to the SetName import,
    /// which has no explicit marshalling attribute, unlike the LPStr strings used for file names
    /// and user strings.
    /// </summary>
    public String Name { get =>  Marshal.PtrToStringAnsi(Sprite_GetName(Sprite));
                         set =>  Sprite_SetName(Sprite, value); }

    public UInt32 GetCreated() => Sprite_GetCreated(Sprite);
    public UInt32 Created { get => Sprite_GetCreated(Sprite); }

    /// <summary>
    /// SpriteID is the property form of GetID and SetID. Both directions are live native calls with
    /// no managed copy, so a value read back is what the native sprite reports.
    /// </summary>
    public UInt32 SpriteID { get =>  Sprite_GetID(Sprite); 
                              set =>  Sprite_SetID(Sprite, value); }

    public float GetX() => Sprite_GetX(Sprite);
    /// <summary>
    /// X, Y and Z are not cached. Each get is a native call, so a value read back reflects what the
    /// native sprite now holds rather than the last value assigned through this wrapper.
    /// </summary>
    public float X      { get =>  Sprite_GetX(Sprite);
                           set =>  Sprite_SetX(Sprite, value); }

    public float GetY() => Sprite_GetY(Sprite);
    public float Y      { get =>  Sprite_GetY(Sprite);
                           set =>  Sprite_SetY(Sprite, value); }

    public float GetZ() => Sprite_GetZ(Sprite);
    public float Z      { get =>  Sprite_GetZ(Sprite);
                           set =>  Sprite_SetZ(Sprite, value); }

    /// <summary>
    /// The getter makes two native reads, X then Y, and builds a new vector on every access.
    /// Changing a field of the returned vector does not move the sprite. Only assigning a whole
    /// vector calls SetPosition, which sends both coordinates in one call.
    /// </summary>
    public AGKVector2 Position 
    { 
        get { return new AGKVector2(X, Y); }
        set { Sprite_SetPosition(Sprite, value.X, value.Y);}
    }

    /// <summary>
    /// Managed copy of the snap flag, starting false whatever the native sprite holds. SetSnap
    /// writes only the native side, so after SetSnap(true) the Snap property still reads false.
    /// </summary>
    private bool snap = false;
    /// <summary>
    /// The assignment expression stores the value in snap first and then passes that same value to
    /// the native call. The stored copy therefore changes even if the native call throws.
    /// </summary>
    public bool Snap { get => snap; set => Sprite_SetSnap(Sprite, snap = value); }

    /// <summary>
    /// Offset-relative position reads with no property form. SetPositionByOffset is the matching
    /// write.
    /// </summary>
    public float GetXByOffset() => Sprite_GetXByOffset(Sprite);
    public float GetYByOffset() => Sprite_GetYByOffset(Sprite);

    public float GetOffsetX() => Sprite_GetOffsetX(Sprite);
    public float OffsetX { get => Sprite_GetOffsetX(Sprite); }

    public float GetOffsetY() => Sprite_GetOffsetY(Sprite);
    public float OffsetY { get => Sprite_GetOffsetY(Sprite); }

    /// <summary>
    /// OffsetX and OffsetY are read-only, so this setter and SetOffset are the only ways to change
    /// the offset here. The getter builds a new vector from two native reads.
    /// </summary>
    public AGKVector2 Offset 
    { 
        get { return new AGKVector2(OffsetX, OffsetY); }
        set { Sprite_SetOffset(Sprite, value.X, value.Y);}
    }

    public float GetAngle() => Sprite_GetAngle(Sprite);
    /// <summary>
    /// Angle and AngleRad read and write through separate native entry points. No degree-to-radian
    /// conversion happens in this wrapper, so each unit goes straight to its own entry.
    /// </summary>
    public float Angle {   get => Sprite_GetAngle(Sprite);
                         set => Sprite_SetAngle(Sprite, value); }

    public float GetAngleRad() => Sprite_GetAngleRad(Sprite);
    public float AngleRad {   get => Sprite_GetAngleRad(Sprite);
                            set => Sprite_SetAngleRad(Sprite, value); }

    /// <summary>
    /// Width and Height are read-only. Size changes go through SetSize or the Size property.
    /// </summary>
    public float GetWidth() => Sprite_GetWidth(Sprite);
    public float Width { get => Sprite_GetWidth(Sprite); }
    
    public float GetHeight() => Sprite_GetHeight(Sprite);
    public float Height { get => Sprite_GetHeight(Sprite); }

    /// <summary>
    /// Managed copy of the UV border, starting at 0.0f and written only by the UVBorder setter.
    /// SetUVBorder changes the native value alone, so after SetUVBorder(2) the property getter
    /// still reports 0.
    /// </summary>
    private float uv_border = 0.0f;
    public float UVBorder { get => uv_border; set => Sprite_SetUVBorder(Sprite, uv_border = value); }

    /// <summary>
    /// The scale factors are read-only here. Write them with SetScale, SetScaleByOffset or the
    /// Scale property, and read them back live through these getters.
    /// </summary>
    public float GetScaleX() => Sprite_GetScaleX(Sprite);
    public float ScaleX { get => Sprite_GetScaleX(Sprite); }
    public float GetScaleY() => Sprite_GetScaleY(Sprite);
    public float ScaleY { get => Sprite_GetScaleY(Sprite); }

    /// <summary>
    /// Depth is a live int in both directions, and no range check is made before the value is
    /// forwarded.
    /// </summary>
    public int   GetDepth() => Sprite_GetDepth(Sprite);
    public int   Depth { get => Sprite_GetDepth(Sprite);
                         set => Sprite_SetDepth(Sprite, value); }

    public int GetFrameCount() => Sprite_GetFrameCount(Sprite);
    public int FrameCount { get => Sprite_GetFrameCount(Sprite); }

    public int GetCurrentFrame() => Sprite_GetCurrentFrame(Sprite);
    /// <summary>
    /// Frame pairs the GetCurrentFrame read with the SetFrame write, the same native entries the
    /// method forms use. A frame number is forwarded without any check against FrameCount.
    /// </summary>
    public int Frame { get => Sprite_GetCurrentFrame(Sprite);
                       set => Sprite_SetFrame(Sprite, value); }

    public int GetTransparencyMode() => Sprite_GetTransparencyMode(Sprite);
    /// <summary>
    /// The cast from int to ETransparencyMode is unchecked in C#. A native value with no named
    /// member becomes an unnamed enum value instead of throwing.
    /// </summary>
    public ETransparencyMode GetTransparencyModeEnum() => (ETransparencyMode)Sprite_GetTransparencyMode(Sprite);
    /// <summary>
    /// The setter casts back to int, so this property and both SetTransparency overloads reach the
    /// same native entry with the same number.
    /// </summary>
    public ETransparencyMode Transparency { get => (ETransparencyMode)Sprite_GetTransparencyMode(Sprite);
                                            set => Sprite_SetTransparency(Sprite, (int)value); }

    /// <summary>
    /// Each call wraps the native image pointer in a new AgkImage, so two calls give two distinct
    /// wrapper objects around one pointer. Reference comparison between them is therefore false.
    /// </summary>
    public AgkImage GetImage() => new AgkImage(Sprite_GetImagePtr(Sprite));
    public AgkImage Image { get => new AgkImage(Sprite_GetImagePtr(Sprite));
                            // The setter routes to SetImage with bUpdateCollisionShape set to
                            // false. To pass true, call SetImage directly.
                            set => SetImage(value, false); }

    /// <summary>
    /// The Get and Check forms bind to different native entry points, and each property maps to
    /// exactly one of them. DepthChanged uses the Get form and IsDepthChanged uses the Check form,
    /// so the two properties are separate native calls.
    /// </summary>
    public bool GetDepthChanged() => Sprite_GetDepthChanged(Sprite);
    public bool DepthChanged { get => Sprite_GetDepthChanged(Sprite); }

    public bool CheckDepthChanged() => Sprite_CheckDepthChanged(Sprite);
    public bool IsDepthChanged { get => Sprite_CheckDepthChanged(Sprite); }

    /// <summary>
    /// Texture changes use the same split: TextureChanged calls the Get entry and IsTextureChanged
    /// calls the Check entry.
    /// </summary>
    public bool GetTextureChanged() => Sprite_GetTextureChanged(Sprite);
    public bool TextureChanged { get => Sprite_GetTextureChanged(Sprite); }
    public bool CheckTextureChanged() => Sprite_CheckTextureChanged(Sprite);
    public bool IsTextureChanged { get => Sprite_CheckTextureChanged(Sprite); }

    public bool GetTransparencyChanged() => Sprite_GetTransparencyChanged(Sprite);
    public bool TransparencyChanged { get => Sprite_GetTransparencyChanged(Sprite); }

    /// <summary>
    /// Visible and Active are live in both directions and share their native entries with
    /// SetVisible and SetActive.
    /// </summary>
    public bool GetVisible() => Sprite_GetVisible(Sprite);
    public bool Visible { get => Sprite_GetVisible(Sprite);
                          set => Sprite_SetVisible(Sprite, value); }

    public bool GetInScreen() => Sprite_GetInScreen(Sprite);
    public bool InScreen { get => Sprite_GetInScreen(Sprite); }

    public bool GetActive() => Sprite_GetActive(Sprite);
    public bool Active { get => Sprite_GetActive(Sprite);
                         set => Sprite_SetActive(Sprite, value); }

    /// <summary>
    /// The coordinates are forwarded unchanged; the wrapper applies no offset or scale to them.
    /// </summary>
    public bool GetHitTest(float x, float y) => Sprite_GetHitTest(Sprite, x, y);

    /// <summary>
    /// Only Sprite2's handle crosses to native code. A null Sprite2 throws NullReferenceException
    /// before the native call is made.
    /// </summary>
    public bool GetShouldCollide(AgkSprite Sprite2) => Sprite_GetShouldCollide(Sprite, Sprite2.Sprite);

    /// <summary>
    /// Colour channels are UInt32 in both directions and are forwarded without clamping. A value
    /// such as 300 therefore reaches the native side as 300.
    /// </summary>
    public UInt32 GetColorRed() => Sprite_GetColorRed(Sprite);
    public UInt32 ColorRed { get => Sprite_GetColorRed(Sprite);
                             set => Sprite_SetRed(Sprite, value); }

    public UInt32 GetColorGreen() => Sprite_GetColorGreen(Sprite);
    public UInt32 ColorGreen { get => Sprite_GetColorGreen(Sprite); 
                               set => Sprite_SetGreen(Sprite, value); }

    public UInt32 GetColorBlue() => Sprite_GetColorBlue(Sprite);
    public UInt32 ColorBlue { get => Sprite_GetColorBlue(Sprite);
                              set => Sprite_SetBlue(Sprite, value); }

    public UInt32 GetColorAlpha() => Sprite_GetColorAlpha(Sprite);
    public UInt32 ColorAlpha { get => Sprite_GetColorAlpha(Sprite);
							   set => Sprite_SetAlpha(Sprite, value); }

    /// <summary>
    /// Managed copy of the fixed-to-screen flag, starting false. The FixToScreen method writes only
    /// the native side and leaves this field unchanged.
    /// </summary>
    private bool is_fixed = false; 
    public bool Fixed 
    { 
        get => is_fixed;
        set => Sprite_FixToScreen(Sprite, is_fixed = value);    
    }  

    public int GetScrollMode() => Sprite_GetScrollMode(Sprite);
    public int ScrollMode { get => Sprite_GetScrollMode(Sprite); }

    public int GetPlaying() => Sprite_GetPlaying(Sprite);
    /// <summary>
    /// Convert.ToBoolean maps any nonzero int to true and 0 to false. A native result of 2 reads as
    /// true here, while GetPlaying returns the raw 2.
    /// </summary>
    public bool Playing { get => System.Convert.ToBoolean( Sprite_GetPlaying(Sprite) ); }
    
    public bool GetScissorOn() => Sprite_GetScissorOn(Sprite);
    public bool ScissorOn { get => Sprite_GetScissorOn(Sprite); }

    /// <summary>
    /// The four out ints are filled by the native call through pointers that the marshaller
    /// supplies. The wrapper neither checks nor adjusts them.
    /// </summary>
    public void GetClipValues(out int x, out int y, out int width, out int height) => 
        Sprite_GetClipValues(Sprite, out x, out y, out width, out height);

    public int GetGroup() => Sprite_GetGroup(Sprite);
    /// <summary>
    /// The setter passes shapeID -1, the value SetGroup uses when its shapeID is omitted. So Group
    /// = 3 and SetGroup(3) make identical native calls.
    /// </summary>
    public int Group {  get => Sprite_GetGroup(Sprite); 
                        set => Sprite_SetGroup(Sprite, value, -1); }

    public int HasAdditionalImages() => Sprite_HasAdditionalImages(Sprite);
    /// <summary>
    /// Returned as a raw int rather than a bool, matching HasAdditionalImages.
    /// </summary>
    public int ExistsAdditionalImages { get => Sprite_HasAdditionalImages(Sprite); }

    /// <summary>
    /// All pixel and coordinate conversion is done on the native side. These four methods only
    /// forward one value each.
    /// </summary>
    public float GetXFromPixel(int x) => Sprite_GetXFromPixel(Sprite, x);
    public float GetYFromPixel(int y) => Sprite_GetYFromPixel(Sprite, y);
    public int GetPixelFromX(float x) => Sprite_GetPixelFromX(Sprite, x);
    public int GetPixelFromY(float y) => Sprite_GetPixelFromY(Sprite, y);
    /// <summary>
    /// Each of these takes both coordinates of a point but returns one axis. Converting a point on
    /// both axes costs two native calls with the same x and y.
    /// </summary>
    public float GetWorldXFromPoint(float x, float y) => Sprite_GetWorldXFromPoint(Sprite, x, y);
    public float GetWorldYFromPoint(float x, float y) => Sprite_GetWorldYFromPoint(Sprite, x, y);
    public float GetXFromWorld(float x, float y) => Sprite_GetXFromWorld(Sprite, x, y);
    public float GetYFromWorld(float x, float y) => Sprite_GetYFromWorld(Sprite, x, y);

    /// <summary>
    /// The bone pointer is forwarded as a raw IntPtr with no wrapper and no ownership, so the
    /// caller keeps it valid.
    /// </summary>
    public void SetBone(IntPtr bone) => Sprite_SetBone(Sprite, bone);
    public void SetName(String name) => Sprite_SetName(Sprite, name);
    public void SetID(UInt32 ID) => Sprite_SetID(Sprite, ID);
    public void SetVisible(bool bVisible) => Sprite_SetVisible(Sprite, bVisible);
    public void SetActive(bool bActive) => Sprite_SetActive(Sprite, bActive);
    /// <summary>
    /// iAlpha defaults to 255 here. Because this method always passes all four channels, the
    /// import's own default of 255 is never the one that applies.
    /// </summary>
    public void SetColor(UInt32 iRed, UInt32 iGreen, UInt32 iBlue, UInt32 iAlpha = 255) => 
        Sprite_SetColor(Sprite, iRed, iGreen, iBlue, iAlpha);
    public void SetRed(UInt32 iRed) => Sprite_SetRed(Sprite, iRed);
    public void SetGreen(UInt32 iGreen) => Sprite_SetGreen(Sprite, iGreen);
    public void SetBlue(UInt32 iBlue) => Sprite_SetBlue(Sprite, iBlue);
    public void SetAlpha(UInt32 iAlpha) => Sprite_SetAlpha(Sprite, iAlpha);
    /// <summary>
    /// The flip flags cross as separate bools, horizontal first and then vertical.
    /// </summary>
    public void SetFlip(bool horz, bool vert) => Sprite_SetFlip(Sprite, horz, vert);
    /// <summary>
    /// Writes the native snap state only; the Snap property's managed copy is not updated.
    /// </summary>
    public void SetSnap(bool snap) => Sprite_SetSnap(Sprite, snap);
    /// <summary>
    /// Both coordinates go in one native call, the same call the Position setter makes.
    /// </summary>
    public void SetPosition(float fX, float fY) => Sprite_SetPosition(Sprite, fX, fY);
    public void SetPositionByOffset(float fX, float fY) => Sprite_SetPositionByOffset(Sprite, fX, fY);
    public void SetX(float fX) => Sprite_SetX(Sprite, fX);
    public void SetY(float fY) => Sprite_SetY(Sprite, fY);
    public void SetZ(float fZ) => Sprite_SetZ(Sprite, fZ);
    public void SetAngle(float fAngle) => Sprite_SetAngle(Sprite, fAngle);
    public void SetAngleRad(float fAngleRad) => Sprite_SetAngleRad(Sprite, fAngleRad);
    public void SetDepth(int iDepth) => Sprite_SetDepth(Sprite, iDepth);

    /// <summary>
    /// The defaults of -1 for width and height and true for bUpdateShape are forwarded as given.
    /// Any meaning of -1 is decided by the native call.
    /// </summary>
    public void SetSize(float iWidth = -1, float iHeight = -1, bool bUpdateShape = true) => 
        Sprite_SetSize(Sprite, iWidth, iHeight, bUpdateShape);

    public AGKVector2 Size 
    { 
        get { return new AGKVector2(Width, Height); }
        // The call omits bUpdateShape, so the import's declared default of true is compiled in.
        // Size = v is therefore the same as SetSize(v.X, v.Y, true).
        set { Sprite_SetSize(Sprite, value.X, value.Y);}
    }

    /// <summary>
    /// Writes both scale factors in one native call; ScaleX and ScaleY read them back live.
    /// </summary>
    public void SetScale(float x, float y) => Sprite_SetScale(Sprite, x, y);
    
    public AGKVector2 Scale 
    { 
        get { return new AGKVector2(ScaleX, ScaleY); }
        set { Sprite_SetScale(Sprite, value.X, value.Y);}
    }

    public void SetScaleByOffset(float x, float y) => Sprite_SetScaleByOffset(Sprite, x, y);
    /// <summary>
    /// The file name is marshalled as a zero-terminated ANSI string. The collision shape update
    /// defaults to false, as with the Image property.
    /// </summary>
    public void SetImage(String ImageFile, bool bUpdateCollisionShape = false) =>
        Sprite_SetImage0(Sprite, ImageFile, bUpdateCollisionShape);
    /// <summary>
    /// Only Image.Image is passed, and a null Image throws NullReferenceException before the native
    /// call.
    /// </summary>
    public void SetImage(AgkImage Image, bool bUpdateCollisionShape = false) =>
        Sprite_SetImage1(Sprite, Image.Image, bUpdateCollisionShape);
    /// <summary>
    /// The stage index is forwarded without a range check.
    /// </summary>
    public void SetAdditionalImage(AgkImage Image, int stage) => Sprite_SetAdditionalImage(Sprite, Image.Image, stage);
    /// <summary>
    /// Binds to its own native entry, separate from the one SetImage uses, with the same false
    /// default for the collision shape.
    /// </summary>
    public void SwitchImage(AgkImage Image, bool bUpdateCollisionShape = false) => 
        Sprite_SwitchImage(Sprite, Image.Image, bUpdateCollisionShape);
    public void SetTransparency(int mode) => Sprite_SetTransparency(Sprite, mode);
    public void SetTransparency(ETransparencyMode mode) => Sprite_SetTransparency(Sprite, (int)mode);
    public void SetOffset(float x, float y) => Sprite_SetOffset(Sprite, x, y);
    /// <summary>
    /// Writes the native border only; the UVBorder property's copy keeps its previous value.
    /// </summary>
    public void SetUVBorder(float border) => Sprite_SetUVBorder(Sprite, border);
    public void SetUVOffset(float u, float v) => Sprite_SetUVOffset(Sprite, u, v);
    /// <summary>
    /// A set-only property, so reading UVOffset does not compile. Both components go to native code
    /// in one call.
    /// </summary>
    public AGKVector2 UVOffset 
    { 
        set { Sprite_SetUVOffset(Sprite, value.X, value.Y);}
    }

    public void SetUVScale(float scaleU, float scaleV) => Sprite_SetUVScale(Sprite, scaleU, scaleV);
    /// <summary>
    /// Set-only like UVOffset: the U scale comes from X and the V scale from Y.
    /// </summary>
    public AGKVector2 UVScale 
    { 
        set { Sprite_SetUVScale(Sprite, value.X, value.Y);}
    }
    
    /// <summary>
    /// Writes the native state only; the Fixed property's copy is not updated.
    /// </summary>
    public void FixToScreen(bool mode) => Sprite_FixToScreen(Sprite, mode);

    /// <summary>
    /// Writes the native speed only; the Speed property's copy keeps its previous value.
    /// </summary>
    public void SetSpeed(float fFps) => Sprite_SetSpeed(Sprite, fFps);

    /// <summary>
    /// Managed copy of the speed, starting at 0. Only the Speed setter writes it, and it stores the
    /// value before making the native call.
    /// </summary>
    private float speed = 0;
    public float Speed { get => speed; set => Sprite_SetSpeed(Sprite, speed = value); }

    public void SetScissor(float x, float y, float x2, float y2) => Sprite_SetScissor(Sprite, x, y, x2, y2);

    /// <summary>
    /// The corners map as v1.X to x, v1.Y to y, v2.X to x2 and v2.Y to y2.
    /// </summary>
    public void SetScissor(AGKVector2 v1, AGKVector2 v2) => 
        Sprite_SetScissor(Sprite, v1.X, v1.Y, v2.X, v2.Y);

    /// <summary>
    /// The eight floats are four (u, v) pairs, passed in the order given.
    /// </summary>
    public void SetUV(float u1, float v1, float u2, float v2, float u3, float v3, float u4, float v4)
        => Sprite_SetUV(Sprite, u1, v1, u2, v2, u3, v3, u4, v4);

    /// <summary>
    /// Each vector supplies one pair, in order. For example, v3 = (0.5, 1) arrives as u3 = 0.5 and
    /// v3 = 1.
    /// </summary>
    public void SetUV(AGKVector2 v1, AGKVector2 v2, AGKVector2 v3, AGKVector2 v4) =>
        Sprite_SetUV(Sprite, v1.X, v1.Y, v2.X, v2.Y, v3.X, v3.Y, v4.X, v4.Y);

    public void ResetUV() => Sprite_ResetUV(Sprite);
    public void SetManageImages(bool mode) => Sprite_SetManageImages(Sprite, mode);
    /// <summary>
    /// The pointer is stored natively as it is, and the wrapper keeps no reference to it. If it
    /// points into managed memory, the caller must keep that memory pinned and alive for as long as
    /// the native side may use it.
    /// </summary>
    public void SetUserData(IntPtr data) => Sprite_SetUserData(Sprite, data);
    public IntPtr GetUserData() => Sprite_GetUserData(Sprite);

    /// <summary>
    /// Uses the same native entries as SetUserData and GetUserData, with no managed copy.
    /// </summary>
    public IntPtr UserData { get => Sprite_GetUserData(Sprite);
                             set => Sprite_SetUserData(Sprite, value); }

    /// <summary>
    /// These are indexed user slots. No range check is made on the index in this wrapper.
    /// </summary>
    public void   SetUserInt(int index, int value)    => Sprite_SetUserInt(Sprite, index, value);
    public void   SetUserFloat(int index, float value) => Sprite_SetUserFloat(Sprite, index, value);
    
    /// <summary>
    /// The value crosses as a zero-terminated ANSI string, as set by the import's LPStr attribute.
    /// </summary>
    public void   SetUserString(int index, String value) => Sprite_SetUserString(Sprite, index, value);
    public int    GetUserInt(int index) => Sprite_GetUserInt(Sprite, index);
    public float  GetUserFloat(int index) => Sprite_GetUserFloat(Sprite, index);
    /// <summary>
    /// The native pointer is copied into a new managed string on each call. A zero pointer yields
    /// null.
    /// </summary>
    public String GetUserString(int index) => Marshal.PtrToStringAnsi(Sprite_GetUserString(Sprite, index));

    /// <summary>
    /// Only pFontImage.Image is passed, and a null image throws NullReferenceException before the
    /// native call.
    /// </summary>
    public void   SetFontImage(AgkImage pFontImage, float scale) => 
        Sprite_SetFontImage(Sprite, pFontImage.Image, scale);
    
    public AgkImage GetFontImage() => new AgkImage(Sprite_GetFontImage(Sprite));
    /// <summary>
    /// Reading wraps the native pointer in a new AgkImage each time. Writing always uses scale 1,
    /// so call SetFontImage for any other scale.
    /// </summary>
    public AgkImage FontImage 
    { 
        get => GetFontImage();
        set => SetFontImage(value, 1);
    } 

    /// <summary>
    /// Frame width, height and count are forwarded as ints without any check.
    /// </summary>
    public void SetAnimation(int iFrameWidth, int iFrameHeight, int iFrameCount) => 
        Sprite_SetAnimation(Sprite, iFrameWidth, iFrameHeight, iFrameCount);

    /// <summary>
    /// Appends frames cut from a second image, passing only that image's native pointer.
    /// </summary>
    public void AppendAnimation(AgkImage Image, int iFrameWidth, int iFrameHeight, int iFrameCount) => 
        Sprite_AppendAnimation(Sprite, Image.Image, iFrameWidth, iFrameHeight, iFrameCount);

    public void AddAnimationFrame(AgkImage Image) => Sprite_AddAnimationFrame(Sprite, Image.Image);
    /// <summary>
    /// The new total is forwarded as is; no comparison with the current FrameCount is made here.
    /// </summary>
    public void ExpandAnimationArray(int newTotalFrames) => Sprite_ExpandAnimationArray(Sprite, newTotalFrames);
	public void ClearAnimationFrames() => Sprite_ClearAnimationFrames(Sprite);
	public void SetFrame(int iFrame) => Sprite_SetFrame(Sprite, iFrame);

    /// <summary>
    /// bLoop defaults to true, and iStart and iEnd default to -1; all are forwarded as given. Play
    /// always supplies every argument, so the import's own defaults are not used through it.
    /// </summary>
    public void Play(float fFps, bool bLoop = true, int iStart = -1, int iEnd = -1) => 
        Sprite_Play(Sprite, fFps, bLoop, iStart, iEnd);

    public void   Stop() => Sprite_Stop(Sprite);
	public void   Resume() => Sprite_Resume(Sprite);
	public void   CheckImages() => Sprite_CheckImages(Sprite);
	/// <summary>
	/// Draws right away through the native call; the wrapper keeps no drawing state between calls.
	/// </summary>
	public void   Draw() => Sprite_Draw(Sprite);
	/// <summary>
	/// The time value is forwarded as it is, since the wrapper does not track elapsed time itself.
	/// Update and UpdateAnimation bind to different native entries.
	/// </summary>
	public void   Update(float time) => Sprite_Update(Sprite, time);
	public void   UpdateAnimation(float time) => Sprite_UpdateAnimation(Sprite, time);
	/// <summary>
	/// The box corners and the circle centre and radius are forwarded unchanged.
	/// </summary>
	public bool   InBox(float x1, float y1, float x2, float y2) => Sprite_InBox(Sprite, x1, y1, x2, y2);
	public bool   InCircle(float x1, float y1, float radius) => Sprite_InCircle(Sprite, x1, y1, radius);

    /// <summary>
    /// As with GetShouldCollide, a null Sprite2 fails in C# before any native code runs.
    /// </summary>
    public bool GetCollision(AgkSprite Sprite2) => Sprite_GetCollision( Sprite, Sprite2.Sprite);

    /// <summary>
    /// The float result comes straight from the native call, and the wrapper keeps none of it.
    /// </summary>
    public float  GetDistance(AgkSprite Sprite2) => Sprite_GetDistance( Sprite, Sprite2.Sprite);

    /// <summary>
    /// These take no second sprite: they read values held for this sprite on the native side.
    /// Nothing in the wrapper calls GetDistance to refresh them first.
    /// </summary>
    public float  GetDistancePoint1X() => Sprite_GetDistancePoint1X( Sprite);
    public float DistancePoint1X { get => Sprite_GetDistancePoint1X( Sprite); }

    public float  GetDistancePoint1Y() => Sprite_GetDistancePoint1Y( Sprite);
    public float DistancePoint1Y { get => Sprite_GetDistancePoint1Y( Sprite); }

    /// <summary>
    /// Two native reads, X then Y, into a new vector on each access.
    /// </summary>
    public AGKVector2 DistancePoint1 
    { 
        get { return new AGKVector2(DistancePoint1X, DistancePoint1Y); }
    }

    public float  GetDistancePoint2X() => Sprite_GetDistancePoint2X( Sprite);
    public float DistancePoint2X { get => Sprite_GetDistancePoint2X( Sprite); }

    public float  GetDistancePoint2Y() => Sprite_GetDistancePoint2Y( Sprite);
    public float DistancePoint2Y { get => Sprite_GetDistancePoint2Y( Sprite); }

    public AGKVector2 DistancePoint2 
    { 
        get { return new AGKVector2(DistancePoint2X, DistancePoint2Y); }
    }

    /// <summary>
    /// Takes a second sprite, whereas the collision point readers that follow take none.
    /// </summary>
    public bool  GetPhysicsCollision(AgkSprite Sprite2) => Sprite_GetPhysicsCollision( Sprite, Sprite2.Sprite);

    /// <summary>
    /// These read collision coordinates held natively for this sprite. The wrapper does not tie
    /// them to any particular GetPhysicsCollision call.
    /// </summary>
    public float  GetPhysicsCollisionX() => Sprite_GetPhysicsCollisionX( Sprite);
    public float PhysicsCollisionX { get => Sprite_GetPhysicsCollisionX( Sprite); }

    public float  GetPhysicsCollisionY() => Sprite_GetPhysicsCollisionY( Sprite);
    public float PhysicsCollisionY { get => Sprite_GetPhysicsCollisionY( Sprite); }

    public AGKVector2 PhysicsCollision
    { 
        get { return new AGKVector2(PhysicsCollisionX, PhysicsCollisionY); }
    }

    public float  GetPhysicsCollisionWorldX() => Sprite_GetPhysicsCollisionWorldX( Sprite);
    public float PhysicsCollisionWorldX { get => Sprite_GetPhysicsCollisionWorldX( Sprite); }

    public float  GetPhysicsCollisionWorldY() => Sprite_GetPhysicsCollisionWorldY( Sprite);
    public float PhysicsCollisionWorldY { get => Sprite_GetPhysicsCollisionWorldY( Sprite); }

    /// <summary>
    /// World-space counterpart, built from two native reads on each access.
    /// </summary>
    public AGKVector2 PhysicsCollisionWorld
    { 
        get { return new AGKVector2(PhysicsCollisionWorldX, PhysicsCollisionWorldY); }
    }

    /// <summary>
    /// Unlike the cached physics properties further down, PhysicsMass reads the native value on
    /// every get.
    /// </summary>
    public float  GetPhysicsMass() => Sprite_GetPhysicsMass( Sprite);
    public float PhysicsMass { get => Sprite_GetPhysicsMass( Sprite);
                               set => Sprite_SetPhysicsMass( Sprite, value); }

    /// <summary>
    /// angle defaults to 0 and shapeID to -1, both forwarded unchanged.
    /// </summary>
    public void   SetShapeBox(float x, float y, float x2, float y2, float angle = 0, int shapeID = -1) => 
        Sprite_SetShapeBox(Sprite, x, y, x2, y2, angle, shapeID);

    /// <summary>
    /// shapeID defaults to -1, and the centre and size arguments are forwarded as given.
    /// </summary>
    public void   SetShapeCircle(float x, float y, float raduis, int shapeID = -1) => 
        Sprite_SetShapeCircle(Sprite, x, y, raduis, shapeID);

    /// <summary>
    /// pPoints is a raw pointer whose contents the wrapper does not inspect or marshal. numPoints
    /// is forwarded unchecked, and the memory must stay valid for the duration of the call.
    /// </summary>
    public void   SetShapePolygon(UInt32 numPoints, IntPtr pPoints, int shapeID = -1) => 
        Sprite_SetShapePolygon0(Sprite, numPoints, pPoints, shapeID);

    /// <summary>
    /// Point-at-a-time form: each call sends the total count, one index and one coordinate pair.
    /// </summary>
    public void SetShapePolygon(UInt32 numPoints, UInt32 index, float x, float y, int shapeID = -1) => 
        Sprite_SetShapePolygon1(Sprite, numPoints, index, x, y, shapeID);

    /// <summary>
    /// Unlike the polygon overloads, shapeID has no default here, and loop crosses as an int rather
    /// than a bool.
    /// </summary>
    public void SetShapeChain(UInt32 numPoints, IntPtr pPoints, int loop, int shapeID) => 
        Sprite_SetShapeChain0(Sprite, numPoints, pPoints, loop, shapeID);

    public void SetShapeChain(UInt32 numPoints, UInt32 index, int loop, float x, float y, int shapeID) =>
        Sprite_SetShapeChain1(Sprite, numPoints, index, loop, x, y, shapeID);

    /// <summary>
    /// The Add forms take no shapeID; the box angle still defaults to 0.
    /// </summary>
    public void AddShapeBox(float x, float y, float x2, float y2, float angle = 0)
        => Sprite_AddShapeBox(Sprite, x, y, x2, y2, angle);

    public void AddShapeCircle(float x, float y, float raduis)
        => Sprite_AddShapeCircle(Sprite, x, y, raduis);

    /// <summary>
    /// Follows the same raw-pointer rules as SetShapePolygon: the contents are not inspected, and
    /// the memory must stay valid for the call.
    /// </summary>
    public void AddShapePolygon(UInt32 numPoints, IntPtr pPoints)
        => Sprite_AddShapePolygon0(Sprite, numPoints, pPoints);

    public void AddShapePolygon(UInt32 numPoints, UInt32 index, float x, float y) =>
        Sprite_AddShapePolygon1(Sprite, numPoints, index, x, y);

    public void AddShapeChain(UInt32 numPoints, IntPtr pPoints, int loop) =>
        Sprite_AddShapeChain0(Sprite, numPoints, pPoints, loop);

    /// <summary>
    /// Point-at-a-time chain add, with loop passed as an int.
    /// </summary>
    public void AddShapeChain(UInt32 numPoints, UInt32 index, int loop, float x, float y) =>
        Sprite_AddShapeChain1(Sprite, numPoints, index, loop, x, y);

    public void ClearAdditionalShapes() => Sprite_ClearAdditionalShapes(Sprite);

    /// <summary>
    /// A live native count with no managed copy.
    /// </summary>
    public int  GetNumShapes() => Sprite_GetNumShapes(Sprite);
    public int NumShapes { get => Sprite_GetNumShapes(Sprite); }

    /// <summary>
    /// Shape and vertex indices are forwarded unchecked. Reading the X and Y of one vertex takes
    /// two native calls.
    /// </summary>
    public int  GetShapeNumVertices(int shapeID) => Sprite_GetShapeNumVertices(Sprite, shapeID);
    public float  GetShapeVertexX(int shapeID, int vertex) => Sprite_GetShapeVertexX(Sprite, shapeID, vertex);
    public float  GetShapeVertexY(int shapeID, int vertex) => Sprite_GetShapeVertexY(Sprite, shapeID, vertex);

    /// <summary>
    /// CalculatePhysicsCOM and SetPhysicsCOM both write the native centre of mass, and PhysicsCOMX
    /// and PhysicsCOMY read it back live.
    /// </summary>
    public void CalculatePhysicsCOM() => Sprite_CalculatePhysicsCOM(Sprite);
    public void SetPhysicsCOM(float x, float y) => Sprite_SetPhysicsCOM(Sprite, x, y);

    public float  GetPhysicsCOMX() => Sprite_GetPhysicsCOMX(Sprite);
    public float PhysicsCOMX { get => Sprite_GetPhysicsCOMX(Sprite); }

    public float  GetPhysicsCOMY() => Sprite_GetPhysicsCOMY(Sprite);
    public float PhysicsCOMY { get => Sprite_GetPhysicsCOMY(Sprite); }

    /// <summary>
    /// A read-only vector; set the centre of mass with SetPhysicsCOM or CalculatePhysicsCOM.
    /// </summary>
    public AGKVector2 PhysicsCOM
    { 
        get { return new AGKVector2(PhysicsCOMX, PhysicsCOMY); }
    }

    /// <summary>
    /// shapeID defaults to -1, the same value the Group setter passes.
    /// </summary>
    public void SetGroup(int group, int shapeID = -1) => 
        Sprite_SetGroup(Sprite, group, shapeID);

    /// <summary>
    /// The categories mask crosses as a UInt32, unchanged.
    /// </summary>
    public void SetCategoryBits(UInt32 categories, int shapeID = -1) =>
        Sprite_SetCategoryBits(Sprite, categories, shapeID);

    /// <summary>
    /// Sets a single category using an int flag. shapeID defaults to -1, as in the other per-shape
    /// setters.
    /// </summary>
    public void SetCategoryBit(UInt32 category, int flag, int shapeID = -1) =>
        Sprite_SetCategoryBit(Sprite, category, flag, shapeID);

	public void SetCollideBits(UInt32 mask, int shapeID = -1) =>
        Sprite_SetCollideBits(Sprite, mask, shapeID);

	public void SetCollideBit(UInt32 category, int flag, int shapeID = -1) =>
        Sprite_SetCollideBit(Sprite, category, flag, shapeID);
        
    public void PrepareToClearPhysicsContacts() => Sprite_PrepareToClearPhysicsContacts(Sprite);

    /// <summary>
    /// The enum value is reduced by one before the call. A member whose underlying value is 2
    /// reaches the native side as 1, and one whose value is 0 reaches it as -1.
    /// </summary>
    public void SetPhysicsOn(ESpritePhysicsMode mode) => Sprite_SetPhysicsOn(Sprite, (int)mode - 1);

    public void SetPhysicsOff() => Sprite_SetPhysicsOff(Sprite);
    public void SetPhysicsDelete() => Sprite_SetPhysicsDelete(Sprite);

    /// <summary>
    /// The per-shape physics setters default shapeID to -1 and forward it unchanged.
    /// </summary>
    public void SetPhysicsFriction(float friction, int shapeID = -1) => 
        Sprite_SetPhysicsFriction(Sprite, friction, shapeID);

    public void SetPhysicsRestitution(float restitution, int shapeID = -1) => 
        Sprite_SetPhysicsRestitution(Sprite, restitution, shapeID);

    public void SetPhysicsDensity(float density, int shapeID = -1) => 
        Sprite_SetPhysicsDensity(Sprite, density, shapeID);

    /// <summary>
    /// Writes the native flag only; the PhysicsCanRotate property's copy is not updated.
    /// </summary>
    public void SetPhysicsCanRotate(bool rotate) => Sprite_SetPhysicsCanRotate(Sprite, rotate);

    /// <summary>
    /// Managed copy starting false, written only by the PhysicsCanRotate setter before the native
    /// call.
    /// </summary>
    private bool physics_can_rotate = false;
    public bool PhysicsCanRotate 
    { 
        get => physics_can_rotate; 
        set => Sprite_SetPhysicsCanRotate(Sprite, physics_can_rotate = value); 
    }

    public void SetPhysicsVelocity(float vx, float vy) => 
        Sprite_SetPhysicsVelocity(Sprite, vx, vy);

    /// <summary>
    /// Vector overload: v.X becomes vx and v.Y becomes vy.
    /// </summary>
    public void SetPhysicsVelocity(AGKVector2 v) => 
        Sprite_SetPhysicsVelocity(Sprite, v.X, v.Y);

    /// <summary>
    /// Unlike its cached neighbours, this property is live in both directions. The getter reads the
    /// native X velocity and then Y, and the setter calls SetPhysicsVelocity.
    /// </summary>
    public AGKVector2 PhysicsVelocity
    { 
        get => new AGKVector2(PhysicsVelocityX, PhysicsVelocityY); 
        set => SetPhysicsVelocity(value); 
    }

    /// <summary>
    /// Managed copy of the last angular velocity assigned through PhysicsAngularVelocity. Neither
    /// SetPhysicsAngularVelocity nor any native read updates it, whereas GetPhysicsAngularVelocity
    /// reads the native value.
    /// </summary>
    private float physics_angular_velocity = 0;
    public void SetPhysicsAngularVelocity(float va) => 
        Sprite_SetPhysicsAngularVelocity(Sprite, va);

    /// <summary>
    /// The getter returns the managed copy, so it can differ from GetPhysicsAngularVelocity once
    /// the native value changes.
    /// </summary>
    public float PhysicsAngularVelocity 
    { 
        get => physics_angular_velocity; 
        set => Sprite_SetPhysicsAngularVelocity(Sprite, physics_angular_velocity = value); 
    }

    /// <summary>
    /// Managed copy starting at 0, written only by the PhysicsDamping setter; SetPhysicsDamping
    /// leaves it unchanged.
    /// </summary>
    private float physics_damping = 0;
    public void SetPhysicsDamping(float damp) => 
        Sprite_SetPhysicsDamping(Sprite, damp);

    public float PhysicsDamping 
    { 
        get => physics_damping; 
        set => Sprite_SetPhysicsDamping(Sprite, physics_damping = value); 
    }

    /// <summary>
    /// Angular damping follows the same pattern: the copy starts at 0 and only the property setter
    /// updates it.
    /// </summary>
    private float physics_angular_damping = 0;
    public void SetPhysicsAngularDamping(float damp) => 
        Sprite_SetPhysicsAngularDamping(Sprite, damp);

    public float PhysicsAngularDamping 
    { 
        get => physics_angular_damping; 
        set => Sprite_SetPhysicsAngularDamping(Sprite, physics_angular_damping = value); 
    }

    /// <summary>
    /// Bullet flag copy starting false; SetPhysicsIsBullet writes only the native side.
    /// </summary>
    private bool physics_is_bullet = false;
    public void SetPhysicsIsBullet(bool bullet) => 
        Sprite_SetPhysicsIsBullet(Sprite, bullet);

    public bool PhysicsIsBullet 
    { 
        get => physics_is_bullet; 
        set => Sprite_SetPhysicsIsBullet(Sprite, physics_is_bullet = value); 
    }

    /// <summary>
    /// Uses the same native entry as the PhysicsMass setter.
    /// </summary>
    public void SetPhysicsMass(float mass) => Sprite_SetPhysicsMass(Sprite, mass);
    /// <summary>
    /// A sensor flag per shape, with shapeID defaulting to -1.
    /// </summary>
    public void SetPhysicsIsSensor(bool sensor, int shapeID = -1) => 
        Sprite_SetPhysicsIsSensor(Sprite, sensor, shapeID);
    
    /// <summary>
    /// Live native velocity reads, also used by the PhysicsVelocity getter.
    /// </summary>
    public float GetPhysicsVelocityX() => Sprite_GetPhysicsVelocityX(Sprite);
    public float PhysicsVelocityX { get => Sprite_GetPhysicsVelocityX(Sprite); }

    public float GetPhysicsVelocityY() => Sprite_GetPhysicsVelocityY(Sprite);
    public float PhysicsVelocityY { get => Sprite_GetPhysicsVelocityY(Sprite); }

    /// <summary>
    /// Reads the native angular velocity, not the PhysicsAngularVelocity copy.
    /// </summary>
    public float GetPhysicsAngularVelocity() => Sprite_GetPhysicsAngularVelocity(Sprite);

    /// <summary>
    /// x and y give the point and vx and vy give the vector, all forwarded unchanged.
    /// </summary>
    public void SetPhysicsForce(float x, float y, float vx, float vy) => 
        Sprite_SetPhysicsForce(Sprite, x, y, vx, vy);

    /// <summary>
    /// pos fills x and y, and dir fills vx and vy.
    /// </summary>
    public void SetPhysicsForce(AGKVector2 pos, AGKVector2 dir) => 
        Sprite_SetPhysicsForce(Sprite, pos.X, pos.Y, dir.X, dir.Y);

    /// <summary>
    /// Torque copy starting at 0, written only by the PhysicsTorque setter; SetPhysicsTorque
    /// bypasses it.
    /// </summary>
    private float physics_torque = 0;
    public void SetPhysicsTorque(float a) => Sprite_SetPhysicsTorque(Sprite, a);
    public float PhysicsTorque 
    { 
        get => physics_torque; 
        set => Sprite_SetPhysicsTorque(Sprite, physics_torque = value); 
    }

    /// <summary>
    /// Takes the same arguments in the same order as SetPhysicsForce: the point first, then the
    /// vector.
    /// </summary>
    public void SetPhysicsLinearImpulse(float x, float y, float vx, float vy) => 
        Sprite_SetPhysicsLinearImpulse(Sprite, x, y, vx, vy);

    public void SetPhysicsLinearImpulse(AGKVector2 pos, AGKVector2 dir) => 
        Sprite_SetPhysicsLinearImpulse(Sprite, pos.X, pos.Y, dir.X, dir.Y);

    public void SetPhysicsAngularImpulse(float a) => Sprite_SetPhysicsAngularImpulse(Sprite, a);

    /// <summary>
    /// Contact iteration returns raw ints, and the wrapper holds no cursor. Any iteration position
    /// lives in the native sprite.
    /// </summary>
    public int GetFirstContact() => Sprite_GetFirstContact(Sprite);
    public int GetNextContact() => Sprite_GetNextContact(Sprite);

    /// <summary>
    /// The contact coordinates are read without a contact argument, from native state for this
    /// sprite.
    /// </summary>
    public float GetContactWorldX() => Sprite_GetContactWorldX(Sprite);
    public float ContactWorldX { get => Sprite_GetContactWorldX(Sprite); }

    public float GetContactWorldY() => Sprite_GetContactWorldY(Sprite);
    public float ContactWorldY { get => Sprite_GetContactWorldY(Sprite); }

    /// <summary>
    /// Two native reads into a new vector on each access.
    /// </summary>
    public AGKVector2 ContactWorld
    { 
        get { return new AGKVector2(ContactWorldX, ContactWorldY); }
    }

    /// <summary>
    /// Wraps the other sprite's pointer in a new AgkSprite, which does not release it.
    /// </summary>
    public AgkSprite GetContactSprite2() => new AgkSprite(Sprite_GetContactSprite2(Sprite));

    /// <summary>
    /// Forwards with no argument other than the handle.
    /// </summary>
    public void UpdatePhysics() => Sprite_UpdatePhysics(Sprite);
        
    #region Imports

    /// <summary>
    /// Every import binds by its exact EntryPoint string and the Cdecl convention. The library is
    /// loaded on first call, so a missing file or export throws DllNotFoundException or
    /// EntryPointNotFoundException at that call, not at construction.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::CreateSprite0", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr Sprite_CreateSprite0();
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::CreateSprite1", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr Sprite_CreateSprite1(IntPtr pSprite);

    /// <summary>
    /// LPStr converts the managed string into a zero-terminated ANSI buffer that lasts only for the
    /// call.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::CreateSprite2", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr Sprite_CreateSprite2([MarshalAs(UnmanagedType.LPStr)]
                                              string ImageFile);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::CreateSprite3", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr Sprite_CreateSprite3(IntPtr pImage);

    /// <summary>
    /// Reached only from the finalizer.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::ReleaseSprite", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_ReleaseSprite(IntPtr pSprite);

    /// <summary>
    /// Returning IntPtr instead of string means the marshaller neither takes ownership of nor frees
    /// the native buffer; GetName copies it instead.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetName", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr Sprite_GetName(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetCreated", CallingConvention = CallingConvention.Cdecl)]
    extern static UInt32 Sprite_GetCreated(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetID", CallingConvention = CallingConvention.Cdecl)]
    extern static UInt32 Sprite_GetID(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetX", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetX(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetY", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetY(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetZ", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetZ(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetXByOffset", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetXByOffset(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetYByOffset", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetYByOffset(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetOffsetX", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetOffsetX(IntPtr pSprite);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetOffsetY", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetOffsetY(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetAngle", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetAngle(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetAngleRad", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetAngleRad(IntPtr pSprite);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetWidth", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetWidth(IntPtr pSprite);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetHeight", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetHeight(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetScaleX", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetScaleX(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetScaleY", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetScaleY(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetDepth", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetDepth(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetFrameCount", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetFrameCount(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetCurrentFrame", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetCurrentFrame(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetTransparencyMode", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetTransparencyMode(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetImagePtr", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr Sprite_GetImagePtr(IntPtr pSprite);

    /// <summary>
    /// bool results use the default P/Invoke marshalling, a four-byte Win32 BOOL in which any
    /// nonzero value becomes true.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetDepthChanged", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_GetDepthChanged(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::CheckDepthChanged", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_CheckDepthChanged(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetTextureChanged", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_GetTextureChanged(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::CheckTextureChanged", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_CheckTextureChanged(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetTransparencyChanged", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_GetTransparencyChanged(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetVisible", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_GetVisible(IntPtr pSprite);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetInScreen", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_GetInScreen(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetActive", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_GetActive(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetHitTest", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_GetHitTest(IntPtr pSprite, float x, float y);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetShouldCollide", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_GetShouldCollide(IntPtr pSprite, IntPtr pSprite2);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetColorRed", CallingConvention = CallingConvention.Cdecl)]
    extern static UInt32 Sprite_GetColorRed(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetColorGreen", CallingConvention = CallingConvention.Cdecl)]
    extern static UInt32 Sprite_GetColorGreen(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetColorBlue", CallingConvention = CallingConvention.Cdecl)]
    extern static UInt32 Sprite_GetColorBlue(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetColorAlpha", CallingConvention = CallingConvention.Cdecl)]
    extern static UInt32 Sprite_GetColorAlpha(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetScrollMode", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetScrollMode(IntPtr pSprite);

    /// <summary>
    /// Declared as int; the Playing property converts it with Convert.ToBoolean.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPlaying", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetPlaying(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetScissorOn", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_GetScissorOn(IntPtr pSprite);

    /// <summary>
    /// Each out int is passed as a pointer to a four-byte int that the native side writes.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetClipValues", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_GetClipValues(IntPtr pSprite, out int x, out int y, out int width, out int height);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetGroup", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetGroup(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::HasAdditionalImages", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_HasAdditionalImages(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetXFromPixel", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetXFromPixel(IntPtr pSprite, int x);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetYFromPixel", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetYFromPixel(IntPtr pSprite, int y);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPixelFromX", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetPixelFromX(IntPtr pSprite, float x);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPixelFromY", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetPixelFromY(IntPtr pSprite, float y);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetWorldXFromPoint", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetWorldXFromPoint(IntPtr pSprite, float x, float y);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetWorldYFromPoint", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetWorldYFromPoint(IntPtr pSprite, float x, float y);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetXFromWorld", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetXFromWorld(IntPtr pSprite, float x, float y);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetYFromWorld", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetYFromWorld(IntPtr pSprite, float x, float y);




    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetBone", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetBone(IntPtr pSprite, IntPtr bone);

    /// <summary>
    /// With no MarshalAs attribute, the string uses the DllImport's default character set.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetName", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetName(IntPtr pSprite, String name);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetID", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetID(IntPtr pSprite, UInt32 ID);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetVisible", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetVisible(IntPtr pSprite, bool bVisible);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetActive", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetActive(IntPtr pSprite, bool bActive);

    /// <summary>
    /// The 255 default here is never used by SetColor, which always supplies iAlpha.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetColor", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetColor(IntPtr pSprite, UInt32 iRed, UInt32 iGreen, UInt32 iBlue, UInt32 iAlpha = 255);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetRed", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetRed(IntPtr pSprite, UInt32 iRed);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetGreen", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetGreen(IntPtr pSprite, UInt32 iGreen);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetBlue", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetBlue(IntPtr pSprite, UInt32 iBlue);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetAlpha", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetAlpha(IntPtr pSprite, UInt32 iAlpha);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetFlip", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetFlip(IntPtr pSprite, bool horz, bool vert);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetSnap", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetSnap(IntPtr pSprite, bool snap);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPosition", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPosition(IntPtr pSprite, float fX, float fY);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPositionByOffset", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPositionByOffset(IntPtr pSprite, float fX, float fY);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetX", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetX(IntPtr pSprite, float fX);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetY", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetY(IntPtr pSprite, float fY);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetZ", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetZ(IntPtr pSprite, float fZ);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetAngle", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetAngle(IntPtr pSprite, float fAngle);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetAngleRad", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetAngleRad(IntPtr pSprite, float fAngleRad);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetDepth", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetDepth(IntPtr pSprite, int iDepth);

    /// <summary>
    /// These defaults are what the Size setter relies on when it omits bUpdateShape.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetSize", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetSize(IntPtr pSprite, float iWidth = -1, float iHeight = -1, bool bUpdateShape = true);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetScale", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetScale(IntPtr pSprite, float x, float y);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetScaleByOffset", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetScaleByOffset(IntPtr pSprite, float x, float y);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetImage0", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetImage0(IntPtr pSprite, 
                                        [MarshalAs(UnmanagedType.LPStr)] string szImage, 
										bool bUpdateCollisionShape = false);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetImage1", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetImage1(IntPtr pSprite, IntPtr pImage, bool bUpdateCollisionShape = false);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetAdditionalImage", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetAdditionalImage(IntPtr pSprite, IntPtr pImage, int stage);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SwitchImage", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SwitchImage(IntPtr pSprite, IntPtr pImage, bool bUpdateCollisionShape = false);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetTransparency", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetTransparency(IntPtr pSprite, int mode);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetOffset", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetOffset(IntPtr pSprite, float x, float y);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetUVBorder", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetUVBorder(IntPtr pSprite, float border);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetUVOffset", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetUVOffset(IntPtr pSprite, float u, float v);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetUVScale", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetUVScale(IntPtr pSprite, float scaleU, float scaleV);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::FixToScreen", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_FixToScreen(IntPtr pSprite, bool mode);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetScissor", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetScissor(IntPtr pSprite, float x, float y, float x2, float y2);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetUV", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetUV(IntPtr pSprite, float u1, float v1, float u2, float v2, float u3, float v3, float u4, float v4);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::ResetUV", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_ResetUV(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetManageImages", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetManageImages(IntPtr pSprite, bool mode);




    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetUserData", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetUserData(IntPtr pSprite, IntPtr data);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetUserData", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr Sprite_GetUserData(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetUserInt", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetUserInt(IntPtr pSprite, int index, int value);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetUserFloat", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetUserFloat(IntPtr pSprite, int index, float value);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetUserString", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetUserString(IntPtr pSprite, int index, [MarshalAs(UnmanagedType.LPStr)]string value);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetUserInt", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetUserInt(IntPtr pSprite, int index);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetUserFloat", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetUserFloat(IntPtr pSprite, int index);

    /// <summary>
    /// The pointer result is copied into a managed string by GetUserString.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetUserString", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr Sprite_GetUserString(IntPtr pSprite, int index);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetFontImage", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetFontImage(IntPtr pSprite, IntPtr pFontImage, float scale);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetFontImage", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr Sprite_GetFontImage(IntPtr pSprite);





    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetAnimation", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetAnimation(IntPtr pSprite, int iFrameWidth, int iFrameHeight, int iFrameCount);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::AppendAnimation", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_AppendAnimation(IntPtr pSprite, IntPtr pImage, int iFrameWidth, int iFrameHeight, int iFrameCount);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::AddAnimationFrame", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_AddAnimationFrame(IntPtr pSprite, IntPtr pImage);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::ExpandAnimationArray", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_ExpandAnimationArray(IntPtr pSprite, int newTotalFrames);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::ClearAnimationFrames", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_ClearAnimationFrames(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetFrame", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetFrame(IntPtr pSprite, int iFrame);




    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetSpeed", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetSpeed(IntPtr pSprite, float fFps);

    /// <summary>
    /// These defaults repeat the ones on Play; since Play always passes every argument, they are
    /// not applied through it.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::Play", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_Play(IntPtr pSprite, float fFps, bool bLoop = true, int iStart = -1, int iEnd = -1);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::Stop", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_Stop(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::Resume", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_Resume(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::CheckImages", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_CheckImages(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::Draw", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_Draw(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::Update", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_Update(IntPtr pSprite, float time);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::UpdateAnimation", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_UpdateAnimation(IntPtr pSprite, float time);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::InBox", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_InBox(IntPtr pSprite, float x1, float y1, float x2, float y2);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::InCircle", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_InCircle(IntPtr pSprite, float x1, float y1, float radius);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetCollision", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_GetCollision(IntPtr pSprite, IntPtr pSprite2);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetDistance", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetDistance(IntPtr pSprite, IntPtr pSprite2);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetDistancePoint1X", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetDistancePoint1X(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetDistancePoint1Y", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetDistancePoint1Y(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetDistancePoint2X", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetDistancePoint2X(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetDistancePoint2Y", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetDistancePoint2Y(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPhysicsCollision", CallingConvention = CallingConvention.Cdecl)]
    extern static bool Sprite_GetPhysicsCollision(IntPtr pSprite, IntPtr pSprite2);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPhysicsCollisionX", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetPhysicsCollisionX(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPhysicsCollisionY", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetPhysicsCollisionY(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPhysicsCollisionWorldX", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetPhysicsCollisionWorldX(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPhysicsCollisionWorldY", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetPhysicsCollisionWorldY(IntPtr pSprite);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPhysicsMass", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetPhysicsMass(IntPtr pSprite);




    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetShapeBox", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetShapeBox(IntPtr pSprite, float x, float y, float x2, float y2, float angle = 0, int shapeID = -1);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetShapeCircle", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetShapeCircle(IntPtr pSprite, float x, float y, float raduis, int shapeID = -1);

    /// <summary>
    /// pPoints crosses as a plain pointer, with no marshalling of its contents.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetShapePolygon0", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetShapePolygon0(IntPtr pSprite, UInt32 numPoints, IntPtr pPoints, int shapeID = -1);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetShapePolygon1", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetShapePolygon1(IntPtr pSprite, UInt32 numPoints, UInt32 index, float x, float y, int shapeID = -1);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetShapeChain0", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetShapeChain0(IntPtr pSprite, UInt32 numPoints, IntPtr pPoints, int loop, int shapeID);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetShapeChain1", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetShapeChain1(IntPtr pSprite, UInt32 numPoints, UInt32 index, int loop, float x, float y, int shapeID);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::AddShapeBox", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_AddShapeBox(IntPtr pSprite, float x, float y, float x2, float y2, float angle = 0);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::AddShapeCircle", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_AddShapeCircle(IntPtr pSprite, float x, float y, float raduis);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::AddShapePolygon0", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_AddShapePolygon0(IntPtr pSprite, UInt32 numPoints, IntPtr pPoints);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::AddShapePolygon1", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_AddShapePolygon1(IntPtr pSprite, UInt32 numPoints, UInt32 index, float x, float y);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::AddShapeChain0", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_AddShapeChain0(IntPtr pSprite, UInt32 numPoints, IntPtr pPoints, int loop);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::AddShapeChain1", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_AddShapeChain1(IntPtr pSprite, UInt32 numPoints, UInt32 index, int loop, float x, float y);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::ClearAdditionalShapes", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_ClearAdditionalShapes(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetNumShapes", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetNumShapes(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetShapeNumVertices", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetShapeNumVertices(IntPtr pSprite, int shapeID);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetShapeVertexX", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetShapeVertexX(IntPtr pSprite, int shapeID, int vertex);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetShapeVertexY", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetShapeVertexY(IntPtr pSprite, int shapeID, int vertex);




    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::CalculatePhysicsCOM", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_CalculatePhysicsCOM(IntPtr pSprite);
    
	[DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsCOM", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsCOM(IntPtr pSprite, float x, float y);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPhysicsCOMX", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetPhysicsCOMX(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPhysicsCOMY", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetPhysicsCOMY(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetGroup", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetGroup(IntPtr pSprite, int group, int shapeID = -1);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetCategoryBits", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetCategoryBits(IntPtr pSprite, UInt32 categories, int shapeID = -1);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetCategoryBit", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetCategoryBit(IntPtr pSprite, UInt32 category, int flag, int shapeID = -1);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetCollideBits", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetCollideBits(IntPtr pSprite, UInt32 mask, int shapeID = -1);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetCollideBit", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetCollideBit(IntPtr pSprite, UInt32 category, int flag, int shapeID = -1);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::PrepareToClearPhysicsContacts", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_PrepareToClearPhysicsContacts(IntPtr pSprite);

    /// <summary>
    /// Receives the mode after SetPhysicsOn has subtracted one from the enum value.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsOn", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsOn(IntPtr pSprite, int mode);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsOff", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsOff(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsDelete", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsDelete(IntPtr pSprite);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsFriction", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsFriction(IntPtr pSprite, float friction, int shapeID = -1);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsRestitution", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsRestitution(IntPtr pSprite, float restitution, int shapeID = -1);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsDensity", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsDensity(IntPtr pSprite, float density, int shapeID = -1);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsCanRotate", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsCanRotate(IntPtr pSprite, bool rotate);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsVelocity", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsVelocity(IntPtr pSprite, float vx, float vy);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsAngularVelocity", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsAngularVelocity(IntPtr pSprite, float va);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsDamping", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsDamping(IntPtr pSprite, float damp);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsAngularDamping", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsAngularDamping(IntPtr pSprite, float damp);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsIsBullet", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsIsBullet(IntPtr pSprite, bool bullet);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsMass", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsMass(IntPtr pSprite, float mass);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsIsSensor", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsIsSensor(IntPtr pSprite, bool sensor, int shapeID = -1);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPhysicsVelocityX", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetPhysicsVelocityX(IntPtr pSprite);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPhysicsVelocityY", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetPhysicsVelocityY(IntPtr pSprite);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetPhysicsAngularVelocity", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetPhysicsAngularVelocity(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsForce", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsForce(IntPtr pSprite, float x, float y, float vx, float vy);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsTorque", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsTorque(IntPtr pSprite, float a);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsLinearImpulse", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsLinearImpulse(IntPtr pSprite, float x, float y, float vx, float vy);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::SetPhysicsAngularImpulse", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_SetPhysicsAngularImpulse(IntPtr pSprite, float a);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetFirstContact", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetFirstContact(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetNextContact", CallingConvention = CallingConvention.Cdecl)]
    extern static int Sprite_GetNextContact(IntPtr pSprite);
    
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetContactWorldX", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetContactWorldX(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetContactWorldY", CallingConvention = CallingConvention.Cdecl)]
    extern static float Sprite_GetContactWorldY(IntPtr pSprite);

    /// <summary>
    /// The returned pointer goes to the adopting constructor, which suppresses finalization.
    /// </summary>
    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::GetContactSprite2", CallingConvention = CallingConvention.Cdecl)]
    extern static IntPtr Sprite_GetContactSprite2(IntPtr pSprite);

    [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CSprite::UpdatePhysics", CallingConvention = CallingConvention.Cdecl)]
    extern static void Sprite_UpdatePhysics(IntPtr pSprite);

    #endregion
}
