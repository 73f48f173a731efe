/*
 * Value types the wrappers pass to the engine: a two-float vector, and enums whose numbers are
 * what the integer getters report, such as Additive reading back as 2.
 */
namespace Evvedex
{
	public struct AGKVector2
	{
		public float X;
		public float Y;

		public AGKVector2(float x, float y)
		{
			X = x;
			Y = y;
		}
	}

	public enum EWrapUV
	{
		Clamp = 0,
		Repeat = 1
	}

	public enum EMinMagFilter
	{
		Nearest = 0,
		Linear = 1
	}

	public enum ETransparencyMode
	{
		Off = 0,
		Alpha = 1,
		Additive = 2
	}

	/// <summary>
	/// One above the native physics mode numbers: AgkSprite.SetPhysicsOn subtracts 1.
	/// </summary>
	public enum ESpritePhysicsMode
	{
		Static = 1,
		Dynamic = 2,
		Kinematic = 3
	}

	public static class Globals
	{
		public enum EAlignment
		{
			Left = 0,
			Center = 1,
			Right = 2
		}
	}
}
