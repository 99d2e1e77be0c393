/*
 * Drives the endless-mode episode picker by sliding one "episodes" object to local x of 0, one or
 * two screen widths left, while episodeOnFocus tracks which of village, forest or volcano is in
 * view. Awake localizes the labels, reads village progress once into endlessUnlocked, and then
 * hides or fills each panel's lock, best-score and gravity-level texts from PersistentManager. The
 * arrow buttons are hidden while a slide tween runs and are restored by the MoveCompleted
 * callback. Starting play stops every iTween tween, records the episode in GameManager.Episode and
 * loads the scene registered as tutorial.
 */
using System;
using UnityEngine;

public class EpisodeSelectionManager : MonoBehaviour
{
    private Camera camera;

    /// <summary>
    /// Starts as VILLAGE in Awake; only NextEpisode and BackEpisode change it, and they set the new
    /// value as soon as the slide starts, not when it ends.
    /// </summary>
    private GameUtils.EpisodeType episodeOnFocus;

    /// <summary>
    /// Cached once in Awake from village progress. All three Setup...Lock methods and LoadTutorial
    /// read it, so it has to be set before SetupLocks runs.
    /// </summary>
    private bool endlessUnlocked;

    private GameObject episodes;

    private GameObject arrowLeft;
    private GameObject arrowRight;

    /// <summary>
    /// Latches on the first Android back press so key events in later frames cannot start more
    /// scene loads; nothing in this class clears it.
    /// </summary>
    private bool escapePressed;

    private void Awake()
    {
        camera = GameObject.Find("main_camera").GetComponent<Camera>();

        episodeOnFocus = GameUtils.EpisodeType.VILLAGE;

        // Runs before SetupLocks, so the captions it rewrites are handled while still active;
        // SetupLocks then switches several of the same objects off.
        LocalizeObject();

        episodes = GameUtils.FindChild(gameObject, "episodes");

        arrowLeft = GameUtils.FindChild(gameObject, "arrow_left");
        arrowRight = GameUtils.FindChild(gameObject, "arrow_right");

        PortingHelper.RescaleBackground(GameObject.Find("background").transform);

        // Must come before SetupLocks, which branches on this flag for every panel.
        endlessUnlocked = IsEndlessUnlocled();

        SetupLocks();
        // Focus is VILLAGE at this point, so only the right arrow ends up visible.
        SetActiveArrow();
    }

    private void HideArrows()
    {
        arrowLeft.SetActive(false);
        arrowRight.SetActive(false);
    }

    private void SetActiveArrow()
    {
        // Both arrows are cleared first, so a focus value outside the three handled cases leaves
        // both hidden.
        HideArrows();

        if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE)
        {
            arrowLeft.SetActive(false);
            arrowRight.SetActive(true);
        }
        else if (episodeOnFocus == GameUtils.EpisodeType.FOREST)
        {
            arrowLeft.SetActive(true);
            arrowRight.SetActive(true);
        }
        else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO)
        {
            arrowLeft.SetActive(true);
            arrowRight.SetActive(false);
        }
    }

    private void Update()
    {
        if ( Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) )
        {
            if (!escapePressed)
            {
                escapePressed = true;
                GoBack();
            }
        }
    }

    /// <summary>
    /// Returns true only when the stored village value is exactly 20; any other value, including a
    /// larger one, returns false and keeps every endless panel locked.
    /// </summary>
    bool IsEndlessUnlocled()
    {
        int unlock = PersistentManager.GetEpisodeLevelLocks(GameUtils.EpisodeType.VILLAGE);

        if (unlock == 20)
            return true;

        return false;
    }

    void SetupLocks()
    {
        SetupVillageLock();
        SetupForestLock();
        SetupVolcanoLock();
    }

    /// <summary>
    /// The village panel has no lock text of its own. Once endless is unlocked, its lock and unlock
    /// hint are hidden and its record values are filled in; otherwise only the two record captions
    /// are hidden.
    /// </summary>
    void SetupVillageLock()
    {
        if (endlessUnlocked)
        {
            GameObject.Find("village_endless_unlocked_text").SetActiveRecursively(false);
            GameObject.Find("village_lock").SetActiveRecursively(false);
            GameObject bestScoreValue = GameObject.Find("village_best_score_value");
            GameObject gravityLevelValue = GameObject.Find("village_gravity_level_value");

            int locked = PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_VILLAGE_LOCK_PARAM);
            // A stored -1 or 0 is rewritten through UnlockEpisode, so one visit after the
            // condition is met is enough to persist it. The records are shown in either case.
            if (locked == -1 || locked == 0)
                PersistentManager.UnlockEpisode(PersistentManager.ENDLESS_VILLAGE_LOCK_PARAM);

            tk2dTextMesh mesh = bestScoreValue.GetComponent<tk2dTextMesh>();
            // Concatenating with "" turns the numeric best value into text; Commit makes tk2d
            // rebuild the mesh so the new string is drawn.
            mesh.text = "" + PersistentManager.GetBestValue(PersistentManager.ENDLESS_VILLAGE_BEST_SCORE_PARAM);
            mesh.Commit();

            mesh = gravityLevelValue.GetComponent<tk2dTextMesh>();
            mesh.text = "" + PersistentManager.GetBestValue(PersistentManager.ENDLESS_VILLAGE_BEST_GRAVITY_PARAM);
            mesh.Commit();
        }
        else
        {
            // hide best score and level if not unlocked
            GameObject.Find("village_best_score_text").SetActiveRecursively(false);
            GameObject.Find("village_gravity_level_text").SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Reveals the forest records only when village progress unlocked endless and the stored forest
    /// lock reads 1; in every other case the record captions stay hidden.
    /// </summary>
    void SetupForestLock()
    {
        // check forest end
        if (endlessUnlocked)
        {
            GameObject.Find("forrest_endless_unlocked_text").SetActiveRecursively(false);

            int locked = PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_FORREST_LOCK_PARAM);

            // This local shares its name with the field, so from here to the end of the block the
            // name refers only to the stored forest lock state, not to village progress.
            bool endlessUnlocked = false;
            if (locked == -1)
            {
                // A stored -1 is rewritten through UnlockEpisode, but this visit still shows the
                // panel as locked; the records only appear on a later load once the stored value
                // reads 1.
                PersistentManager.UnlockEpisode(PersistentManager.ENDLESS_FORREST_LOCK_PARAM);
                endlessUnlocked = false;
            }
            else if (locked == 1)
            {
                endlessUnlocked = true;
            }
            else if (locked == 0)
            {
                endlessUnlocked = false;
            }

            // A stored value other than -1, 0 or 1 also leaves the flag false, so the panel stays
            // locked.
            if (endlessUnlocked)
            {
                GameObject.Find("forrest_lock").SetActiveRecursively(false);
                GameObject.Find("forrest_lock_text").SetActiveRecursively(false);

                GameObject forrest_bestScore_obj = GameObject.Find("forrest_best_score_value");
                GameObject forrest_gravityLevel_obj = GameObject.Find("forrest_gravity_level_value");

                tk2dTextMesh mesh = forrest_bestScore_obj.GetComponent<tk2dTextMesh>();
                mesh.text = "" + PersistentManager.GetBestValue(PersistentManager.ENDLESS_FORREST_BEST_SCORE_PARAM);
                mesh.Commit();

                mesh = forrest_gravityLevel_obj.GetComponent<tk2dTextMesh>();
                mesh.text = "" + PersistentManager.GetBestValue(PersistentManager.ENDLESS_FORREST_BEST_GRAVITY_PARAM);
                mesh.Commit();
            }
            else
            {
                // Locked forest: the record captions go, but the lock sprite and its lock text
                // stay visible.
                GameObject.Find("forrest_best_score_text").SetActiveRecursively(false);
                GameObject.Find("forrest_gravity_level_text").SetActiveRecursively(false);
            }
        }
        else
        {
            // hide best score and level if not unlocked
            GameObject.Find("forrest_best_score_text").SetActiveRecursively(false);
            GameObject.Find("forrest_gravity_level_text").SetActiveRecursively(false);
            // Before the village condition is met, the forest lock text is hidden as well, leaving
            // the lock sprite and the endless-unlock hint.
            GameObject.Find("forrest_lock_text").SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Follows the same steps as SetupForestLock for the volcano objects and keys, including the -1
    /// case and the local flag that shares the field's name.
    /// </summary>
    void SetupVolcanoLock()
    {
        if (endlessUnlocked)
        {
            GameObject.Find("volcano_endless_unlocked_text").SetActiveRecursively(false);

            int locked = PersistentManager.GetEndlessEpisodeLock(PersistentManager.ENDLESS_VOLCANO_LOCK_PARAM);

            bool endlessUnlocked = false;
            if (locked == -1)
            {
                PersistentManager.UnlockEpisode(PersistentManager.ENDLESS_VOLCANO_LOCK_PARAM);
                endlessUnlocked = false;
            }
            else if (locked == 1)
            {
                endlessUnlocked = true;
            }
            else if (locked == 0)
            {
                endlessUnlocked = false;
            }

            if (endlessUnlocked)
            {
                GameObject.Find("volcano_lock").SetActiveRecursively(false);
                GameObject.Find("volcano_lock_text").SetActiveRecursively(false);

                GameObject volcano_bestScore_obj = GameObject.Find("volcano_best_score_value");
                GameObject volcano_gravityLevel_obj = GameObject.Find("volcano_gravity_level_value");

                tk2dTextMesh mesh = volcano_bestScore_obj.GetComponent<tk2dTextMesh>();
                mesh.text = "" + PersistentManager.GetBestValue(PersistentManager.ENDLESS_VOLCANO_BEST_SCORE_PARAM);
                mesh.Commit();

                mesh = volcano_gravityLevel_obj.GetComponent<tk2dTextMesh>();
                mesh.text = "" + PersistentManager.GetBestValue(PersistentManager.ENDLESS_VOLCANO_BEST_GRAVITY_PARAM);
                mesh.Commit();
            }
            else
            {
                GameObject.Find("volcano_best_score_text").SetActiveRecursively(false);
                GameObject.Find("volcano_gravity_level_text").SetActiveRecursively(false);
            }
        }
        else
        {
            // hide best score and level if not unlocked
            GameObject.Find("volcano_best_score_text").SetActiveRecursively(false);
            GameObject.Find("volcano_gravity_level_text").SetActiveRecursively(false);
            GameObject.Find("volcano_lock_text").SetActiveRecursively(false);
        }
    }

    public void GoBack()
    {
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        // Leaves for the mode selection scene; episodeOnFocus is not stored anywhere.
        Application.LoadLevel(PortingHelper.GetLevelId("mode_selection"));
    }

    /// <summary>
    /// Moves focus one step right and slides to that episode's fixed offset: VILLAGE to FOREST
    /// targets x = -GScreen.width, and FOREST to VOLCANO targets -2 × width (for example -960 with
    /// a width of 480). On VOLCANO the sound still plays but nothing moves.
    /// </summary>
    public void NextEpisode()
    {
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE)
        {
            episodeOnFocus = GameUtils.EpisodeType.FOREST;
            MoveEpisodes(-GScreen.width);
        }
        else if (episodeOnFocus == GameUtils.EpisodeType.FOREST)
        {
            episodeOnFocus = GameUtils.EpisodeType.VOLCANO;
            MoveEpisodes(-GScreen.width * 2f);
        }
        else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO)
        {
        }
    }

    /// <summary>
    /// Mirrors NextEpisode: VOLCANO to FOREST targets -GScreen.width and FOREST to VILLAGE targets
    /// 0. On VILLAGE only the sound plays.
    /// </summary>
    public void BackEpisode()
    {
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO)
        {
            episodeOnFocus = GameUtils.EpisodeType.FOREST;
            MoveEpisodes(-GScreen.width);
        }
        else if (episodeOnFocus == GameUtils.EpisodeType.FOREST)
        {
            episodeOnFocus = GameUtils.EpisodeType.VILLAGE;
            MoveEpisodes(0);
        }
        else if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE)
        {
        }
    }

    /// <summary>
    /// The target is an absolute local x rather than a distance, so each focus always lands at the
    /// same position.
    /// </summary>
    void MoveEpisodes(float moveAmount)
    {
        // hide arrows while moving
        HideArrows();
        // After 0.6 s iTween calls MoveCompleted by name on this object. Renaming that method
        // would leave the arrows hidden after every slide.
        iTween.MoveTo(episodes, iTween.Hash("time", 0.6f, "x", moveAmount, "onComplete", "MoveCompleted", "oncompletetarget", gameObject, "islocal", true));
    }

    private void MoveCompleted()
    {
        // adjust arrows
        SetActiveArrow();
    }

    /// <summary>
    /// Does nothing until village progress unlocks endless. After that it always starts the village
    /// episode, whatever panel has focus.
    /// </summary>
    public void LoadTutorial()
    {
        if (!endlessUnlocked)
            return;

        try
        {
            // Stops every running tween before the scene switch; an exception is only logged and
            // loading carries on.
            iTween.Stop();
        }
        catch (System.Exception e)
        {
            Debug.LogError("Failed to stop itween");
        }
        MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
        GameManager.Episode = GameUtils.EpisodeType.VILLAGE;
        Application.LoadLevel(PortingHelper.GetLevelId("tutorial"));
    }

    /// <summary>
    /// A branch runs only when the focused episode's ENDLESS_*_UNLOCKED flag is also true; if no
    /// branch matches, the tweens are still stopped but no sound plays and no scene loads. Each
    /// matching branch sets GameManager.Episode and loads the tutorial scene.
    /// </summary>
    public void LoadEpisode()
    {
        try
        {
            iTween.Stop();
        }
        catch (System.Exception e)
        {
            Debug.LogError("Failed to stop itween");
        }

        if (episodeOnFocus == GameUtils.EpisodeType.VILLAGE && PersistentManager.ENDLESS_VILLAGE_UNLOCKED)
        {
            MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
            GameManager.Episode = GameUtils.EpisodeType.VILLAGE;
            Application.LoadLevel(PortingHelper.GetLevelId("tutorial"));
        }
        else if (episodeOnFocus == GameUtils.EpisodeType.FOREST && PersistentManager.ENDLESS_FORREST_UNLOCKED)
        {
            MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
            GameManager.Episode = GameUtils.EpisodeType.FOREST;
            Application.LoadLevel(PortingHelper.GetLevelId("tutorial"));
        }
        else if (episodeOnFocus == GameUtils.EpisodeType.VOLCANO && PersistentManager.ENDLESS_VOLCANO_UNLOCKED)
        {
            MusicManager.GetInstance().PlayMenuSound(MusicManager.MenuSoundType.WHIP, 1f);
            GameManager.Episode = GameUtils.EpisodeType.VOLCANO;
            Application.LoadLevel(PortingHelper.GetLevelId("tutorial"));
        }
    }

    /// <summary>
    /// Runs only for a non-default locale. It swaps the label images for text and rewrites the
    /// difficulty, record and lock captions, with the last argument picked by isHD (for example 1
    /// on HD and 0.7 otherwise for the panel titles).
    /// </summary>
    private void LocalizeObject()
    {
        if (!LocaleManager.NON_DEFAULT) return;

        bool isHD = PortingHelper.isHD();

        GameObject village = GameObject.Find("village");
        GameObject forrest = GameObject.Find("forrest");
        GameObject volcano = GameObject.Find("volcano");

        LocaleManager.ReplaceLabelToTextForChild(village, "label", "label_txt", "village", isHD ? 1f : 0.7f);
        LocaleManager.ReplaceLabelToTextForChild(forrest, "label", "label_txt", "forest", isHD ? 1f : 0.7f);
        LocaleManager.ReplaceLabelToTextForChild(volcano, "label", "label_txt", "volcano", isHD ? 1f : 0.7f);

        LocaleManager.SetTextForChild(village, "easy", "easy", true, isHD ? 1f : 0.7f);
        LocaleManager.SetTextForChild(forrest, "medium", "medium", true, isHD ? 1f : 0.7f);
        LocaleManager.SetTextForChild(volcano, "hard", "hard", true, isHD ? 1f : 0.7f);

        GameObject village_box = GameObject.Find("village_score_box");
        GameObject forrest_box = GameObject.Find("forrest_score_box");
        GameObject volcano_box = GameObject.Find("volcano_score_box");

        LocaleManager.SetTextForChild(village_box, "village_best_score_text", "best_score", true, isHD ? 0.5f : 0.4f);
        LocaleManager.SetTextForChild(village_box, "village_gravity_level_text", "gravity_level", true, isHD ? 0.5f : 0.4f);
        LocaleManager.SetTextForChild(village_box, "village_endless_unlocked_text", "unlock_endless", true, isHD ? 0.6f : 0.4f);

        LocaleManager.SetTextForChild(forrest_box, "forrest_best_score_text", "best_score", true, isHD ? 0.5f : 0.4f);
        LocaleManager.SetTextForChild(forrest_box, "forrest_gravity_level_text", "gravity_level", true, isHD ? 0.5f : 0.4f);
        // Korean uses smaller values for the forest and volcano lock texts (0.4 or 0.3, against
        // 0.45 or 0.35).
        if(LocaleManager.KR)
        {
            LocaleManager.SetTextForChild(forrest_box, "forrest_lock_text", "unlock_forest_txt", true, isHD ? 0.4f : 0.3f);
        }
        else
        {
            LocaleManager.SetTextForChild(forrest_box, "forrest_lock_text", "unlock_forest_txt", true, isHD ? 0.45f : 0.35f);
        }
        LocaleManager.SetTextForChild(forrest_box, "forrest_endless_unlocked_text", "unlock_endless", true, isHD ? 0.6f : 0.4f);

        LocaleManager.SetTextForChild(volcano_box, "volcano_best_score_text", "best_score", true, isHD ? 0.5f : 0.4f);
        LocaleManager.SetTextForChild(volcano_box, "volcano_gravity_level_text", "gravity_level", true, isHD ? 0.5f : 0.4f);
        if(LocaleManager.KR)
        {
            LocaleManager.SetTextForChild(volcano_box, "volcano_lock_text", "unlock_volcano_txt", true, isHD ? 0.4f : 0.3f);
        }
        else
        {
            LocaleManager.SetTextForChild(volcano_box, "volcano_lock_text", "unlock_volcano_txt", true, isHD ? 0.45f : 0.35f);
        }
        LocaleManager.SetTextForChild(volcano_box, "volcano_endless_unlocked_text", "unlock_endless", true, isHD ? 0.6f : 0.4f);
    }
}
