using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;

public static class TimeUtils
{
	static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds (5) };

	/// <summary>
	/// Asks the URL and yields the answer's text, or "fail" when the request fails.
	/// </summary>
	public static IEnumerator getDateTimeFromServer (string url)
	{
		Task<string> request = client.GetStringAsync (url);
		while (!request.IsCompleted) {
			yield return null;
		}
		yield return request.Status == TaskStatus.RanToCompletion ? request.Result.Trim () : "fail";
	}
}
