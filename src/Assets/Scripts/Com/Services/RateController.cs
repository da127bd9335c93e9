/*
 * Keeps rating-prompt state in SerializedPrefs values, decides when a rating request is due, and
 * opens the voting URL.
 */
using UnityEngine;

public class RateController : SingletonMonoBehaviour<RateController>
{
    public SerializedPrefsInt CountCompletePaintings;
    public SerializedPrefsBool IsVotingAvailibale;
    public SerializedPrefsBool GameLevel1Passed;
    public SerializedPrefsBool IsShowedAfterGameLevelPassed;
    
    /// <summary>
    /// The prefs fields stay null until this runs, so IsReadyToVote and RateNow need OnAwake first.
    /// </summary>
    protected override void OnAwake()
    {
        CountCompletePaintings = new SerializedPrefsInt("RateController.CompletePaintings".EncryptToBase64(), 0);
        IsVotingAvailibale = new SerializedPrefsBool("RateController.IsVotingAvailibale".EncryptToBase64(), true);
        IsShowedAfterGameLevelPassed = new SerializedPrefsBool("IsShowedAfterGameLevelPassed".EncryptToBase64(), false);
        GameLevel1Passed = new SerializedPrefsBool("GameLevel1Passed".EncryptToBase64(), false);
    }
    
    #region properties, indexers

    public bool IsReadyToVote
    {
        // True only when voting is available and either exactly two paintings are complete or
        // level 1 is passed with the after-level prompt unshown; a count of 3 without level 1
        // gives false.
        get { return IsVotingAvailibale.Value && (CountCompletePaintings.Value == 2 || (GameLevel1Passed.Value && !IsShowedAfterGameLevelPassed.Value)); }
    }

    #endregion
    
    public void RateNow()
    {
        Application.OpenURL(ServicesIds.VotingURL);
        // Clearing this makes IsReadyToVote false from now on.
        SingletonMonoBehaviour<RateController>.Instance.IsVotingAvailibale.Value = false;
    }

}
