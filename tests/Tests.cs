/*
 * Exercises the updater against real temporary folders: it zips a folder and installs it over a
 * game folder, starts a script through the launcher, and runs client-then-server authentication
 * pairs. Each test gets its own temporary root, so tests do not share files. The installer tests
 * count OnInstallingGame calls to check that it fires once on a successful install and not at all
 * when the archive is missing.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using AutoUpdater;
using AutoUpdater.Authentication;
using AutoUpdater.Launchers;
using Xunit;

public class Tests {
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh directory.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Seeds the game folder with a file that no update contains, so tests can tell whether an
    /// install replaced the folder or left the old content behind.
    /// </summary>
    private string GameWithStaleFile() {
        string game = Directory.CreateDirectory(Path.Combine(root, "game")).FullName;
        File.WriteAllText(Path.Combine(game, "stale.txt"), "stale");
        return game;
    }

    [Fact]
    public async Task ZipInstallsOverTheGameFolder() {
        // Creates source/data and keeps its parent, so the archive holds the nested entry
        // data/level.txt.
        string source = Directory.CreateDirectory(Path.Combine(root, "source", "data")).Parent.FullName;
        File.WriteAllText(Path.Combine(source, "data", "level.txt"), "new level");
        string archive = Path.Combine(root, "update.zip");
        string game = GameWithStaleFile();
        int raised = 0;
        ZipInstaller installer = new ZipInstaller { OnInstallingGame = () => raised++ };

        Assert.True(Zipper.Zip(source, archive));
        Assert.True(await installer.Install(archive, game));
        Assert.Equal(1, raised);
        Assert.Equal("new level", File.ReadAllText(Path.Combine(game, "data", "level.txt")));
        // The stale file is gone, so installing replaces the folder's contents rather than merging
        // into them.
        Assert.False(File.Exists(Path.Combine(game, "stale.txt")));
        // Zipping a folder that does not exist returns false instead of throwing.
        Assert.False(Zipper.Zip(Path.Combine(root, "missing"), archive));
    }

    [Fact]
    public async Task InstallRefusesAMissingOrEscapingArchive() {
        string game = GameWithStaleFile();
        int raised = 0;
        ZipInstaller installer = new ZipInstaller { OnInstallingGame = () => raised++ };
        Assert.False(await installer.Install(Path.Combine(root, "missing.zip"), game));
        // A missing archive is rejected before the game is told to shut down.
        Assert.Equal(0, raised);

        string archive = Path.Combine(root, "escaping.zip");
        // Builds an archive whose only entry, "../x", would resolve outside the target folder.
        using (ZipArchive zip = ZipFile.Open(archive, ZipArchiveMode.Create)) {
            using StreamWriter writer = new StreamWriter(zip.CreateEntry("../x").Open());
            writer.Write("outside");
        }
        Assert.False(await installer.Install(archive, game));
        // The game folder is unchanged and nothing appears beside it, so the bad entry is caught
        // before any file is written.
        Assert.Equal("stale", File.ReadAllText(Path.Combine(game, "stale.txt")));
        Assert.False(File.Exists(Path.Combine(root, "x")));
    }

    /// <summary>
    /// Runs only off Windows, because it starts a shell script and sets Unix file modes.
    /// </summary>
    [Fact, UnsupportedOSPlatform("windows")]
    public async Task LauncherStartsTheGameOrReturnsWhenItIsMissing() {
        string marker = Path.Combine(root, "marker");
        string script = Path.Combine(root, "game.sh");
        File.WriteAllText(script, $"#!/bin/sh\necho started > '{marker}'\n");
        // Sets the owner's execute bit so the launcher can start the script directly.
        File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);

        await new WindowsLauncher { InstallFolder = root, ExecutableFileName = "game.sh", QuitOnLaunchGame = false }.LaunchGame();
        // The game starts asynchronously, so this polls up to 100 times at 100 ms, about 10
        // seconds, for the marker.
        for (int i = 0; i < 100 && !File.Exists(marker); i++) {
            await Task.Delay(100);
        }
        Assert.True(File.Exists(marker));

        // Had it quit, the test run would end here.
        await new WindowsLauncher { InstallFolder = root, ExecutableFileName = "missing.sh", QuitDelaySeconds = 0 }.LaunchGame();
    }

    /// <summary>
    /// Performs the same client-to-server handoff as the example program, but returns the verdict
    /// so it can be asserted.
    /// </summary>
    private static async Task<bool> Authenticate(AutoUpdaterAuthenticator client, AutoUpdaterAuthenticator server) {
        (string username, string password) = await client.OnClientAuthenticate();
        return await server.OnServerAuthenticate(username, password);
    }

    [Fact]
    public async Task ServerChecksWhatTheClientHandsOver() {
        Assert.True(await Authenticate(new ExampleAuthenticator(), new ExampleAuthenticator()));
        // Changing only the client's password is enough for the server to refuse.
        Assert.False(await Authenticate(new ExampleAuthenticator { Password = "wrong" }, new ExampleAuthenticator()));
        Assert.True(await Authenticate(new TokenAuthenticator { Token = "t0k3n" }, new TokenAuthenticator { Token = "t0k3n" }));
        // Tokens that match but are empty are still refused.
        Assert.False(await Authenticate(new TokenAuthenticator { Token = "" }, new TokenAuthenticator { Token = "" }));
        Assert.True(await Authenticate(new CredentialsAuthenticator(), new CredentialsAuthenticator()));
    }
}
