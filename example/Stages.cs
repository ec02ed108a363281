using UnityEngine;
using UnityEngine.UI;

// The canvas prefab every stage instantiates, and the stage scenes Scene1 to Scene5.
public static partial class Host
{
    static void RegisterStages()
    {
    }
}
