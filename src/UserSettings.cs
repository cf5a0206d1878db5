/*
 * Holds the user's preferences as public fields set to their defaults. The copy constructor gives
 * the settings window a separate object to edit, so the live settings change only when that copy
 * is assigned back on save. Every field must appear in the copy constructor: a field left out
 * would fall back to its default in the copy, and that default would then be saved.
 */
using Newtonsoft.Json;

namespace IdolMonitor
{
    public class UserSettings
    {
        /// <summary>
        /// Both start false; the terms window sets AcceptedTerms and saves.
        /// </summary>
        public bool FirstCapture;
        public bool AcceptedTerms;
        public bool ShowOnTop;
        /// <summary>
        /// Window position and event info visibility are not shown in the settings window, but they
        /// are still carried through the copy, so saving settings keeps them.
        /// </summary>
        public double WindowTop = 300;
        public double WindowLeft = 300;
        public bool EventInfoVisible = true;
        /// <summary>
        /// WindowSize, SongsRemainingAtDifficulty and the later difficulty, rank and combo fields
        /// are bound through the settings view model as ints, and their defaults set the initial
        /// values.
        /// </summary>
        public int WindowSize = 2;
        public bool DisplaySongsRemaining = true;
        public int SongsRemainingAtDifficulty = 3;
        public bool DisplayLPTimeRemaining = true;
        public bool NotifyWhenLPReached = false;
        /// <summary>
        /// The amount fields have no range limits here; the settings window only restricts typing
        /// to digits.
        /// </summary>
        public int NotifyWhenLPReachedAmount = 25;
        public bool NotifyWhenLPAlmostFull = false;
        public int NotifyWhenLPAlmostFullAmount = 5;
        public bool NotifyWhenLPFull = false;
        public bool PlayNotificationSound = true;
        /// <summary>
        /// The proxy instructions window shows this port beside this machine's first IPv4 address.
        /// </summary>
        public int ProxyPort = 8888;
        public bool DontStopProxy = false;
        /// <summary>
        /// Tier 2 selects the custom amount held in TargetPointsCustom, as the settings window
        /// tests; 1 is the default.
        /// </summary>
        public int TargetPointsTier = 1;
        public int TargetPointsCustom = 50000;
        // Base addresses of the tier feeds, the update check and the update download
        public string TierFeedUrl = "https://mobile.twitter.com/";
        /// <summary>
        /// Updater and UpdateWindow append their paths directly to these bases, so each base needs
        /// its trailing slash.
        /// </summary>
        public string UpdateUrl = "http://updates.example/";
        public string DownloadUrl = "https://downloads.example/";

        // Token - Live
        public int TokenLiveDifficulty = 0;
        public int TokenLiveRank = 4;
        public int TokenLiveCombo = 3;
        // Token - Normal Live
        public int TokenNormalLiveDifficulty = 2;
        // Score - Live
        public int ScoreLiveDifficulty = 1;
        public int ScoreLiveRank = 2;
        public int ScoreLivePosition = 3;
        // Medley
        public int MedleyDifficulty = 2;
        public int MedleySongsPer = 0;
        public int MedleyRank = 4;
        public int MedleyCombo = 3;
        public bool MedleyExpUp = true;
        public bool MedleyEventUp = true;
        // Challenge
        public int ChallengeDifficulty = 2;
        public int ChallengeSongsPer = 0;
        public int ChallengeRank = 4;
        public int ChallengeCombo = 3;
        public bool ChallengeExpUp = true;
        public bool ChallengeEventUp = true;

        /// <summary>
        /// Kept because C# drops the implicit parameterless constructor once another constructor is
        /// declared; the field initialisers supply all the defaults.
        /// </summary>
        public UserSettings()
        {
            // default constructor
        }

        /// <summary>
        /// Copies field by field. Every field is a value type or an immutable string, so the new
        /// object shares no mutable state with the source. A null argument throws at the first
        /// line.
        /// </summary>
        public UserSettings(UserSettings settings)
        {
            WindowTop = settings.WindowTop;
            WindowLeft = settings.WindowLeft;
            FirstCapture = settings.FirstCapture;
            EventInfoVisible = settings.EventInfoVisible;
            AcceptedTerms = settings.AcceptedTerms;
            WindowSize = settings.WindowSize;
            DisplaySongsRemaining = settings.DisplaySongsRemaining;
            SongsRemainingAtDifficulty = settings.SongsRemainingAtDifficulty;
            DisplayLPTimeRemaining = settings.DisplayLPTimeRemaining;
            ShowOnTop = settings.ShowOnTop;
            NotifyWhenLPReached = settings.NotifyWhenLPReached;
            NotifyWhenLPReachedAmount = settings.NotifyWhenLPReachedAmount;
            NotifyWhenLPAlmostFull = settings.NotifyWhenLPAlmostFull;
            NotifyWhenLPAlmostFullAmount = settings.NotifyWhenLPAlmostFullAmount;
            NotifyWhenLPFull = settings.NotifyWhenLPFull;
            PlayNotificationSound = settings.PlayNotificationSound;
            ProxyPort = settings.ProxyPort;
            DontStopProxy = settings.DontStopProxy;
            TargetPointsTier = settings.TargetPointsTier;
            TargetPointsCustom = settings.TargetPointsCustom;
            TierFeedUrl = settings.TierFeedUrl;
            UpdateUrl = settings.UpdateUrl;
            DownloadUrl = settings.DownloadUrl;
            TokenLiveDifficulty = settings.TokenLiveDifficulty;
            TokenLiveRank = settings.TokenLiveRank;
            TokenLiveCombo = settings.TokenLiveCombo;
            TokenNormalLiveDifficulty = settings.TokenNormalLiveDifficulty;
            ScoreLiveDifficulty = settings.ScoreLiveDifficulty;
            ScoreLiveRank = settings.ScoreLiveRank;
            ScoreLivePosition = settings.ScoreLivePosition;
            MedleyDifficulty = settings.MedleyDifficulty;
            MedleySongsPer = settings.MedleySongsPer;
            MedleyRank = settings.MedleyRank;
            MedleyCombo = settings.MedleyCombo;
            MedleyExpUp = settings.MedleyExpUp;
            MedleyEventUp = settings.MedleyEventUp;
            ChallengeDifficulty = settings.ChallengeDifficulty;
            ChallengeSongsPer = settings.ChallengeSongsPer;
            ChallengeRank = settings.ChallengeRank;
            ChallengeCombo = settings.ChallengeCombo;
            ChallengeExpUp = settings.ChallengeExpUp;
            ChallengeEventUp = settings.ChallengeEventUp;
        }
    }
}
