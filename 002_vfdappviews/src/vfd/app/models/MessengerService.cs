using System;

namespace vfd.app.models
{
    /// <summary>
    /// Debug log: formatted lines go to the messenger set up by the debug panel, or to the
    /// console when there is none (DebugMode off).
    /// </summary>
    public static class MessengerService
    {
        private static DebugMessnger _messenger;

        public static void Setup(DebugMessnger i_messenger)
        {
            _messenger = i_messenger;
        }

        public static void Message(string i_sFormat, params object[] i_args)
        {
            string sLine = string.Format(i_sFormat, i_args) + Environment.NewLine;
            if (null == _messenger)
            {
                Console.Write(sLine);
            }
            else
            {
                _messenger.Write(sLine);
            }
        }
    }
}
