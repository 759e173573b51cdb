using UnityEngine;

/// <summary>
/// Walks its object in its direction at speed units a second; DIAGONAL goes up and to the right.
/// </summary>
public class ClientMove : MonoBehaviour
{
	public float speed = 1f;
	public ClientMoveDirection direction = ClientMoveDirection.IDLE;

	public void SetDirection(ClientMoveDirection direction)
	{
		this.direction = direction;
	}

	void Update()
	{
		Vector3 step = Vector3.zero;
		switch (direction) {
			case ClientMoveDirection.DOWN: step.y = -1; break;
			case ClientMoveDirection.UP: step.y = 1; break;
			case ClientMoveDirection.LEFT: step.x = -1; break;
			case ClientMoveDirection.RIGHT: step.x = 1; break;
			case ClientMoveDirection.DIAGONAL: step = new Vector3(1, 1); break;
		}
		transform.position += step * (speed * Time.deltaTime);
	}
}
