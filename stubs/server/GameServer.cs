// Stand-in for the game's server (a plain stand-in, not a rebuild of it).
//
// It listens on 127.0.0.1 at the "Host" of src/Resources/PR_Config.json (default
// http://127.0.0.1:5080) and answers every endpoint the client code calls (the PR_* classes in
// src/AldaRex). It keeps users, players (credits, gems, custom_data, subscription expiry), OTP
// codes, analytics events, sales, feedback and transactions in memory while it runs, serves the
// content of data.json (beside the program), and serves the outside addresses the code fetches,
// which the engine stand-in rewrites to {server}/{originalHost}{originalPathAndQuery}.
// Billing always answers unpaid; unlock-code activation always refuses; a new account has no
// subscription.
//
// REPLIES
//   HTTP status 200 with the envelope {"code":<int>,"message":...} for every known endpoint; the
//   envelope code carries the result (200 = success). On success "message" is an object or an
//   array (never a bare string); on failure it is a text (LoadMessage reads it), except for
//   /easypoints/redeem, whose failure message is {"ConfirmRes":{...,"ResDesc":text}} as EasyPoint
//   reads it. Error codes: 400 bad request, 401 not logged in (no or unknown access token),
//   402 payment not received (billing only; never used by authorize), 403 refused (unlock codes),
//   404 unknown id or slug, 500 server fault. An unknown path gets HTTP 404 with code 404.
//   Dates are ISO-8601 UTC strings ("2025-01-31T09:00:00.000Z"); ids are {"_id":{"$oid":"<24 hex>"}}.
//   The caller is found from the "access_token" parameter (AddAppDetails) or, for the /v2* calls
//   that send none, from the "access_token" claim of the app_auth JWT header (not verified).
//
// PR_User ENDPOINTS (chosen here; the client class PR_User follows them). Each takes the usual app
// details of AddAppDetails (app_id, app_key, secret_code, access_token, random_seed,
// application_code, platform, bundle_code). GET or POST are both accepted for these.
//
//   POST /v2/user/authorize                  access_token
//        200 {access_token, app_secret, user, player}   the stored token is valid
//        401 "Not logged in"                            no token, or unknown token (e.g. the
//                                                       server was restarted): log out locally
//   POST /v2/user/authenticate_with_facebook email, age, fb_id, acc_data (the JSON text of the
//                                            Facebook profile: id, name, email, birthday, gender,
//                                            age_range, minAgeRange, location, cover, age)
//        200 {access_token, app_secret, user, player}   finds the user by fb_id or creates the
//                                                       user and its player (no subscription)
//   POST /v2/user/authenticate_with_phone    ph_no, code (an OTP from POST /otp/generate)[, telecom]
//        200 {access_token, app_secret, user, player}   finds the user by verified number or
//                                                       creates it; 400 text on a wrong code
//   POST /v2/user/logout                     access_token
//        200 {"logged_out":true}                        always (the token is forgotten)
//   GET  /v2/user                            access_token   (RefreshUserData)
//        200 <user>                                     the user object itself; 401 text
//   POST /v2/user/subscriptions              club_slug ("education_club"), days_to_add, source,
//                                            source_type   (ExtendSubscriptionDays)
//        402 "...payment not received (unpaid)"         always; 401 text when not logged in
//
//   Keep: PR_Profile.AccessToken = access_token, PR_Profile.AppSecret = app_secret (it signs the
//   app_auth JWT), PR_Profile.User = user, PR_Profile.Player = player.
//
//   <user> = {
//     "_id":{"$oid":..}, "player_id", "name", "email", "gender", "age" (int), "fb_id",
//     "images":{} (may hold "profile_icon_url_100"), "device_web_udid" (32 hex),
//     "ph_ooredoo","ph_belverex","ph_mpt","ph_mytel" (strings, "" when none),
//     "ph_ooredoo_verified","ph_belverex_verified","ph_mpt_verified","ph_mytel_verified" (bools),
//     "subscriptions":{}           club slug -> {"club_slug","expiry_date"(ISO),"source","source_type"};
//                                  empty for a new account: "education_club" missing = expired,
//     "belverex_subscription":{}   when active: {"productCode","msisdn","chargingType",
//                                  "nextRenewDate","subscription_type"} (PR_SubscriptionInfo);
//                                  empty = no active Belverex subscription,
//     "fb_profile":{...}, "created_at", "updated_at" }
//   <player> = { "_id":{"$oid":..}, "user_id", "fb_id", "name", "nickname", "gender", "email",
//     "role", "country_code", "credits", "gems", "status_message", "images":{},
//     "fb_profile":{"cover":{}}, "custom_data":{}, "is_banned":false, "created_at", "updated_at"
//     [, "vip_expiry_date" only once a subscription exists] }
//
//   POST /otp/verify with a valid access_token also stores the number on that user:
//   ph_<telecom> = ph_no and ph_<telecom>_verified = true, the telecom from the prefix
//   (097 belverex, 099 ooredoo, 096 mytel, other 09 mpt) or from an optional "telecom" parameter.

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
	/// <summary>
	/// The game server stand-in: Start(prefix) listens on that address, Stop() ends it.
	/// Tests may start one in-process on any free port.
	/// </summary>
	public partial class GameServer
	{
		public const string DefaultHost = "http://127.0.0.1:5080";

		/// <summary>The address it listens on, without a trailing slash (e.g. http://127.0.0.1:5080).</summary>
		public string Address { get; private set; }

		/// <summary>Where request lines and OTP codes are printed (the console by default).</summary>
		public TextWriter Log { get; set; }

		private readonly string dataPath;
		private readonly object sync = new object();
		private HttpListener listener;
		private Thread loopThread;
		private string basePath = "";
		private JObject data = new JObject();
		private readonly Dictionary<string, Func<ServerRequest, Reply>> routes = new Dictionary<string, Func<ServerRequest, Reply>>();

		/// <param name="dataPath">the content file; null looks for data.json beside the program</param>
		public GameServer(string dataPath = null)
		{
			this.dataPath = dataPath;
			Log = Console.Out;
			RegisterRoutes();
		}

		public bool IsRunning
		{
			get { return listener != null && listener.IsListening; }
		}

		/// <summary>Loads the data file and starts listening at prefix (e.g. "http://127.0.0.1:5080").</summary>
		public void Start(string prefix = DefaultHost)
		{
			if (IsRunning)
			{
				throw new InvalidOperationException("The server is already running at " + Address);
			}

			Uri uri = new Uri(string.IsNullOrEmpty(prefix) ? DefaultHost : prefix.Split(';')[0].Trim());
			Address = uri.GetLeftPart(UriPartial.Path).TrimEnd('/');
			basePath = uri.AbsolutePath.TrimEnd('/');

			LoadData();

			listener = new HttpListener();
			listener.Prefixes.Add(Address + "/");
			listener.Start();

			loopThread = new Thread(Loop);
			loopThread.IsBackground = true;
			loopThread.Name = "GameServer";
			loopThread.Start();
		}

		public void Stop()
		{
			HttpListener l = listener;
			listener = null;
			if (l != null)
			{
				try
				{
					l.Stop();
					l.Close();
				}
				catch (Exception)
				{
				}
			}
		}

		#region Settings and data

		/// <summary>
		/// The "Host" setting of PR_Config.json (the file the client reads): configPath, or
		/// src/Resources/PR_Config.json found upwards from the program and the working folder.
		/// DefaultHost when there is none.
		/// </summary>
		public static string ReadHostSetting(string configPath = null)
		{
			if (string.IsNullOrEmpty(configPath))
			{
				configPath = FindUpwards("src/Resources/PR_Config.json", "Resources/PR_Config.json");
			}

			if (configPath == null || !File.Exists(configPath))
			{
				return DefaultHost;
			}

			try
			{
				JObject config = JObject.Parse(File.ReadAllText(configPath));
				string host = Str(config, "Host");
				if (host == "")
				{
					host = Str(config, "host");
				}
				return host == "" ? DefaultHost : host;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("Could not read " + configPath + ": " + e.Message);
				return DefaultHost;
			}
		}

		/// <summary>The first of the relative paths found in the program's folder, the working folder or a parent of either.</summary>
		static string FindUpwards(params string[] relativePaths)
		{
			string[] starts = { AppContext.BaseDirectory, Directory.GetCurrentDirectory() };
			foreach (string start in starts)
			{
				DirectoryInfo dir = new DirectoryInfo(start);
				while (dir != null)
				{
					foreach (string relative in relativePaths)
					{
						string candidate = Path.Combine(dir.FullName, relative);
						if (File.Exists(candidate))
						{
							return candidate;
						}
					}
					dir = dir.Parent;
				}
			}
			return null;
		}

		void LoadData()
		{
			string path = dataPath;
			if (string.IsNullOrEmpty(path))
			{
				path = FindUpwards("data.json", "stubs/server/data.json");
			}
			if (path == null || !File.Exists(path))
			{
				throw new FileNotFoundException("The server's data file (data.json) was not found", path ?? "data.json");
			}

			// "{host}" in the file stands for the address the server listens on.
			string text = File.ReadAllText(path, Encoding.UTF8).Replace("{host}", Address);
			data = JObject.Parse(text);
		}

		#endregion

		#region HTTP plumbing

		void Loop()
		{
			HttpListener l = listener;
			while (l != null && l.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = l.GetContext();
				}
				catch (Exception)
				{
					break;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(context));
			}
		}

		void Handle(HttpListenerContext context)
		{
			string method = context.Request.HttpMethod;
			string logPath = context.Request.RawUrl;
			Reply reply;
			try
			{
				ServerRequest request = ReadRequest(context.Request);
				logPath = request.Path;
				lock (sync)
				{
					reply = Dispatch(request);
				}
			}
			catch (Exception e)
			{
				reply = Fail(500, "Server error: " + e.Message);
			}

			WriteLine(method + " " + logPath + " " + reply.LogCode);

			try
			{
				HttpListenerResponse response = context.Response;
				response.StatusCode = reply.Status;
				response.ContentType = reply.ContentType;
				response.ContentLength64 = reply.Body.Length;
				response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
				response.Close();
			}
			catch (Exception)
			{
			}
		}

		void WriteLine(string line)
		{
			TextWriter log = Log;
			if (log != null)
			{
				lock (log)
				{
					log.WriteLine(line);
					log.Flush();
				}
			}
		}

		ServerRequest ReadRequest(HttpListenerRequest http)
		{
			ServerRequest request = new ServerRequest();
			request.Method = http.HttpMethod.ToUpperInvariant();
			request.Headers = http.Headers;

			string raw = http.RawUrl ?? "/";
			if (raw.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || raw.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				raw = new Uri(raw).PathAndQuery;
			}

			int q = raw.IndexOf('?');
			string path = q >= 0 ? raw.Substring(0, q) : raw;
			string query = q >= 0 ? raw.Substring(q + 1) : "";

			path = Uri.UnescapeDataString(path);
			if (basePath != "" && path.StartsWith(basePath, StringComparison.Ordinal))
			{
				path = path.Substring(basePath.Length);
			}
			if (path.Length > 1)
			{
				path = path.TrimEnd('/');
			}
			if (path == "")
			{
				path = "/";
			}
			request.Path = path;

			AddPairs(HttpUtility.ParseQueryString(query), request.Params);

			if (http.HasEntityBody)
			{
				byte[] bytes;
				using (MemoryStream memory = new MemoryStream())
				{
					http.InputStream.CopyTo(memory);
					bytes = memory.ToArray();
				}
				string body = Encoding.UTF8.GetString(bytes);
				string contentType = (http.ContentType ?? "").ToLowerInvariant();

				if (contentType.Contains("multipart/form-data"))
				{
					ReadMultipart(body, http.ContentType, request.Params);
				}
				else if (contentType.Contains("json") || body.TrimStart().StartsWith("{"))
				{
					ReadJsonBody(body, request.Params);
				}
				else
				{
					AddPairs(HttpUtility.ParseQueryString(body), request.Params);
				}
			}

			return request;
		}

		static void AddPairs(NameValueCollection pairs, Dictionary<string, string> into)
		{
			foreach (string key in pairs.AllKeys)
			{
				if (key != null)
				{
					into[key] = pairs[key];
				}
			}
		}

		static void ReadMultipart(string body, string contentType, Dictionary<string, string> into)
		{
			Match boundary = Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)\"?", RegexOptions.IgnoreCase);
			if (!boundary.Success)
			{
				return;
			}

			string[] parts = body.Split(new string[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None);
			foreach (string part in parts)
			{
				int headerEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
				if (headerEnd < 0)
				{
					continue;
				}
				Match name = Regex.Match(part.Substring(0, headerEnd), "\\bname=(?:\"([^\"]*)\"|([^;\\s]+))", RegexOptions.IgnoreCase);
				if (!name.Success)
				{
					continue;
				}
				string value = part.Substring(headerEnd + 4);
				if (value.EndsWith("\r\n", StringComparison.Ordinal))
				{
					value = value.Substring(0, value.Length - 2);
				}
				into[name.Groups[1].Success ? name.Groups[1].Value : name.Groups[2].Value] = value;
			}
		}

		static void ReadJsonBody(string body, Dictionary<string, string> into)
		{
			try
			{
				JObject json = JObject.Parse(body);
				foreach (JProperty property in json.Properties())
				{
					if (property.Value.Type == JTokenType.String)
					{
						into[property.Name] = (string)property.Value;
					}
					else if (property.Value.Type != JTokenType.Null)
					{
						into[property.Name] = property.Value.ToString(Formatting.None);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		Reply Dispatch(ServerRequest request)
		{
			Func<ServerRequest, Reply> handler;
			if (routes.TryGetValue(request.Method + " " + request.Path, out handler))
			{
				return handler(request);
			}

			// An outside address rewritten by the engine stand-in: /{host}/{path}.
			string path = request.Path.TrimStart('/');
			int slash = path.IndexOf('/');
			string host = slash >= 0 ? path.Substring(0, slash) : path;
			if (Regex.IsMatch(host, "^[A-Za-z0-9-]+(\\.[A-Za-z0-9-]+)*\\.[A-Za-z]{2,}(:[0-9]+)?$"))
			{
				return Outside(request, host.ToLowerInvariant(), slash >= 0 ? path.Substring(slash) : "/");
			}

			return NotFound(request);
		}

		static Reply NotFound(ServerRequest request)
		{
			Reply reply = Reply.Envelope(404, new JValue("No endpoint " + request.Method + " " + request.Path));
			reply.Status = 404;
			return reply;
		}

		#endregion

		#region Reply helpers

		static Reply Ok(JToken message)
		{
			return Reply.Envelope(200, message);
		}

		static Reply Fail(int code, string message)
		{
			return Reply.Envelope(code, new JValue(message));
		}

		static Reply NotLoggedIn()
		{
			return Fail(401, "Not logged in: please sign in again");
		}

		static Reply Unpaid(string what)
		{
			return Fail(402, what + ": payment not received (unpaid)");
		}

		/// <summary>A reply: an envelope, a raw JSON body (Facebook Graph), an HTML page or a PNG.</summary>
		public class Reply
		{
			public int Status = 200;
			public string ContentType = "application/json; charset=utf-8";
			public byte[] Body = new byte[0];
			public int LogCode = 200;

			public static Reply Envelope(int code, JToken message)
			{
				JObject envelope = new JObject();
				envelope["code"] = code;
				envelope["message"] = message;
				Reply reply = new Reply();
				reply.Body = Encoding.UTF8.GetBytes(envelope.ToString(Formatting.None));
				reply.LogCode = code;
				return reply;
			}

			public static Reply Json(JToken json, int status = 200)
			{
				Reply reply = new Reply();
				reply.Status = status;
				reply.LogCode = status;
				reply.Body = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
				return reply;
			}

			public static Reply Html(string html, int status = 200)
			{
				Reply reply = new Reply();
				reply.Status = status;
				reply.LogCode = status;
				reply.ContentType = "text/html; charset=utf-8";
				reply.Body = Encoding.UTF8.GetBytes(html);
				return reply;
			}

			public static Reply Png()
			{
				Reply reply = new Reply();
				reply.ContentType = "image/png";
				reply.Body = BlankPng;
				return reply;
			}
		}

		#endregion

		#region JSON helpers

		static string Str(JToken owner, string key)
		{
			JObject o = owner as JObject;
			if (o == null)
			{
				return "";
			}
			JToken token = o[key];
			if (token == null || token.Type == JTokenType.Null)
			{
				return "";
			}
			if (token.Type == JTokenType.String)
			{
				return (string)token;
			}
			if (token is JValue)
			{
				return token.ToString(Formatting.None).Trim('"');
			}
			return token.ToString(Formatting.None);
		}

		static long Num(JToken owner, string key)
		{
			long n;
			double d;
			string s = Str(owner, key);
			if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
			{
				return n;
			}
			if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				return (long)d;
			}
			return 0;
		}

		/// <summary>The JSON text as a token, or the text itself as a string value.</summary>
		static JToken ParseToken(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return new JValue("");
			}
			try
			{
				return JToken.Parse(text);
			}
			catch (Exception)
			{
				return new JValue(text);
			}
		}

		static JObject ParseObject(string text)
		{
			return ParseToken(text) as JObject ?? new JObject();
		}

		/// <summary>The id of a stored object: _id.$oid, or _id when it is a string.</summary>
		static string IdOf(JToken item)
		{
			JToken id = item is JObject ? item["_id"] : null;
			if (id is JObject)
			{
				return Str(id, "$oid");
			}
			return id == null ? "" : id.ToString();
		}

		static JObject Oid(string id)
		{
			JObject oid = new JObject();
			oid["$oid"] = id;
			return oid;
		}

		/// <summary>A claim of a JWT's payload, read without checking the signature.</summary>
		static string JwtClaim(string jwt, string claim)
		{
			if (string.IsNullOrEmpty(jwt))
			{
				return "";
			}
			string[] parts = jwt.Split('.');
			if (parts.Length < 2)
			{
				return "";
			}
			string payload = parts[1].Replace('-', '+').Replace('_', '/');
			switch (payload.Length % 4)
			{
				case 2: payload += "=="; break;
				case 3: payload += "="; break;
			}
			try
			{
				return Str(JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload))), claim);
			}
			catch (Exception)
			{
				return "";
			}
		}

		#endregion

		#region Blank PNG

		/// <summary>
		/// A 64x64 PNG of a colour gradient, served for every picture and image address: a plain
		/// picture whose PNG is as large as a real one's (the client's image cache keeps files over 1000 bytes).
		/// </summary>
		public static readonly byte[] BlankPng = MakeBlankPng(64, 64);

		static byte[] MakeBlankPng(int width, int height)
		{
			int stride = 1 + width * 3;
			byte[] rows = new byte[height * stride];
			for (int i = 0; i < rows.Length; i++)
			{
				int x = (i % stride - 1) / 3, y = i / stride, channel = (i % stride - 1) % 3;
				rows[i] = (i % stride == 0) ? (byte)0 : (byte)(channel == 0 ? x * 4 : channel == 1 ? y * 4 : (x + y) * 2);
			}

			byte[] compressed;
			using (MemoryStream memory = new MemoryStream())
			{
				using (ZLibStream zlib = new ZLibStream(memory, CompressionLevel.Optimal, true))
				{
					zlib.Write(rows, 0, rows.Length);
				}
				compressed = memory.ToArray();
			}

			byte[] header = new byte[13];
			WriteBigEndian(header, 0, (uint)width);
			WriteBigEndian(header, 4, (uint)height);
			header[8] = 8;  // bit depth
			header[9] = 2;  // colour type RGB

			using (MemoryStream png = new MemoryStream())
			{
				png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				WriteChunk(png, "IHDR", header);
				WriteChunk(png, "IDAT", compressed);
				WriteChunk(png, "IEND", new byte[0]);
				return png.ToArray();
			}
		}

		static void WriteChunk(Stream stream, string type, byte[] chunk)
		{
			byte[] number = new byte[4];
			WriteBigEndian(number, 0, (uint)chunk.Length);
			stream.Write(number, 0, 4);

			byte[] typeBytes = Encoding.ASCII.GetBytes(type);
			stream.Write(typeBytes, 0, 4);
			stream.Write(chunk, 0, chunk.Length);

			uint crc = 0xFFFFFFFF;
			crc = Crc32(crc, typeBytes);
			crc = Crc32(crc, chunk);
			WriteBigEndian(number, 0, crc ^ 0xFFFFFFFF);
			stream.Write(number, 0, 4);
		}

		static uint Crc32(uint crc, byte[] bytes)
		{
			foreach (byte b in bytes)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
				}
			}
			return crc;
		}

		static void WriteBigEndian(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		#endregion
	}

	/// <summary>One request: method, path (without the query) and the query and form parameters.</summary>
	public class ServerRequest
	{
		public string Method = "GET";
		public string Path = "/";
		public Dictionary<string, string> Params = new Dictionary<string, string>();
		public NameValueCollection Headers = new NameValueCollection();

		public string Str(string key)
		{
			string value;
			return Params.TryGetValue(key, out value) && value != null ? value : "";
		}

		public long Long(string key, long defaultValue = 0)
		{
			long n;
			double d;
			string s = Str(key).Trim();
			if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
			{
				return n;
			}
			if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				return (long)d;
			}
			return defaultValue;
		}

		public string Header(string name)
		{
			return Headers[name] ?? "";
		}
	}
}
