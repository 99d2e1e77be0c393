/*
 * Spawns moving background decorations for the current level and re-rolls their parameters when
 * DecoMoved is called. Start decides what to create: volcano levels get a cloud and a floe,
 * village levels only a cloud, and any other level gets none. Each object is parented to the
 * camera, and its DecoMovingObjectController receives a width, direction, height and speed.
 * DecoMoved takes a controller and its type, rolls a new direction, speed and height from the same
 * ranges, and then calls PreSetPosition.
 */
using UnityEngine;

public class DecoManager : MonoBehaviour
{
    public enum MovingDecoType
    {
        FLOE = 0,
        CLOUD = 1
    }

    public GameObject floePrefab;
    private GameObject floe;

    public GameObject cloudPrefab;
    private GameObject cloud;

    private Transform cameraTransform;

    // Use this for initialization
    void Start()
    {

        // Must be set before CreateCloud and CreateFloe run, since both parent their objects to
        // this transform.
        cameraTransform = GameObject.Find("main_camera").GetComponent<tk2dCamera>().transform;

        if (GameManager.isVolcano())
        {
            CreateCloud();
            CreateFloe();
        }
        else if (GameManager.isVillage())
        {
            CreateCloud();
        }
    }

    void CreateCloud()
    {
        cloud = Instantiate(cloudPrefab) as GameObject;
        cloud.transform.parent = cameraTransform;

        DecoMovingObjectController controller = cloud.GetComponent<DecoMovingObjectController>();
        controller.ObjectWidth = cloud.GetComponent<tk2dBaseSprite>().GetBounds().size.x;
        // Random.Range with int arguments excludes the maximum, so it yields 0 to 9. Left is
        // therefore true for 6 to 9, four times in ten.
        controller.Left = Random.Range(0, 10) > 5;
        // Clouds stay in the upper band, from two thirds of the screen height up to 90% of it.
        controller.ObjectY = Random.Range(GScreen.height * 2 / 3, GScreen.height - GScreen.height / 10);
        // Speed is the default plus or minus a quarter of it. With a default of 100 that is
        // roughly 75 to 125.
        controller.ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED + Random.Range(-GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4, GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4);
        controller.Type = MovingDecoType.CLOUD;
    }

    void CreateFloe()
    {
        floe = Instantiate(floePrefab) as GameObject;
        floe.transform.parent = cameraTransform;

        DecoMovingObjectController controller = floe.GetComponent<DecoMovingObjectController>();
        controller.ObjectWidth = floe.GetComponent<tk2dBaseSprite>().GetBounds().size.x;
        controller.Left = Random.Range(0, 10) > 5;
        // Floes sit low, between 140/800 and 180/800 of the screen height, which is 17.5% to
        // 22.5%.
        controller.ObjectY = Random.Range(GScreen.height * 140 / 800, GScreen.height * 180 / 800);
        // Half the default speed with the same quarter spread, so a default of 100 gives roughly
        // 25 to 75 and floes drift slower than clouds.
        controller.ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 2 + Random.Range(-GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4, GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4);
        controller.Type = MovingDecoType.FLOE;
    }

    /// <summary>
    /// Uses the same ranges as CreateCloud and CreateFloe, so a change to one must be copied to the
    /// other. A type other than CLOUD or FLOE only gets a new direction before PreSetPosition is
    /// called.
    /// </summary>
    public void DecoMoved(DecoMovingObjectController controller, MovingDecoType type)
    {
        controller.Left = Random.Range(0, 10) > 5;
        if (type == MovingDecoType.CLOUD)
        {
            controller.ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED + Random.Range(-GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4, GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4);
            controller.ObjectY = Random.Range(GScreen.height * 2 / 3, GScreen.height - GScreen.height / 10);
        }
        else if (type == MovingDecoType.FLOE)
        {
            controller.ObjectSpeed = GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 2 + Random.Range(-GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4, GameContstants.DEFAULT_MOVING_OBJECT_SPEED / 4);
            controller.ObjectY = Random.Range(GScreen.height * 140 / 800, GScreen.height * 180 / 800);
        }
        controller.PreSetPosition();
    }
}
