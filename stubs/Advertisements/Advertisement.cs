// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ads are fetched; Show
// "plays" the video and hands the result to resultCallback on the next frame.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        /// <summary>
        /// The result every video ends with; Finished unless a caller sets another.
        /// </summary>
        public static ShowResult nextResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("Advertisement: Initialize " + gameId);
        }

        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Advertisement: Show " + placementId);
            new GameObject("Advertisement").AddComponent<VideoPlayer>().options = showOptions;
        }

        class VideoPlayer : MonoBehaviour
        {
            internal ShowOptions options;

            void Update()
            {
                ShowOptions finished = options;
                options = null;
                Destroy(gameObject);
                finished?.resultCallback?.Invoke(nextResult);
            }
        }
    }
}
