/*
 * Checks that after Init both NetworkStatusCheck flags match the framework's own availability
 * check on this machine.
 */
using System.Net.NetworkInformation;
using VersionCheck;
using Xunit;

public class NetworkStatusCheckTests
{
    [Fact]
    public void AnswersAsTheMachinesNetworkDoes()
    {
        NetworkStatusCheck.Init();
        Assert.Equal(NetworkInterface.GetIsNetworkAvailable(), NetworkStatusCheck.NetworkStatusIsAvailable);
        Assert.Equal(NetworkInterface.GetIsNetworkAvailable(), NetworkStatusCheck.IsCheckNetworkConnection);
    }
}
