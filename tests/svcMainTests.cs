/*
 * Tests drive svcMain's protected lifecycle methods through reflection and use a WCF client at
 * localhost:8733/GPSData. They check that the service answers only while started and logs its four
 * lifecycle lines in order, that a bad contract name surfaces in construction errors, and that a
 * held port blocks a second start.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using GISTo_1C;
using svcGISExchange;
using Xunit;

public class svcMainTests
{
    static void Call(svcMain service, string method, params object[] args)
    {
        // Reflection wraps thrown exceptions in TargetInvocationException, so callers assert with
        // ThrowsAny.
        typeof(svcMain).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
    }

    static string Echo(string text)
    {
        return new ChannelFactory<IsvcGPSData>(new BasicHttpBinding(), "http://localhost:8733/GPSData").CreateChannel().Echo(text);
    }

    [Fact]
    public void StartAnswersStopClosesAndBothAreLogged()
    {
        string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "svcGISExchange.log");
        // Only text logged after this offset is checked, so lines from earlier runs cannot satisfy
        // the assertions.
        int before = File.Exists(log) ? File.ReadAllText(log).Length : 0;
        var service = new svcMain();
        Call(service, "OnStart", new object[1]);
        Assert.Equal("hello", Echo("hello"));
        Call(service, "OnStop");
        Assert.ThrowsAny<CommunicationException>(() => Echo("hello"));
        string text = File.ReadAllText(log).Substring(before);
        int at = 0;
        // Each search starts at the previous match, so the lines must appear in this order.
        foreach (string line in new[] { "Agro exchange service started", "Port opened", "Port closed", "Agro exchange service stopped" })
            Assert.True((at = text.IndexOf(line, at)) >= 0, line);
    }

    [Fact]
    public void ConstructionFailsWithItsCauseWhenTheEndpointIsInvalid()
    {
        var setup = AppDomain.CurrentDomain.SetupInformation;
        string config = setup.ConfigurationFile;
        setup.ConfigurationFile = config + ".invalid";
        // The contract name is rewritten so it no longer matches an existing type.
        File.WriteAllText(setup.ConfigurationFile, File.ReadAllText(config).Replace("IsvcGPSData", "Missing"));
        var error = Assert.ThrowsAny<Exception>(() => AppDomain.CreateDomain("invalid", null, setup).CreateInstanceAndUnwrap(typeof(svcMain).Assembly.FullName, typeof(svcMain).FullName));
        Assert.Contains("GISTo_1C.Missing", error.ToString());
    }

    [Fact]
    public void StartFailsWhenThePortIsHeld()
    {
        var first = new svcMain();
        Call(first, "OnStart", new object[1]);
        try
        {
            Assert.ThrowsAny<Exception>(() => Call(new svcMain(), "OnStart", new object[1]));
        }
        finally
        {
            // Stopping in finally frees the port even when the assertion fails.
            Call(first, "OnStop");
        }
    }
}
