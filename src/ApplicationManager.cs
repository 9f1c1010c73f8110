/*
 * Reports the device as connected unless reachability reads NotReachable.
 */
using UnityEngine;

public class ApplicationManager : Singleton<ApplicationManager>
{
    public bool IsConnectInternet()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
