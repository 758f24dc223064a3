/*
 * Defines a two-step check where a client supplies a username and password and a server accepts or
 * refuses them.
 */
using System.Threading.Tasks;
using UnityEngine;

namespace AutoUpdater {
    public abstract class AutoUpdaterAuthenticator : MonoBehaviour {
        public abstract Task<(string Username, string Password)> OnClientAuthenticate();

        public abstract Task<bool> OnServerAuthenticate(string username, string password);
    }
}
