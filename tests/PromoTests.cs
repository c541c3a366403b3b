/*
 * Runs the game's loading scene against a local PromoServer and checks how it handles a promotion
 * being offered or not. Serve finds a free loopback port and sets the process-wide http_proxy to
 * it, so the game's requests reach the test server. Each test checks the promo image, the Skip
 * control, the scene and the server's view and click counts. Each test stops the server in
 * finally, even when an assertion fails.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PromoTests
{
    static PromoServer Serve(string shopLink = null, string title = null)
    {
        // Port 0 lets the system pick a free port. The probe is released before PromoServer
        // listens on that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        return new PromoServer(port, shopLink, title);
    }

    [Fact]
    public void APromotionIsShownCountedAndOpensTheShopLink()
    {
        Play.Fresh();
        PromoServer server = Serve("http://shop.example/game", "New game");
        try
        {
            EngineHost.Load(0);
            // With a promotion, the scene stays on Loading, the image and Skip are shown, and
            // exactly one view is counted.
            EngineHost.Run(2);
            Assert.Equal("Loading", Play.Scene);
            Assert.True(GameObject.Find("Promo").GetComponent<Image>().enabled);
            Assert.True(Play.Active("Skip"));
            Assert.Equal(1, server.Views);

            // Clicking the image opens the shop link, counts one click and moves on to Start.
            Play.Do("click PromoImage");
            Assert.Equal("http://shop.example/game", EngineHost.LastUrl);
            Assert.Equal(1, server.Clicks);
            Assert.Equal("Start", Play.Scene);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void NoPromotionGoesToTheMenuWithThePanelHidden()
    {
        Play.Fresh();
        PromoServer server = Serve();
        try
        {
            EngineHost.Load(0);
            // At half a unit, the panel is already hidden. After one more unit the game reaches
            // Start, with no view reported.
            EngineHost.Run(0.5f);
            Assert.False(GameObject.Find("Promo").GetComponent<Image>().enabled);
            Assert.False(Play.Active("Skip"));

            EngineHost.Run(1);
            Assert.Equal("Start", Play.Scene);
            Assert.Equal(0, server.Views);
        }
        finally
        {
            server.Stop();
        }
    }
}
