using UnityEngine;

public class DecoMovingObjectController : MonoBehaviour {

	public float ObjectWidth;

	public bool Left;

	public float ObjectY;

	public float ObjectSpeed;

	public DecoManager.MovingDecoType Type;

	public void PreSetPosition() {
	}
}
