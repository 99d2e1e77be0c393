using UnityEngine;

public class ComboTextController : MonoBehaviour {

	public int Points;

	public string ComboText;
}
