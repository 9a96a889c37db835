/*
 * Keeps a set of child Bill objects that respawn together after a set number of hours, with
 * progress stored in PlayerPrefs. Awake hides every bill and starts a clock, either from a time
 * server or from the local clock. Once the clock has a value, firstSpawn compares it with the
 * saved last spawn time. When enough hours have passed, every bill is flagged available and shown;
 * otherwise only bills whose saved flag is still set are shown. Catching a bill clears its flag,
 * so it stays away until the next full respawn.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class BillsSpawner : Singleton<BillsSpawner>
{

    /// <summary>
    /// Joined with each Bill.Id to form a per-bill key: 1 means still available, 0 means caught.
    /// </summary>
    private const string PP_BILL_BALL_AVAILABLE = "pp_bs_bb_available_";
    private const string PP_LAST_SPAWN_TIME = "pp_bs_last_spawn";
    /// <summary>
    /// Round-trip format, so the saved spawn time parses back with ParseExact in
    /// checkSpawnAllBillBalls.
    /// </summary>
    private const string FMT = "O";

    [SerializeField] private bool userAServer = true;
    [SerializeField] private string serverURL = "http://www.time-service.example/gettime.php";
    [SerializeField] private int hoursForNextSpawn = 8;

    private Bill[] allBills;
    private List<Bill> liveBills;

    public List<Bill> LiveBills { get { return liveBills; } }

    /// <summary>
    /// Fraction of a second carried between frames by Update.
    /// </summary>
    private float t;
    /// <summary>
    /// Spawner's own clock, started from the server reply or DateTime.Now and advanced by Update;
    /// all spawn decisions use it instead of the system time.
    /// </summary>
    public DateTime timer;
    public DateTime lastSpawnTime;

    /// <summary>
    /// Set once timer has a value; checkForFirstSpawnAtStart waits on it before any bill is shown.
    /// </summary>
    private bool isInitialized;

    private void Awake()
    {
        allBills = GetComponentsInChildren<Bill>();
        if (allBills != null && allBills.Length > 0)
        {
            foreach (var bill in allBills)
            {
                // Bills stay hidden until firstSpawn decides which ones to show.
                bill.gameObject.SetActive(false);
            }
            initialize();
        }
        else
        {
            GTDebug.logErrorAlways("Not found any bill");
        }

    }

    /// <summary>
    /// Advances the clock by whole seconds; the fraction past one second is kept for the next.
    /// </summary>
    private void Update()
    {
        t += Time.deltaTime;
        if (t >= 1)
        {
            timer = timer.AddSeconds(1);
            t -= 1;
        }
    }

    private void initialize()
    {
        if (userAServer)
        {
            StartCoroutine(initTimeFromServer());
        }
        else
        {
            timer = DateTime.Now;
            isInitialized = true;
        }
        // Started in both branches; it waits for isInitialized, so the server path may finish long
        // after this call.
        StartCoroutine(checkForFirstSpawnAtStart());
    }

    private IEnumerator initTimeFromServer()
    {
        CoroutineWithData cd = new CoroutineWithData(this, TimeUtils.getDateTimeFromServer(serverURL));
        yield return cd.coroutine;
        GTDebug.log("result is " + cd.result);
        string result = cd.result.ToString();
        // An empty result or the text "fail" means no time was obtained, so the clock is left
        // unset.
        if (!string.IsNullOrEmpty(result) && !result.Equals("fail"))
        {
            DateTime dt = Convert.ToDateTime(cd.result);
            timer = dt;
            isInitialized = true;
            GTDebug.log("Timer: " + timer);
        }
        else
        {
            GTDebug.logWarning("Bills spawner not inited. Result: " + result + ". Waiting for an internet connection");
            // Polls every 5 seconds until online, then starts a fresh request; this coroutine ends
            // and the new one takes over.
            while (!Singleton<InternetChecker>.Instance.IsconnectedToInternet)
            {
                yield return new WaitForSeconds(5);
            }
            StartCoroutine(initTimeFromServer());
        }
    }

    private IEnumerator checkForFirstSpawnAtStart()
    {
        while (!isInitialized)
        {
            yield return null;
        }
        if (isInitialized)
        {
            firstSpawn();
        }
    }

    private void firstSpawn()
    {
        bool spawnAll = checkSpawnAllBillBalls();
        if (spawnAll)
        {
            // Saving the time and resetting every flag before spawn makes the next interval count
            // from this moment.
            string now = timer.ToString(FMT);
            GTDebug.log("Spawned date: " + now);
            PlayerPrefs.SetString(PP_LAST_SPAWN_TIME, now);
            saveAllBillsAvailable();
            spawn();
        }
        else
        {
            var availableBills = getAvailableBillsToSpawn();
            spawn(availableBills);
        }
    }

    private List<Bill> getAvailableBillsToSpawn()
    {
        List<Bill> availableBills = new List<Bill>();
        foreach (var bill in allBills)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so a bill whose flag was never
            // written counts as caught.
            bool available = PlayerPrefs.GetInt(PP_BILL_BALL_AVAILABLE + bill.Id) != 0;
            if (available)
            {
                availableBills.Add(bill);
            }
        }
        return availableBills;
    }

    /// <summary>
    /// With a list, only those bills are live and active and every other bill is hidden, so an
    /// empty list hides all; with no list, every bill becomes live and showAll activates them.
    /// </summary>
    private void spawn(List<Bill> billsToSpawn = null)
    {
        if (billsToSpawn != null)
        {
            liveBills = new List<Bill>();
            foreach (var bill in billsToSpawn)
            {
                liveBills.Add(bill);
            }
            foreach (var bill in allBills)
            {
                bill.gameObject.SetActive(liveBills.Contains(bill));
            }
        }
        else
        {
            liveBills = new List<Bill>();
            foreach (var bill in allBills)
            {
                liveBills.Add(bill);
            }
            showAll();
        }
    }


    private bool checkSpawnAllBillBalls()
    {
        bool spawnAll = false;
        string lastSpawnString = PlayerPrefs.GetString(PP_LAST_SPAWN_TIME);
        if (!string.IsNullOrEmpty(lastSpawnString))
        {
            // Only a string saved in the "O" format parses here; ParseExact throws on any other
            // format.
            lastSpawnTime = DateTime.ParseExact(lastSpawnString, FMT, CultureInfo.InvariantCulture);
            TimeSpan timeSpan = timer - lastSpawnTime;
            // Signed, so a clock earlier than the saved time never counts as hours passed.
            int hoursStarted = (int)timeSpan.TotalHours;
            GTDebug.log("Last spawn was " + hoursStarted + " hours ago.");
            // Example with the default 8: saved 10:00 and a timer of 17:59 give 7.98 hours,
            // truncated to 7, so no respawn; at 18:00 it is 8 and every bill returns.
            spawnAll = hoursStarted >= hoursForNextSpawn;
        }
        else
        {
            // No saved time means the first run, so everything spawns.
            spawnAll = true;
        }
        return spawnAll;
    }

    private void saveAllBillsAvailable()
    {
        if (allBills != null)
        {
            foreach (var bill in allBills)
            {
                PlayerPrefs.SetInt(PP_BILL_BALL_AVAILABLE + bill.Id, 1);
            }
        }
    }

    /// <summary>
    /// showAll(false) hides the live bills without touching their saved flags.
    /// </summary>
    public void showAll(bool show = true)
    {
        if (liveBills != null)
        {
            foreach (var bill in liveBills)
            {
                bill.gameObject.SetActive(show);
            }
        }
    }

    /// <summary>
    /// Shows the caught amount, clears the bill's saved flag so it won't return before the next
    /// full respawn, and drops it from liveBills; with destroy false the object stays in the scene.
    /// </summary>
    public void catchBill(Bill bill, bool destroy = true)
    {
        ((GameUIManager)Singleton<UIController>.Instance.Manager).showBillCaught(bill.Quantity);
        PlayerPrefs.SetInt(PP_BILL_BALL_AVAILABLE + bill.Id, 0);
        liveBills.Remove(bill);
        if (destroy)
        {
            Destroy(bill.gameObject);
        }
    }


}
