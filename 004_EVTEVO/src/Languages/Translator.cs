/*
 * Combines every registered ITranslationSource, asking each in list order and keeping the last
 * result that differs from the phrase.
 */
using System.Collections.Generic;

namespace EVTEVO.Languages
{
    public static class Translator
    {
        private static List<ITranslationSource> translators = new List<ITranslationSource>();

        public static List<ITranslationSource> Translators
        {
            get { return translators; }
            set { translators = value; }
        }

        public static string GetString(string phrase)
        {
            return GetString(phrase, null);
        }

        public static string GetString(string phrase, string cultureString)
        {
            // If sources return "Hallo" then "Servus" for "Hello", the answer is "Servus"; if none
            // changes it, "Hello" is returned.
            string translation = phrase;

            foreach (ITranslationSource translator in translators)
            {
                string result = translator.GetString(phrase, cultureString);
                if (result != phrase)
                {
                    translation = result;
                }
            }

            return translation;
        }
    }
}
