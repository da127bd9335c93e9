using UnityEngine;

public abstract class UIView : MonoBehaviour
{
    // Use this for initialization
    private void Awake()
    {
        OnCreate();
    }

    // Use this for initialization
    private void Start()
    {
        OnStart();
    }

    /// <summary>
    /// Вызывается, когда все готово для инициализации вида
    /// </summary>
    protected virtual void OnCreate() { }

    /// <summary>
    /// Вызывается перед первым обновлением кадра
    /// </summary>
    protected virtual void OnStart() { }

    public virtual void OnUpdateView(object model)
    {
    }

    /// <summary>
    /// Виртуальный метод для активации прослушивания событий.
    /// </summary>
    protected virtual void OnEnable()
    {
    }

    /// <summary>
    /// Виртуальный метод для деактивации прослушивания событий.
    /// </summary>
    protected virtual void OnDisable()
    {
    }

    private void OnDestroy()
    {
        OnReleaseResources();
    }

    /// <summary>
    /// Виртуальный метод для высвобождения ресурсов.
    /// </summary>
    protected virtual void OnReleaseResources()
    {
    }
}
