/*
 * Translates phrases from per-culture .resx files. Each file is loaded from the given folder on
 * first use, and its entries are cached by culture string. Unknown phrases come back unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Diagnostics;
using System.Threading;

namespace EVTEVO.Languages
{
    public class ResourceTranslator : ITranslationSource
    {
        string _ResourceFilePath;
        Dictionary<string, Dictionary<string, string>> _languages = new Dictionary<string, Dictionary<string, string>>(); // _languages[cultureString][phrases] -> translatedPhrase

        public ResourceTranslator(string resourceFilePath)
        {
            _ResourceFilePath = resourceFilePath;
        }

        /// <summary>
        /// A culture whose file fails to load is not cached, so every later lookup for it tries the
        /// file again and logs another warning.
        /// </summary>
        private bool TryGetLanguageDictionary(string cultureString, out Dictionary<string, string> languageDictionary)
        {
            try
            {
                if (_languages.TryGetValue(cultureString, out languageDictionary) == false)
                {
                    languageDictionary = new Dictionary<string, string>();
                    // For culture "en-US" this reads Language-en-US.resx; every entry's key and
                    // value are cast to string.
                    ResXResourceReader rr = new ResXResourceReader(Path.Combine(_ResourceFilePath, string.Format("Language-{0}.resx", cultureString)));
                    foreach (DictionaryEntry de in rr)
                    {
                        languageDictionary.Add((string)de.Key, (string)de.Value);
                    }
                    _languages.Add(cultureString, languageDictionary);
                }
                return true;
            }
            catch (Exception)
            {
                Trace.TraceWarning(string.Format("Resource file {0} missing", string.Format("Language-{0}.resx", cultureString)));
                languageDictionary = null;
                return false;
            }
        }

        public string GetString(string phrase)
        {
            return GetString(phrase, Thread.CurrentThread.CurrentCulture.ToString());
        }

        public string GetString(string phrase, string cultureString)
        {
            Dictionary<string, string> languageDictionary;
            string translation = phrase;

            // A null or empty culture falls back to the current thread's culture, the same as the
            // one-argument overload.
            if (string.IsNullOrEmpty(cultureString))
            {
                cultureString = Thread.CurrentThread.CurrentCulture.ToString();
            }

            if (TryGetLanguageDictionary(cultureString, out languageDictionary))
            {
                if (languageDictionary.TryGetValue(phrase, out translation) == false)
                {
                    translation = phrase;
                    // Caching the phrase as its own translation means its warning is traced once
                    // per culture, not on every lookup.
                    languageDictionary.Add(phrase, phrase);
                    Trace.TraceWarning(string.Format("Missing Resource Phrase **** \"{0}\"", phrase));
                }
            }
            return translation;
        }
    }
}
