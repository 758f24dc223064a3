/*
 * Sends info and error messages to Unity's normal and error logs.
 */
using UnityEngine;

namespace AutoUpdater {
    public static class Logger {
        public static void Info(string message) {
            Debug.Log(message);
        }

        public static void Error(string message) {
            Debug.LogError(message);
        }
    }
}
