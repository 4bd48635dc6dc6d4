// Stand-in for the control processor's SIMPL+ runtime, written from the module's calls:
// the SIMPL+ functions on numbers and strings, positions counted from 1, and the pulse.
using System;
using Amib.Threading;
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        public static bool TestForTrue(int value) { return value != 0; }
        public static int BoolToInt(bool value) { return value ? 1 : 0; }
        public static string ItoA(int value) { return value.ToString(); }

        /// <summary>The position of the first match, or 0.</summary>
        public static int Find(string match, CrestronString source)
        {
            return source.ToString().IndexOf(match, StringComparison.Ordinal) + 1;
        }

        /// <summary>The position of the last match, or 0.</summary>
        public static int ReverseFind(string match, CrestronString source)
        {
            return source.ToString().LastIndexOf(match, StringComparison.Ordinal) + 1;
        }

        /// <summary>Cuts the source through the first match and returns the cut part; nothing when
        /// there is no match.</summary>
        public static string Remove(string match, CrestronString source)
        {
            int found = Find(match, source);
            return found == 0 ? "" : Remove(found - 1 + match.Length, source);
        }

        /// <summary>Cuts the first count characters off the source and returns them.</summary>
        public static string Remove(int count, CrestronString source)
        {
            string text = source.ToString();
            count = Math.Clamp(count, 0, text.Length);
            source.UpdateValue(text.Substring(count));
            return text.Substring(0, count);
        }

        public static string Left(CrestronString source, int count)
        {
            string text = source.ToString();
            return text.Substring(0, Math.Clamp(count, 0, text.Length));
        }

        public static int Length(CrestronString source) { return source.ToString().Length; }

        /// <summary>Reads the digits from the first one on, skipping what comes before; 0 when there are none.</summary>
        public static int Atoi(CrestronString source)
        {
            string text = source.ToString();
            int at = 0, value = 0;
            while (at < text.Length && !char.IsAsciiDigit(text[at]))
                at++;
            for (; at < text.Length && char.IsAsciiDigit(text[at]); at++)
                value = value * 10 + (text[at] - '0');
            return value;
        }

        /// <summary>Drives the output to 1, and back to 0 once the ticks (10 ms each) have passed.</summary>
        public static void Pulse(int ticks, DigitalOutput output)
        {
            output.Value = 1;
            Scheduler.After(ticks * 10, () => output.Value = 0);
        }
    }
}
