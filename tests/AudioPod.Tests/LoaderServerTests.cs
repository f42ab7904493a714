/*
 * Builds loader server records from argument lists, as the loader's form receives them, and checks
 * their fields. The tests also check the running login and transfer means, with their penalties
 * and decay. A last test covers the text cleanup helpers and finding an XML argument by name.
 * Server fields without getters are read at offsets 36 and 40.
 */
extern alias loader;
using Xunit;
using L = loader::Module1;
using apServer = loader::apServer;

namespace AudioPod.Tests
{
    /// <summary>The loader's server record: made from the arguments the player hands on, and its timing means.</summary>
    public unsafe class LoaderServerTests
    {
        /// <summary>
        /// The loader name goes in slot 0, ahead of the given arguments, so they sit where
        /// CreateServer reads them.
        /// </summary>
        private static apServer* FromArgs(params string[] args)
        {
            string[] commandLine = new string[args.Length + 1];
            commandLine[0] = "ZenviTiaLoader.exe";
            args.CopyTo(commandLine, 1);
            return loader::ZenviTiaLoader.PodLoaderForm.CreateServer(commandLine);
        }

        [Fact]
        public void ServerFromAFullArgumentList()
        {
            // The arguments give, in order: session limit, host, port, root directory, login
            // delta, the int at offset 36, transfer delta and the int at offset 40.
            apServer* server = FromArgs("1001", "127.0.0.1", "2121", "/library", "150", "3", "9000", "4");
            Assert.Equal(1001, L.GetSessionLimit(server));
            Assert.Equal("127.0.0.1", L.ManagedText(L.GetCString(L.GetHostName(server))));
            Assert.Equal(2121, L.GetPort(server));
            Assert.Equal("/library", L.ManagedText(L.GetCString(L.GetRootDirectory(server))));
            Assert.Equal(150, L.GetLoginDelta(server));
            Assert.Equal(9000, L.GetTransferDelta(server));
            Assert.Equal(3, *(int*)((byte*)server + 36));
            Assert.Equal(4, *(int*)((byte*)server + 40));
        }

        [Fact]
        public void RunningMeansBoostPenaltyAndDecay()
        {
            // With only two arguments the other fields start from their defaults.
            apServer* server = FromArgs("1", "localhost");
            L.UpdateLoginDelta(server, 100);
            // Samples of 100 and 300 average to 200; transfer samples of 1000 and 3000 average to
            // 2000.
            L.UpdateLoginDelta(server, 300);
            Assert.Equal(200, L.GetLoginDelta(server));
            L.UpdateTransferDelta(server, 1000, 4096);
            Assert.Equal(1000, L.GetTransferDelta(server));
            L.UpdateTransferDelta(server, 3000, 4096);
            Assert.Equal(2000, L.GetTransferDelta(server));
            L.AddMediumPenalty(server);
            // The medium penalty raises 2000 to 4000, the heavy one raises 4000 to 14000, and the
            // decay lowers 14000 to 13300.
            Assert.Equal(4000, L.GetTransferDelta(server));
            L.AddHeavyPenalty(server);
            Assert.Equal(14000, L.GetTransferDelta(server));
            L.DecayTransferDelta(server);
            Assert.Equal(13300, L.GetTransferDelta(server));
            // The count stops at 100, so later samples keep a weight of one hundredth.
            server = FromArgs("1", "localhost");
            for (int i = 0; i < 150; i++) L.UpdateLoginDelta(server, 1000);
            Assert.Equal(100, *(int*)((byte*)server + 36));
            // With the count held at 100, a sample of 11000 gives 1000 × 99/100 + 11000/100 = 990
            // + 110 = 1100.
            L.UpdateLoginDelta(server, 11000);
            Assert.Equal(1100, L.GetLoginDelta(server));
        }

        [Fact]
        public void TextKeepsItsAccentedLettersAndAnArgumentIsFoundByItsName()
        {
            sbyte* text = L.NativeText("Café été\u0001\t");
            // The control character and the tab are removed, and the accented letters stay.
            L.SqueezeInvisibleCharsFromBuffer(text);
            Assert.Equal("Café été", L.ManagedText(text));
            sbyte* padded = L.NativeText("Café \t ");
            L.StripTrailingWhiteSpace(padded);
            Assert.Equal("Café", L.ManagedText(padded));

            // A 28-byte list and a 20-byte argument are allocated zeroed. The argument is appended
            // and then looked up by name; an unknown name gives null.
            var list = (loader::apXmlArgList*)L.NewZeroed(28u);
            var arg = (loader::apXmlArg*)L.NewZeroed(20u);
            L.SetArgName(arg, L.NewStringFrom("id"));
            L.SetArgValue(arg, L.NewStringFrom("1001"));
            L.AppendArrayItem((loader::apArrayList*)list, (loader::apObject*)arg);
            Assert.Equal("1001", L.ManagedText(L.GetCString(L.GetArgValueByName(list, L.NewStringFrom("id")))));
            Assert.True(L.FindArgByName(list, L.NewStringFrom("name")) == null);
        }
    }
}
