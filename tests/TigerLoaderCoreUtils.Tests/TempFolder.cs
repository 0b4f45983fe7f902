using System;
using System.IO;
using Xunit;

// InfoManager, PlusCodeRuleManager, FlashGenerator and EepromGenerator hold static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TigerLoaderCoreUtils.Tests
{
    /// <summary>
    /// A fresh folder for the files of one test, deleted after it.
    /// </summary>
    public class TempFolder : IDisposable
    {
        private readonly string m_folder = Directory.CreateTempSubdirectory("tigerloader").FullName;

        /// <summary>
        /// Gets the path of a file in the folder.
        /// </summary>
        protected string PathOf(string fileName)
        {
            return Path.Combine(m_folder, fileName);
        }

        /// <summary>
        /// Writes the lines to a file in the folder and gives back its path.
        /// </summary>
        protected string Write(string fileName, params string[] lines)
        {
            string path = PathOf(fileName);
            File.WriteAllLines(path, lines);
            return path;
        }

        public virtual void Dispose()
        {
            Directory.Delete(m_folder, true);
        }
    }
}
