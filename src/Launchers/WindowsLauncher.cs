/*
 * Starts the game executable under the install folder via Unity's URL opener, logs an error if it
 * is missing, and can quit the launcher after a delay.
 */
using System.IO;
using System.Threading.Tasks;
using Alsalix.AutoUpdater;
using UnityEngine;

namespace AutoUpdater.Launchers
{
    public class WindowsLauncher : Launcher
    {
        [Header("Windows Settings")]
        [Tooltip("The time to wait before closing the launcher application.")]
        public int QuitDelaySeconds = 3;
        [Tooltip("The launcher needs to know what to launch. This should be the relative path from the installation folder to the exectuable file of your game.")]
        public string ExecutableFileName = string.Empty;


        public override async Task LaunchGame()
        {
            // Path.Combine returns ExecutableFileName unchanged when it is absolute; GetFullPath
            // then normalises the result.
            string executablePath = Path.GetFullPath(Path.Combine(InstallFolder, ExecutableFileName));
            if (File.Exists(executablePath) == false)
            {
                Logger.Error(Messages.LauncherFailed(Messages.FileNotFound(executablePath)));
                return;
            }

            Application.OpenURL(executablePath);

            if (QuitOnLaunchGame)
            {
                // Seconds become milliseconds: the default 3 waits 3000 ms before quitting.
                await Task.Delay(1000 * QuitDelaySeconds);
                Application.Quit();
            }
        }
    }
}
