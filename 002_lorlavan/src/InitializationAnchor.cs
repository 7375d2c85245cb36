/// <summary>
/// Its static constructor calls eZYQO1TMi once, before the class is first used.
/// </summary>
internal sealed class InitializationAnchor
{
	static InitializationAnchor()
	{
		eYO1TM7iGlKLL86lCw.empvh6dZSo5pSUG8BZ.eZYQO1TMi();
	}
}
