/*
 * Checks the update notice and the feedback prompt. The test class acts as update server, app
 * info, restart target and prompt, and logs restart and close in the recorder.
 */
using System.Threading.Tasks;
using Presentation.Contracts.Interfaces;
using Presentation.Feedback;
using Service.Update;
using Xunit;

namespace Tests
{
    public class NoticeTests : IUpdateServer, IAppInfo, IRestart, IDisplayFeedbackPrompt
    {
        private readonly Recorder recorder = new Recorder();
        private string newest;

        public string SemanticVersion => "1.4.0";

        public Task<string> GetNewestVersionAsync() => Task.FromResult(newest);

        public void Restart() => recorder.Calls.Add("restart");

        public void Close() => recorder.Calls.Add("close prompt");

        /// <summary>
        /// The first case shows that the newest version is trimmed and compared as numbers: 1.10.0
        /// beats 1.4.0 although it sorts lower as text. Equal, older or missing versions give no
        /// notice.
        /// </summary>
        [Theory]
        [InlineData("1.10.0\n", "Version 1.10.0 is available. Restart to use it.")]
        [InlineData("1.4.0", null)]
        [InlineData("1.3.9", null)]
        [InlineData(null, null)]
        public async Task OnlyANewerVersionGetsTheNotice(string version, string text)
        {
            newest = version;

            var notice = await new UpdateCheck(this, this, this).CheckAsync();

            Assert.Equal(text, notice?.Text);
            notice?.Restart.Execute(null);
            // Exactly one entry, "restart", appears when a notice exists, and none otherwise.
            Assert.Equal(text == null ? 0 : 1, recorder.Calls.Count);
        }

        [Fact]
        public void GiveFeedbackOpensTheFeedbackSiteAndClosesThePrompt()
        {
            new FeedbackPromptViewModel(recorder, this).ShowFeedback.Execute(null);

            // The site opens first, then the prompt closes.
            Assert.Equal(new[] { "feedback", "close prompt" }, recorder.Calls);
        }
    }
}
