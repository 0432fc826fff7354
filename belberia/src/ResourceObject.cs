/*
 * Stores text entries keyed by an int identifier in one dictionary per language: de, en and it.
 * AddEntry routes each entry to the dictionary of its language code, and SetCurrentLanguage picks
 * a current and a fallback dictionary. The one-argument GetEntry reads the current dictionary,
 * then the fallback, and returns null when neither has the key.
 */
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

        public ResourceObject() {
            dizDe = new Dictionary<int, string>();
            dizEn = new Dictionary<int, string>();
            dizIt = new Dictionary<int, string>();
            // dizCurrent and dizFallback stay null until SetCurrentLanguage, and GetEntry returns
            // null until then.
            languages = new String[0];
        }

        /// <summary>
        /// The dictionary of a language ("de", "en" or "it", in any case), or null for another.
        /// </summary>
        private Dictionary<int, string> Diz(string language) {
            // A null language throws here.
            switch (language.ToLowerInvariant()) {
                case "de": return dizDe;
                case "en": return dizEn;
                case "it": return dizIt;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEntry(int ident, string language, string entry) {
            // Any language code besides de, en and it is ignored with no error.
            switch (language.ToLowerInvariant()) {
                case "de": AddEntryDe(ident, entry); break;
                case "en": AddEntryEn(ident, entry); break;
                case "it": AddEntryIt(ident, entry); break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEntryDe(int ident, string entry) {
            // The indexer overwrites an existing identifier instead of throwing as Add would.
            dizDe[ident] = entry;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEntryEn(int ident, string entry) {
            dizEn[ident] = entry;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEntryIt(int ident, string entry) {
            dizIt[ident] = entry;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLanguage(string lg) {
            // Array.Resize copies the entries into a new array one longer, so every call copies
            // the whole list.
            Array.Resize(ref languages, languages.Length + 1);
            languages[languages.Length - 1] = lg;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public String GetEntry(int ident) {
            string s;
            // Example: current "it" lacks 7 and fallback "en" has it, so the English text is
            // returned.
            if (dizCurrent != null && dizCurrent.TryGetValue(ident, out s))
                return s;
            if (dizFallback != null && dizFallback.TryGetValue(ident, out s))
                return s;
            return null;
        }

        /// <summary>
        /// An explicit language overload beside the one-argument form, which takes no language.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String GetEntry(int ident, String lang) {
            string s;
            Dictionary<int, string> diz = Diz(lang);
            // Only the named language is searched, with no fallback.
            if (diz != null && diz.TryGetValue(ident, out s))
                return s;
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCurrentLanguage(string lang, string fallbackLang) {
            currentLang = lang;
            // An unknown language leaves the dictionary null, so lookups fall through to the
            // fallback alone.
            dizCurrent = Diz(lang);
            dizFallback = Diz(fallbackLang);
        }
    }
}
