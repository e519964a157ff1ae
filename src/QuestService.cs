using UnityEngine;
using GooglePlayGames.BasicApi.Quests;

/// <summary>
/// Menu: handles quest results. A claimed milestone's stars are kept until the QUEST_COMPLETE
/// pop-up is dismissed, then granted once.
/// </summary>
public class QuestService : AQuestService {
	static int pendingStars;

	void Update() {
		if (Notification.Notify.questPending) {
			Notification.Notify.questPending = false;
			GiveQuestReward();
		}
	}

	public override void AcceptQuestCallBack(QuestAcceptStatus status, IQuest quest) {
		if (status == QuestAcceptStatus.Success) {
			AnalyticsService.ReportEvent("quest_accepted");
		} else {
			AnalyticsService.ReportEvent("quest_accept_failed");
		}
	}

	public override void ClaimMilestoneCallback(QuestClaimMilestoneStatus status, IQuest quest, IQuestMilestone milestone) {
		if (status != QuestClaimMilestoneStatus.Success) {
			return;
		}
		StarReward reward = StarReward.CreateFromJSON(System.Text.Encoding.UTF8.GetString(milestone.CompletionRewardData));
		pendingStars += reward.bonusStars;
		Notification.Notify.OpenPopUp(
			Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)),
			"+" + reward.bonusStars,
			Notification.TYPE.QUEST_COMPLETE);
	}

	/// <summary>
	/// Grants the kept stars, once.
	/// </summary>
	public static void GiveQuestReward() {
		if (pendingStars <= 0) {
			return;
		}
		int stars = pendingStars;
		pendingStars = 0;
		PurchaseAnim.Instance.GiveCurrency(stars);
	}
}
