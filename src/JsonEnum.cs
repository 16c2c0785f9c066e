/// <summary>
/// Names of the tables under Resources/Json.
/// </summary>
public enum JsonEnum {
	CreaterDataJson,
	LocalizationDataJson,
	LevelConfigDataJson
}
