using System.Collections;
using UnityEngine;

public class ItemSpawnManager : MonoBehaviour, INinjaListener, ITouchListener {

	public void SpawnBurgers(int count) {
	}

	public void SpawnHeavies(int count) {
	}

	public void SpawnBeers(int count) {
	}

	public void SpawnAllItemsAtOnce(int count) {
	}

	public void SpawnGoldBar() {
	}

	public void SpawnGoldBarNoConstraints() {
	}

	public void SpawnPlatformIndependently() {
	}

	public IEnumerator SpawnPlatformIndependently(int count) {
		yield break;
	}

	public void SpawnCoinBloomIndependently(int count, int coinKind) {
	}

	public int GetItemsCount() {
		return 0;
	}

	public void Touched(TouchController.TouchObject touch) {
	}

	public void NinjaHit() {
	}

	public void NinjaImpaled() {
	}

	public void NinjaDestroyed() {
	}

	public void NinjaSpawned() {
	}
}
