/*
 * The game region of a session, which selects the tier feed that is read.
 */
namespace IdolMonitor
{
    public enum Regions
    {
        EN,
        JP
    }
}
