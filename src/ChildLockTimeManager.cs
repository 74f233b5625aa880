/*
 * Loads the lock scene once the seconds saved in DateTimeAdd have passed since the time saved in
 * DateTime.
 */
using UnityEngine;
using System;

public class ChildLockTimeManager : MonoBehaviour {
    //时间
    private string dateTimeST;
    private int dateTimeAdd;

    private DateTime CurDT;

    private bool isDvalueTimeCount;

    void Start () {
        isDvalueTimeCount = true;
        dateTimeST = PlayerPrefs.GetString("DateTime");
        dateTimeAdd = PlayerPrefs.GetInt("DateTimeAdd");
    }

    void Update () {
        if (isDvalueTimeCount&&dateTimeST!= string.Empty&&dateTimeAdd!=0)
        {
            CurDT = System.DateTime.Now;
            System.DateTime startTime = System.Convert.ToDateTime(dateTimeST);

            // Ticks are 100 ns, so dividing by ten million gives seconds; for example, a start 600
            // s ago with DateTimeAdd 600 gives dValueLast 0, and loading waits until it turns
            // positive.
            double dValueTime = (CurDT.Ticks - startTime.Ticks) / 10000000.0f;

            double dValueLast = dValueTime - dateTimeAdd; 

            if (dValueLast > 0)
            {

                isDvalueTimeCount = false;

                MainAppManager.GetInstanse().LoadSceneAssetBundle("tuse_LockScene_v001");
            }
        }
    }
}
