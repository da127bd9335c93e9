using UnityEngine;

namespace Com.Game.Level1
{
    public class ActivateDrawerPopup : MonoBehaviour
    {
        private void Start()
        {
            var obj = GameObject.Find("355.OpenPhone2");
            if (obj != null)
            {
                gameObject.SetActive(obj.GetComponent<AbstractQuestObject>().State == QuestObjectState.Complete);
            }
        }
    }
}
