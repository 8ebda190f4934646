// Stands in for the Facebook SDK's result objects: one class answers every result interface the game uses.
using System.Collections.Generic;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
	public interface IAppInviteResult : IResult { }

	internal class FacebookResult : ILoginResult, IShareResult, IAppRequestResult, IAppInviteResult, IGraphResult
	{
		public string Error { get; set; }
		public bool Cancelled { get; set; }
		public string RawResult { get; set; } = "{}";
		public IDictionary<string, object> ResultDictionary { get { return Json.Deserialize(RawResult) as IDictionary<string, object>; } }
		public AccessToken AccessToken { get; set; }
		public string PostId { get; set; }
		public string RequestID { get; set; }
		public IEnumerable<string> To { get; set; }
		public IList<object> ResultList { get { return Json.Deserialize(RawResult) as IList<object>; } }
		/// <summary>
		/// Always null here, unlike the Facebook SDK, which gives the image that a Graph picture
		/// request returns.
		/// </summary>
		public Texture2D Texture { get { return null; } }
	}
}
