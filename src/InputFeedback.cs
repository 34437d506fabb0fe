/*
 * Singleton system that gives visual feedback for left-button presses while the main game state is
 * active. Each press spawns the feedback prefab on the UI canvas at the pressed point and records
 * its real spawn time. Every late update, one entry older than half a second is despawned. After
 * each level load, one instance is spawned and returned at once, so nothing from that call stays
 * visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputFeedback : SystemBase
{
    /// <summary>
    /// Pairs a spawned effect with the real time it was created, so LateUpdate can expire it.
    /// </summary>
    class FeedbackUnit
    {
        public RectTransform feedBackTrans;
        public float createTime;
    }
    const string FEED_BACK_PATH = "Prefabs/DLEffects/UI_06";
    List<FeedbackUnit> mList = new List<FeedbackUnit>();

    /// <summary>
    /// The lock makes lazy creation happen at most once if Instance is read from several threads.
    /// </summary>
    static object mLock = new object();
    static InputFeedback mInstance = null;

    public InputFeedback() :
        base()
    {
    }

    public static InputFeedback Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new InputFeedback();
                }
                return mInstance;
            }
        }
    }

    protected override void OnSystemLevelWasLoaded(int levelId)
    {
        base.OnSystemLevelWasLoaded(levelId);
        Transform t = SpawnManager.Instance.SpawnItemByPath(FEED_BACK_PATH, (int)EAssetType.EAT_Item);
        SpawnManager.Instance.DespawnItem(t);

    }

    protected override void OnSystemLateUpdate(float deltaTime)
    {
        base.OnSystemLateUpdate(deltaTime);
        // Before any game state exists there is nothing to check, so input is ignored.
        if (GameStateManager.Instance.pCurrentGS == null)
        {
            return;
        }
        if (GameStateManager.Instance.pCurrentGS.pGameState == EGameState.GSMain)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 pos = Input.mousePosition;
                Vector2 localPoint = Vector2.zero;
                // Converts the screen pixel position into the canvas's local space through the UI
                // camera; anchoredPosition below expects that space, not screen pixels.
                RectTransformUtility.ScreenPointToLocalPointInRectangle(UIManager.Instance.pCanvas.transform as RectTransform, pos, UIManager.Instance.pUICamera, out localPoint);
                pos = localPoint;
                RectTransform tran = SpawnManager.Instance.SpawnItemByPath(FEED_BACK_PATH, (int)EAssetType.EAT_Item) as RectTransform;
                // Passing false keeps the prefab's local values instead of preserving its world
                // position under the new parent.
                tran.SetParent(UIManager.Instance.pCanvas.transform, false);
                tran.anchoredPosition = pos;
                FeedbackUnit fbu = new FeedbackUnit();
                fbu.feedBackTrans = tran;
                // realtimeSinceStartup ignores Time.timeScale, so effects still expire while the
                // game is paused.
                fbu.createTime = Time.realtimeSinceStartup;
                mList.Add(fbu);

            }

            // The break removes at most one expired entry per frame and avoids indexing past the
            // shifted list; two effects expiring together leave over consecutive frames.
            for (int i = 0; i < mList.Count; i++)
            {
                if (Time.realtimeSinceStartup - mList[i].createTime > 0.5f)
                {
                    SpawnManager.Instance.DespawnItem(mList[i].feedBackTrans);
                    mList.RemoveAt(i);
                    break;
                }
            }
        }
    }
}
