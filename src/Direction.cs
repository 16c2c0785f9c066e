public enum Direction {
	Left,
	Right,
	Middle
}
