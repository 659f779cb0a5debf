/*
 * Maps a raw exception to a friendlier one by testing its message against a static list of word
 * sets. `Check` walks the items in list order, and the first item whose every word occurs in the
 * message wins. Matching ignores case under the current culture. The match yields a new exception
 * that carries the item's text and keeps the original as its inner exception. If nothing matches,
 * or any step throws, the caller gets back the same exception it passed in.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Envelomat
{
    public class C_ExceptionFilter
    {
        /// <summary>
        /// A rule pairs the words that must all appear in a message with the replacement text used
        /// when they do.
        /// </summary>
        public class TExceptionItem
        {
            private string _messageText = null;
            private List<string> _words = new List<string>();

            public TExceptionItem(List<string> words, string messageText)
            {
                _words = words;
                _messageText = messageText;
            }
            /// <summary>
            /// Splits on ';', so "disk;full" needs both "disk" and "full"; a null string leaves the
            /// word list empty.
            /// </summary>
            public TExceptionItem(string words, string messageText)
            {
                _messageText = messageText;
                try
                {
                    if (words != null)
                    {
                        _words.AddRange(words.Split(';'));
                    }
                }
                catch { }
            }
            public List<string> Words { get { return _words; } set { _words = value; } }
            public string MessageText { get { return _messageText; } set { _messageText = value; } }
        }

        static List<TExceptionItem> _exceptionItems = new List<TExceptionItem>();

        static C_ExceptionFilter()
        {
        }

        /// <summary>
        /// The result is either the original exception or a wrapper built from the first matching
        /// item; errors inside one item skip only that item.
        /// </summary>
        public static Exception Check(Exception ex)
        {
            Exception result = ex;
            try
            {
                string errMsg = ex.Message;
                bool find = false;

                foreach (TExceptionItem item in _exceptionItems)
                {
                    try
                    {
                        // Starts as a match and is cleared on the first absent word, so an item
                        // with no words, or with an empty word, matches any message.
                        find = true;
                        foreach (string word in item.Words)
                        {
                            if (errMsg.IndexOf(word, StringComparison.CurrentCultureIgnoreCase) < 0)
                            {
                                find = false;
                                break;
                            }
                        }
                        if (find == true)
                        {
                            // Passing `ex` as the inner exception keeps the original type and
                            // stack trace reachable from the wrapper.
                            result = new Exception(item.MessageText, ex);
                            return result;
                        }
                    }
                    catch { }
                }

            }
            catch { }

            return result;

        }

        static bool Exists(Exception ex, string text)
        {
            return ex.Message.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

    }
}
