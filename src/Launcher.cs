/*
 * Base for Unity components that start the installed game, holding the install folder and whether
 * to quit afterwards.
 */
using System.Threading.Tasks;
using UnityEngine;

namespace Alsalix.AutoUpdater {
    public abstract class Launcher : MonoBehaviour {
        [Tooltip("The folder the game is installed in.")]
        public string InstallFolder = string.Empty;
        [Tooltip("Close the launcher once the game has started.")]
        public bool QuitOnLaunchGame = true;

        public abstract Task LaunchGame();
    }
}
