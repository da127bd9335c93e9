using System;
using UnityEngine;

namespace Com.Game
{
    /// <summary>
    /// Pairs a sound type with the name of the sound to play.
    /// </summary>
    [Serializable]
    public class QuestObjectSound
    {
        public QuestObjectSoundType SoundType;
        public string SoundName;

        public QuestObjectSound(QuestObjectSoundType soundType, string soundName)
        {
            SoundType = soundType;
            SoundName = soundName;
        }
    }
}
