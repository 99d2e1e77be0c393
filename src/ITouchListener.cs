/// <summary>
/// Told of every touch that hits nothing.
/// </summary>
public interface ITouchListener {

	void Touched(TouchController.TouchObject touch);
}
