/*
 * Popup configuration lookup, built once from the PopupsConfig resource at construction.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class PopupDictionary : AbstractFactory<PopupData, PopupId>
{
    private List<PopupData> _data = new List<PopupData>();

    public PopupDictionary()
    {
        Filling();
    }

    protected override void Filling()
    {
        _data = FileManager.LoadConfigFromResources<List<PopupData>>("PopupsConfig");
    }

    public override PopupData GetObject(PopupId popupId)
    {
        // Duplicate ids resolve to the first entry; an unknown id is logged and returns null.
        var popupData = _data.FirstOrDefault(a => a.PopupId == popupId);

        if (popupData == null)
            Debug.Log("Missing data for Popup = " + popupId);

        return popupData;
    }
}
