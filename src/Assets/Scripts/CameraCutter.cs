/*
 * Sizes every listed tk2d camera by ad state, leaving a strip free at the bottom while an ad
 * shows. It applies the settings on enable and again after each successful in-app purchase.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraCutter : MonoBehaviour
{
    [SerializeField]
    private List<tk2dCamera> cameras;

    private void Awake()
    {
    }

    private void OnEnable()
    {
        // Unsubscribed in OnDisable, so a disabled cutter does not react to purchases.
        Store.InAppController.OnPurchaseSuccesses += OnInApp;
        SetCameras();
    }

    private void OnDisable()
    {
        Store.InAppController.OnPurchaseSuccesses -= OnInApp;
    }

    private void OnInApp(Store.InAppProduct obj)
    {

        SetCameras();
    }

    private void SetCameras()
    {
        // While an ad is active, the viewport starts 13% up and keeps 87% of the height. Pixels
        // per meter drop from 100 to 87, the same ratio as the height.
        if (SingletonMonoBehaviour<Advertisment.AdvertismentController>.Instance.IsAdActive)
        {
            cameras.ForEach(obj =>
            {
                obj.CameraSettings.orthographicPixelsPerMeter = 87;
                obj.CameraSettings.rect = new Rect(0, 0.13f, 1, 0.87f);
            });
        }
        else
        {
            cameras.ForEach(obj =>
            {
                obj.CameraSettings.orthographicPixelsPerMeter = 100;
                obj.CameraSettings.rect = new Rect(0, 0, 1, 1);
            });
        }
    }
}
