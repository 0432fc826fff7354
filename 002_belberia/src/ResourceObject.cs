namespace belberia {
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class ResourceObject {
        /// <summary>
        /// Keyed by an int identifier. Reading a missing key through the indexer throws
        /// KeyNotFoundException, while TryGetValue returns false instead.
        /// </summary>
        public Dictionary<int, string> dizCurrent;
        public Dictionary<int, string> dizDe;
        public Dictionary<int, string> dizEn;
        public Dictionary<int, string> dizFallback;
        public Dictionary<int, string> dizIt;
        /// <summary>
        /// Fixed-length array; adding a language means allocating a replacement array.
        /// </summary>
        public String[] languages;
        private String currentLang;
        public String debug;
        public String separatore;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEntry(int ident, string language, string entry) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEntryDe(int ident, string entry) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEntryEn(int ident, string entry) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEntryIt(int ident, string entry) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLanguage(string lg) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public String GetEntry(int ident) {
            return default(string);
        }

        /// <summary>
        /// An explicit language overload beside the one-argument form, which takes no language.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String GetEntry(int ident, String lang) {
            return default(string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCurrentLanguage(string lang, string fallbackLang) {
        }
    }
}
