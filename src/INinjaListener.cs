/// <summary>
/// Told what happens to the ninja: hit, impaled on the spikes, destroyed, spawned.
/// </summary>
public interface INinjaListener {

	void NinjaHit();

	void NinjaImpaled();

	void NinjaDestroyed();

	void NinjaSpawned();
}
