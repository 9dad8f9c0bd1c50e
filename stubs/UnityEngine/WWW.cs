// A stand-in for the Unity engine's WWW and WWWForm: real HTTP requests through HttpClient, which
// honours the proxy setting (http_proxy).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	/// <summary>
	/// A GET, or a POST of the form, started at once; isDone once the reply or the failure is in.
	/// </summary>
	public class WWW
	{
		static int inFlight;
		readonly Task<string[]> request;

		internal static int InFlight
		{
			get { return inFlight; }
		}

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			Interlocked.Increment(ref inFlight);
			request = Fetch(url, form);
		}

		static async Task<string[]> Fetch(string url, WWWForm form)
		{
			try
			{
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
				{
					HttpResponseMessage response = form == null
						? await client.GetAsync(url)
						: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					string body = await response.Content.ReadAsStringAsync();
					string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
					return new[] { body, error };
				}
			}
			catch (Exception e)
			{
				return new[] { string.Empty, e.Message };
			}
			finally
			{
				Interlocked.Decrement(ref inFlight);
			}
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		public string error
		{
			get { return isDone ? request.Result[1] : null; }
		}

		public string text
		{
			get { return isDone ? request.Result[0] : string.Empty; }
		}
	}
}
