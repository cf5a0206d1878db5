/*
 * The four event kinds, each with its own live calculation.
 */
namespace IdolMonitor
{
    public enum EventTypes
    {
        TokenEvent,
        ScoreMatch,
        MedleyFest,
        ChallengeFest
    }
}
