/*
 * Hands out one ComicsData per comic, made on first request and then reused. SetComicsShowed
 * stores the flag before raising OnComicsShowed.
 */
using System;
using System.Collections.Generic;

namespace Com.Comics
{
    public static class ComicsDictionary
    {
        private static readonly Dictionary<ComicsType, ComicsData> _comicsData = new Dictionary<ComicsType, ComicsData>();

        public static event Action<ComicsType> OnComicsShowed;

        public static ComicsData GetComicsDataByType(ComicsType comics)
        {
            ComicsData data;
            // The cache only saves allocations: the flag lives in PlayerPrefs, so any instance for
            // a comic reads the same value.
            if (!_comicsData.TryGetValue(comics, out data))
            {
                data = new ComicsData(comics);
                _comicsData.Add(comics, data);
            }
            return data;
        }

        public static void SetComicsShowed(ComicsType comics)
        {
            GetComicsDataByType(comics).IsShowed = true;

            if (OnComicsShowed != null)
                OnComicsShowed(comics);
        }
    }
}
