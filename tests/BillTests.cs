/*
 * Checks bill pickups in a city scene built by City: a car, a sound object with one clip, a HUD
 * with money and popup texts, and three bills under a spawner, after which the scene is ended and
 * stepped once. The tests catch a bill with the car, seed PlayerPrefs and a last-spawn time to see
 * which bills appear, and point the spawner at a local address where a server starts only later.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BillTests
{
    const string LastSpawn = "pp_bs_last_spawn";

    static BillsSpawner City(bool keepPrefs = false, string serverUrl = null)
    {
        TestScene.Begin(GameSection.GAME, keepPrefs);
        TestScene.Car();
        GameObject sound = TestScene.Obj("sound");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<BaseSoundManager>().Set("clips", new[] { new AudioClip { name = "bsi_000111" } });
        GameObject hud = TestScene.Obj("hud");
        UIBaseWindow popup = TestScene.Obj("popup", hud).AddComponent<UIBaseWindow>();
        GameUIManager manager = hud.AddComponent<GameUIManager>().Set("moneyText", TestScene.Obj("money", hud).AddComponent<Text>())
            .Set("billCaughtPopup", popup).Set("billCaughtText", TestScene.Obj("amount", popup.gameObject).AddComponent<Text>());
        TestScene.Obj("ui").AddComponent<UIController>().Set("manager", manager);
        GameObject spawner = TestScene.Obj("spawner");
        for (int i = 1; i <= 3; i++)
        {
            // Bill i sits at (20, 0.5, 30·i) with quantity 100·i and an id equal to its name, and
            // it carries a unit trigger box with BillTrigger.
            GameObject bill = TestScene.Obj("bill_" + i, spawner, 20, 0.5f, 30 * i);
            bill.AddComponent<Bill>().Set("id", bill.name).Set("quantity", 100 * i);
            TestScene.Box<MeshCollider>("trigger", bill, Vector3.zero, Vector3.one, true).gameObject.AddComponent<BillTrigger>();
        }
        BillsSpawner result = spawner.AddComponent<BillsSpawner>().Set("userAServer", serverUrl != null).Set("serverURL", serverUrl ?? "");
        Host.EndScene();
        Host.Step();
        return result;
    }

    static string[] Shown()
    {
        // Caught bills are destroyed, so the null test drops them along with inactive ones, and
        // names keep bill order.
        return Enumerable.Range(1, 3).Select(i => Host.Find("bill_" + i)).Where(b => b && b.activeInHierarchy).Select(b => b.name).ToArray();
    }

    [Fact]
    public void DrivingIntoABillCatchesIt()
    {
        City();
        // The car lands on bill_1 at (20, 0, 30), so the catch pays its 100, sets its pref to 0
        // and leaves bill_2 and bill_3.
        Host.Move(Host.Find("car"), new Vector3(20, 0, 30));
        Host.Step(0.6f);
        Assert.Equal(100, Singleton<GameMoneyManager>.Instance.getTotalMoney());
        Assert.Equal("100", Host.Find("money").GetComponent<Text>().text);
        Assert.True(Host.Find("popup").GetComponent<UIBaseWindow>().IsOpen);
        Assert.Equal("100", Host.Find("amount").GetComponent<Text>().text);
        Assert.Equal(0, PlayerPrefs.GetInt("pp_bs_bb_available_bill_1"));
        Assert.Null(Host.Find("bill_1"));
        Assert.Equal(new[] { "bsi_000111" }, Host.Find("sound").GetComponent<AudioSource>().Played);
        Assert.Equal(new[] { "bill_2", "bill_3" }, Shown());
    }

    static string[] SpawnedAfter(double? hoursSinceLastSpawn)
    {
        // Starts from empty prefs and marks only bill_2 and bill_3 as available, adding a last
        // spawn that many hours ago when given.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("pp_bs_bb_available_bill_2", 1);
        PlayerPrefs.SetInt("pp_bs_bb_available_bill_3", 1);
        if (hoursSinceLastSpawn.HasValue)
            PlayerPrefs.SetString(LastSpawn, DateTime.Now.AddHours(-hoursSinceLastSpawn.Value).ToString("O", CultureInfo.InvariantCulture));
        City(keepPrefs: true);
        return Shown();
    }

    [Fact]
    public void AllBillsShowWhenNothingWasSavedOrEightHoursPassedElseOnlyTheUncaughtOnes()
    {
        string[] all = { "bill_1", "bill_2", "bill_3" }, uncaught = { "bill_2", "bill_3" };
        Assert.Equal(all, SpawnedAfter(null));
        // Under 8 hours, bill_1 has no pref and stays hidden. At 8 hours all three return and
        // bill_1 is saved as available again, while a last spawn 9 hours in the future counts as
        // recent.
        Assert.Equal(uncaught, SpawnedAfter(7.9));
        Assert.Equal(all, SpawnedAfter(8));
        Assert.Equal(1, PlayerPrefs.GetInt("pp_bs_bb_available_bill_1"));
        Assert.Equal(uncaught, SpawnedAfter(-9));
    }

    [Fact]
    public void TheClockKeepsTheFractionsOfASecond()
    {
        BillsSpawner spawner = City();
        // Step(100) must move the timer by at least 99 seconds, which fails if each frame's
        // fraction of a second is dropped.
        DateTime start = spawner.timer;
        Host.Step(100);
        Assert.True((spawner.timer - start).TotalSeconds >= 99);
    }

    [Fact]
    public void AFailedTimeRequestWaitsAndRetriesUntilTheServerAnswers()
    {
        // Port 0 makes the system pick a free port, and stopping at once leaves it unanswered, so
        // the first requests fail.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string prefix = "http://127.0.0.1:" + port + "/";
        City(serverUrl: prefix + "gettime.php");
        for (int i = 0; i < 50; i++) { Host.Step(); Thread.Sleep(2); }
        Assert.Empty(Shown());

        using (var server = new HttpListener())
        {
            server.Prefixes.Add(prefix);
            server.Start();
            // Only one request is answered, so the spawner has to retry after the server starts,
            // and the loop allows up to 600 steps for that.
            server.BeginGetContext(Answer, server);
            for (int i = 0; i < 600 && Shown().Length == 0; i++) { Host.Step(); Thread.Sleep(2); }
            Assert.Equal(3, Shown().Length);
        }
    }

    static void Answer(IAsyncResult ar)
    {
        var server = (HttpListener)ar.AsyncState;
        HttpListenerContext context = server.EndGetContext(ar);
        byte[] body = Encoding.UTF8.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
