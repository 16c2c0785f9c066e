/*
 * Five config variants, Type01 to Type05, backed by values zero through four.
 */
using UnityEngine;

public enum LevelEnemyCreaterConfigDataEnum {
	Type01,
	Type02,
	Type03,
	Type04,
	Type05,
}
