/*
 * Holds the player's progress in a timed game event and estimates how many songs and how much
 * premium currency are still needed to reach a target score. GetNewTiersAndRecalculate starts two
 * downloads at once, one for current tier cutoffs and one for predicted cutoffs. Each completion
 * handler parses its feed into the tier properties and sets its own flag, and whichever finishes
 * second runs Recalculate. Recalculate picks a calculator by event type, stores the results, and
 * raises Recalculated so listeners can refresh.
 */
namespace IdolMonitor
{
    using System;
    using System.Linq;
    using System.Net;
    using System.Text.RegularExpressions;

    public class EventData
    {
        /// <summary>
        /// Raised at the end of every Recalculate, after a successful calculation and also after
        /// one that threw, with null sender and args.
        /// </summary>
        public event EventHandler Recalculated;

        /// <summary>
        /// These two flags join the two parallel downloads: each handler sets its own, and only the
        /// handler that sees both set runs Recalculate.
        /// </summary>
        private bool tierRequestCompleted = false;
        private bool tierPredictionRequestCompleted = false;

        public EventTypes CurrentEventType
        {
            get;
            set;
        }

        public int LovecaCost
        {
            get;
            set;
        }

        public int SongsLeft
        {
            get;
            set;
        }

        public int EventSongsLeft
        {
            get;
            set;
        }

        public int ChaRound
        {
            get;
            set;
        }

        public TimeSpan ReqPlayTime
        {
            // Assumes three minutes of play per song, so 20 songs gives 60 minutes, which TimeSpan
            // normalizes to one hour.
            get { return new TimeSpan(0, SongsLeft * 3, 0); }
        }

        public int Tier1
        {
            get;
            set;
        }

        public int Tier2
        {
            get;
            set;
        }

        public int PredictedTier1
        {
            get;
            set;
        }

        public int PredictedTier2
        {
            get;
            set;
        }

        public int GoalPoints
        {
            // Setting 0 targets the predicted tier 1 cutoff, 1 the predicted tier 2 cutoff, and
            // any other value the user's custom score.
            get
            {
                if (Config.UserSettings.TargetPointsTier == 0)
                { return PredictedTier1; }
                else if (Config.UserSettings.TargetPointsTier == 1)
                { return PredictedTier2; }
                else
                { return Config.UserSettings.TargetPointsCustom; }
            }
        }

        public int CurrentPoints
        {
            get;
            set;
        }

        public int CurrentTokens
        {
            get;
            set;
        }

        public DateTime StartTime
        {
            get;
            set;
        }

        public DateTime EndTime
        {
            get;
            set;
        }

        public TimeSpan RemainingTime
        {
            get
            {
                // Clamped at zero, so callers never see a negative span after the event ends.
                TimeSpan ret = EndTime - LocalDateTime.Now;
                if (ret.TotalSeconds < 0)
                {
                    return new TimeSpan(0);
                }
                return ret;
            }
        }

        public bool IsActive
        {
            // True only between StartTime and EndTime.
            get { return this.RemainingTime.TotalSeconds > 0 && LocalDateTime.Now >= this.StartTime; }
        }

        public void GetNewTiersAndRecalculate()
        {
            // Both flags are cleared before the requests start, so an earlier completion can't
            // count toward this round.
            tierRequestCompleted = false;
            tierPredictionRequestCompleted = false;
            TierPredictionRequest(Config.CurrentSession.Region);
            TierRequest(Config.CurrentSession.Region);
        }

        public void Recalculate()
        {
            try
            {
                dynamic remAsDynamic;
                if (CurrentEventType == EventTypes.TokenEvent)
                {
                    // Every calculator is given at least one hour: with 30 minutes left, (int)0.5
                    // is 0, so 1 is passed.
                    remAsDynamic = LLSIFCalLib.EventCalcToken(CurrentPoints, CurrentTokens, GoalPoints, Config.CurrentSession.Rank, Config.CurrentSession.ExpCurrent, Math.Max((int)RemainingTime.TotalHours, 1));
                }
                else if (CurrentEventType == EventTypes.ScoreMatch)
                {
                    remAsDynamic = LLSIFCalLib.EventCalcScore(CurrentPoints, GoalPoints, Config.CurrentSession.Rank, Config.CurrentSession.ExpCurrent, Math.Max((int)RemainingTime.TotalHours, 1));
                }
                else if (CurrentEventType == EventTypes.MedleyFest)
                {
                    remAsDynamic = LLSIFCalLib.EventCalcMedley(CurrentPoints, GoalPoints, Config.CurrentSession.Rank, Config.CurrentSession.ExpCurrent, Math.Max((int)RemainingTime.TotalHours, 1));
                }
                else
                {
                    remAsDynamic = LLSIFCalLib.EventCalcCha(CurrentPoints, GoalPoints, Config.CurrentSession.Rank, Config.CurrentSession.ExpCurrent, Math.Max((int)RemainingTime.TotalHours, 1));
                }

                // The result shape differs by event type, so its members are read through dynamic
                // and must match what each calculator returns.
                if (CurrentEventType == EventTypes.TokenEvent)
                {
                    SongsLeft = (int)(remAsDynamic.liveCount.normalLiveCount);
                    EventSongsLeft = (int)(remAsDynamic.liveCount.eventLiveCount);
                }
                else if (CurrentEventType == EventTypes.ScoreMatch)
                {
                    SongsLeft = (int)(remAsDynamic.liveCountInt);
                }
                else if (CurrentEventType == EventTypes.MedleyFest)
                {
                    int fes = (int)remAsDynamic.fesCount;
                    // Medley results give a count of festivals and the songs per festival as a
                    // string, which is parsed and multiplied.
                    SongsLeft = fes * int.Parse(remAsDynamic.songs);
                }
                else if (CurrentEventType == EventTypes.ChallengeFest)
                {
                    int fes = (int)remAsDynamic.fesCount;
                    // Songs already played in the current challenge round are taken off: 4
                    // festivals of "5" songs at ChaRound 3 gives 20 - 2 = 18.
                    SongsLeft = fes * int.Parse(remAsDynamic.songs) - (ChaRound - 1);
                }

                // Negative counts, such as a goal already reached, are shown as zero.
                SongsLeft = Math.Max(SongsLeft, 0);
                EventSongsLeft = Math.Max(EventSongsLeft, 0);

                if (remAsDynamic.lpRecoveryInfo != null)
                {
                    LovecaCost = (int)(remAsDynamic.lpRecoveryInfo.stoneLpRecovery);
                }
                else
                {
                    // -1 marks that the result held no recovery information.
                    LovecaCost = -1;
                }
                this.Recalculated.Invoke(null, null);
            }
            catch (Exception)
            {
                this.Recalculated.Invoke(null, null);
            }
        }

        public void TierPredictionRequest(Regions region)
        {
            WebClient wc = new WebClient();
            wc.DownloadStringCompleted += this.TierPredictionRequest_Completed;
            // The prediction feed covers both regions, so the URL has no region part; the region
            // block is picked when the reply is parsed.
            wc.DownloadStringAsync(new Uri(Config.UserSettings.TierFeedUrl + "sif_predictions"));
        }

        public void TierRequest(Regions region)
        {
            string regionString = (region == Regions.EN) ? "en" : "jp";
            WebClient wc = new WebClient();
            wc.DownloadStringCompleted += this.TierRequest_Completed;
            // For example, the EN region requests TierFeedUrl + "sifen_trackbot".
            wc.DownloadStringAsync(new Uri(Config.UserSettings.TierFeedUrl + "sif" + regionString + "_trackbot"));
        }

        private void TierRequest_Completed(object sender, DownloadStringCompletedEventArgs e)
        {
            // A failed download reads as a page without the tier lines.
            string feedString = (e.Error == null) ? e.Result : "";
            GroupCollection gc;
            // Group 1 holds the digits after the first "T1: " in the page.
            gc = Regex.Match(feedString, "T1: ([0-9]+)").Groups;
            if (gc.Count > 1)
            {
                Tier1 = int.Parse(gc[1].Value);
            }
            else
            {
                Tier1 = 0;
            }
            gc = Regex.Match(feedString, "T2: ([0-9]+)").Groups;
            if (gc.Count > 1)
            {
                Tier2 = int.Parse(gc[1].Value);
            }
            else
            {
                Tier2 = 0;
            }
            tierRequestCompleted = true;
            if (tierRequestCompleted && tierPredictionRequestCompleted)
            {
                this.Recalculate();
            }
        }

        private void TierPredictionRequest_Completed(object sender, DownloadStringCompletedEventArgs e)
        {
            // The completion reads the session's region as it is at this moment to choose the
            // bracketed block.
            string regionString = (Config.CurrentSession.Region == Regions.EN) ? "EN" : "JP";
            string feedString = (e.Error == null) ? e.Result : "";
            GroupCollection gc;
            // The lazy match takes the first "PT1: " after the region tag, and since '.' does not
            // cross newlines here, the tag and value must sit on the same line.
            gc = Regex.Match(feedString, @"\[" + regionString + @"\].*?PT1: ([0-9]+)").Groups;
            if (gc.Count > 1)
            {
                PredictedTier1 = int.Parse(gc[1].Value);
            }
            else
            {
                PredictedTier1 = 0;
            }
            gc = Regex.Match(feedString, @"\[" + regionString + @"\].*?PT2: ([0-9]+)").Groups;
            if (gc.Count > 1)
            {
                PredictedTier2 = int.Parse(gc[1].Value);
            }
            else
            {
                PredictedTier2 = 0;
            }
            // Set after both predicted values are stored, so Recalculate always sees them.
            tierPredictionRequestCompleted = true;
            if (tierRequestCompleted && tierPredictionRequestCompleted)
            {
                this.Recalculate();
            }
        }
    }
}
