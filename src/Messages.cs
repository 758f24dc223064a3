/*
 * Builds the message texts for a missing file and a failed game launch.
 */
namespace AutoUpdater {
    public static class Messages {
        public static string FileNotFound(string path) {
            return $"File at {path} does not exist";
        }

        public static string LauncherFailed(string reason) {
            return $"Launching the game failed: {reason}";
        }
    }
}
