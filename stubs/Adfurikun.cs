// Stand-in for the Adfurikun reward-movie ad SDK. Ready once initialised, unless the host or a test
// has said no movie can be had; playing reports StartPlaying, FinishedPlaying and AdClose, in that
// order, to MovieRewardCallback of the registered object. No movie is fetched or shown.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility
{
    // Both sets of names the game uses: one value a status.
    public enum ADF_MovieStatus
    {
        PrepareSuccess = 0, READY = 0,
        StartPlaying = 1, START = 1,
        FinishedPlaying = 2, FINISHED = 2,
        FailedPlaying = 3, FAILED = 3,
        AdClose = 4, CLOSED = 4,
    }

    public const string APP_ID = "stand-in";
    public static bool bMovieCanBeHad = true;
    public static int iPlayed;
    static bool bInitialized;
    static GameObject gCallbackObject;

    public static void Initialize(GameObject callbackObject)
    {
        bInitialized = true;
        gCallbackObject = callbackObject;
    }

    public static bool IsPrepared() { return bInitialized && bMovieCanBeHad; }

    public static void Play()
    {
        if (!IsPrepared()) { Report(ADF_MovieStatus.FailedPlaying); return; }
        iPlayed++;
        System.Console.WriteLine("Adfurikun movie played");
        Report(ADF_MovieStatus.StartPlaying);
        Report(ADF_MovieStatus.FinishedPlaying);
        Report(ADF_MovieStatus.AdClose);
    }

    static void Report(ADF_MovieStatus status)
    {
        if (gCallbackObject != null)
            gCallbackObject.SendMessage("MovieRewardCallback", new ArrayList { (int)status, APP_ID, "stand-in-network" });
    }

    public static void Reset() { bInitialized = false; gCallbackObject = null; bMovieCanBeHad = true; iPlayed = 0; }
}
