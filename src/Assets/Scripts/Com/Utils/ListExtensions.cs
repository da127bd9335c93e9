/*
 * Picks or removes a random list element, returning default(T) when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ListExtensions
{
  public static T GetRandomItem<T>(this List<T> list)
  {
    return list.Count > 0 ? list[UnityEngine.Random.Range(0, list.Count)] : default(T);
  }

  public static T RemoveRandomItem<T>(this List<T> list)
  {
    if(list.Count >0)
    {
      T item = list[UnityEngine.Random.Range(0, list.Count)];
      // Remove drops the first element equal to the pick, which may sit at a lower index when the
      // list has duplicates.
      list.Remove(item);

      return item;
    }

    return default(T);
  }

  public static bool IsNullOrEmpty<T>(this List<T> list)
  {
    return list == null || list.Count == 0;
  }
}
