/*
 * Routes translation requests through a static event. Translate wraps the source text in an event
 * args object, raises HandleTranslate, and reads back the text and success flag that subscribed
 * handlers left on it. With no subscriber, Translate returns false with null text. The
 * availability flag is kept separately, and Translate never checks it.
 */
using System;

namespace TORTALIX.General
{
    public static class LanguageTranslation
    {
        public delegate void LanguageTranslateEventHandler(LanguageTranslationEventArgs e);
        public static event LanguageTranslateEventHandler HandleTranslate;


        /// <summary>
        /// Starts false and changes only when a caller sets LanguageTranslationAvailable.
        /// </summary>
        private static bool _LanguageTranslationAvailable = false;


        /// <summary>
        /// Indicates if Language Translation is available
        /// </summary>
        public static bool LanguageTranslationAvailable
        {
            get { return _LanguageTranslationAvailable; }
            set { _LanguageTranslationAvailable = value; }
        }

        /// <summary>
        /// Translates the source text from English to the current user language
        /// </summary>
        public static bool Translate(string SourceText, out string TranslatedText)
        {
            LanguageTranslationEventArgs args = new LanguageTranslationEventArgs(SourceText);

            // Handlers run synchronously in subscription order and all share one args object, so a
            // later handler can overwrite an earlier handler's text.
            OnLanguageTranslate(args);

            TranslatedText = args.TranslatedText;

            // A handler may set Success directly, so true can come back with null text.
            return args.Success;
        }


        private static void OnLanguageTranslate(LanguageTranslationEventArgs e)
        {
            if (HandleTranslate != null)
                HandleTranslate(e);
        }
    }

    public class LanguageTranslationEventArgs : EventArgs
    {
        private string _SourceText;   // This should be in English
        private string _TranslatedText;
        private bool _Success;

        public LanguageTranslationEventArgs(string SourceText)
        {
            _SourceText = SourceText;
        }

        public string SourceText
        {
            get { return _SourceText; }
        }
        public string TranslatedText
        {
            get { return _TranslatedText; }
            set
            {
                _TranslatedText = value;
                // Assigning null leaves an earlier Success value unchanged rather than clearing
                // it.
                if (value != null)
                    Success = true;
            }
        }

        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }
    }

    public class TranslationResult
    {
        private string _TranslatedText;
        private Language? _SourceLanguage;

        public string TranslatedText
        {
            get { return _TranslatedText; }
            set { _TranslatedText = value; }
        }

        public Language? SourceLanguage
        {
            get { return _SourceLanguage; }
            set { _SourceLanguage = value; }
        }
    }
}
