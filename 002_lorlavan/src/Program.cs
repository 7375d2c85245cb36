/*
 * The entry point registers the embedded assembly resolver and then hands control to
 * lorlavan.App.Main.
 */
using System;
using System.Diagnostics;
using lorlavan;

internal class Program
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	[DebuggerNonUserCode]
	[STAThread]
	public static void Main()
	{
		Bootstrap.EmbeddedAssemblyResolver.Register();
		lorlavan.App.Main();
	}

	/// <summary>
	/// This runs before Main, so the resolver is registered before eZYQO1TMi runs, and Main's own
	/// call does nothing.
	/// </summary>
	static Program()
	{
		Bootstrap.EmbeddedAssemblyResolver.Register();
		eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eZYQO1TMi();
	}
}
