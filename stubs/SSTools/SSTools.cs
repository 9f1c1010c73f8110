// Stand-in for the SSTools toast plug-in: says the message on standard error.
public static class SSTools
{
    public enum Position
    {
        top
    }

    public enum Time
    {
        twoSecond
    }

    public static void ShowMessage(string msg, Position position, Time time)
    {
        UnityEngine.Debug.Log("Toast (" + position + ", " + time + "): " + msg);
    }
}
