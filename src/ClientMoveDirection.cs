/// <summary>
/// Directions ClientMove walks in; IDLE adds no step, DIAGONAL goes up-right.
/// </summary>
public enum ClientMoveDirection
{
	DOWN,
	UP,
	LEFT,
	RIGHT,
	IDLE,
	DIAGONAL
}
