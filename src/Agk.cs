using System;
using System.Runtime.InteropServices;

namespace Evvedex
{
	/// <summary>
	/// Engine-wide calls that belong to no single wrapped object.
	/// </summary>
	public static class Agk
	{
		/// <summary>
		/// The live native image with that ID, or IntPtr.Zero when there is none.
		/// </summary>
		[DllImport("3DStestter.dat", CallingConvention = CallingConvention.Cdecl, EntryPoint = "3DStestter::agk::GetImagePtr")]
		public static extern IntPtr GetImagePtr(UInt32 ImageId);
	}
}
