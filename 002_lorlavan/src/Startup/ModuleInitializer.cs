/*
 * Initialize and the constructor are empty. The only work is the static constructor's call to
 * eZYQO1TMi, which runs before the class is first used.
 */
namespace Startup
{
	internal class ModuleInitializer
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ModuleInitializer()
		{
		}

		static ModuleInitializer()
		{
			eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eZYQO1TMi();
		}

		private static bool initialized;
	}
}
