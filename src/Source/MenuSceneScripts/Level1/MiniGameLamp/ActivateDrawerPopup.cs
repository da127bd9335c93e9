/*
 * Makes this object active only when the scene object "355.OpenPhone2" has a quest state of
 * Complete. If that object is missing, the active state is left unchanged.
 */
using UnityEngine;

namespace Com.Game.Level1
{
    public class ActivateDrawerPopup : MonoBehaviour
    {
        private void Start()
        {
            var openPhoneObject = GameObject.Find("355.OpenPhone2");
            if (openPhoneObject != null)
            {
                gameObject.SetActive(openPhoneObject.GetComponent<AbstractQuestObject>().State == QuestObjectState.Complete);
            }
        }
    }
}
