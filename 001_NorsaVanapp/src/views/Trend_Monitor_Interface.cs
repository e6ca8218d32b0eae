/*
 * Trend and monitor signals arrive as lists of doubles, and other information arrives as an
 * untyped object.
 */
using System.Collections.Generic;
using System.Timers;

namespace NorsaVan.app.views
{
    interface Trend_Monitor_Interface
    {
        void SetTrendValue(List<double> signal);
        void SetMonitorValue(List<double> signal);
        void SetTrendMonitorInfo(object info);
    }
}
