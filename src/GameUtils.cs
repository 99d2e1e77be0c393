using UnityEngine;

/// <summary>
/// Small helpers shared by the scenes.
/// </summary>
public class GameUtils {

	public enum EpisodeType {VILLAGE, FOREST, VOLCANO}

	/// <summary>
	/// Searches root's whole subtree, depth first, inactive objects included (root itself is not
	/// checked). Null when nothing has that name.
	/// </summary>
	public static GameObject FindChild(GameObject root, string name) {
		return FindChild(root, name, true);
	}

	/// <summary>
	/// With recursive false only root's direct children are looked at.
	/// </summary>
	public static GameObject FindChild(GameObject root, string name, bool recursive) {
		Transform rootTransform = root.transform;
		for (int i = 0; i < rootTransform.childCount; i++) {
			Transform child = rootTransform.GetChild(i);
			if (child.name == name) {
				return child.gameObject;
			}
			if (recursive) {
				GameObject found = FindChild(child.gameObject, name, true);
				if (found != null) {
					return found;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Every tk2dButton on root or under it, inactive ones included, sends its message to target.
	/// </summary>
	public static void AssignTargetToButtons(GameObject root, GameObject target) {
		tk2dButton[] buttons = root.GetComponentsInChildren<tk2dButton>(true);
		foreach (tk2dButton button in buttons) {
			button.targetObject = target;
		}
	}

	/// <summary>
	/// How many items an all-items level lays out for that kind; -1 for a kind without a layout (the
	/// level then keeps its own ValuesToCollect).
	/// </summary>
	public static int GetAllItemsCount(ItemController.Kind kind) {
		if (kind == ItemController.Kind.BRONZE) {
			return 12;
		} else if (kind == ItemController.Kind.SILVER) {
			return 10;
		} else if (kind == ItemController.Kind.GOLD) {
			return 8;
		} else if (kind == ItemController.Kind.DIAMOND) {
			return 6;
		}
		return -1;
	}
}
