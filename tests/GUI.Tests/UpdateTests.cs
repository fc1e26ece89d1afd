/*
 * Stands up a local HTTP server that serves canned update files from an in-memory dictionary, then
 * drives UpdateManager and UpdateDownloadViewModel against it. Each test registers the bodies it
 * needs in _files before calling Check or Download, so the server answers them by path and returns
 * 404 for anything else. Check stands in for the download dialog through an InteractionRequest
 * callback that records the raised interaction. The nested Fakes type provides the installed
 * version, the temp file path and a record of the process start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SystemInterface.Diagnostics;
using SystemInterface.IO;
using SystemWrapper.IO;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.DesignTime;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.Manager;
using taldario.PDFCreator.Setup.GUI.Translations;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace GUI.Tests
{
    public sealed class UpdateTests : IDisposable
    {
        /// <summary>
        /// Served by the background Serve loop for the lifetime of the test instance; Dispose
        /// closes it.
        /// </summary>
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _prefix;
        private readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
        private readonly Fakes _fakes = new Fakes();
        private UpdateDownloadInteraction _raised;

        public UpdateTests()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            // Binding a TcpListener to port 0 lets the OS pick an unused loopback port, which is
            // read back and then released so HttpListener can register a prefix on it.
            _prefix = $"http://127.0.0.1:{((IPEndPoint)tcp.LocalEndpoint).Port}/";
            tcp.Stop();
            _listener.Prefixes.Add(_prefix);
            _listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (true)
            {
                var context = await _listener.GetContextAsync();
                // AbsolutePath excludes the query string, so a request for "/update.txt" is looked
                // up as "update.txt", the same key Check writes.
                if (_files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out var body))
                    await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                else
                    context.Response.StatusCode = 404;
                // Closing the response sends the status and body to the client; the loop has no
                // exit of its own and only ends once Dispose closes the listener and the pending
                // wait fails.
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();

        /// <summary>
        /// A null info registers no update.txt, so the manager receives a 404. downloaded decides
        /// what the simulated download dialog reports back.
        /// </summary>
        private Task<bool> Check(string info, bool downloaded = true)
        {
            if (info != null)
                _files["update.txt"] = Encoding.UTF8.GetBytes(info);
            var request = new InteractionRequest
            {
                ShowInteraction = i =>
                {
                    // _raised stays null unless the manager actually shows the download
                    // interaction, which is what the no-update tests check.
                    _raised = (UpdateDownloadInteraction)i;
                    _raised.Success = downloaded;
                    _raised.TempSetupPath = "new.exe";
                    return Task.CompletedTask;
                }
            };
            // The same Fakes instance is passed twice, serving the interfaces it implements for
            // version lookup and process start.
            return new UpdateManager(_prefix + "update.txt", new[] { "/Silent", "/Dir=C:\\a b" }, _fakes, request, _fakes)
                .CheckAndMaybeInstallUpdate(CancellationToken.None);
        }

        [Fact]
        public async Task NewerVersion_RaisesInteraction_StartsDownloadedSetup()
        {
            Assert.True(await Check("Version=5.1.0.0\nUrl=http://127.0.0.1/s.exe?a=b\nMd5=abc\n"));
            Assert.Equal(new Version(5, 1, 0, 0), _raised.OnlineVersion);
            Assert.Equal("http://127.0.0.1/s.exe?a=b", _raised.Url);
            Assert.Equal("abc", _raised.Md5Hash);
            // The expected string shows how the arguments are joined: "/Silent" stays bare, while
            // "/Dir=C:\a b" contains a space and is wrapped in quotes.
            Assert.Equal("new.exe /Silent \"/Dir=C:\\a b\"", _fakes.Started);
        }

        [Theory]
        [InlineData("Version=5.0.0.0\nUrl=http://127.0.0.1/s.exe\nMd5=abc")]
        [InlineData("Version=4.9.9.9\nUrl=http://127.0.0.1/s.exe\nMd5=abc")]
        [InlineData("Version=5.1.0.0\nUrl=http://127.0.0.1/s.exe")]
        [InlineData(null)]
        public async Task NoNewerReadableUpdate_RaisesNone_AnswersFalse(string info)
        {
            Assert.False(await Check(info));
            Assert.Null(_raised);
        }

        [Fact]
        public async Task NotDownloaded_StartsNothing_AnswersFalse()
        {
            Assert.False(await Check("Version=6.0\nUrl=http://127.0.0.1/s.exe\nMd5=abc", false));
            Assert.Null(_fakes.Started);
        }

        private async Task<UpdateDownloadViewModel> Download(string md5)
        {
            _files["setup.exe"] = Encoding.UTF8.GetBytes("setup");
            var vm = new UpdateDownloadViewModel(new DefaultLanguageTranslationUpdater(), new FileWrap(),
                new Downloader(), _fakes, new HashHelper());
            // The value returned by SetInteraction is discarded; the download is started
            // explicitly through the command and awaited on the next line.
            _ = vm.SetInteraction(new UpdateDownloadInteraction(new Version(6, 0), _prefix + "setup.exe", md5));
            await vm.DownloadCommand.ExecuteAsync(null);
            return vm;
        }

        [Fact]
        public async Task Download_MatchingMd5_FinishesWithSuccessAndPath()
        {
            // The test treats this hash as matching the served "setup" bytes, so the view model
            // must keep the file and report its path.
            var interaction = (await Download("A0F848942CE863CF53C0FA6CC684007D")).Interaction;
            Assert.True(interaction.Success);
            Assert.Equal(_fakes.TempFile, interaction.TempSetupPath);
            Assert.Equal("setup", File.ReadAllText(interaction.TempSetupPath));
            // Removes the temp file created by Path.GetTempFileName in Fakes, because the success
            // path leaves it in place.
            File.Delete(_fakes.TempFile);
        }

        [Fact]
        public async Task Download_WrongMd5_ShowsDownloadFailed_DeletesTempFile()
        {
            var vm = await Download("0123");
            Assert.Equal(new UpdateDownloadTranslation().DownloadFailed, vm.UpdateMessage);
            Assert.False(vm.Interaction.Success);
            // With a hash mismatch, the view model is expected to delete the downloaded temp file
            // itself.
            Assert.False(File.Exists(_fakes.TempFile));
        }

        private class Fakes : IPDFCreatorVersionHelper, IProcessStarter, IPath
        {
            public string Started;
            /// <summary>
            /// Path.GetTempFileName creates an empty file on disk, so the downloaded setup is
            /// written over an existing file.
            /// </summary>
            public string TempFile = Path.GetTempFileName();
            /// <summary>
            /// The baseline that every served update version is compared against.
            /// </summary>
            public Version GetApplicationVersion() => new Version(5, 0, 0, 0);
            public string FormatWithTwoDigits() => null;
            public string FormatWithThreeDigits() => null;
            public string FormatWithBuildNumber() => null;
            public IProcess StartWithSameElevation(ProcessStartInfo startInfo) => null;
            /// <summary>
            /// This is the only process-start overload that records anything, so the update path
            /// must start the setup through it.
            /// </summary>
            public IProcess StartWithSameElevation(string fileName, string arguments) { Started = fileName + " " + arguments; return null; }
            public IProcess StartUnelevated(string fileName) => null;
            public string GetTempFileName() => TempFile;
        }
    }
}
