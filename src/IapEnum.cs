/// <summary>
/// Store platform for IAPManager.InitPlatform, mapped by name from PlatformController.IapPlatform.
/// </summary>
public enum IapEnum {
	Google,
	None,
	Test
}
