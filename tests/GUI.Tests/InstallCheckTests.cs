/*
 * Checks the install-check report that InstallCheckRunner sends over HTTP. Each test sets the
 * shared setup status and supplies a fixed edition and version. Run then captures the single
 * request on a local listener and returns its query string for the asserts. The success test also
 * seeds an uninstall entry, so the runner finds an installed editor version, and reads back what
 * was written under the editor's Links key. Dispose removes both keys after every test, and the
 * Registry collection runs these tests one after another with the other classes in that
 * collection.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace GUI.Tests
{
    [Collection("Registry")]
    public sealed class InstallCheckTests : IDisposable
    {
        private const string Links = @"SOFTWARE\PDF Architect 7\Links";
        private const string Entry = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\InstallCheckTests";
        /// <summary>
        /// Shared between the runner and the tests; tests set the step, result and exit reason here
        /// before calling Run, and the report reflects them.
        /// </summary>
        private readonly SetupStatusProvider _status = new SetupStatusProvider();

        public void Dispose()
        {
            // Passing false makes DeleteSubKeyTree ignore a missing key, so Dispose also works
            // after the theory, which never creates the uninstall entry.
            Registry.LocalMachine.DeleteSubKeyTree(Links, false);
            Registry.LocalMachine.DeleteSubKeyTree(Entry, false);
        }

        private NameValueCollection Run(UserInput input)
        {
            var runner = new InstallCheckRunner(_status, new Edition(), new VersionHelper(), new PdfArchitectTool(null, null), new Tools());
            runner.InitializeInstallCheckData();
            using (var listener = new HttpListener())
            {
                // The listener is started before the runner's task, so the request cannot arrive
                // while nothing listens; GetContextAsync accepts a single request.
                listener.Prefixes.Add("http://127.0.0.1:8431/installcheck/");
                listener.Start();
                var context = listener.GetContextAsync();
                var run = Task.Run(() => runner.Run(input));
                // Both waits are capped at ten seconds, so a missing request or a runner stuck on
                // the response fails the test instead of hanging it.
                Assert.True(context.Wait(10000));
                // The body is the answer the runner reads back; the success test expects it as
                // pdfc_42 in key2, so the trailing newline does not reach the stored value.
                var body = Encoding.UTF8.GetBytes("42\n");
                context.Result.Response.OutputStream.Write(body, 0, body.Length);
                // Closing the response completes the runner's request, which lets Run finish
                // before the second wait.
                context.Result.Response.Close();
                Assert.True(run.Wait(10000));
                // The query string is read after the runner completes; the listener is disposed
                // when the using block ends.
                return context.Result.Request.QueryString;
            }
        }

        [Fact]
        public void Run_SendsAllValuesAndWritesTheInstallIdForTheEditor()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(Entry))
            {
                key.SetValue("DisplayName", "PDF Architect 7");
                key.SetValue("Publisher", "taldario GmbH");
                key.SetValue("DisplayVersion", "7.1.2");
            }
            // FinalStep is expected in the report as lastStep 100.
            _status.Status.CurrentStep = WorkflowStep.FinalStep;
            // Two components are selected; the report joins them with a comma, as
            // PDFARCHITECT,IMAGES2PDF.
            var input = new UserInput { LanguageIso2LetterCode = "de", PdfArchitectIsSelected = true, Images2PdfIsSelected = true, SetupMode = SetupMode.VerySilent };

            var query = Run(input);

            Assert.Equal("PDFCreator & Co", query["productId"]);
            Assert.Equal("5.1.0.7", query["version"]);
            Assert.Equal("de", query["language"]);
            Assert.Equal("PDFARCHITECT,IMAGES2PDF", query["components"]);
            Assert.Equal("Success", query["exitStatus"]);
            Assert.InRange(int.Parse(query["duration"]), 0, 60);
            Assert.Equal("100", query["lastStep"]);
            Assert.Equal("VerySilent", query["setupMode"]);
            Assert.Equal("7.1.2", query["pdfArchitectVersion"]);
            Assert.Equal("True", query["latestPdfArchitectInstalled"]);
            Assert.NotEmpty(query["campaign"]);
            // The campaign sent in the query must match the cmp value written here, and key2
            // combines a fixed prefix with the answer body 42.
            using (var key = Registry.LocalMachine.OpenSubKey(Links))
            {
                Assert.Equal(query["campaign"], key.GetValue("cmp"));
                Assert.Equal("inst_pdfcreator_new", key.GetValue("key1"));
                Assert.Equal("pdfc_42", key.GetValue("key2"));
            }
        }

        /// <summary>
        /// Success maps to Success and SuccessWithProblems to Warning; Failed maps to CriticalError
        /// when IsCompleted is true and to Cancel when it is false. The exit reason is reported by
        /// name, but both successful rows expect None, even the one that sets PrinterError.
        /// </summary>
        [Theory]
        [InlineData(SetupResult.Success, false, ExitReason.Success, "Success", "None")]
        [InlineData(SetupResult.SuccessWithProblems, true, ExitReason.PrinterError, "Warning", "None")]
        [InlineData(SetupResult.Failed, true, ExitReason.TerminalServerEditionIsRequired, "CriticalError", "TerminalServerEditionIsRequired")]
        [InlineData(SetupResult.Failed, false, ExitReason.PDFCreatorServerInstalled, "Cancel", "PDFCreatorServerInstalled")]
        public void Run_MapsSetupStatusToExitStatusAndReason(SetupResult result, bool completed, ExitReason reason, string exitStatus, string exitReason)
        {
            _status.Status.Result = result;
            _status.Status.IsCompleted = completed;
            _status.Status.ExitReason = reason;

            var query = Run(new UserInput());

            Assert.Equal(exitStatus, query["exitStatus"]);
            Assert.Equal(exitReason, query["exitReason"]);
        }

        /// <summary>
        /// InstallCheckProductID is the value expected as productId; every offer flag is false.
        /// </summary>
        private class Edition : IEditionProperties
        {
            public string EditionName => "Free";
            public string InstallCheckProductID => "PDFCreator & Co";
            public bool InstallPrinter => false;
            public string PrioritySupportKey => "";
            public bool OfferHotFolder => false;
            public bool OfferImages2Pdf => false;
            public bool ShowProxyConfig => false;
            public bool OfferPdfArchitect => false;
        }

        private class VersionHelper : IPDFCreatorVersionHelper
        {
            public Version GetApplicationVersion() => new Version(5, 1, 0, 7);
            public string FormatWithTwoDigits() => "";
            public string FormatWithThreeDigits() => "";
            public string FormatWithBuildNumber() => "";
        }
    }
}
