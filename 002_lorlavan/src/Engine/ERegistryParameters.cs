namespace lorlavan.src.Engine
{
	/// <summary>
	/// Values under the program's registry key read by CSettings.GetRegistryParameter; each
	/// name is the value name.
	/// </summary>
	public enum ERegistryParameters
	{
		Subject,
		LessonNumber
	}
}
