using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace IdolMonitor.Tests
{
    public class EventDataTests
    {
        // Serves both feeds, fetches them for the region, checks that Recalculated was raised once
        // and returns the four tiers as they stood then.
        private static int[] Fetch(Regions region, string tierPage, string predictionPage)
        {
            Dictionary<string, string> pages = new Dictionary<string, string>
            {
                { (region == Regions.EN) ? "/sifen_trackbot" : "/sifjp_trackbot", tierPage },
                { "/sif_predictions", predictionPage }
            };
            using (FeedServer server = new FeedServer(pages))
            {
                Config.UserSettings = new UserSettings { TierFeedUrl = server.Url };
                Config.CurrentSession = new Session { Region = region };
                EventData data = new EventData();
                int[] seen = null;
                int raised = 0;
                ManualResetEventSlim done = new ManualResetEventSlim();
                data.Recalculated += (sender, e) =>
                {
                    seen = new[] { data.Tier1, data.Tier2, data.PredictedTier1, data.PredictedTier2 };
                    Interlocked.Increment(ref raised);
                    done.Set();
                };
                data.GetNewTiersAndRecalculate();
                Assert.True(done.Wait(TimeSpan.FromSeconds(20)));
                Thread.Sleep(500);
                Assert.Equal(1, raised);
                return seen;
            }
        }

        [Fact]
        public void TheTierFetchSetsTheFourTiersOfTheSessionRegion()
        {
            int[] tiers = Fetch(Regions.EN, "Tiers now\nT1: 40000\nT2: 20000\n", "[JP] PT1: 90000 PT2: 80000\n[EN] PT1: 41000 PT2: 21000\n");
            Assert.Equal(new[] { 40000, 20000, 41000, 21000 }, tiers);
        }

        [Fact]
        public void AFeedPageWithoutTheTierLinesGivesZero()
        {
            int[] tiers = Fetch(Regions.JP, "No tiers yet", "[EN] PT1: 41000 PT2: 21000\n[JP] PT1: 30000\n");
            Assert.Equal(new[] { 0, 0, 30000, 0 }, tiers);
            // A feed that fails to download (404 here) counts as a page without the lines.
            tiers = Fetch(Regions.EN, null, "[EN] PT1: 41000 PT2: 21000\n");
            Assert.Equal(new[] { 0, 0, 41000, 21000 }, tiers);
            tiers = Fetch(Regions.EN, "T1: 40000\nT2: 20000\n", null);
            Assert.Equal(new[] { 40000, 20000, 0, 0 }, tiers);
        }

        // Recalculates through EventData with a custom target and about hours + 0.5 hours left.
        private static EventData Calculate(EventTypes type, int currentPoints, int goalPoints, int rank, int expCurrent = 0, int hours = 10, int tokens = 0)
        {
            Config.UserSettings.TargetPointsTier = 2;
            Config.UserSettings.TargetPointsCustom = goalPoints;
            Config.CurrentSession = new Session { Rank = rank, ExpCurrent = expCurrent };
            EventData data = new EventData
            {
                CurrentEventType = type,
                CurrentPoints = currentPoints,
                CurrentTokens = tokens,
                ChaRound = 2,
                EndTime = DateTime.Now.AddHours(hours).AddMinutes(30)
            };
            int raised = 0;
            data.Recalculated += (sender, e) => raised++;
            data.Recalculate();
            Assert.Equal(1, raised);
            return data;
        }

        [Fact]
        public void TokenEvent()
        {
            // Easy, S score, A combo: round(58 * 1.14 * 1.06) = 70 points for 15 tokens; normal
            // lives on Hard earn 16 tokens. 7000 points: ceil(7000 / 85) = 83 event lives, 1245
            // tokens, 78 normal lives: 1170 LP and 4584 EXP. Rank 100 to 101 refills 75 LP, 10
            // hours give 100 LP back: ceil(995 / 75) = 14 stones.
            Config.UserSettings = new UserSettings();
            EventData data = Calculate(EventTypes.TokenEvent, 1000, 8000, 100);
            Assert.Equal(78, data.SongsLeft);
            Assert.Equal(83, data.EventSongsLeft);
            Assert.Equal(14, data.LovecaCost);
        }

        [Fact]
        public void ScoreMatch()
        {
            // Expert, S, 1st: round(357 * 1.20 * 1.25) = 536 points; 19 lives, 475 LP, 1577 EXP;
            // no rank-up at rank 330 (max LP 75 + 110): ceil((475 - 100) / 185) = 3 stones.
            Config.UserSettings = new UserSettings { ScoreLiveDifficulty = 3, ScoreLiveRank = 4, ScoreLivePosition = 0 };
            EventData data = Calculate(EventTypes.ScoreMatch, 0, 10000, 330);
            Assert.Equal(19, data.SongsLeft);
            Assert.Equal(3, data.LovecaCost);
        }

        [Fact]
        public void MedleyFest()
        {
            // Expert, 3 songs, S, A combo, both boosts: round(777 * 1.20 * 1.06 * 1.10) = 1087
            // points; 19 lives of 3 songs, 60 LP and 3 * 91 EXP each: ceil((1140 - 100) / 185) = 6.
            Config.UserSettings = new UserSettings { MedleyDifficulty = 3, MedleySongsPer = 2 };
            EventData data = Calculate(EventTypes.MedleyFest, 0, 20000, 330);
            Assert.Equal(57, data.SongsLeft);
            Assert.Equal(6, data.LovecaCost);
        }

        [Fact]
        public void ChallengeFest()
        {
            // Hard, 3 rounds, A score, S combo, no point boost: 196 + 204 + 211 = 611 points and
            // 51 + 56 + 62 EXP a run; 17 runs, less the round of this run already played: 50
            // songs. 765 LP: ceil((765 - 100) / 185) = 4 stones.
            Config.UserSettings = new UserSettings { ChallengeSongsPer = 2, ChallengeRank = 3, ChallengeCombo = 4, ChallengeEventUp = false };
            EventData data = Calculate(EventTypes.ChallengeFest, 0, 10000, 330);
            Assert.Equal(50, data.SongsLeft);
            Assert.Equal(4, data.LovecaCost);
        }

        [Fact]
        public void AGoalAlreadyMetGivesNoSongsAndNoStones()
        {
            Config.UserSettings = new UserSettings();
            foreach (EventTypes type in Enum.GetValues(typeof(EventTypes)))
            {
                EventData data = Calculate(type, 9000, 8000, 100);
                Assert.Equal(0, data.SongsLeft);
                Assert.Equal(0, data.EventSongsLeft);
                Assert.Equal(0, data.LovecaCost);
            }
        }

        [Fact]
        public void AnUnknownRankGivesNoLovecaCost()
        {
            Config.UserSettings = new UserSettings();
            Assert.Equal(-1, Calculate(EventTypes.ScoreMatch, 0, 8000, 0).LovecaCost);
        }

        [Fact]
        public void RankUpsAndTheHoursLeftLowerTheStones()
        {
            // The token event above: 1170 LP and 4584 EXP, 14 stones at rank 100 with 10 hours left.
            Config.UserSettings = new UserSettings();
            // 1 hour left gives back only 10 LP: ceil((1170 - 75 - 10) / 75) = 15.
            Assert.Equal(15, Calculate(EventTypes.TokenEvent, 0, 7000, 100, 0, 1).LovecaCost);
            // From rank 8 the EXP reach rank 37 by the table, refilling 29 + 30 + ... + 43 = 1051
            // LP: ceil((1170 - 1051 - 100) / 29) = 1.
            Assert.Equal(1, Calculate(EventTypes.TokenEvent, 0, 7000, 8).LovecaCost);
            // From rank 14 with 39 EXP they reach rank 38 exactly, refilling 32 + ... + 44 = 912
            // LP: ceil((1170 - 912 - 100) / 32) = 5.
            Assert.Equal(5, Calculate(EventTypes.TokenEvent, 0, 7000, 14, 39).LovecaCost);
        }

        [Fact]
        public void HeldTokensLowerTheNormalLives()
        {
            Config.UserSettings = new UserSettings();
            // 600 tokens: ceil(7600 / 85) = 90 event lives, 750 tokens to collect: 47 normal lives.
            EventData data = Calculate(EventTypes.TokenEvent, 0, 7000, 100, 0, 10, 600);
            Assert.Equal(47, data.SongsLeft);
            Assert.Equal(90, data.EventSongsLeft);
            // 2000 tokens pay for all 100 event lives.
            data = Calculate(EventTypes.TokenEvent, 0, 7000, 100, 0, 10, 2000);
            Assert.Equal(0, data.SongsLeft);
            Assert.Equal(100, data.EventSongsLeft);
        }
    }
}
