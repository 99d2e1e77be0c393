/*
 * Collects timestamped hits reported through AddComboItem and plays a rising clank for each one.
 * Roughly once per second, Update scores the pending batch as a combo. AddComboItem and Update
 * share the comboItems list under syncLock, and Update clears it after every check, so each batch
 * is judged once. Three or more hits with enough close neighbours become a combo value, which
 * SpawnComboText looks up in the table built by SetupComboTexts to award points, spawn a floating
 * text under the camera and, for some values, extra items. Awake must run before AddComboItem,
 * since it creates the list and resolves the scene objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComboManager : MonoBehaviour
{
    public struct ComboItem
    {
        public float time;
    }

    struct ComboTextItem
    {
        public string comboText;
        public int points;

    }

    /// <summary>
    /// Hits recorded since the last check, in arrival order. Update walks them in this order and
    /// compares each time with the one before it.
    /// </summary>
    private LinkedList<ComboItem> comboItems;
    /// <summary>
    /// Keyed by combo value. SetupComboTexts fills keys 3 to 7 and 10, and SpawnComboText indexes
    /// it directly, so every value it looks up must be one of these keys.
    /// </summary>
    private Dictionary<int, ComboTextItem> comboNames;

    public GameObject comboTextPrefab;

    private HudManager hudManager;

    private IngameMusicStore ingameMusic;
    private ItemSpawnManager itemSpawnManager;

    private Transform cameraTransform;

    /// <summary>
    /// Guards comboItems, which is touched by both AddComboItem and Update.
    /// </summary>
    readonly object syncLock = new object();

    public Transform GetCameraTransform()
    {
        return cameraTransform;
    }

    /// <summary>
    /// The sound depends on how many hits are pending in the current window: the first plays
    /// CLANK_0, the second CLANK_1, and so on up to CLANK_4 for the fifth and any later hit. The
    /// count starts over once Update clears the list.
    /// </summary>
    public void AddComboItem(float time)
    {
        lock (syncLock)
        {
            ComboItem item = new ComboItem();
            item.time = time;
            comboItems.AddLast(item);


            int count = comboItems.Count;

            IngameMusicStore.IngameSoundType type = IngameMusicStore.IngameSoundType.CLANK_0;
            if (count == 1)
            {
                type = IngameMusicStore.IngameSoundType.CLANK_0;
            }
            else if (count == 2)
            {
                type = IngameMusicStore.IngameSoundType.CLANK_1;
            }
            else if (count == 3)
            {
                type = IngameMusicStore.IngameSoundType.CLANK_2;
            }
            else if (count == 4)
            {
                type = IngameMusicStore.IngameSoundType.CLANK_3;
            }
            else if (count >= 5)
            {
                type = IngameMusicStore.IngameSoundType.CLANK_4;
            }

            // Volume 1 is requested here, but PlayIngameSound lowers clips whose name starts with
            // clank to 0.5.
            MusicManager.GetInstance().PlayIngameSound(ingameMusic.GetClip(type), 1);
        }
    }

    /// <summary>
    /// Resolves the camera, the HUD and the game_manager components by object name. Each named
    /// object must exist in the scene, or GameObject.Find returns null and the following
    /// GetComponent call throws.
    /// </summary>
    void Awake()
    {
        cameraTransform = GameObject.Find("main_camera").GetComponent<tk2dCamera>().transform;

        comboItems = new LinkedList<ComboItem>();
        comboNames = new Dictionary<int, ComboTextItem>();

        hudManager = GameObject.Find("game_hud").GetComponent<HudManager>();
        GameObject gameManager = GameObject.Find("game_manager");
        ingameMusic = gameManager.GetComponent<IngameMusicStore>();
        itemSpawnManager = gameManager.GetComponent<ItemSpawnManager>();

        SetupComboTexts();
    }

    /// <summary>
    /// Each entry keeps its prefix in front of both the localized and the built-in wording.
    /// Localized text comes from LocaleManager.GetText, so LoadTexts must already have run and
    /// contain each of these ids when Awake calls this.
    /// </summary>
    void SetupComboTexts()
    {
        ComboTextItem cti;

        cti = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT)
        {
            cti.comboText = "^7" + LocaleManager.GetText("good_");
        }
        else
        {
            cti.comboText = "^7GOOD!";
        }
        cti.points = 30;
        comboNames.Add(3, cti);

        cti = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT)
        {
            cti.comboText = "^6" + LocaleManager.GetText("excellent_");
        }
        else
        {
            cti.comboText = "^6EXCELLENT!";
        }
        cti.points = 40;
        comboNames.Add(4, cti);

        cti = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT)
        {
            cti.comboText = "^5" + LocaleManager.GetText("amazing_");
        }
        else
        {
            cti.comboText = "^5AMAZING!";
        }
        cti.points = 50;
        comboNames.Add(5, cti);

        cti = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT)
        {
            cti.comboText = "^4" + LocaleManager.GetText("fantastic_");
        }
        else
        {
            cti.comboText = "^4FANTASTIC!";
        }
        cti.points = 60;
        comboNames.Add(6, cti);


        cti = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT)
        {
            cti.comboText = "^0" + LocaleManager.GetText("awesome_");
        }
        else
        {
            cti.comboText = "^0AWESOME!";
        }
        cti.points = 70;
        comboNames.Add(7, cti);

        cti = new ComboTextItem();
        if (LocaleManager.NON_DEFAULT)
        {
            cti.comboText = "^3" + LocaleManager.GetText("ninja_master_");
        }
        else
        {
            cti.comboText = "^3NINJA MASTER!";
        }
        cti.points = 150;
        comboNames.Add(10, cti);
    }

    /// <summary>
    /// Seconds since the last combo check. Update resets it to zero rather than subtracting one, so
    /// checks land slightly more than one second apart.
    /// </summary>
    float elapsedTime = 0.0f;

    void Update()
    {

        elapsedTime += Time.deltaTime;

        if (elapsedTime > 1)
        {
            elapsedTime = 0;

            // comboValue starts at 1 and gains one for every hit that follows the previous hit by
            // less than 0.2, in the units passed to AddComboItem. For example, times 0.0, 0.1,
            // 0.15 and 0.5 give gaps of 0.1, 0.05 and 0.35, so comboValue is 3 and GOOD is shown.
            // lastTime starts at -100 so the first hit never counts as a close gap.
            int comboValue = 1;
            float lastTime = -100.0f;

            lock (syncLock)
            {
                // Fewer than three hits cannot form a combo, so they are discarded. Returning
                // inside the lock still releases syncLock.
                if (comboItems.Count < 3)
                {
                    comboItems.Clear();
                    return;
                }

                foreach (ComboItem item in comboItems)
                {
                    float timeTemp = item.time;
                    if ((timeTemp - lastTime) < 0.2)
                    {
                        comboValue++;
                    }

                    lastTime = timeTemp;
                }

                // Clearing while still holding the lock means any hit added after this check
                // starts a fresh window.
                comboItems.Clear();
            }

            if (comboValue > 2)
            {
                SpawnComboText(comboValue);
            }
        }
    }

    /// <summary>
    /// Values above 6 are all shown as the top entry, key 10, and also drop a gold bar. Values 4
    /// and 5 also schedule a coin bloom. For example, comboValue 8 becomes 10, awards 150 points
    /// and spawns a gold bar.
    /// </summary>
    void SpawnComboText(int comboValue)
    {

        if (comboValue > 6)
        {
            comboValue = 10;
            itemSpawnManager.SpawnGoldBar();
        }

        if (comboValue == 4)
        {
            StartCoroutine(GenerateCoinBloom(2, 1));
        }

        if (comboValue == 5)
        {
            StartCoroutine(GenerateCoinBloom(10, 2));
        }

        ComboTextItem cti = comboNames[comboValue];

        // Parented to the camera so the text moves with the view.
        GameObject go = Instantiate(comboTextPrefab) as GameObject;
        go.transform.parent = cameraTransform;

        // Points are added to the HUD's pending total and also reported, together with one combo,
        // to the manager returned by GetManager.
        hudManager.PointsToAppend += cti.points;
        hudManager.GetManager().ValuesCollected(cti.points, LevelDef.Collect.POINTS);
        hudManager.GetManager().ValuesCollected(1, LevelDef.Collect.COMBOS);

        go.GetComponent<ComboTextController>().Points = cti.points;
        go.GetComponent<ComboTextController>().ComboText = cti.comboText;
    }

    /// <summary>
    /// Started by SpawnComboText. It waits one second of scaled game time before asking
    /// ItemSpawnManager for the bloom.
    /// </summary>
    IEnumerator GenerateCoinBloom(int masterId, int chiildId)
    {
        yield return new WaitForSeconds(1.0f);
        itemSpawnManager.SpawnCoinBloomIndependently(masterId, chiildId);
    }
}
