/*
 * Pinned to 13, the Win32 identifier of the low-level keyboard hook.
 */
namespace lorlavan.src.Engine
{
	public enum HookType : int
	{
		WH_KEYBOARD_LL = 13
	}
}
