/*
 * Checks that SupportClass.InnerExceptions lists the messages of an exception chain, each ended by
 * a newline, and adds each stack trace when passed true.
 */
using System;
using Xunit;

namespace WelveNex.Tests
{
    public class SupportClassTests
    {
        [Fact]
        public void InnerExceptionsJoinsTheWholeChain()
        {
            Exception ex = null;
            try
            {
                throw new InvalidOperationException("outer", new ArgumentException("inner"));
            }
            catch (Exception e)
            {
                ex = e;
            }
            String nl = Environment.NewLine;
            Assert.Equal("outer" + nl + "inner" + nl, SupportClass.InnerExceptions(ex, false));
            // The inner exception was never thrown, so its null stack trace adds only newlines.
            Assert.Equal("outer" + nl + ex.StackTrace + nl + nl + "inner" + nl + nl + nl, SupportClass.InnerExceptions(ex, true));
        }
    }
}
