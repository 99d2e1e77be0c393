using UnityEngine;

public class GravityLevelTextController : MonoBehaviour {

	public int GravityLevel;
}
