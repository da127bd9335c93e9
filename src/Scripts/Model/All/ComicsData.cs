/*
 * One comic's shown flag, stored in PlayerPrefs as 1 or 0 under the comic's name plus _IS_SHOWED,
 * for example StartWffComics_IS_SHOWED. Any nonzero value reads as shown.
 */
using UnityEngine;

namespace Com.Comics
{
    public class ComicsData
    {
        private const string IsShowedPostfixPrefs = "_IS_SHOWED";

        public ComicsType Comics;

        public ComicsData(ComicsType comics)
        {
            Comics = comics;
        }

        private string IsShowedPrefs
        {
            get
            {
                return string.Format("{0}{1}", Comics.ToString(), IsShowedPostfixPrefs);
            }
        }

        public bool IsShowed
        {
            get
            {
                return PlayerPrefs.GetInt(IsShowedPrefs, 0) != 0;
            }
            set
            {
                PlayerPrefs.SetInt(IsShowedPrefs, value ? 1 : 0);
            }
        }
    }
}
