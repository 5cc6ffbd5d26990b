/*
 * Points HOME at a fresh temporary folder for a test and restores it on Dispose, deleting the
 * folder and everything under it; File writes test files inside it, making their folders first.
 */
using System;
using System.IO;

namespace LifeBookCreator.Tests
{
    /// <summary>
    /// Points HOME (the user profile the program reads) at a new temporary folder while a test runs.
    /// </summary>
    public sealed class TempHome : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds HOME from before the
        /// swap.
        /// </summary>
        private readonly string oldHome = Environment.GetEnvironmentVariable("HOME");

        public TempHome()
        {
            this.Path = Directory.CreateTempSubdirectory("lbc").FullName;
            Environment.SetEnvironmentVariable("HOME", this.Path);
        }

        public string Path { get; }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("HOME", this.oldHome);
            Directory.Delete(this.Path, true);
        }

        /// <summary>
        /// Example: File("a/b.txt") writes "x" to Path/a/b.txt and returns that full path.
        /// </summary>
        public string File(string relativePath, string content = "x")
        {
            var path = System.IO.Path.Combine(this.Path, relativePath);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, content);
            return path;
        }
    }
}
