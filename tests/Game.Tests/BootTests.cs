/*
 * Boots the player host, which writes its output to a StringWriter, and uses its text commands to
 * check two things: the active scene is still build index 0 after a short wait, and it is Map,
 * build index 1, after a further wait 1.
 */
using System.IO;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one program-wide state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void BootOpensTheMapAfterTwoEndOfFrameWaits()
        {
            StringWriter output = new StringWriter();
            Player.Host host = new Player.Host(output);
            host.Boot();

            host.Execute("wait 0.0334");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

            host.Execute("wait 1");
            host.Execute("scene");
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.Contains("scene Map (build index 1)", output.ToString());
        }
    }
}
