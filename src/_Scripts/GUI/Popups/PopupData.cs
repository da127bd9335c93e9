/*
 * Popup config entry read from JSON into private fields marked JsonProperty. The read-only
 * properties are JsonIgnore, so they are not written out as duplicate keys.
 */
using Newtonsoft.Json;

public sealed class PopupData
{
    #region Serialized Fields

    [JsonProperty] private PopupId _popupId;

    [JsonProperty] private PopupType _popupType;

    [JsonProperty] private string _resourcesPath;

    #endregion

    #region Properties

    [JsonIgnore]
    public PopupId PopupId { get { return _popupId; } }

    [JsonIgnore]
    public PopupType PopupType { get { return _popupType; } }

    [JsonIgnore]
    public string ResourcesPath { get { return _resourcesPath; } }

    #endregion
}
