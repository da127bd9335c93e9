/*
 * An empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3TryUseDisk : MonoBehaviour
    {
    }
}
