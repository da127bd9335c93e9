/*
 * Starts a Google Analytics session at Start and starts another when the app resumes after a pause
 * of more than 30 seconds.
 */
using UnityEngine;
using System;
using Com.Services.Statistics;

public class StatisticService : SingletonMonoBehaviour<StatisticService>
{
    [SerializeField]
    private GoogleAnalyticsV4 componentAnalitycs;

    /// <summary>
    /// Setting this at construction means a resume with no recorded pause is measured from when the
    /// component was created.
    /// </summary>
    private DateTime timeOfPauseStarted = DateTime.Now;

    void Start()
    {
        componentAnalitycs.StartSession();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
            timeOfPauseStarted = DateTime.Now;
        else
        {
            // For example, a 45-second pause starts a new session, while a 20-second pause
            // continues the current one.
            if ((DateTime.Now - timeOfPauseStarted).TotalSeconds > 30) //Новая сессия еслди более 30 секунд
            {
                componentAnalitycs.StartSession();
            }
        }
    }
}
