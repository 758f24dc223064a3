// Does Unity's part: creates the components, sets their public fields from the arguments and calls them.
using System;
using System.Threading.Tasks;
using AutoUpdater.Authentication;
using AutoUpdater.Launchers;

namespace AutoUpdater.Example {
    public static class Program {
        /// <summary>
        /// Picks a command by its first argument, with each case also guarded by the argument
        /// count; any mismatch, including no arguments at all, falls through to the usage text and
        /// exit code 1.
        /// </summary>
        public static async Task<int> Main(string[] args) {
            // With no arguments this switches on an empty string, which matches no case.
            switch (args.Length > 0 ? args[0] : string.Empty) {
                case "zip" when args.Length == 3:
                    Console.WriteLine(Zipper.Zip(args[1], args[2]));
                    return 0;
                case "install" when args.Length == 3:
                    ZipInstaller installer = new ZipInstaller();
                    // The callback is set before Install so that it is in place when the installer
                    // raises it.
                    installer.OnInstallingGame = () => Console.WriteLine("Shutting down the game for the update");
                    Console.WriteLine(await installer.Install(args[1], args[2]));
                    return 0;
                case "launch" when args.Length == 3 || args.Length == 4:
                    WindowsLauncher launcher = new WindowsLauncher { InstallFolder = args[1], ExecutableFileName = args[2] };
                    if (args.Length == 4) {
                        // A fourth argument that is not a whole number makes int.Parse throw a
                        // FormatException.
                        launcher.QuitDelaySeconds = int.Parse(args[3]);
                    }
                    await launcher.LaunchGame();
                    return 0;
                case "auth" when args.Length == 2 && args[1] == "credentials":
                    // Two separate instances act as client and server, so the server judges only
                    // what the client handed over.
                    return await Authenticate(new CredentialsAuthenticator(), new CredentialsAuthenticator());
                case "auth" when args.Length == 4 && args[1] == "example":
                    // Only the client gets the command-line credentials; the server instance keeps
                    // the values it is constructed with, so a login is accepted only when the two
                    // agree.
                    return await Authenticate(new ExampleAuthenticator { Username = args[2], Password = args[3] }, new ExampleAuthenticator());
                case "auth" when args.Length == 4 && args[1] == "token":
                    return await Authenticate(new TokenAuthenticator { Token = args[2] }, new TokenAuthenticator { Token = args[3] });
            }
            Console.Error.WriteLine("usage: zip <folder> <archive> | install <archive> <folder> | launch <install folder> <executable> [quit delay seconds] | auth credentials | auth example <username> <password> | auth token <client token> <server token>");
            return 1;
        }

        /// <summary>
        /// Always returns 0, so a refusal shows up only in the printed text, never in the exit
        /// code.
        /// </summary>
        private static async Task<int> Authenticate(AutoUpdaterAuthenticator client, AutoUpdaterAuthenticator server) {
            (string username, string password) = await client.OnClientAuthenticate();
            Console.WriteLine(await server.OnServerAuthenticate(username, password) ? "accepted" : "refused");
            return 0;
        }
    }
}
