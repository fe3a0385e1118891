/*
 * The plug-in's log: every level goes through ObjectLogger to the loader's log source.
 */
namespace Obsatia.SDK
{
    public enum LType
    {
        Info,
        Warning,
        Error
    }

    internal class Logger : App.Ui.Proxy
    {
        public static System.Action<object, LType> Instance = App.Ui.ObjectLogger.LogMessage;
        public static System.Action<object, LType> Log = App.Ui.ObjectLogger.LogMessage;
        public static System.Action<object, LType> Msg = App.Ui.ObjectLogger.LogMessage;
    }
}
