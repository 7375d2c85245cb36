/// <summary>
/// Declares seventeen sealed classes, Holder01 through Holder17, each with only a public static
/// Instance field of its own type. None of them has a constructor or member that assigns Instance,
/// so each field stays null until other code sets it.
/// </summary>
internal sealed class Holder01
{
	/// <summary>
	/// A static reference field starts as null, so reading Instance before any assignment yields
	/// null.
	/// </summary>
	public static Holder01 Instance;
}

internal sealed class Holder02
{
	public static Holder02 Instance;
}

internal sealed class Holder03
{
	public static Holder03 Instance;
}

internal sealed class Holder04
{
	public static Holder04 Instance;
}

internal sealed class Holder05
{
	public static Holder05 Instance;
}

internal sealed class Holder06
{
	public static Holder06 Instance;
}

internal sealed class Holder07
{
	public static Holder07 Instance;
}

internal sealed class Holder08
{
	public static Holder08 Instance;
}

internal sealed class Holder09
{
	public static Holder09 Instance;
}

internal sealed class Holder10
{
	public static Holder10 Instance;
}

internal sealed class Holder11
{
	public static Holder11 Instance;
}

internal sealed class Holder12
{
	public static Holder12 Instance;
}

internal sealed class Holder13
{
	public static Holder13 Instance;
}

internal sealed class Holder14
{
	public static Holder14 Instance;
}

internal sealed class Holder15
{
	public static Holder15 Instance;
}

internal sealed class Holder16
{
	public static Holder16 Instance;
}

internal sealed class Holder17
{
	public static Holder17 Instance;
}
