/*
 * Shared helpers: a non-generic Create that lets the compiler infer T for GenericEventArgs, an
 * extension that raises an event, and a Median that returns NaN for an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GeneralClass
{
    public static class GenericEventArgs
    {
        public static GenericEventArgs<T> Create<T>(T value) => new GenericEventArgs<T>(value);
    }

    public static class EventExt
    {
        /// <summary>Raises the event; does nothing when it has no subscriber.</summary>
        public static void Run<TEventArgs>(this EventHandler<TEventArgs> handler, object sender, TEventArgs e)
        {
            handler?.Invoke(sender, e);
        }
    }

    public static class LinQCustomMethods
    {
        public static double Median(this IEnumerable<double> source)
        {
            var s = source.OrderBy(v => v).ToArray();
            if (s.Length == 0) return double.NaN;
            // An odd count takes the middle value, e.g. {3,1,2} gives 2. An even count averages
            // the middle pair, e.g. {4,1,3,2} gives 2.5.
            return s.Length % 2 == 1 ? s[s.Length / 2] : (s[s.Length / 2 - 1] + s[s.Length / 2]) / 2;
        }
    }
}
