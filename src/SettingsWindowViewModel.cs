/*
 * Exposes the editable settings as properties for the settings window to bind to, each reading and
 * writing the matching field of a copy of the global settings. Because edits land on the copy, the
 * live settings stay untouched until the window's save handler swaps the copy in; cancelling
 * discards it. The only properties not backed by a field are the version label, built from the
 * running assembly, and the flag that enables the custom target box.
 */
using System.Reflection;

namespace IdolMonitor
{
    public class SettingsWindowViewModel
    {
        /// <summary>
        /// Built from the global settings when the view model is constructed, so it starts from the
        /// settings as they stood then. The window's save handler assigns this object itself to the
        /// global settings.
        /// </summary>
        public UserSettings TempSettings = new UserSettings(Config.UserSettings);
        
		// CheckBox Logic
        public bool ChkShowOnTop
        {
            get { return TempSettings.ShowOnTop; }
            set { TempSettings.ShowOnTop = value; }
        }
        /// <summary>
        /// These are plain pass-throughs to TempSettings fields. The class raises no change
        /// notification, so a binding sees a new value only when it reads the property again.
        /// </summary>
        public bool ChkLPLeft
        {
            get { return TempSettings.DisplayLPTimeRemaining; }
            set { TempSettings.DisplayLPTimeRemaining = value; }
        }
        public bool ChkSongsLeft
        {
            get { return TempSettings.DisplaySongsRemaining; }
            set { TempSettings.DisplaySongsRemaining = value; }
        }
        public bool ChkDontStopProxy
        {
            get { return TempSettings.DontStopProxy; }
            set { TempSettings.DontStopProxy = value; }
        }
        public bool ChkNotifyWhenLPAlmostFull
        {
            get { return TempSettings.NotifyWhenLPAlmostFull; }
            set { TempSettings.NotifyWhenLPAlmostFull = value; }
        }
        public bool ChkNotifyWhenLPFull
        {
            get { return TempSettings.NotifyWhenLPFull; }
            set { TempSettings.NotifyWhenLPFull = value; }
        }
        public bool ChkNotifyWhenLPReached
        {
            get { return TempSettings.NotifyWhenLPReached; }
            set { TempSettings.NotifyWhenLPReached = value; }
        }
        public bool ChkNotificationSound
        {
            get { return TempSettings.PlayNotificationSound; }
            set { TempSettings.PlayNotificationSound = value; }
        }
        // TextBox Logic
        public int TxtNotifyWhenLPAlmostFullAmount
        {
            // No range check is applied here: any int the binding converts is stored in the copy,
            // and the window only limits typing to digits.
            get { return TempSettings.NotifyWhenLPAlmostFullAmount; }
            set { TempSettings.NotifyWhenLPAlmostFullAmount = value; }
        }
        public int TxtNotifyWhenLPReachedAmount
        {
            get { return TempSettings.NotifyWhenLPReachedAmount; }
            set { TempSettings.NotifyWhenLPReachedAmount = value; }
        }
        /// <summary>
        /// The proxy instructions window reads the port from the global settings, so a change shows
        /// there only after saving.
        /// </summary>
        public int TxtProxyPort
        {
            get { return TempSettings.ProxyPort; }
            set { TempSettings.ProxyPort = value; }
        }
        // ComboBox Logic
        public int IndexAtDifficultyComboBox
        {
            // Stored as plain ints. The UserSettings defaults set the initial values, for example
            // 3 here and 2 for the window size.
            get { return TempSettings.SongsRemainingAtDifficulty; }
            set { TempSettings.SongsRemainingAtDifficulty = value; }
        }
        public int IndexWindowSizeComboBox
        {
            get { return TempSettings.WindowSize; }
            set { TempSettings.WindowSize = value; }
        }
        // Label Logic
        public string LblVersion
        {
            get { return "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
        /// <summary>
        /// Value 2 is the one that enables the custom amount box, both here and in the window's
        /// SelectionChanged handler.
        /// </summary>
        public int TargetPointsTier
        {
            get { return TempSettings.TargetPointsTier; }
            set { TempSettings.TargetPointsTier = value; }
        }
        public int TargetPointsCustom
        {
            get { return TempSettings.TargetPointsCustom; }
            set { TempSettings.TargetPointsCustom = value; }
        }
        /// <summary>
        /// Computed from TargetPointsTier with no change notification, so a binding to it is not
        /// refreshed when the tier changes. The window's SelectionChanged handler sets the text
        /// box's IsEnabled directly instead.
        /// </summary>
        public bool TargetPointsCustomEnabled
        {
            get
            {
                return TargetPointsTier == 2;
            }
        }

        // Token - Live
        public int TokenLiveDifficulty
        {
            // The token, score, medley and challenge properties map one to one onto the
            // UserSettings fields of the same name. Adding a setting needs three things: a field
            // there, a line in its copy constructor and a property here.
            get { return TempSettings.TokenLiveDifficulty; }
            set { TempSettings.TokenLiveDifficulty = value; }
        }
        public int TokenLiveRank
        {
            get { return TempSettings.TokenLiveRank; }
            set { TempSettings.TokenLiveRank = value; }
        }
        public int TokenLiveCombo
        {
            get { return TempSettings.TokenLiveCombo; }
            set { TempSettings.TokenLiveCombo = value; }
        }
        // Token - Normal Live
        public int TokenNormalLiveDifficulty
        {
            get { return TempSettings.TokenNormalLiveDifficulty; }
            set { TempSettings.TokenNormalLiveDifficulty = value; }
        }
        // Score - Live
        public int ScoreLiveDifficulty
        {
            get { return TempSettings.ScoreLiveDifficulty; }
            set { TempSettings.ScoreLiveDifficulty = value; }
        }
        public int ScoreLiveRank
        {
            get { return TempSettings.ScoreLiveRank; }
            set { TempSettings.ScoreLiveRank = value; }
        }
        public int ScoreLivePosition
        {
            get { return TempSettings.ScoreLivePosition; }
            set { TempSettings.ScoreLivePosition = value; }
        }
        // Medley
        public int MedleyDifficulty
        {
            get { return TempSettings.MedleyDifficulty; }
            set { TempSettings.MedleyDifficulty = value; }
        }
        public int MedleySongsPer
        {
            get { return TempSettings.MedleySongsPer; }
            set { TempSettings.MedleySongsPer = value; }
        }
        public int MedleyRank
        {
            get { return TempSettings.MedleyRank; }
            set { TempSettings.MedleyRank = value; }
        }
        public int MedleyCombo
        {
            get { return TempSettings.MedleyCombo; }
            set { TempSettings.MedleyCombo = value; }
        }
        /// <summary>
        /// The ExpUp and EventUp flags default to true in UserSettings, so a fresh copy starts with
        /// both set.
        /// </summary>
        public bool MedleyExpUp
        {
            get { return TempSettings.MedleyExpUp; }
            set { TempSettings.MedleyExpUp = value; }
        }
        public bool MedleyEventUp
        {
            get { return TempSettings.MedleyEventUp; }
            set { TempSettings.MedleyEventUp = value; }
        }
        // Challenge
        public int ChallengeDifficulty
        {
            get { return TempSettings.ChallengeDifficulty; }
            set { TempSettings.ChallengeDifficulty = value; }
        }
        public int ChallengeSongsPer
        {
            get { return TempSettings.ChallengeSongsPer; }
            set { TempSettings.ChallengeSongsPer = value; }
        }
        public int ChallengeRank
        {
            get { return TempSettings.ChallengeRank; }
            set { TempSettings.ChallengeRank = value; }
        }
        public int ChallengeCombo
        {
            get { return TempSettings.ChallengeCombo; }
            set { TempSettings.ChallengeCombo = value; }
        }
        public bool ChallengeExpUp
        {
            get { return TempSettings.ChallengeExpUp; }
            set { TempSettings.ChallengeExpUp = value; }
        }
        public bool ChallengeEventUp
        {
            get { return TempSettings.ChallengeEventUp; }
            set { TempSettings.ChallengeEventUp = value; }
        }

    }
}
