/*
 * Keeps each statistic as an entry in the application's isolated-storage settings dictionary,
 * keyed by the property's own name. Every getter goes through GetValue, which falls back to a
 * default when the key has never been written. Every setter goes through SetValue, which writes
 * the entry and saves at once. No value is cached in the object, so separate instances share the
 * same stored state.
 */
using System;
using System.IO.IsolatedStorage;

namespace MemorySpeed
{
    /// <summary>
    /// Games played and won per level, with the best time and that game's turns; the values live in
    /// the application's isolated storage, so every new Statistics reads what the last one stored.
    /// Beginner, Intermediate and Advanced are the Easy, Normal and Hard levels.
    /// </summary>
    public class Statistics
    {
        /// <summary>
        /// Counts read as 0 until first stored; an increment such as BeginnerPlayed++ reads the
        /// value, adds one, then writes and saves.
        /// </summary>
        public int BeginnerPlayed
        {
            get
            {
                return GetValue("BeginnerPlayed", 0);
            }
            set
            {
                SetValue("BeginnerPlayed", value);
            }
        }

        public int IntermediatePlayed
        {
            get
            {
                return GetValue("IntermediatePlayed", 0);
            }
            set
            {
                SetValue("IntermediatePlayed", value);
            }
        }

        public int AdvancedPlayed
        {
            get
            {
                return GetValue("AdvancedPlayed", 0);
            }
            set
            {
                SetValue("AdvancedPlayed", value);
            }
        }

        public int BeginnerWon
        {
            get
            {
                return GetValue("BeginnerWon", 0);
            }
            set
            {
                SetValue("BeginnerWon", value);
            }
        }

        public int IntermediateWon
        {
            get
            {
                return GetValue("IntermediateWon", 0);
            }
            set
            {
                SetValue("IntermediateWon", value);
            }
        }

        public int AdvancedWon
        {
            get
            {
                return GetValue("AdvancedWon", 0);
            }
            set
            {
                SetValue("AdvancedWon", value);
            }
        }

        /// <summary>
        /// The class does not tie turns to the best time, so a caller recording a new best time has
        /// to set the matching Turns property too.
        /// </summary>
        public int BeginnerTurns
        {
            get
            {
                return GetValue("BeginnerTurns", 0);
            }
            set
            {
                SetValue("BeginnerTurns", value);
            }
        }

        public int IntermediateTurns
        {
            get
            {
                return GetValue("IntermediateTurns", 0);
            }
            set
            {
                SetValue("IntermediateTurns", value);
            }
        }

        public int AdvancedTurns
        {
            get
            {
                return GetValue("AdvancedTurns", 0);
            }
            set
            {
                SetValue("AdvancedTurns", value);
            }
        }

        /// <summary>
        /// Best time; TimeSpan.MaxValue until the first win, so any won game beats it.
        /// </summary>
        public TimeSpan BeginnerTime
        {
            get
            {
                return GetValue("BeginnerTime", TimeSpan.MaxValue);
            }
            set
            {
                SetValue("BeginnerTime", value);
            }
        }

        public TimeSpan IntermediateTime
        {
            get
            {
                return GetValue("IntermediateTime", TimeSpan.MaxValue);
            }
            set
            {
                SetValue("IntermediateTime", value);
            }
        }

        public TimeSpan AdvancedTime
        {
            get
            {
                return GetValue("AdvancedTime", TimeSpan.MaxValue);
            }
            set
            {
                SetValue("AdvancedTime", value);
            }
        }

        /// <summary>
        /// Generic, so int counts and TimeSpan times share one lookup; a missing key yields
        /// defaultValue, for example 0 for a count or TimeSpan.MaxValue for a time.
        /// </summary>
        private static T GetValue<T>(string key, T defaultValue)
        {
            T value;
            // When the key is absent, TryGetValue returns false, so the caller's defaultValue
            // decides the result rather than the default of T.
            if (IsolatedStorageSettings.ApplicationSettings.TryGetValue<T>(key, out value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Takes object, so int and TimeSpan values are boxed into the settings dictionary.
        /// </summary>
        private static void SetValue(string key, object value)
        {
            IsolatedStorageSettings.ApplicationSettings[key] = value;
            // Saving after every write persists each change right away, at the cost of one save
            // per property set.
            IsolatedStorageSettings.ApplicationSettings.Save();
        }
    }
}
