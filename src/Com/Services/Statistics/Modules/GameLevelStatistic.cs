/*
 * Measures the real time between completions of quest objects and sends each gap to
 * StatisticController as a timing hit. A repeating timer adds up elapsed real time. Each
 * completion logs that total, labelled with the object's name and named after the active scene,
 * then sets the total back to zero. Objects whose names contain an ignored substring are neither
 * logged nor allowed to reset the timer.
 */
using Com.Game;
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

namespace Com.Services.Statistics.Modules
{
    public class GameLevelStatistic : MonoBehaviour
    {
        private const string CATEGORY_NAME = "Quest Objects Action";
        
        /// <summary>
        /// Entries are matched as case-sensitive substrings, so "groupDoor" is ignored and
        /// "GroupDoor" is not.
        /// </summary>
        private List<string> _ignoreList = new List<string>() { "group", "sequence", "groop" };

        private float _timeSinceLastAction;
        private float _lastTickTime;

        void Start()
        {
            _timeSinceLastAction = 0;
            _lastTickTime = Time.realtimeSinceStartup;

            // The repeat rate is the frame delta at Start. Because TimerTick adds measured
            // real-time differences, the rate changes only how finely time is counted, not the
            // total.
            InvokeRepeating("TimerTick", 0f, Time.deltaTime);
        }

        void OnEnable()
        {
            // AbstractQuestObject.OnComplete is static, so subscribing here and unsubscribing in
            // OnDisable stops a disabled component from still receiving completions.
            AbstractQuestObject.OnComplete += OnCompleteQuestObjectHandler;
        }

        void OnDisable()
        {
            AbstractQuestObject.OnComplete -= OnCompleteQuestObjectHandler;
        }

        private void OnCompleteQuestObjectHandler(AbstractQuestObject questObject)
        {
            string eventLabel = questObject.name;
            if (IsInIgnoreList(eventLabel))
                return;

            SingletonMonoBehaviour<StatisticController>.Instance.LogTiming(CATEGORY_NAME, GetEventTime(),
                                                                           SceneManager.GetActiveScene().name, eventLabel);
            // The reset happens only for logged objects, so time spent on ignored objects counts
            // toward the next logged one.
            _timeSinceLastAction = 0;
        }

        private bool IsInIgnoreList(string name)
        {
            bool isIgnore = false;
            foreach (string item in _ignoreList)
            {
                isIgnore = name.Contains(item);
                if (isIgnore)
                    break;
            }
            return isIgnore;
        }

        private long GetEventTime()
        {
            // For example, 2.5 seconds becomes 2500 ms. The cast drops any fractional millisecond.
            return (long)TimeSpan.FromSeconds(_timeSinceLastAction).TotalMilliseconds;
        }

        private void TimerTick()
        {
            // realtimeSinceStartup is not scaled by Time.timeScale, so slowed or paused game time
            // still counts fully.
            var deltaTime = Time.realtimeSinceStartup - _lastTickTime;
            _lastTickTime = Time.realtimeSinceStartup;
            _timeSinceLastAction += deltaTime;
        }

        /// <summary>
        /// ContextMenu lets this be run from the component's menu in the Inspector to check the
        /// current count.
        /// </summary>
        [ContextMenu("print")]
        private void PrintTiming()
        {
            Debug.LogFormat("time since last action in seconds:{0} milliseconds:{1}",
                            _timeSinceLastAction.ToString(),
                            TimeSpan.FromSeconds(_timeSinceLastAction).TotalMilliseconds
                            );
        }
    }
}
