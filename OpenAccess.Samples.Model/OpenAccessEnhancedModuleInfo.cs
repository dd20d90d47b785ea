/// <summary>
/// Declares an internal class whose only member is an empty static method.
/// </summary>
internal class OpenAccessEnhancedModuleInfo
{
	static void OpenAccessEnhancedDummy()
	{
	}
}
