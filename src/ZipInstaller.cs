using System.IO;
using System.Threading.Tasks;
using UnityEngine;

namespace AutoUpdater
{
    public class ZipInstaller : Installer
    {
        /// <summary>
        /// Returns false without raising the shutdown event when the archive is missing, so the
        /// game keeps running.
        /// </summary>
        public override async Task<bool> Install(string source, string target)
        {
            if (!File.Exists(source))
            {
                Logger.Error(Messages.FileNotFound(source));
                return await Task.FromResult(false);
            }
            
            // this is when we should turn off the game to do the upgrade
            OnInstallingGame?.Invoke();
            
            // Unzip clears the target folder before extracting, so the game must already be shut
            // down here.
            return await Task.FromResult(Zipper.Unzip(source, target));
        }
    }
}
