/*
 * Wraps Google Play Games events and quests behind checks that need a platform instance, the
 * relevant client and a signed-in local user. Events are incremented directly. The quest list UI
 * passes a user's request to accept a quest or claim a milestone to the matching platform call.
 * Each call reports its outcome through an abstract callback that a subclass must implement.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi.Quests;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public abstract class AQuestService : MonoBehaviour
{
    public static bool IsEvents()
    {
        return PlayGamesPlatform.Instance != null &&
        PlayGamesPlatform.Instance.Events != null &&
        Social.localUser.authenticated;
    }

    public static bool IsQuests()
    {
        return PlayGamesPlatform.Instance != null &&
        PlayGamesPlatform.Instance.Quests != null &&
        Social.localUser.authenticated;
    }

    /// <summary>
    /// Does nothing when IsEvents fails, so increments sent before sign-in are dropped rather than
    /// queued.
    /// </summary>
    public static void SendQuestEvent(string id, uint value)
    {
        if (IsEvents())
        {
            PlayGamesPlatform.Instance.Events.IncrementEvent(id, value);
        }
    }

    public void ViewQuests()
    {
        if (IsQuests())
        {
            PlayGamesPlatform.Instance.Quests.ShowAllQuestsUI(
                (result, quest, milestone) => {
                    // A request whose quest or milestone is null is ignored, so no platform call
                    // or callback follows.
                    if (result == QuestUiResult.UserRequestsQuestAcceptance && quest != null)
                        AcceptQuest(quest);
                    if (result == QuestUiResult.UserRequestsMilestoneClaiming && milestone != null)
                        ClaimMilestone(milestone);
                });
        }
    }

    private void AcceptQuest(IQuest toAccept)
    {
        PlayGamesPlatform.Instance.Quests.Accept(toAccept,
            AcceptQuestCallBack
            );
    }

    private void ClaimMilestone(IQuestMilestone toClaim)
    {
        PlayGamesPlatform.Instance.Quests.ClaimMilestone(toClaim,
            ClaimMilestoneCallback);
    }

    public abstract void AcceptQuestCallBack(QuestAcceptStatus status, IQuest quest);

    public abstract void ClaimMilestoneCallback(QuestClaimMilestoneStatus status, IQuest quest, IQuestMilestone milestone);
}
