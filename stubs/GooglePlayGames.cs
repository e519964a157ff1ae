// Stand-in for the Google Play Games plugin's events and quests (namespaces GooglePlayGames,
// GooglePlayGames.BasicApi.Events, GooglePlayGames.BasicApi.Quests), written from the game's
// callers. Event counts are kept in memory; the host adds quests with AddQuest (stand-in only); a
// quest's milestone completes when its event's count since the quest was added reaches its target.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Quests;

namespace GooglePlayGames {

    public class PlayGamesPlatform {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public EventsClient Events { get; } = new EventsClient();
        public QuestsClient Quests { get; } = new QuestsClient();

        /// <summary>Stand-in only: adds a quest with one milestone on an event.</summary>
        public void AddQuest(string questId, string name, string eventId, ulong target, string rewardJson) {
            Quests.Add(new Quest(questId, new Milestone(questId, eventId, target,
                Encoding.UTF8.GetBytes(rewardJson ?? ""), Events)));
        }
    }
}

namespace GooglePlayGames.BasicApi.Events {

    public class EventsClient {
        readonly Dictionary<string, ulong> counts = new Dictionary<string, ulong>();

        public void IncrementEvent(string eventId, uint steps) {
            counts[eventId] = Count(eventId) + steps;
        }

        internal ulong Count(string eventId) => counts.TryGetValue(eventId, out var n) ? n : 0;
    }
}

namespace GooglePlayGames.BasicApi.Quests {

    public enum QuestUiResult { UserRequestsQuestAcceptance, UserRequestsMilestoneClaiming, UserCanceled }
    /// <summary>
    /// Only Success exists here, while the plugin's accept status also has failure values, so
    /// callers that branch on a failed status never take that branch with this stub.
    /// </summary>
    public enum QuestAcceptStatus { Success }
    public enum QuestClaimMilestoneStatus { Success }

    public interface IQuest {
        string Id { get; }
    }

    public interface IQuestMilestone {
        string QuestId { get; }
        byte[] CompletionRewardData { get; }
    }

    class Quest : IQuest {
        public string Id { get; }
        internal readonly Milestone milestone;
        internal bool accepted;
        internal Quest(string id, Milestone m) { Id = id; milestone = m; }
    }

    class Milestone : IQuestMilestone {
        readonly EventsClient events;
        readonly ulong start; // the event's count when the quest was added
        public string QuestId { get; }
        public string EventId { get; }
        public ulong TargetCount { get; }
        public byte[] CompletionRewardData { get; }
        public ulong CurrentCount => Math.Min(events.Count(EventId) - start, TargetCount);
        internal bool claimed;
        internal bool Completed => CurrentCount >= TargetCount;
        internal Milestone(string questId, string eventId, ulong target, byte[] reward, EventsClient ev) {
            QuestId = questId; EventId = eventId; TargetCount = target; CompletionRewardData = reward; events = ev;
            start = ev.Count(eventId);
        }
    }

    public class QuestsClient {
        readonly List<Quest> quests = new List<Quest>();

        internal void Add(Quest q) { quests.RemoveAll(x => x.Id == q.Id); quests.Add(q); }

        /// <summary>
        /// No quest screen is shown: this picks the first completed, unclaimed milestone, else the
        /// first unaccepted quest, else cancels, where the plugin reports whatever the player chose
        /// in its own UI.
        /// </summary>
        public void ShowAllQuestsUI(Action<QuestUiResult, IQuest, IQuestMilestone> callback) {
            foreach (var q in quests)
                if (q.milestone.Completed && !q.milestone.claimed) {
                    StandIn.Print("play games: quest " + q.Id + " milestone claim requested");
                    callback(QuestUiResult.UserRequestsMilestoneClaiming, q, q.milestone);
                    return;
                }
            foreach (var q in quests)
                if (!q.accepted) {
                    StandIn.Print("play games: quest " + q.Id + " acceptance requested");
                    callback(QuestUiResult.UserRequestsQuestAcceptance, q, null);
                    return;
                }
            StandIn.Print("play games: quests closed, nothing to do");
            callback(QuestUiResult.UserCanceled, null, null);
        }

        /// <summary>
        /// Accepting succeeds at once here, with no server round trip as in the plugin.
        /// </summary>
        public void Accept(IQuest quest, Action<QuestAcceptStatus, IQuest> callback) {
            ((Quest)quest).accepted = true;
            StandIn.Print("play games: quest " + quest.Id + " accepted");
            callback(QuestAcceptStatus.Success, quest);
        }

        public void ClaimMilestone(IQuestMilestone milestone, Action<QuestClaimMilestoneStatus, IQuest, IQuestMilestone> callback) {
            ((Milestone)milestone).claimed = true;
            StandIn.Print("play games: quest " + milestone.QuestId + " milestone claimed");
            callback(QuestClaimMilestoneStatus.Success, quests.Find(q => q.Id == milestone.QuestId), milestone);
        }
    }
}
