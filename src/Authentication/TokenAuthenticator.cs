/*
 * Uses one shared token, which the client sends as the username with an empty password that the
 * server ignores.
 */
using System;
using System.Threading.Tasks;

namespace AutoUpdater.Authentication {
    public class TokenAuthenticator : AutoUpdaterAuthenticator {
        public string Token;

        public override async Task<(string Username, string Password)> OnClientAuthenticate() {
            return await Task.FromResult((Token, string.Empty));
        }

        public override async Task<bool> OnServerAuthenticate(string username, string password) {
            // An unset or empty Token rejects everyone, even a client sending an empty username.
            return await Task.FromResult(!String.IsNullOrEmpty(Token) && String.Equals(username, Token, StringComparison.Ordinal));
        }
    }
}
