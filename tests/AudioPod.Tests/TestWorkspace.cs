extern alias player;
using System;
using System.IO;
using M = player::Module1;

namespace AudioPod.Tests
{
    /// <summary>
    /// A workspace of its own for a test: the test book of tests/data with silent WAV parts, and
    /// ~/AudioPod/AudioPod.ini naming it, so that the player and its Module1 code find it.
    /// </summary>
    internal sealed unsafe class TestWorkspace : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "audiopod-" + Guid.NewGuid().ToString("N"));
        public player::apProperties* Properties;
        public player::apFileManager* Manager;
        public player::apServerManager* Servers;

        /// <summary>
        /// The tests' own home (test-home beside the test assembly, emptied first), so that the
        /// player's default workspace, ~/AudioPod, is theirs whoever runs them.
        /// </summary>
        static TestWorkspace()
        {
            string home = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test-home");
            if (Directory.Exists(home)) Directory.Delete(home, true);
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
        }

        public TestWorkspace(bool withBook = true, string settings = null)
        {
            if (settings != null) settings = settings.Replace("{workspace}", Folder);
            Directory.CreateDirectory(Path.Combine(Folder, "Books"));
            if (withBook)
            {
                string book = Path.Combine(Folder, "Books", "1001");
                Directory.CreateDirectory(book);
                foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Books", "1001")))
                    File.Copy(file, Path.Combine(book, Path.GetFileName(file)));
                for (int part = 1; part <= 3; part++) WriteSilence(Path.Combine(book, "part" + part + ".wav"), 4);
                foreach (string picture in new[] { "cover.png", "illustration1.png", "illustration2.png" })
                    using (var bitmap = new System.Drawing.Bitmap(40, 30)) bitmap.Save(Path.Combine(book, picture));
            }
            Directory.CreateDirectory(M.DefaultWorkspace());
            File.WriteAllText(Path.Combine(M.DefaultWorkspace(), "AudioPod.ini"), settings ?? "Workspace=" + Folder + "\nVolume=50\n");
            Properties = M.LoadSettings(M.DefaultWorkspace());
            Servers = M.CreateServerManager(Properties);
            Manager = M.CreateLibraryAccessManager(Properties, Servers);
        }

        /// <summary>A RIFF/WAVE file of silence: 8 kHz, mono, 16 bit.</summary>
        public static void WriteSilence(string path, int seconds)
        {
            int bytes = 8000 * 2 * seconds;
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write("RIFF".ToCharArray()); writer.Write(36 + bytes); writer.Write("WAVEfmt ".ToCharArray());
                writer.Write(16); writer.Write((short)1); writer.Write((short)1); writer.Write(8000); writer.Write(16000);
                writer.Write((short)2); writer.Write((short)16); writer.Write("data".ToCharArray()); writer.Write(bytes);
                writer.Write(new byte[bytes]);
            }
        }

        public void Dispose()
        {
            M.DeleteLibraryAccessManager(Manager);
            M.DestroyServerManager(Servers);
            M.DestroyProperties(Properties);
            File.Delete(Path.Combine(M.DefaultWorkspace(), "AudioPod.ini"));
            Directory.Delete(Folder, true);
        }
    }
}
