using System;
using System.Threading.Tasks;
using UnityEngine;

namespace AutoUpdater {
    public abstract class Installer : MonoBehaviour {
        // Raised just before the game folder is overwritten, so the game can shut down.
        public Action OnInstallingGame;

        public abstract Task<bool> Install(string source, string target);
    }
}
