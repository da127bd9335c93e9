/*
 * Sorts the screen into one of three aspect-ratio groups from width divided by height. The check
 * runs lazily on the first read of Device and is then cached together with Resolution.
 */
using UnityEngine;
using System;

public class ScreenResolutionController
{
    #region private field
#region constant fields

    private const float iPadScreenRatio = 1.33f;
    private const float iPhoneScreenRatio = 1.5f;
    private const float iPhoneWideScreenRatio = 1.78f;

#endregion

    public enum DeviceResolution
    {
        iPad,
        iPhone,
        iPhoneWide
    }

    private static DeviceResolution _device;
    #endregion

    #region properties, indexers

    /// <summary>
    /// This is set only by DetectDevice, so it stays at its default until Device has been read
    /// once.
    /// </summary>
    public static Vector2 Resolution;

    static bool _isInit = false;

    public static DeviceResolution Device
    {
        get
        {
            // Detection runs once, so later changes of resolution or orientation are not picked
            // up.
            if (!_isInit)
            {
                _device = DetectDevice();
                _isInit = true;
            }

            return _device;
        }
    }

    private static DeviceResolution DetectDevice()
    {
        Resolution = new Vector2(Screen.width, Screen.height);

        // The ratio is rounded to two decimals. For example, 2048x1536 gives 1.33 (iPad), 960x640
        // gives 1.5 (iPhone) and 1920x1080 gives 1.78 (iPhoneWide). A portrait screen such as
        // 640x960 gives 0.67 and so falls into iPad.
        var screenRatio = (float)Math.Round((double)Resolution.x / Resolution.y, 2);

        if (screenRatio <= iPadScreenRatio)
        {
            return DeviceResolution.iPad;
        }
        if (screenRatio <= iPhoneScreenRatio)
        {
            return DeviceResolution.iPhone;
        }
        return DeviceResolution.iPhoneWide;
    }
    #endregion            
}
