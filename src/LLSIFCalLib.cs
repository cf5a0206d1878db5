/*
 * Turns the play settings into points, LP and EXP per live, divides the gap to the goal by the
 * points of one live, and hands the LP and EXP totals to LpRecoveryInfo to get the stone count.
 * Each public method reads Config.UserSettings at call time, so the settings must be loaded or set
 * first. Each returns an anonymous object whose lpRecoveryInfo is null when the rank is unknown,
 * and a goal already met gives zero lives.
 */
using System;

namespace IdolMonitor
{
    /// <summary>
    /// Works out from the game's tables the lives still to play to reach an event's goal and the
    /// loveca stones they cost. How each live is played comes from Config.UserSettings, as indices:
    /// difficulty Easy, Normal, Hard, Expert; score rank and combo None, C, B, A, S.
    /// </summary>
    public static class LLSIFCalLib
    {
        // Every live, by difficulty
        private static readonly int[] SongLp = { 5, 10, 15, 25 };
        /// <summary>
        /// EXP of one live, indexed by difficulty like SongLp.
        /// </summary>
        private static readonly int[] SongExp = { 12, 26, 46, 83 };
        // EXP to go from rank r to r + 1, for r below 100
        private static readonly int[] ExpToNextRank =
        {
            0, 6, 6, 8, 10, 13, 16, 20, 24, 28,
            34, 39, 46, 52, 60, 68, 76, 85, 94, 104,
            115, 125, 137, 149, 162, 174, 188, 203, 217, 232,
            247, 264, 281, 298, 310, 327, 345, 362, 379, 396,
            413, 431, 448, 465, 483, 500, 517, 534, 551, 569,
            585, 603, 620, 638, 654, 672, 689, 707, 723, 741,
            758, 775, 793, 810, 827, 844, 861, 878, 896, 913,
            930, 947, 965, 982, 999, 1016, 1033, 1051, 1068, 1085,
            1102, 1120, 1137, 1154, 1171, 1189, 1206, 1223, 1240, 1257,
            1275, 1292, 1309, 1326, 1343, 1361, 1378, 1395, 1413, 1430
        };
        // Token event
        private static readonly int[] TokensPerEventLive = { 15, 30, 45, 75 };
        /// <summary>
        /// Tokens a normal live earns, indexed by the normal-live difficulty rather than the
        /// event-live one.
        /// </summary>
        private static readonly int[] TokensPerNormalLive = { 5, 10, 16, 27 };
        private static readonly int[] TokenBasePoints = { 58, 117, 198, 410 };
        /// <summary>
        /// Rows are difficulty and columns the score-rank index; TokenComboFactor below uses the
        /// combo index the same way.
        /// </summary>
        private static readonly decimal[,] TokenScoreFactor =
        {
            { 1m, 1.05m, 1.10m, 1.12m, 1.14m },
            { 1m, 1.05m, 1.10m, 1.14m, 1.18m },
            { 1m, 1.05m, 1.10m, 1.15m, 1.20m },
            { 1m, 1.05m, 1.10m, 1.16m, 1.22m }
        };
        private static readonly decimal[,] TokenComboFactor =
        {
            { 1m, 1.02m, 1.04m, 1.06m, 1.10m },
            { 1m, 1.02m, 1.04m, 1.08m, 1.12m },
            { 1m, 1.02m, 1.04m, 1.10m, 1.14m },
            { 1m, 1.02m, 1.04m, 1.12m, 1.16m }
        };
        // Score match
        private static readonly int[] ScoreBasePoints = { 42, 100, 177, 357 };
        private static readonly decimal[] ScoreFactor = { 1m, 1.05m, 1.10m, 1.15m, 1.20m };
        /// <summary>
        /// Indexed by ScoreLivePosition, from first place at 1.25 down to fourth at 1.
        /// </summary>
        private static readonly decimal[] PlacementFactor = { 1.25m, 1.15m, 1.05m, 1m };
        // Medley and challenge festivals
        private static readonly decimal[] FesComboFactor = { 1m, 1.02m, 1.04m, 1.06m, 1.08m };
        /// <summary>
        /// Rows are difficulty and columns the number of songs in the medley less one.
        /// </summary>
        private static readonly int[,] MedleyBasePoints = { { 31, 64, 99 }, { 72, 150, 234 }, { 126, 262, 408 }, { 241, 500, 777 } };
        /// <summary>
        /// Points of each challenge round by its index; a run's points are its rounds summed, and
        /// ChallengeExp below does the same for EXP.
        /// </summary>
        private static readonly int[,] ChallengeBasePoints =
        {
            { 39, 40, 41, 42, 43 },
            { 91, 94, 97, 100, 103 },
            { 158, 164, 170, 176, 182 },
            { 301, 320, 339, 358, 377 }
        };
        private static readonly int[,] ChallengeExp =
        {
            { 12, 13, 14, 15, 16 },
            { 26, 29, 32, 35, 38 },
            { 46, 51, 56, 61, 66 },
            { 83, 93, 103, 113, 123 }
        };

        /// <summary>
        /// Event lives cost tokens, not LP, and normal lives earn those tokens. If the held tokens
        /// pay for the lives the points need, no normal lives are played. Otherwise each event live
        /// counts as worth its points plus its token cost, since tokens bought with normal lives
        /// come back as points. With 70 points and 15 tokens a live, 7000 points needed and no
        /// tokens held: ceil(7000 / 85) = 83 event lives and 1245 tokens, which at 16 tokens a
        /// normal live takes 78 normal lives.
        /// </summary>
        public static object EventCalcToken(int currentPoints, int currentTokens, int goalPoints, int rank, int expCurrent, int hoursLeft)
        {
            UserSettings s = Config.UserSettings;
            int d = s.TokenLiveDifficulty;
            int nd = s.TokenNormalLiveDifficulty;
            int pointsNeeded = Math.Max(goalPoints - currentPoints, 0);
            int points = Round(TokenBasePoints[d] * TokenScoreFactor[d, s.TokenLiveRank] * TokenComboFactor[d, s.TokenLiveCombo]);
            int eventLives = CeilDiv(pointsNeeded, points);
            int tokensToCollect = 0;
            if (eventLives * TokensPerEventLive[d] > currentTokens)
            {
                // Normal lives earn as many points as tokens, so they shorten the goal too.
                eventLives = CeilDiv(pointsNeeded + currentTokens, TokensPerEventLive[d] + points);
                tokensToCollect = eventLives * TokensPerEventLive[d] - currentTokens;
            }
            int normalLives = CeilDiv(tokensToCollect, TokensPerNormalLive[nd]);
            // LP comes only from normal lives, while both kinds of live earn EXP.
            return new
            {
                liveCount = new { normalLiveCount = normalLives, eventLiveCount = eventLives },
                lpRecoveryInfo = LpRecoveryInfo(normalLives * SongLp[nd], normalLives * SongExp[nd] + eventLives * SongExp[d], rank, expCurrent, hoursLeft)
            };
        }

        /// <summary>
        /// One live's points are the base times the score and placement factors, rounded: Expert, S
        /// and first place give round(357 * 1.20 * 1.25) = 536, so 10000 points take 19 lives.
        /// </summary>
        public static object EventCalcScore(int currentPoints, int goalPoints, int rank, int expCurrent, int hoursLeft)
        {
            UserSettings s = Config.UserSettings;
            int d = s.ScoreLiveDifficulty;
            int points = Round(ScoreBasePoints[d] * ScoreFactor[s.ScoreLiveRank] * PlacementFactor[s.ScoreLivePosition]);
            int lives = CeilDiv(Math.Max(goalPoints - currentPoints, 0), points);
            return new
            {
                liveCountInt = lives,
                lpRecoveryInfo = LpRecoveryInfo(lives * SongLp[d], lives * SongExp[d], rank, expCurrent, hoursLeft)
            };
        }

        /// <summary>
        /// MedleySongsPer holds 0 to 2 for one to three songs in a live. Expert, three songs, S, an
        /// A combo and both boosts give round(777 * 1.20 * 1.06 * 1.10) = 1087 points.
        /// </summary>
        public static object EventCalcMedley(int currentPoints, int goalPoints, int rank, int expCurrent, int hoursLeft)
        {
            UserSettings s = Config.UserSettings;
            int d = s.MedleyDifficulty;
            int songs = s.MedleySongsPer + 1;
            int points = Round(MedleyBasePoints[d, songs - 1] * ScoreFactor[s.MedleyRank] * FesComboFactor[s.MedleyCombo] * Boost(s.MedleyEventUp));
            // Medleys cost 20% less LP.
            int lp = songs * SongLp[d] * 4 / 5;
            // EXP is boosted and rounded per song, then multiplied: Expert with the boost gives
            // round(91.3) = 91, so 273 for three songs. The LP above is cut only after multiplying
            // by the song count, as in 3 * 25 * 4 / 5 = 60.
            int exp = songs * Round(SongExp[d] * Boost(s.MedleyExpUp));
            return FesResult(currentPoints, goalPoints, points, lp, exp, songs, rank, expCurrent, hoursLeft);
        }

        /// <summary>
        /// Each round is scored and rounded on its own before summing: Hard, three rounds, an A
        /// score, an S combo and no boost give 196 + 204 + 211 = 611 points. LP gets no discount
        /// here.
        /// </summary>
        public static object EventCalcCha(int currentPoints, int goalPoints, int rank, int expCurrent, int hoursLeft)
        {
            UserSettings s = Config.UserSettings;
            int d = s.ChallengeDifficulty;
            int rounds = s.ChallengeSongsPer + 1;
            int points = 0;
            int exp = 0;
            for (int k = 0; k < rounds; k++)
            {
                points += Round(ChallengeBasePoints[d, k] * ScoreFactor[s.ChallengeRank] * FesComboFactor[s.ChallengeCombo] * Boost(s.ChallengeEventUp));
                exp += Round(ChallengeExp[d, k] * Boost(s.ChallengeExpUp));
            }
            return FesResult(currentPoints, goalPoints, points, rounds * SongLp[d], exp, rounds, rank, expCurrent, hoursLeft);
        }

        // A festival is played in lives of several songs; points, lp and exp are those of one live.
        private static object FesResult(int currentPoints, int goalPoints, int points, int lp, int exp, int songs, int rank, int expCurrent, int hoursLeft)
        {
            // The number of festival lives needed; songs is returned as text and holds the song
            // count per live.
            int fesCount = CeilDiv(Math.Max(goalPoints - currentPoints, 0), points);
            return new
            {
                fesCount = fesCount,
                songs = songs.ToString(),
                lpRecoveryInfo = LpRecoveryInfo(fesCount * lp, fesCount * exp, rank, expCurrent, hoursLeft)
            };
        }

        // The loveca stones still to spend on a plan that costs lp LP and earns exp EXP, after the
        // LP that its rank-ups refill and the LP that comes back by itself in the hours left.
        // Without a rank there is no LP information.
        private static object LpRecoveryInfo(int lp, int exp, int rank, int expCurrent, int hoursLeft)
        {
            if (rank < 1)
            {
                return null;
            }
            int lpRefilled = 0;
            int expLeft = expCurrent + exp;
            // Each rank-up spends that rank's EXP and refills the full LP of the new rank. At rank
            // 100 with 4584 EXP, 2894 EXP reach rank 101 and refill 75 LP; the 1690 left is short
            // of the 2928 needed for 102, so the loop stops.
            for (int r = rank; expLeft >= ExpToNext(r); r++)
            {
                expLeft -= ExpToNext(r);
                lpRefilled += MaxLp(r + 1);
            }
            // LP comes back at 1 per 6 minutes.
            int lpToFind = lp - lpRefilled - hoursLeft * 60 / 6;
            // Stones are priced at the starting rank's max LP and are never negative: 1170 LP,
            // less 75 refilled and 100 from ten hours, leaves 995, and ceil(995 / 75) = 14.
            return new { stoneLpRecovery = (lpToFind > 0) ? CeilDiv(lpToFind, MaxLp(rank)) : 0 };
        }

        private static int MaxLp(int rank)
        {
            // Uses integer halves below rank 300 and thirds from there: rank 100 gives 75, rank
            // 299 gives 174, rank 300 gives 175 and rank 330 gives 185.
            return (rank < 300) ? 25 + rank / 2 : 75 + rank / 3;
        }

        private static int ExpToNext(int rank)
        {
            // Reads the table up to rank 99, then a linear formula: rank 100 needs 3445 - 551 =
            // 2894.
            return (rank < 100) ? ExpToNextRank[rank] : Round(34.45m * rank - 551);
        }

        private static decimal Boost(bool on)
        {
            return on ? 1.10m : 1m;
        }

        private static int Round(decimal value)
        {
            // Midpoints go away from zero, so 2.5 gives 3 rather than the 2 of the default
            // round-to-even.
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        private static int CeilDiv(int dividend, int divisor)
        {
            // Ceiling division for a non-negative dividend and a positive divisor: (7000 + 84) /
            // 85 = 83, and 0 gives 0.
            return (dividend + divisor - 1) / divisor;
        }
    }
}
