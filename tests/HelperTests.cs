/*
 * Tests three helpers: gpudict's lookup of export file types, exHandler's flattening of an
 * exception chain and RelayCommand's use of its delegates.
 */
using System;
using Xunit;

namespace timetableWatcher_V3.Tests
{
    public class HelperTests
    {
        [Fact]
        public void GpudictGivesTheTypeOfCurrentAndOldExportFiles()
        {
            Assert.Equal("lessons", gpudict.GetType("GPU002.TXT"));
            // A ".old" suffix maps to the same type, while the lookup is case-sensitive and
            // unknown names give null.
            Assert.Equal("lessons", gpudict.GetType("GPU002.TXT.old"));
            Assert.Null(gpudict.GetType("gpu002.txt"));
            Assert.Null(gpudict.GetType("GPU099.TXT"));
        }

        [Fact]
        public void ExHandlerListsEveryMessageOfTheChain()
        {
            var e = new Exception("outer", new InvalidOperationException("middle", new ArgumentException("inner")));

            // Each inner message follows on a new CRLF line prefixed "InnerException: ", and null
            // yields an empty string.
            Assert.Equal("outer\r\nInnerException: middle\r\nInnerException: inner", exHandler.GetExceptionMessages(e));
            Assert.Equal("", exHandler.GetExceptionMessages(null));
        }

        [Fact]
        public void RelayCommandRunsTheDelegatesItWasGiven()
        {
            object received = null;
            var command = new RelayCommand(p => received = p, p => "ok".Equals(p));

            command.Execute("ok");

            Assert.Equal("ok", received);
            Assert.True(command.CanExecute("ok"));
            Assert.False(command.CanExecute("no"));
            // A null execute delegate is rejected in the constructor.
            Assert.Throws<ArgumentNullException>(() => new RelayCommand(null, p => true));
        }
    }
}
