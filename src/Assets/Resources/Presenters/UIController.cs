using UnityEngine;

public abstract class UIController<T> : MonoBehaviour
{
    public T View;
	// Use this for initialization
	private void Awake () {
        OnCreate();
	}

    // Use this for initialization
    private void Start()
    {
        OnStart();
    }

    /// <summary>
    /// Вызывается, когда все готово для инициализации контроллера
    /// </summary>
    protected virtual void OnCreate() { }

    /// <summary>
    /// Вызывается перед первым обновлением кадра
    /// </summary>
    protected virtual void OnStart() { }
}
