using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example's scene with a fresh save folder, a seeded Random and standard error kept in Log,
/// driven by the example's commands.
/// </summary>
public class Play
{
    public readonly StringWriter Log = new StringWriter();

    public Play(int seed = 1)
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Console.SetError(Log);
        Advertisement.nextResult = ShowResult.Finished;
        Host.SetNetwork(NetworkReachability.ReachableViaLocalAreaNetwork);
        UnityEngine.Random.InitState(seed);
        Restart();
    }

    public PopupManager.PopupType Popup => SingletonOneScene<PopupManager>.Instance.PopupCurrentType;

    public BallHealth[] Balls => UnityEngine.Object.FindObjectsOfType<BallHealth>();

    /// <summary>
    /// A new run of the program on the same saves.
    /// </summary>
    public void Restart()
    {
        BallDestroy.highScore = 0;
        ExampleScene.Build();
        Run("frames 1");
    }

    public string Run(string commands)
    {
        return string.Concat(commands.Split(';').Select(Commands.Run));
    }

    /// <summary>
    /// Fires at the first ball until the popup leaves InGame.
    /// </summary>
    public void PlayOut()
    {
        for (int i = 0; i < 3000 && Popup == PopupManager.PopupType.InGame; i++)
        {
            Run("fire; frames 1; hit; frames 1");
        }
    }
}
