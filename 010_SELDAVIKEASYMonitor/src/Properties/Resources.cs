/*
 * The program's fixed texts: result states shown in the result panels and the names of the
 * windows drawn in the curve diagram.
 */
namespace SELDAVIK.EASYMonitor.Properties
{
    internal static class Resources
    {
        internal const string RELATIVE = "relative";
        internal const string RUNNING = "RUNNING";
        internal const string OK = "OK";
        internal const string NOK = "NOK";
        internal const string RANGEWINDOW = "Range window";
        internal const string ALARMWINDOW = "Alarm window";
    }
}
