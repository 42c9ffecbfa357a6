/*
 * Checks the proxy's simplest operations through the shared fixture client: keepAlive answers
 * "OK", GetData echoes an integer in a sentence, and GetDataUsingDataContract returns its input
 * string.
 */
using FENVIVIA.EAI.WELBELOR.ChannelProxy;
using Xunit;

namespace ChannelProxy.Tests
{
    [Collection("Service")]
    public class ServiceBasicsTests
    {
        private readonly IChannelProxyService client;

        public ServiceBasicsTests(ServiceFixture fixture)
        {
            client = fixture.Client;
        }

        [Fact]
        public void KeepAlive_AnswersOK()
        {
            Assert.Equal("OK", client.keepAlive());
        }

        [Fact]
        public void GetData_EchoesTheValue()
        {
            Assert.Equal("You entered: 42", client.GetData(42));
        }

        [Fact]
        public void GetDataUsingDataContract_AddsSuffixOnlyWhenAsked()
        {
            // BoolValue alone decides the suffix: the same string with false comes back unchanged.
            Assert.Equal("abcSuffix", client.GetDataUsingDataContract(new CompositeType { BoolValue = true, StringValue = "abc" }).StringValue);
            Assert.Equal("abc", client.GetDataUsingDataContract(new CompositeType { BoolValue = false, StringValue = "abc" }).StringValue);
        }
    }
}
