/*
 * Wraps a native image object held in an IntPtr and exposes its operations to managed code through
 * platform-invoke imports from the 3DStestter.dat library. Each instance method passes the stored
 * pointer as the first argument to a private extern, so the wrapper's calls all act on one native
 * image, while a few static externs are public and need no instance. Constructors either create a
 * new native image, which the finalizer later releases, or wrap an existing pointer and suppress
 * finalization. Managed arrays are copied into temporary unmanaged buffers that are freed as soon
 * as the native call returns. Filter and wrap settings set through their properties are also
 * cached in fields.
 */
using System;
using System.Runtime.InteropServices;

namespace Evvedex
{
	public class AgkImage
	{
		// Private instance variable
		IntPtr ptrImage;

		/// <summary>
		/// Every import names the same library and uses the Cdecl convention. With no CharSet
		/// given, String arguments are marshalled as ANSI char pointers, and bool results are read
		/// as 4-byte Win32 BOOL values by default.
		/// </summary>
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::CreateImageFromFile")]
		private static extern IntPtr Image_CreateImageFromFile(String szFile);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::ReleaseImage")]
		private static extern void Image_ReleaseImage(IntPtr ImgPtr);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::CreateImage")]
		private static extern IntPtr Image_CreateImage();
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::BindTexture")]
		public static extern void BindTexture(UInt32 iTex, UInt32 stage = 0);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::ReloadAllImages")]
		public static extern void ReloadAllImages();
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::SaveAllImages")]
		public static extern void SaveAllImages();
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetSupportsNPOT")]
		public static extern int GetSupportsNPOT();
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetMaxTextureSize")]
		public static extern int GetMaxTextureSize();
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::AddChild")]
		private static extern void Image_AddChild(IntPtr pImage, IntPtr pChild);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::RemoveChild")]
		private static extern void Image_RemoveChild(IntPtr pImage, IntPtr pChild);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::AddSprite")]
		private static extern void Image_AddSprite(IntPtr pImage, IntPtr pSprite);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::RemoveSprite")]
		private static extern void Image_RemoveSprite(IntPtr pImage, IntPtr pSprite);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::OverrideTexture")]
		private static extern void Image_OverrideTexture(IntPtr pImage, UInt32 texID, Int32 width, Int32 height);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::LoadFromData")]
		private static extern void Image_LoadFromData(IntPtr pImage, Int32 width, Int32 height, IntPtr bits, Int32 format = 0);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::LoadSubRegionFromData")]
		private static extern void Image_LoadSubRegionFromData(IntPtr pImage, Int32 x, Int32 y, Int32 width, Int32 height, IntPtr bits, Int32 format = 0);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetRawData")]
		private static extern Int32 Image_GetRawData(IntPtr pImage, ref IntPtr pData);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetRawDataFull")]
		private static extern Int32 Image_GetRawDataFull(IntPtr pImage, ref IntPtr pData);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::SaveSubImages")]
		private static extern void Image_SaveSubImages(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::Bind")]
		private static extern void Image_Bind(IntPtr pImage, UInt32 stage = 0);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::UnBind")]
		private static extern void Image_UnBind(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::CreateFromScreen")]
		private static extern void Image_CreateFromScreen(IntPtr pImage, Int32 x, Int32 y, Int32 width, Int32 height);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::CopyFrom")]
		private static extern void Image_CopyFrom(IntPtr pImage, IntPtr pFromImage, Int32 srcX, Int32 srcY, Int32 width, Int32 height);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::ChooseFromSystem")]
		private static extern bool Image_ChooseFromSystem(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::CaptureFromCamera")]
		private static extern bool Image_CaptureFromCamera(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::DecodeQR")]
		private static extern Int32 Image_DecodeQR(IntPtr pImage, out String code);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::EncodeQR")]
		private static extern bool Image_EncodeQR(IntPtr pImage, String text, Int32 errormode);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::Print")]
		private static extern void Image_Print(IntPtr pImage, float size);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GenerateMipmaps")]
		private static extern void Image_GenerateMipmaps(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::CreateColorImage")]
		private static extern void Image_CreateColorImage(IntPtr pImage, UInt32 red, UInt32 green, UInt32 blue, UInt32 alpha);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::CreateBlankImage")]
		private static extern void Image_CreateBlankImage(IntPtr pImage, UInt32 width, UInt32 height, UInt32 format, UInt32 mipmap);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetCreated")]
		private static extern UInt32 Image_GetCreated(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetID")]
		private static extern UInt32 Image_GetID(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetU1")]
		private static extern float Image_GetU1(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetV1")]
		private static extern float Image_GetV1(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetU2")]
		private static extern float Image_GetU2(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetV2")]
		private static extern float Image_GetV2(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetWidth")]
		private static extern Int32 Image_GetWidth(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetHeight")]
		private static extern Int32 Image_GetHeight(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetPath")]
		private static extern IntPtr Image_GetPath(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::HasParent")]
		private static extern bool Image_HasParent(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::HasUVBounds")]
		private static extern bool Image_HasUVBounds(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::IsAtlas")]
		private static extern bool Image_IsAtlas(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::IsResized")]
		private static extern bool Image_IsResized(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetScaledAmount")]
		private static extern float Image_GetScaledAmount(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::IsTransparent")]
		private static extern bool Image_IsTransparent(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::IsDeleting")]
		private static extern bool Image_IsDeleting(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetParent")]
		private static extern IntPtr Image_GetParent(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetTextureID")]
		private static extern UInt32 Image_GetTextureID(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetTotalWidth")]
		private static extern Int32 Image_GetTotalWidth(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetTotalHeight")]
		private static extern Int32 Image_GetTotalHeight(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetTotalWidth2")]
		private static extern Int32 Image_GetTotalWidth2(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetTotalHeight2")]
		private static extern Int32 Image_GetTotalHeight2(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::Load")]
		private static extern bool Image_Load(IntPtr pImage, String szFile, bool bBlackToAlpha = false);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::LoadPNGFromMemory")]
		private static extern bool Image_LoadPNGFromMemory(IntPtr pImage, IntPtr pInData, IntPtr pSubImageData, UInt32 iNumSubImages, bool bBlackToAlpha = false);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::LoadSubImage")]
		private static extern bool Image_LoadSubImage(IntPtr pImage, IntPtr pParent, String szSubFile, bool bSilent = false);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::ManualSubImage")]
		private static extern void Image_ManualSubImage(IntPtr pImage, IntPtr pParent, Int32 x, Int32 y, Int32 width, Int32 height);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::OverrideSubImage")]
		private static extern void Image_OverrideSubImage(IntPtr pImage, IntPtr pParent, Int32 width, Int32 height, float u1, float v1, float u2, float v2);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::PreCache")]
		public static extern void PreCache(String szFile, float scaleX, float scaleY);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetCachingFinished")]
		public static extern Int32 GetCachingFinished();
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::LoadResized")]
		private static extern bool Image_LoadResized(IntPtr pImage, String szFile, float scaleX, float scaleY, Int32 cache);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::Resize")]
		private static extern void Image_Resize(IntPtr pImage, Int32 width, Int32 height);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::CheckAndBuildAlphaPixels")]
		private static extern void Image_CheckAndBuildAlphaPixels(IntPtr pImage);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::CreateAlphaPixels")]
		private static extern void Image_CreateAlphaPixels(IntPtr pImage, Int32 size);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::SetAlphaPixel")]
		private static extern void Image_SetAlphaPixel(IntPtr pImage, Int32 index, Int32 value);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetAlphaPixel")]
		private static extern Int32 Image_GetAlphaPixel(IntPtr pImage, Int32 x, Int32 y);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::GetAlphaPixelUV")]
		private static extern Int32 Image_GetAlphaPixelUV(IntPtr pImage, float u, float v);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::SetMagFilter")]
		private static extern void Image_SetMagFilter(IntPtr pImage, UInt32 mode);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::SetMinFilter")]
		private static extern void Image_SetMinFilter(IntPtr pImage, UInt32 mode);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::SetWrapU")]
		private static extern void Image_SetWrapU(IntPtr pImage, UInt32 mode);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::SetWrapV")]
		private static extern void Image_SetWrapV(IntPtr pImage, UInt32 mode);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::Save")]
		private static extern void Image_Save(IntPtr pImage, String filename);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::SetMask")]
		private static extern void Image_SetMask(IntPtr pImage, IntPtr pSrcImage, Int32 dst, Int32 src, Int32 dstx, Int32 dsty);
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::CImage::SetTransparentColor")]
		private static extern void Image_SetTransparentColor(IntPtr pImage, Int32 red, Int32 green, Int32 blue);

		/// <summary>
		/// Gives other wrappers the raw pointer. AddChild, SetMask, LoadSubImage and the other
		/// methods taking an AgkImage read it from their argument.
		/// </summary>
		public IntPtr Image
		{
			get { return ptrImage; }
		}

		/// <summary>
		/// The wrapper takes the pointer as given, with no null check. It does not release it: the
		/// image stays with whoever made it.
		/// </summary>
		public AgkImage(IntPtr pImage)
		{
			ptrImage = pImage;
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The pointer is looked up through Agk by ID. The resulting wrapper does not release it.
		/// </summary>
		public AgkImage(UInt32 ImageId)
		{
			ptrImage = Agk.GetImagePtr(ImageId);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Creates the native image directly from the file, and leaves finalization enabled so the
		/// finalizer releases it.
		/// </summary>
		public AgkImage(String File)
		{
			ptrImage = Image_CreateImageFromFile(File);
		}

		/// <summary>
		/// Creates an empty native image. Methods such as Load, CreateBlankImage or LoadFromData
		/// are expected to fill it afterwards.
		/// </summary>
		public AgkImage()
		{
			ptrImage = Image_CreateImage();
		}

		/// <summary>
		/// Each byte widens to UInt32, so the native call always receives components in the range 0
		/// to 255.
		/// </summary>
		public AgkImage(Byte Red, Byte Green, Byte Blue, Byte Alpha)
		{
			ptrImage = Image_CreateImage();
			Image_CreateColorImage(ptrImage, Red, Green, Blue, Alpha);
		}

		/// <summary>
		/// The flags are passed as numbers: Depth true becomes format 1, and Mipmap false becomes
		/// 0. For example, (256, 128, true, false) calls CreateBlankImage(256, 128, 1, 0).
		/// </summary>
		public AgkImage(UInt32 Width, UInt32 Height, Boolean Depth = false, Boolean Mipmap = true)
		{
			ptrImage = Image_CreateImage();
			Image_CreateBlankImage(ptrImage, Width, Height, (UInt32)(Depth ? 1 : 0), (UInt32)(Mipmap ? 1 : 0));
		}

		/// <summary>
		/// Goes through the public LoadFromData, so the pixel array is copied into unmanaged memory
		/// first. Depth selects format 1 or 0 in the same way as the blank-image constructor.
		/// </summary>
		public AgkImage(UInt32 Width, UInt32 Height, Int32[] bits, Boolean Depth = false)
		{
			ptrImage = Image_CreateImage();
			LoadFromData((Int32)Width, (Int32)Height, bits, Depth ? 1 : 0);
		}

		/// <summary>
		/// A wrapper whose constructor made the native image releases it when finalized. Wrappers
		/// built from an existing pointer or an image ID, such as those GetParent and Parent give,
		/// release nothing.
		/// </summary>
		~AgkImage()
		{
			// Runs on the garbage collector's finalizer thread, so the native release happens at a
			// time the collector picks, not when the last reference is dropped.
			Image_ReleaseImage(ptrImage);
		}

		public static Int32 MaxTextureSize
		{
			// Queried from the native side on every read, with no caching.
			get { return GetMaxTextureSize(); }
		}

		public void AddChild(AgkImage Child)
		{
			// Passes the child's raw pointer. A null Child throws NullReferenceException before
			// any native call.
			Image_AddChild(ptrImage, Child.Image);
		}

		public void RemoveChild(AgkImage Child)
		{
			Image_RemoveChild(ptrImage, Child.Image);
		}

		public void AddSprite(AgkSprite Sprite)
		{
			// Passes the pointer the sprite wrapper exposes through its Sprite member.
			Image_AddSprite(ptrImage, Sprite.Sprite);
		}

		public void RemoveSprite(AgkSprite Sprite)
		{
			Image_RemoveSprite(ptrImage, Sprite.Sprite);
		}

		public void OverrideTexture(UInt32 texID, Int32 width, Int32 height)
		{
			Image_OverrideTexture(ptrImage, texID, width, height);
		}

		public void LoadFromData(Int32 width, Int32 height, Int32[] bits, Int32 format = 0)
		{
			// Each Int32 takes four bytes, so the buffer holds bits.Length * 4 bytes. A 64x64
			// image of 4096 ints needs 16384 bytes. A null array throws here, before anything is
			// allocated.
			IntPtr iBuf = Marshal.AllocHGlobal(bits.Length * sizeof(Int32));
			try
			{
				Marshal.Copy(bits, 0, iBuf, bits.Length);
				// The buffer is freed in the finally block as soon as this returns, so the native
				// side must have copied the pixels by then.
				Image_LoadFromData(ptrImage, width, height, iBuf, format);
			}
			finally
			{
				Marshal.FreeHGlobal(iBuf);
			}
		}

		public void LoadSubRegionFromData(Int32 x, Int32 y, Int32 width, Int32 height, Byte[] bits, Int32 format = 0)
		{
			// Here the data is bytes, so the buffer size equals bits.Length. No check ties it to
			// width, height and format.
			IntPtr iBuf = Marshal.AllocHGlobal(bits.Length);
			try
			{
				Marshal.Copy(bits, 0, iBuf, bits.Length);
				Image_LoadSubRegionFromData(ptrImage, x, y, width, height, iBuf, format);
			}
			finally
			{
				Marshal.FreeHGlobal(iBuf);
			}
		}

		public Int32 GetRawData(out Byte[] pData)
		{
			// Assumes four bytes per pixel. A 32x16 image gives 32 * 16 * 4 = 2048 bytes, and the
			// managed array is sized to match.
			Int32 rLen = GetWidth() * GetHeight() * 4;
			IntPtr iBuf = Marshal.AllocHGlobal(rLen);
			// Holds -1 until the native call returns. If that call throws, the exception escapes
			// and this value is never returned.
			Int32 ret = -1;
			try
			{
				// iBuf goes by reference, and the copy below reads rLen bytes from whatever
				// address iBuf holds once the call returns.
				ret = Image_GetRawData(ptrImage, ref iBuf);
				pData = new Byte[rLen];
				Marshal.Copy(iBuf, pData, 0, rLen);
			}
			finally
			{
				Marshal.FreeHGlobal(iBuf);
			}
			return ret;
		}

		private Int32 GetRawDataFull(ref IntPtr pData)
		{
			return 0;
		}

		public void SaveSubImages()
		{
			Image_SaveSubImages(ptrImage);
		}

		public void Bind(UInt32 stage = 0)
		{
			Image_Bind(ptrImage, stage);
		}

		public void UnBind()
		{
			Image_UnBind(ptrImage);
		}

		public void CreateFromScreen(Int32 x, Int32 y, Int32 width, Int32 height)
		{
			Image_CreateFromScreen(ptrImage, x, y, width, height);
		}

		/// <summary>
		/// This public method shares its name with the private extern. C# tells them apart by
		/// parameter list, so the call inside is the five-argument-plus-pointer import, not a
		/// recursive call.
		/// </summary>
		public void Image_CopyFrom(IntPtr pFromImage, Int32 srcX, Int32 srcY, Int32 width, Int32 height)
		{
			Image_CopyFrom(ptrImage, pFromImage, srcX, srcY, width, height);
		}

		/// <summary>
		/// Same pattern as above: the parameterless public method forwards to the private extern of
		/// the same name that takes the pointer.
		/// </summary>
		public bool Image_ChooseFromSystem()
		{
			return Image_ChooseFromSystem(ptrImage);
		}

		public bool CaptureFromCamera()
		{
			return Image_CaptureFromCamera(ptrImage);
		}

		/// <summary>
		/// Returns the native integer result unchanged, and code receives the text the marshaller
		/// built.
		/// </summary>
		public Int32 DecodeQR(out String code)
		{
			return Image_DecodeQR(ptrImage, out code);
		}

		public bool EncodeQR(String text, Int32 errormode)
		{
			return Image_EncodeQR(ptrImage, text, errormode);
		}

		public void Print(float size)
		{
			Image_Print(ptrImage, size);
		}

		public void GenerateMipmaps()
		{
			Image_GenerateMipmaps(ptrImage);
		}

		public void CreateColorImage(UInt32 red, UInt32 green, UInt32 blue, UInt32 alpha)
		{
			Image_CreateColorImage(ptrImage, red, green, blue, alpha);
		}

		public void CreateBlankImage(UInt32 width, UInt32 height, UInt32 format, UInt32 mipmap)
		{
			Image_CreateBlankImage(ptrImage, width, height, format, mipmap);
		}

		/// <summary>
		/// This getter, like the other Get methods and read-only properties that follow, makes a
		/// fresh native call on every read and caches nothing in the wrapper.
		/// </summary>
		public UInt32 GetCreated()
		{
			return Image_GetCreated(ptrImage);
		}

		public UInt32 Created
		{
			get { return Image_GetCreated(ptrImage); }
		}

		public UInt32 GetID()
		{
			return Image_GetID(ptrImage);
		}

		public UInt32 ImageID
		{
			get { return Image_GetID(ptrImage); }
		}

		public float GetU1()
		{
			return Image_GetU1(ptrImage);
		}

		public float U1
		{
			get { return Image_GetU1(ptrImage); }
		}

		public float GetV1()
		{
			return Image_GetV1(ptrImage);
		}

		public float V1
		{
			get { return Image_GetV1(ptrImage); }
		}

		public float GetU2()
		{
			return Image_GetU2(ptrImage);
		}

		public float U2
		{
			get { return Image_GetU2(ptrImage); }
		}

		public float GetV2()
		{
			return Image_GetV2(ptrImage);
		}

		public float V2
		{
			get { return Image_GetV2(ptrImage); }
		}

		public Int32 GetWidth()
		{
			return Image_GetWidth(ptrImage);
		}

		public Int32 Width
		{
			get { return Image_GetWidth(ptrImage); }
		}

		public Int32 GetHeight()
		{
			return Image_GetHeight(ptrImage);
		}

		public Int32 Height
		{
			get { return Image_GetHeight(ptrImage); }
		}

		public String GetPath()
		{
			// Marshal.PtrToStringAnsi returns null when the native pointer is IntPtr.Zero, so a
			// caller can get null here as well as an empty string.
			return Marshal.PtrToStringAnsi(Image_GetPath(ptrImage));
		}

		public String Path
		{
			get { return Marshal.PtrToStringAnsi(Image_GetPath(ptrImage)); }
		}

		public bool HasParent()
		{
			return Image_HasParent(ptrImage);
		}

		public bool ExistsParent
		{
			get { return Image_HasParent(ptrImage); }
		}

		public bool HasUVBounds()
		{
			return Image_HasUVBounds(ptrImage);
		}

		public bool ExistsUVBounds
		{
			get { return Image_HasUVBounds(ptrImage); }
		}

		public bool IsAtlas()
		{
			return Image_IsAtlas(ptrImage);
		}

		public bool Atlas
		{
			get { return Image_IsAtlas(ptrImage); }
		}

		private bool IsResized()
		{
			return Image_IsResized(ptrImage);
		}

		private bool Resized
		{
			get { return Image_IsResized(ptrImage); }
		}

		public float GetScaledAmount()
		{
			return Image_GetScaledAmount(ptrImage);
		}

		public float ScaledAmount
		{
			get { return Image_GetScaledAmount(ptrImage); }
		}

		public bool IsTransparent()
		{
			return Image_IsTransparent(ptrImage);
		}

		public bool Transparent
		{
			get { return Image_IsTransparent(ptrImage); }
		}

		public bool IsDeleting()
		{
			return Image_IsDeleting(ptrImage);
		}

		public bool Deleting
		{
			get { return Image_IsDeleting(ptrImage); }
		}

		public AgkImage GetParent()
		{
			// Each call builds a new wrapper around the returned pointer, and that wrapper will
			// not release it. HasParent is not checked here, so the wrapper holds whatever pointer
			// the native call returns.
			return new AgkImage(Image_GetParent(ptrImage));
		}

		public AgkImage Parent
		{
			// Same as GetParent: every read allocates a separate non-owning wrapper, so two reads
			// give two objects.
			get { return new AgkImage(Image_GetParent(ptrImage)); }
		}

		public UInt32 GetTextureID()
		{
			return Image_GetTextureID(ptrImage);
		}

		public UInt32 TextureID
		{
			get { return Image_GetTextureID(ptrImage); }
		}

		public Int32 GetTotalWidth()
		{
			return Image_GetTotalWidth(ptrImage);
		}

		public Int32 TotalWidth
		{
			get { return Image_GetTotalWidth(ptrImage); }
		}

		public Int32 GetTotalHeight()
		{
			return Image_GetTotalHeight(ptrImage);
		}

		public Int32 TotalHeight
		{
			get { return Image_GetTotalHeight(ptrImage); }
		}

		public Int32 GetTotalWidth2()
		{
			return Image_GetTotalWidth2(ptrImage);
		}

		public Int32 TotalWidth2
		{
			get { return Image_GetTotalWidth2(ptrImage); }
		}

		public Int32 GetTotalHeight2()
		{
			return Image_GetTotalHeight2(ptrImage);
		}

		public Int32 TotalHeight2
		{
			get { return Image_GetTotalHeight2(ptrImage); }
		}

		public bool Load(String szFile, bool bBlackToAlpha = false)
		{
			return Image_Load(ptrImage, szFile, bBlackToAlpha);
		}

		public bool LoadPNGFromMemory(Int32[] InData, Int32[] SubImageData, UInt32 iNumSubImages, bool bBlackToAlpha = false)
		{
			bool ret = false;
			// Both buffers are allocated before the try block, each sized at four bytes per
			// element of its array, and both are freed in finally whatever the native call does.
			IntPtr iBufData = Marshal.AllocHGlobal(InData.Length * sizeof(Int32));
			IntPtr iBufSubData = Marshal.AllocHGlobal(SubImageData.Length * sizeof(Int32));
			try
			{
				Marshal.Copy(InData, 0, iBufData, InData.Length);
				Marshal.Copy(SubImageData, 0, iBufSubData, SubImageData.Length);
				// iNumSubImages is passed as given, and no check ties it to the length of
				// SubImageData.
				ret = Image_LoadPNGFromMemory(ptrImage, iBufData, iBufSubData, iNumSubImages, bBlackToAlpha);
			}
			finally
			{
				Marshal.FreeHGlobal(iBufData);
				Marshal.FreeHGlobal(iBufSubData);
			}
			return ret;
		}

		public bool LoadSubImage(AgkImage pParent, String szSubFile, bool bSilent = false)
		{
			// The parent image is passed by pointer only. This wrapper keeps no managed reference
			// to pParent.
			return Image_LoadSubImage(ptrImage, pParent.Image, szSubFile, bSilent);
		}

		public void ManualSubImage(AgkImage pParent, Int32 x, Int32 y, Int32 width, Int32 height)
		{
			Image_ManualSubImage(ptrImage, pParent.Image, x, y, width, height);
		}

		public void OverrideSubImage(AgkImage pParent, Int32 width, Int32 height, float u1, float v1, float u2, float v2)
		{
			Image_OverrideSubImage(ptrImage, pParent.Image, width, height, u1, v1, u2, v2);
		}

		public bool LoadResized(String szFile, float scaleX, float scaleY, Int32 cache)
		{
			return Image_LoadResized(ptrImage, szFile, scaleX, scaleY, cache);
		}

		public void Resize(Int32 width, Int32 height)
		{
			Image_Resize(ptrImage, width, height);
		}

		public void CheckAndBuildAlphaPixels()
		{
			Image_CheckAndBuildAlphaPixels(ptrImage);
		}

		public void CreateAlphaPixels(Int32 size)
		{
			Image_CreateAlphaPixels(ptrImage, size);
		}

		public void SetAlphaPixel(Int32 index, Int32 value)
		{
			Image_SetAlphaPixel(ptrImage, index, value);
		}

		public Int32 GetAlphaPixel(Int32 x, Int32 y)
		{
			return Image_GetAlphaPixel(ptrImage, x, y);
		}

		public Int32 GetAlphaPixelUV(float u, float v)
		{
			return Image_GetAlphaPixelUV(ptrImage, u, v);
		}

		/// <summary>
		/// No initializer is given, so wrapU and wrapV start at the enum's zero value until the
		/// WrapU or WrapV setter runs.
		/// </summary>
		private EWrapUV wrapU;

		private EWrapUV wrapV;

		public void SetMagFilter(UInt32 mode)
		{
			Image_SetMagFilter(ptrImage, mode);
		}

		public void SetMagFilter(EMinMagFilter mode)
		{
			Image_SetMagFilter(ptrImage, (UInt32)mode);
		}

		/// <summary>
		/// Only the MagFilter setter writes this field. SetMagFilter calls change the native filter
		/// without updating it, and the getter never asks the native side.
		/// </summary>
		private EMinMagFilter magFilter = EMinMagFilter.Linear;

		public EMinMagFilter MagFilter
		{
			get { return magFilter; }
			// The assignment runs first, then its value is cast and sent. Setting MagFilter to a
			// value V stores V in magFilter and then calls the native setter with (UInt32)V.
			set { Image_SetMagFilter(ptrImage, (UInt32)(magFilter = value)); }
		}

		public void SetMinFilter(UInt32 mode)
		{
			Image_SetMinFilter(ptrImage, mode);
		}

		public void SetMinFilter(EMinMagFilter mode)
		{
			Image_SetMinFilter(ptrImage, (UInt32)mode);
		}

		/// <summary>
		/// Follows the same rule as magFilter: the SetMinFilter overloads bypass it, and only the
		/// MinFilter setter keeps it in step.
		/// </summary>
		private EMinMagFilter minFilter = EMinMagFilter.Linear;

		public EMinMagFilter MinFilter
		{
			get { return minFilter; }
			set { Image_SetMinFilter(ptrImage, (UInt32)(minFilter = value)); }
		}

		public void SetWrapU(UInt32 mode)
		{
			Image_SetWrapU(ptrImage, mode);
		}

		public void SetWrapU(EWrapUV mode)
		{
			Image_SetWrapU(ptrImage, (UInt32)mode);
		}

		public EWrapUV WrapU
		{
			get { return wrapU; }
			// Stores the value before the native call, so wrapU holds it even if that call throws.
			// The SetWrapU overloads above do not touch this field.
			set { Image_SetWrapU(ptrImage, (UInt32)(wrapU = value)); }
		}

		public void SetWrapV(UInt32 mode)
		{
			Image_SetWrapV(ptrImage, mode);
		}

		public void SetWrapV(EWrapUV mode)
		{
			Image_SetWrapV(ptrImage, (UInt32)mode);
		}

		public EWrapUV WrapV
		{
			get { return wrapV; }
			// Mirrors WrapU for the V axis. The getter reports only what was last set through this
			// property.
			set { Image_SetWrapV(ptrImage, (UInt32)(wrapV = value)); }
		}

		public void Save(String filename)
		{
			Image_Save(ptrImage, filename);
		}

		public void SetMask(AgkImage SrcImage, Int32 dst, Int32 src, Int32 dstx, Int32 dsty)
		{
			// The source image is passed by its raw pointer, and the four integers go through
			// unchanged and unchecked.
			Image_SetMask(ptrImage, SrcImage.Image, dst, src, dstx, dsty);
		}

		public void SetTransparentColor(Int32 red, Int32 green, Int32 blue)
		{
			// The colour components are passed as Int32 with no clamping, unlike the byte-typed
			// colour constructor.
			Image_SetTransparentColor(ptrImage, red, green, blue);
		}
	}
}
