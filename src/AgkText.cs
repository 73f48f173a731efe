/*
 * Wraps a single native text object behind a managed class, using platform-invoke calls into a
 * native library. A constructor asks the library for a handle and stores it in Text. Every other
 * member passes that handle as the first argument of its native call, and the finalizer hands it
 * back through the release entry point. Most features appear twice, as a Get/Set method and as a
 * property, and both reach the same entry point. Eight properties (Label, Alignment, MaxWidth,
 * Bold, OverrideScissor, Fixed, FontImage, ExtendedFontImage) keep the last assigned value in a
 * private field and return that field; the remaining properties query the native object on every
 * read.
 */
using System;
using System.Runtime.InteropServices;
using static Evvedex.Globals;

namespace Evvedex
{
    /// <summary>
    /// Owns one native text handle for the lifetime of the managed object. No managed state reaches
    /// the library except through the extern calls declared below, and all of them take the handle
    /// first. The imports share one library, the Cdecl convention and an explicit entry-point name,
    /// so renaming a managed method does not change which native routine is bound.
    /// </summary>
    public class AgkText
    {
        /// <summary>
        /// Length is passed through unchanged. The int-only constructor forwards its argument here,
        /// and the string constructor always passes 0 and then supplies the text separately.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::Create", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr Text_Create(int Length);

        /// <summary>
        /// Called only from the finalizer, after which the handle in Text must not be passed to any
        /// other entry point.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::Release", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_Release(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetCreated0", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 Text_GetCreated0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::ImageDeleting0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_ImageDeleting0(IntPtr pText, IntPtr pImage);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::ChangedAspect0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_ChangedAspect0(IntPtr pText);

        /// <summary>
        /// The managed string is marshalled by the default platform-invoke rules for string
        /// parameters, which pass a null-terminated ANSI copy. Characters outside the current code
        /// page do not survive the trip unchanged.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetString0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetString0(IntPtr pText, string szString);

        /// <summary>
        /// Sets both coordinates in one call, whereas SetX0 and SetY0 each set one; the Position
        /// setter uses this entry point.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetPosition0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetPosition0(IntPtr pText, float fX, float fY);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::ReAlignSprites0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_ReAlignSprites0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::ShiftPosition0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_ShiftPosition0(IntPtr pText, float fDiffX, float fDiffY);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetX0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetX0(IntPtr pText, float fX);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetY0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetY0(IntPtr pText, float fY);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetAngle0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetAngle0(IntPtr pText, float fA);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetAngleRad0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetAngleRad0(IntPtr pText, float fA);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetSize0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetSize0(IntPtr pText, float fSize);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetSpacing0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetSpacing0(IntPtr pText, float fSpacing);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetLineSpacing0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetLineSpacing0(IntPtr pText, float fSpacing);

        /// <summary>
        /// Takes a plain int, so both SetAlignment overloads and the Alignment property cast their
        /// enum argument to int before calling.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetAlignment0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetAlignment0(IntPtr pText, int iMode);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetDepth0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetDepth0(IntPtr pText, int iDepth);

        /// <summary>
        /// C# bool parameters and returns in these imports use default marshalling, which passes a
        /// four-byte Win32 BOOL rather than a one-byte value.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetVisible0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetVisible0(IntPtr pText, bool bVisible);

        /// <summary>
        /// Four separate channel values. SetColor in the class supplies 255 for alpha when the
        /// caller omits it.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetColor0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetColor0(IntPtr pText, UInt32 iRed, UInt32 iGreen, UInt32 iBlue, UInt32 iAlpha);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetRed0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetRed0(IntPtr pText, UInt32 iRed);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetGreen0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetGreen0(IntPtr pText, UInt32 iGreen);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetBlue0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetBlue0(IntPtr pText, UInt32 iBlue);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetAlpha0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetAlpha0(IntPtr pText, UInt32 iAlpha);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetTransparency0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetTransparency0(IntPtr pText, int iMode);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetMaxWidth0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetMaxWidth0(IntPtr pText, float width);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetBold0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetBold0(IntPtr pText, bool bold);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetOverrideScissor0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetOverrideScissor0(IntPtr pText, bool mode);

        /// <summary>
        /// Per-character entry points take an unsigned index into the text and do no bounds check
        /// on the managed side; whatever the library does with an index at or past Length is
        /// decided natively.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetCharPosition0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetCharPosition0(IntPtr pText, UInt32 iIndex, float x, float y);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetCharX0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetCharX0(IntPtr pText, UInt32 iIndex, float x);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetCharY0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetCharY0(IntPtr pText, UInt32 iIndex, float y);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetCharAngle0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetCharAngle0(IntPtr pText, UInt32 iIndex, float angle);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetCharAngleRad0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetCharAngleRad0(IntPtr pText, UInt32 iIndex, float angle);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetCharColor0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetCharColor0(IntPtr pText, UInt32 iIndex, UInt32 red, UInt32 green, UInt32 blue, UInt32 alpha);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetCharRed0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetCharRed0(IntPtr pText, UInt32 iIndex, UInt32 iRed);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetCharGreen0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetCharGreen0(IntPtr pText, UInt32 iIndex, UInt32 iGreen);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetCharBlue0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetCharBlue0(IntPtr pText, UInt32 iIndex, UInt32 iBlue);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetCharAlpha0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetCharAlpha0(IntPtr pText, UInt32 iIndex, UInt32 iAlpha);

        /// <summary>
        /// Unlike SetBold0, which takes a bool, the per-character bold flag is declared as a
        /// UInt32, and SetCharBold passes the caller's number through unchanged.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetCharBold0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetCharBold0(IntPtr pText, UInt32 index, UInt32 bold);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetCharX0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetCharX0(IntPtr pText, UInt32 iIndex);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetCharY0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetCharY0(IntPtr pText, UInt32 iIndex);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetCharWidth0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetCharWidth0(IntPtr pText, UInt32 iIndex);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetCharAngle0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetCharAngle0(IntPtr pText, UInt32 iIndex);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetCharAngleRad0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetCharAngleRad0(IntPtr pText, UInt32 iIndex);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetCharRed0", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 Text_GetCharRed0(IntPtr pText, UInt32 iIndex);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetCharGreen0", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 Text_GetCharGreen0(IntPtr pText, UInt32 iIndex);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetCharBlue0", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 Text_GetCharBlue0(IntPtr pText, UInt32 iIndex);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetCharAlpha0", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 Text_GetCharAlpha0(IntPtr pText, UInt32 iIndex);

        /// <summary>
        /// Returns the native result for the given point; the managed wrapper adds no coordinate
        /// conversion.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetHitTest0", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Text_GetHitTest0(IntPtr pText, float x, float y);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::FixToScreen0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_FixToScreen0(IntPtr pText, bool mode);

        /// <summary>
        /// Receives the raw image handle taken from AgkImage.Image, not the managed wrapper, so the
        /// managed image object is not kept alive by the native side.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetFontImage0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetFontImage0(IntPtr pText, IntPtr pImage);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetExtendedFontImage0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetExtendedFontImage0(IntPtr pText, IntPtr pImage);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::Refresh0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_Refresh0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetX0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetX0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetY0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetY0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetZ0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetZ0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetAngle0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetAngle0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetAngleRad0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetAngleRad0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetLength0", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 Text_GetLength0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetRed0", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 Text_GetRed0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetGreen0", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 Text_GetGreen0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetBlue0", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 Text_GetBlue0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetAlpha0", CallingConvention = CallingConvention.Cdecl)]
        static extern UInt32 Text_GetAlpha0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetTransparency0", CallingConvention = CallingConvention.Cdecl)]
        static extern int Text_GetTransparency0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetTotalWidth0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetTotalWidth0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetTotalHeight0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetTotalHeight0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetVisible0", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Text_GetVisible0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetDepth0", CallingConvention = CallingConvention.Cdecl)]
        static extern int Text_GetDepth0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetSize0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetSize0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetSpacing0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetSpacing0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetLineSpacing0", CallingConvention = CallingConvention.Cdecl)]
        static extern float Text_GetLineSpacing0(IntPtr pText);

        /// <summary>
        /// Bound to a different entry point from GetDepthChanged0 below; the class exposes both
        /// without relating them.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::CheckDepthChanged0", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Text_CheckDepthChanged0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetDepthChanged0", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Text_GetDepthChanged0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetTextureChanged0", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Text_GetTextureChanged0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::GetTransparencyChanged0", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Text_GetTransparencyChanged0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::IsManaged0", CallingConvention = CallingConvention.Cdecl)]
        static extern bool Text_IsManaged0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::SetScissor0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_SetScissor0(IntPtr pText, float x, float y, float x2, float y2);

        /// <summary>
        /// Draw0 and Update0 are forwarded as is; the class never calls them itself, so drawing and
        /// time-stepping happen only when outside code calls Draw and Update.
        /// </summary>
        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::Draw0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_Draw0(IntPtr pText);

        [DllImport("3DStestter.dat", EntryPoint = "3DStestter::CText::Update0", CallingConvention = CallingConvention.Cdecl)]
        static extern void Text_Update0(IntPtr pText, float time);

        /// <summary>
        /// The cached field behind Label. It is written only by the Label setter, so SetString
        /// changes the native text without changing what Label returns.
        /// </summary>
        string label;

        /// <summary>
        /// Cache for the Alignment property. It starts at the enum's default value and does not
        /// follow calls to either SetAlignment overload.
        /// </summary>
        EAlignment alignment;

        /// <summary>
        /// Cache for MaxWidth. It starts at 0 and changes only through the property setter, not
        /// through SetMaxWidth.
        /// </summary>
        float max_width;

        /// <summary>
        /// Cache for Bold. The string constructor sets it through the property, and SetBold leaves
        /// it untouched.
        /// </summary>
        bool bold;

        bool override_scissor;

        /// <summary>
        /// Cache for Fixed, changed only through that property; FixToScreen bypasses it.
        /// </summary>
        bool is_fixed;

        /// <summary>
        /// Caches for FontImage and ExtendedFontImage. Holding the managed AgkImage here keeps it
        /// reachable for as long as this text object is, which the Set*FontImage methods do not do.
        /// </summary>
        AgkImage font_image;

        AgkImage extended_font_image;

        /// <summary>
        /// Assigned once in each constructor and never changed, so the same native handle is used
        /// from construction until the finalizer releases it.
        /// </summary>
        public IntPtr Text { get; }

        /// <summary>
        /// Creates the native object with length 0, then applies text, size and bold through the
        /// property setters. Text must be assigned first because each setter passes it to the
        /// library. Example: new AgkText("Hi") sends "Hi" as the string, 12 as the size and false
        /// as bold, and leaves the label and bold caches holding "Hi" and false.
        /// </summary>
        public AgkText(string szText, float fSize = 12, bool bBold = false) { Text = Text_Create(0); Label = szText; Size = fSize; Bold = bBold; }

        /// <summary>
        /// With no arguments, overload resolution picks this constructor, because the string
        /// constructor needs its first argument. Assigning Label here sends an empty string to the
        /// library and leaves the label cache non-null.
        /// </summary>
        public AgkText(int Length = 0) { Text = Text_Create(Length); Label = ""; }

        /// <summary>
        /// The native object is released only when the garbage collector finalizes this wrapper, so
        /// its lifetime follows managed reachability rather than any explicit call.
        /// </summary>
        ~AgkText() { Text_Release(Text); }

        public UInt32 GetCreated() { return Text_GetCreated0(Text); }

        /// <summary>
        /// Reads the same entry point as GetCreated, so the two always agree.
        /// </summary>
        public UInt32 Created => Text_GetCreated0(Text);

        /// <summary>
        /// Reads pImage.Image before the call, so a null image raises NullReferenceException and
        /// the native routine is not reached.
        /// </summary>
        public void ImageDeleting(AgkImage pImage) { Text_ImageDeleting0(Text, pImage.Image); }

        public void ChangedAspect() { Text_ChangedAspect0(Text); }

        /// <summary>
        /// Sends the string straight to the library and leaves the label cache as it was, so Label
        /// may afterwards report older text than is displayed.
        /// </summary>
        public void SetString(string szString) { Text_SetString0(Text, szString); }

        /// <summary>
        /// The setter first stores value in the cache, then passes the same reference to the
        /// library. The getter never queries native text, so it reflects only assignments made
        /// through this property or the constructors.
        /// </summary>
        public string Label { get => label; set => Text_SetString0(Text, label = value); }

        public void SetPosition(float fX, float fY) { Text_SetPosition0(Text, fX, fY); }

        public void ReAlignSprites() { Text_ReAlignSprites0(Text); }

        public void ShiftPosition(float fDiffX, float fDiffY) { Text_ShiftPosition0(Text, fDiffX, fDiffY); }

        public void SetX(float fX) { Text_SetX0(Text, fX); }

        public void SetY(float fY) { Text_SetY0(Text, fY); }

        public void SetAngle(float fA) { Text_SetAngle0(Text, fA); }

        public void SetAngleRad(float fA) { Text_SetAngleRad0(Text, fA); }

        public void SetSize(float fSize) { Text_SetSize0(Text, fSize); }

        public void SetSpacing(float fSpacing) { Text_SetSpacing0(Text, fSpacing); }

        public void SetLineSpacing(float fSpacing) { Text_SetLineSpacing0(Text, fSpacing); }

        public void SetAlignment(int iMode) { Text_SetAlignment0(Text, iMode); }

        /// <summary>
        /// Equivalent to the int overload after casting the enum to its underlying int value.
        /// </summary>
        public void SetAlignment(EAlignment iMode) { Text_SetAlignment0(Text, (int)iMode); }

        /// <summary>
        /// The assignment expression stores the enum in the cache and yields it for the cast. The
        /// getter returns the cached enum, not a value read back from the library.
        /// </summary>
        public EAlignment Alignment { get => alignment; set => Text_SetAlignment0(Text, (int)(alignment = value)); }

        public void SetDepth(int iDepth) { Text_SetDepth0(Text, iDepth); }

        public void SetVisible(bool bVisible) { Text_SetVisible0(Text, bVisible); }

        /// <summary>
        /// The alpha argument defaults to 255 when omitted; the other three channels are required.
        /// </summary>
        public void SetColor(UInt32 iRed, UInt32 iGreen, UInt32 iBlue, UInt32 iAlpha = 255) { Text_SetColor0(Text, iRed, iGreen, iBlue, iAlpha); }

        public void SetRed(UInt32 iRed) { Text_SetRed0(Text, iRed); }

        public void SetGreen(UInt32 iGreen) { Text_SetGreen0(Text, iGreen); }

        public void SetBlue(UInt32 iBlue) { Text_SetBlue0(Text, iBlue); }

        public void SetAlpha(UInt32 iAlpha) { Text_SetAlpha0(Text, iAlpha); }

        public void SetTransparency(int iMode) { Text_SetTransparency0(Text, iMode); }

        public void SetTransparency(ETransparencyMode iMode) { Text_SetTransparency0(Text, (int)iMode); }

        public void SetMaxWidth(float width) { Text_SetMaxWidth0(Text, width); }

        /// <summary>
        /// Stores the width in the cache and sends the same number. MaxWidth reads 0 until this
        /// setter is used, whatever SetMaxWidth was given.
        /// </summary>
        public float MaxWidth { get => max_width; set => Text_SetMaxWidth0(Text, max_width = value); }

        public void SetBold(bool bold) { Text_SetBold0(Text, bold); }

        /// <summary>
        /// The cache write and the native call happen in one expression, so both receive the same
        /// value. SetBold(true) followed by reading Bold still returns the previously cached value.
        /// </summary>
        public bool Bold { get => bold; set => Text_SetBold0(Text, bold = value); }

        public void SetOverrideScissor(bool mode) { Text_SetOverrideScissor0(Text, mode); }

        /// <summary>
        /// This uses the field override_scissor, which is written only here. SetOverrideScissor
        /// leaves it unchanged.
        /// </summary>
        public bool OverrideScissor { get => override_scissor; set => Text_SetOverrideScissor0(Text, override_scissor = value); }

        public void SetCharPosition(UInt32 iIndex, float x, float y) { Text_SetCharPosition0(Text, iIndex, x, y); }

        public void SetCharX(UInt32 iIndex, float x) { Text_SetCharX0(Text, iIndex, x); }

        public void SetCharY(UInt32 iIndex, float y) { Text_SetCharY0(Text, iIndex, y); }

        public void SetCharAngle(UInt32 iIndex, float angle) { Text_SetCharAngle0(Text, iIndex, angle); }

        public void SetCharAngleRad(UInt32 iIndex, float angle) { Text_SetCharAngleRad0(Text, iIndex, angle); }

        public void SetCharColor(UInt32 iIndex, UInt32 red, UInt32 green, UInt32 blue, UInt32 alpha) { Text_SetCharColor0(Text, iIndex, red, green, blue, alpha); }

        public void SetCharRed(UInt32 iIndex, UInt32 iRed) { Text_SetCharRed0(Text, iIndex, iRed); }

        public void SetCharGreen(UInt32 iIndex, UInt32 iGreen) { Text_SetCharGreen0(Text, iIndex, iGreen); }

        public void SetCharBlue(UInt32 iIndex, UInt32 iBlue) { Text_SetCharBlue0(Text, iIndex, iBlue); }

        public void SetCharAlpha(UInt32 iIndex, UInt32 iAlpha) { Text_SetCharAlpha0(Text, iIndex, iAlpha); }

        /// <summary>
        /// Passes the numeric bold flag through unchanged, without converting it to bool.
        /// </summary>
        public void SetCharBold(UInt32 index, UInt32 bold) { Text_SetCharBold0(Text, index, bold); }

        public float GetCharX(UInt32 iIndex) { return Text_GetCharX0(Text, iIndex); }

        public float GetCharY(UInt32 iIndex) { return Text_GetCharY0(Text, iIndex); }

        public float GetCharWidth(UInt32 iIndex) { return Text_GetCharWidth0(Text, iIndex); }

        public float GetCharAngle(UInt32 iIndex) { return Text_GetCharAngle0(Text, iIndex); }

        public float GetCharAngleRad(UInt32 iIndex) { return Text_GetCharAngleRad0(Text, iIndex); }

        public UInt32 GetCharRed(UInt32 iIndex) { return Text_GetCharRed0(Text, iIndex); }

        public UInt32 GetCharGreen(UInt32 iIndex) { return Text_GetCharGreen0(Text, iIndex); }

        public UInt32 GetCharBlue(UInt32 iIndex) { return Text_GetCharBlue0(Text, iIndex); }

        public UInt32 GetCharAlpha(UInt32 iIndex) { return Text_GetCharAlpha0(Text, iIndex); }

        public bool GetHitTest(float x, float y) { return Text_GetHitTest0(Text, x, y); }

        public void FixToScreen(bool mode) { Text_FixToScreen0(Text, mode); }

        /// <summary>
        /// Same caching rule as Bold: only assignments through this property update is_fixed, and
        /// FixToScreen changes the native state alone.
        /// </summary>
        public bool Fixed { get => is_fixed; set => Text_FixToScreen0(Text, is_fixed = value); }

        public void SetFontImage(AgkImage pImage) { Text_SetFontImage0(Text, pImage.Image); }

        /// <summary>
        /// The field is assigned before .Image is read, so assigning null stores null in the cache
        /// and then throws NullReferenceException before any native call.
        /// </summary>
        public AgkImage FontImage { get => font_image; set => Text_SetFontImage0(Text, (font_image = value).Image); }

        public void SetExtendedFontImage(AgkImage pImage) { Text_SetExtendedFontImage0(Text, pImage.Image); }

        /// <summary>
        /// Follows the same order as FontImage: cache first, then the handle dereference, then the
        /// native call, with the same outcome for null.
        /// </summary>
        public AgkImage ExtendedFontImage { get => extended_font_image; set => Text_SetExtendedFontImage0(Text, (extended_font_image = value).Image); }

        public void Refresh() { Text_Refresh0(Text); }

        public float GetX() { return Text_GetX0(Text); }

        /// <summary>
        /// Both accessors go to the library each time, so X reflects changes made by SetX,
        /// SetPosition or ShiftPosition as well.
        /// </summary>
        public float X { get => Text_GetX0(Text); set => Text_SetX0(Text, value); }

        public float GetY() { return Text_GetY0(Text); }

        public float Y { get => Text_GetY0(Text); set => Text_SetY0(Text, value); }

        /// <summary>
        /// The getter makes two separate native calls, one for each coordinate. The setter makes a
        /// single SetPosition0 call with both components of the vector.
        /// </summary>
        public AGKVector2 Position { get => new AGKVector2(GetX(), GetY()); set => Text_SetPosition0(Text, value.X, value.Y); }

        public float GetZ() { return Text_GetZ0(Text); }

        /// <summary>
        /// Read-only: the class exposes a native Z query but no entry point to set it.
        /// </summary>
        public float Z => Text_GetZ0(Text);

        public float GetAngle() { return Text_GetAngle0(Text); }

        public float Angle { get => Text_GetAngle0(Text); set => Text_SetAngle0(Text, value); }

        public float GetAngleRad() { return Text_GetAngleRad0(Text); }

        public float AngleRad { get => Text_GetAngleRad0(Text); set => Text_SetAngleRad0(Text, value); }

        public UInt32 GetLength() { return Text_GetLength0(Text); }

        /// <summary>
        /// Comes from the native object, not from the cached label, so it follows SetString as well
        /// as Label.
        /// </summary>
        public UInt32 Length => Text_GetLength0(Text);

        public UInt32 GetRed() { return Text_GetRed0(Text); }

        public UInt32 Red { get => Text_GetRed0(Text); set => Text_SetRed0(Text, value); }

        public UInt32 GetGreen() { return Text_GetGreen0(Text); }

        public UInt32 Green { get => Text_GetGreen0(Text); set => Text_SetGreen0(Text, value); }

        public UInt32 GetBlue() { return Text_GetBlue0(Text); }

        public UInt32 Blue { get => Text_GetBlue0(Text); set => Text_SetBlue0(Text, value); }

        public UInt32 GetAlpha() { return Text_GetAlpha0(Text); }

        public UInt32 Alpha { get => Text_GetAlpha0(Text); set => Text_SetAlpha0(Text, value); }

        public int GetTransparency() { return Text_GetTransparency0(Text); }

        /// <summary>
        /// Casts the native int to ETransparencyMode without range checking; a value with no named
        /// member still produces an enum holding that number.
        /// </summary>
        public ETransparencyMode GetTransparencyEnum() { return (ETransparencyMode)Text_GetTransparency0(Text); }

        /// <summary>
        /// Private, so outside code uses SetTransparency or GetTransparencyEnum. It reads and
        /// writes the native value with the same casts those methods use.
        /// </summary>
        private ETransparencyMode Transparency { get => (ETransparencyMode)Text_GetTransparency0(Text); set => Text_SetTransparency0(Text, (int)value); }

        public float GetTotalWidth() { return Text_GetTotalWidth0(Text); }

        public float TotalWidth => Text_GetTotalWidth0(Text);

        public float GetTotalHeight() { return Text_GetTotalHeight0(Text); }

        public float TotalHeight => Text_GetTotalHeight0(Text);

        public bool GetVisible() { return Text_GetVisible0(Text); }

        public bool Visible { get => Text_GetVisible0(Text); set => Text_SetVisible0(Text, value); }

        public int GetDepth() { return Text_GetDepth0(Text); }

        public int Depth { get => Text_GetDepth0(Text); set => Text_SetDepth0(Text, value); }

        public float GetSize() { return Text_GetSize0(Text); }

        /// <summary>
        /// Not cached: the string constructor writes the size through this setter, and later reads
        /// always come from the library.
        /// </summary>
        public float Size { get => Text_GetSize0(Text); set => Text_SetSize0(Text, value); }

        public float GetSpacing() { return Text_GetSpacing0(Text); }

        public float Spacing { get => Text_GetSpacing0(Text); set => Text_SetSpacing0(Text, value); }

        public float GetLineSpacing() { return Text_GetLineSpacing0(Text); }

        public float LineSpacing { get => Text_GetLineSpacing0(Text); set => Text_SetLineSpacing0(Text, value); }

        /// <summary>
        /// Returns the native result directly; the class neither combines it with DepthChanged nor
        /// calls it itself.
        /// </summary>
        public bool CheckDepthChanged() { return Text_CheckDepthChanged0(Text); }

        public bool GetDepthChanged() { return Text_GetDepthChanged0(Text); }

        public bool DepthChanged => Text_GetDepthChanged0(Text);

        public bool GetTextureChanged() { return Text_GetTextureChanged0(Text); }

        public bool TextureChanged => Text_GetTextureChanged0(Text);

        public bool GetTransparencyChanged() { return Text_GetTransparencyChanged0(Text); }

        public bool TransparencyChanged => Text_GetTransparencyChanged0(Text);

        public bool IsManaged() { return Text_IsManaged0(Text); }

        public bool Managed => Text_IsManaged0(Text);

        public void SetScissor(float x, float y, float x2, float y2) { Text_SetScissor0(Text, x, y, x2, y2); }

        /// <summary>
        /// Forwards to the native draw routine with no managed state involved, so what appears on
        /// screen depends only on what was last sent to the library.
        /// </summary>
        public void Draw() { Text_Draw0(Text); }

        /// <summary>
        /// The time argument is forwarded unchanged; its unit and meaning are whatever the native
        /// update routine expects.
        /// </summary>
        public void Update(float time) { Text_Update0(Text, time); }
    }
}
