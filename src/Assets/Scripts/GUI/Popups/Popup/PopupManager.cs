/*
 * Keeps a stack of popup screens under its own transform and shows each one through a popup camera
 * created in OnAwake. A shared backdrop dummy sits behind the popups. ShowPopup loads a popup's
 * prefab from its dictionary entry. If the top popup is still shown, ShowPopup hides it first and
 * retries from the hide callback. Closing ends in ComleteHidePopup, which raises OnPopupHide,
 * destroys the top screen and re-shows the one beneath it. Once the stack is empty, it clears the
 * backdrop. Loading a scene destroys every popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public sealed class PopupManager : SingletonMonoBehaviour<PopupManager>
{
    private const string PopupsCameraResourcesPath = "GUI/CommonPopupsCamera";

    /// <summary>
    /// Used as a stack: the last element is the top popup, the one shown, hidden and reported in
    /// events.
    /// </summary>
    [SerializeField] private List<AbstractPopupScreen> _activePopups = new List<AbstractPopupScreen>();

    private PopupDictionary _popupDictionary;

    private PopupDummy _popupBackDummy;

    private Camera _popupsCamera;

    private PopupId _cachedPopupId;
    
    public static event Action<PopupId> OnPopupShow;

    public static event Action<PopupId> OnPopupHide;

    public static event Action<PopupId> OnMiniGameComplete;

    public PopupDictionary PopupDictionary
    {
        get
        {
            if (_popupDictionary == null)
                _popupDictionary = new PopupDictionary();

            return _popupDictionary;
        }
    }

    /// <summary>
    /// True while any screen is in the list, including screens kept hidden beneath the top one.
    /// </summary>
    public bool IsPopupOpened { get { return _activePopups.Any(); } }

    public tk2dCamera TK2DCamera { get; private set; }

    protected override void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelLoaded;
    }

    protected override void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelLoaded;
    }

    protected override void OnLevelLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        // Each screen's object is destroyed before the list is cleared, because the list holds
        // only references.
        _activePopups.ForEach(screen => Destroy(screen.gameObject));
        _activePopups.Clear();

        _popupBackDummy.Hide();
        _popupBackDummy.SetBlockColliderState(false);
    }

    /// <summary>
    /// The backdrop dummy comes from the camera prefab, so show, hide and scene-load code depends
    /// on this running first.
    /// </summary>
    protected override void OnAwake()
    {
        var popupsCamera = Instantiate(Resources.Load(PopupsCameraResourcesPath)) as GameObject;

        _popupsCamera = popupsCamera.GetComponent<Camera>();
        TK2DCamera = popupsCamera.GetComponent<tk2dCamera>();
        popupsCamera.transform.SetParent(transform);
        popupsCamera.transform.localPosition = new Vector3(0f, 0f, -200f);

        _popupBackDummy = popupsCamera.GetComponentInChildren<PopupDummy>();
    }

    public void OnPopupMiniGameComplete(PopupId popupID)
    {
        if (OnMiniGameComplete != null)
            OnMiniGameComplete(popupID);
    }

    public void ShowPopup(PopupId popupId)
    {
        var popupData = PopupDictionary.GetObject(popupId);

        // Passing true keeps the hidden screen in the list under the new popup, so ShowOldPopup
        // can bring it back later.
        if (_activePopups.Any() && _activePopups.Last().IsShown)
            HidePopup(() => ShowPopup(popupId), true);
        else
        {
            var popupResources = Resources.Load(popupData.ResourcesPath);

            // If the prefab does not load, nothing is added and OnPopupShow is not raised.
            if (popupResources != null)
            {
                var popup = Instantiate(popupResources) as GameObject;
                popup.transform.SetParent(transform);
                popup.transform.localPosition = new Vector3(0f, 0f, -120f);

                _activePopups.Add(popup.GetComponent<AbstractPopupScreen>());
                _activePopups.Last().Show(popupData.PopupId, _popupsCamera);

                // Only fullscreen popups fade the backdrop in, but its collider blocks input for
                // every popup type.
                if (popupData.PopupType == PopupType.Fullscreen)
                    _popupBackDummy.Show();

                _popupBackDummy.SetBlockColliderState(true);

                if (OnPopupShow != null)
                    OnPopupShow(popupId);
            }
        }
    }

    private void ShowOldPopup()
    {
        if (_activePopups.Any())
        {
            var currentScreen = _activePopups.Last();
            // Re-shows the new top screen using the id stored in its own popup data.
            currentScreen.Show(currentScreen.PopuData.PopupId, _popupsCamera);
        }
    }

    public void HidePopup()
    {
        if (_activePopups.Any())
        {
            Debug.Log(_activePopups.Last().transform.name);
            // Removal from the list waits for the screen's hide callback, so the list changes only
            // after the hide finishes.
            _activePopups.Last().Hide(() => ComleteHidePopup());
        }
    }

    private void HidePopup(Action callback, bool hideByAnotherPopup)
    {
        if (_activePopups.Any())
            _activePopups.Last().Hide(() =>
            {
                ComleteHidePopup(hideByAnotherPopup);

                if (callback != null)
                    callback();
            });
    }

    public void ResetPreLastPopup()
    {
        // Needs more than two entries: with [A, B, C], B is destroyed and removed; with two or
        // fewer, nothing happens.
        if (_activePopups.Count() > 2)
        {
            var preLastPopup = _activePopups[_activePopups.Count() - 2];
            Destroy(preLastPopup.gameObject);
            _activePopups.Remove(preLastPopup);
        }
    }

    public void ResetPopups()
    {
        // Removes every screen that reports it is not shown, such as screens left beneath the top
        // by hide-by-another.
        while (_activePopups.Any(obj => !obj.IsShown))
        {
            var index = _activePopups.FindIndex(obj => !obj.IsShown);
            Destroy(_activePopups[index].gameObject);
            _activePopups.RemoveAt(index);
        }
    }

    private void ComleteHidePopup(bool hideByAnotherPopup = false)
    {
        // Raised before any removal, so handlers get the id of the popup being hidden.
        if (OnPopupHide != null)
            OnPopupHide(_activePopups.Last().PopuData.PopupId);

        // When another popup takes over, the screen stays listed and the backdrop stays up for the
        // incoming popup.
        if (!hideByAnotherPopup)
        {
            var hidePopup = _activePopups.Last();
            _activePopups.RemoveAt(_activePopups.Count - 1);
            Destroy(hidePopup.gameObject);

            if (_activePopups.Any())
                ShowOldPopup();
            else
            {
                // The fade-out depends on the type of the last popup removed, while the collider
                // is released once no popups remain.
                if (hidePopup.PopuData.PopupType == PopupType.Fullscreen)
                    _popupBackDummy.Hide(0.2f);

                _popupBackDummy.SetBlockColliderState(false);
            }
        }
    }

    /// <summary>
    /// Waits 0.1 seconds, then shows _cachedPopupId, so that field must be set before the coroutine
    /// starts.
    /// </summary>
    private IEnumerator OpenPopupWithDelay()
    {
        yield return new WaitForSeconds(0.1f);
        ShowPopup(_cachedPopupId);
    }
}
