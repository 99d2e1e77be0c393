/*
 * Makes a lantern sprite bob forever. Awake caches the sprite and its height, and Start launches a
 * looping ping-pong tween around the current local y.
 */
using UnityEngine;

public class LanternLabelController : MonoBehaviour {

	protected tk2dSprite lanternSprite;
    protected float height;

    protected void Awake()
    {
        lanternSprite = GetComponent<tk2dSprite>();
        height = lanternSprite.GetBounds().size.y;
    }

    // Use this for initialization
    void Start()
    {
        MoveLantern();
    }

    public void MoveLantern()
    {
        // give more up and down to make it look more random
        float ran = Random.Range(0, 10);
        float dir = ran > 5 ? 1 : -1;
        // Random.Range with int arguments gives 0 to 9, so dir is +1 only for 6 to 9. For a height
        // of 50 the target is 5 units above or below, and the duration is 3, 4 or 5 seconds.
        float moveTo = transform.localPosition.y + (dir * height / 10f);
        float dur = Random.Range(3, 6);

        iTween.MoveTo(gameObject, iTween.Hash("y", moveTo, "time", dur, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true));
    }
}
