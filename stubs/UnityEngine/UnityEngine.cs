// A plain stand-in for the Unity engine, the host these scripts run in: only the members they call.
using System;
using System.Diagnostics;

namespace UnityEngine {
    public class MonoBehaviour { }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application {
        public static void OpenURL(string url) => Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        public static void Quit() => Environment.Exit(0);
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute {
        public TooltipAttribute(string tooltip) { }
    }
}
