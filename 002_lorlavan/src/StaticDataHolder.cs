/*
 * Declares a class and five private structs with explicit layout. Their only behaviour is a static
 * constructor that calls eZYQO1TMi.
 */
using System.Runtime.InteropServices;

internal class StaticDataHolder
{
	static StaticDataHolder()
	{
		eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eZYQO1TMi();
	}

	/// <summary>
	/// Pack = 1 with Size = 32 fixes the struct at exactly 32 bytes, even though it declares no
	/// fields. The other blocks follow the same rule with their own sizes.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 32)]
	private struct Block32
	{
		static Block32()
		{
			eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eZYQO1TMi();
		}
	}

	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 16)]
	private struct Block16
	{
		static Block16()
		{
			eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eZYQO1TMi();
		}
	}

	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 64)]
	private struct Block64
	{
		static Block64()
		{
			eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eZYQO1TMi();
		}
	}

	/// <summary>
	/// Sizes need not be powers of two: Block18 and Block15 occupy 18 and 15 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 18)]
	private struct Block18
	{
		static Block18()
		{
			eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eZYQO1TMi();
		}
	}

	[StructLayout(LayoutKind.Explicit, Pack = 1, Size = 15)]
	private struct Block15
	{
		static Block15()
		{
			eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eZYQO1TMi();
		}
	}
}
