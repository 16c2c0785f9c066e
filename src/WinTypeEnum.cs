/*
 * Six win conditions, from Survive through Endless, numbered zero to five.
 */
using UnityEngine;

public enum WinTypeEnum {
	Survive,
	UseTimeBackWithEnoughTime,
	EludeAndSurvive,
	EatStar,
	KillEnemyByItem,
	Endless
}
