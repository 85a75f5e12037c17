using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DebugMgr : MonoBehaviour
{


    public static void LogMessage(string message)
    {
        #if Debugger
        Debug.Log(message);
        #endif
    }

    public static void LogMessage(int message)
    {
        #if Debugger
        Debug.Log(message);
        #endif
    }



}
