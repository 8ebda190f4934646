// Stand-in for the game's server: the endpoints (paths, parameters and reply fields read off the
// PR_* classes in src/AldaRex) and the in-memory store. See GameServer.cs for the reply rules and
// the PR_User endpoints.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServerStandIn
{
	public partial class GameServer
	{
		static readonly string[] Operators = { "ooredoo", "belverex", "mpt", "mytel" };

		// Sources of a paid grant: a credits or gems grant naming one of these (or game_type "coins",
		// which PR_IAPManager.MakeIAPPaymentSucceed sends) is a purchase, and is refused as unpaid.
		// Rewards (game_type "video", "facebook_invite", the app SKU for shared scores) are granted.
		static readonly HashSet<string> PaymentSources = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"belverex", "belverex_billing", "ooredoo", "mpt", "mytel", "phone_bill", "easypoints", "topup_card",
			"hiypay", "kbzpay", "cbpay", "wavemoney", "wavepay", "google_play", "playstore", "appstore", "iap", "coda"
		};

		class Session
		{
			public string UserId;
			public string AppSecret;
		}

		class PendingOtp
		{
			public string Code;
			public DateTime Expires;
		}

		// In memory for as long as the server runs.
		readonly Dictionary<string, JObject> users = new Dictionary<string, JObject>();        // user id -> user
		readonly Dictionary<string, JObject> players = new Dictionary<string, JObject>();      // user id -> player
		readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();     // access token -> session
		readonly Dictionary<string, PendingOtp> otps = new Dictionary<string, PendingOtp>();   // phone number -> code
		readonly Dictionary<string, JArray> achievementsEarned = new Dictionary<string, JArray>();   // user id -> earned
		readonly Dictionary<string, List<string>> collections = new Dictionary<string, List<string>>(); // user id -> content ids
		readonly Dictionary<string, long> adCounters = new Dictionary<string, long>();
		readonly List<JObject> analyticsEvents = new List<JObject>();
		readonly List<JObject> sales = new List<JObject>();
		readonly List<JObject> attemptedSales = new List<JObject>();
		readonly List<JObject> feedbacks = new List<JObject>();
		readonly List<JObject> transactions = new List<JObject>();

		void RegisterRoutes()
		{
			// Connection and time
			Route("GET", "/", Root);
			Route("POST", "/", r => Unpaid("Belverex subscription"));   // PR_BelverexPayment.Subscribe posts to the Host root
			Route("GET", "/check_connection", r => Ok(Obj("status", "connected", "server_time", Now())));
			Route("GET", "/test/get_server_time_stamp", ServerTimeStamp);
			Route("GET", "/test/get_time_stamp", ServerTimeStamp);

			// PR_User (both methods accepted)
			foreach (string method in new[] { "GET", "POST" })
			{
				Route(method, "/v2/user/authorize", Authorize);
				Route(method, "/v2/user/authenticate_with_facebook", AuthenticateWithFacebook);
				Route(method, "/v2/user/authenticate_with_phone", AuthenticateWithPhone);
				Route(method, "/v2/user/logout", Logout);
				Route(method, "/v2/user", RefreshUser);
				Route(method, "/v2/user/subscriptions", r => CurrentUser(r) == null ? NotLoggedIn() : Unpaid("Subscription extension"));
			}

			// PR_Player and PR_PlayerBase
			Route("GET", "/player", GetPlayer);
			Route("POST", "/player", UpdatePlayer);
			Route("GET", "/players", GetPlayers);
			Route("POST", "/v2/player/credits", r => AddCurrency(r, "credits", "credits_to_add"));
			Route("POST", "/v2/player/gems", r => AddCurrency(r, "gems", "gems_to_add"));
			Route("POST", "/v2/player/subscriptions", r => CurrentPlayer(r) == null ? NotLoggedIn() : Unpaid("Subscription"));
			Route("POST", "/v2.1/player/custom_data/string/increase", r => CustomData(r, "add"));
			Route("POST", "/v2.1/player/custom_data/string/remove", r => CustomData(r, "remove"));
			Route("POST", "/v2.1/player/custom_data/increase", r => CustomData(r, "increase"));
			Route("POST", "/v2.1/player/custom_data", r => CustomData(r, "set"));

			// OTP
			Route("POST", "/otp/generate", GenerateOtp);
			Route("POST", "/otp/verify", VerifyOtp);

			// Billing: always unpaid
			Route("POST", "/payment/phone_bill/start", r => Unpaid("Phone bill payment"));
			Route("POST", "/connect/payment/direct_charging", r => Unpaid("Belverex direct charging"));
			Route("POST", "/easypoints/redeem", RedeemEasypoints);
			Route("POST", "/unlock_code/activate", r => Fail(403, "Unlock code refused: it cannot be activated"));
			Route("POST", "/unlock_code/revoke", r => Fail(403, "Unlock code refused: no activated code on this device"));
			Route("GET", "/unlock_code/buy", r => Unpaid("Unlock code purchase"));
			Route("POST", "/sales", r => AddSale(r, sales));
			Route("POST", "/attempted_sales", r => AddSale(r, attemptedSales));

			// Application, configurations, settings, advertisements
			Route("GET", "/applications", GetApplication);
			Route("GET", "/configurations", r => BySlug("configurations", r.Str("slug"), "configuration"));
			Route("GET", "/settings", r => BySlug("settings", r.Str("slug"), "setting"));
			Route("GET", "/advertisements/all", r => Ok(Section("advertisements")));
			Route("POST", "/advertisements/increase_interstitial_view_count", r => CountAd(r, "advertisement_id", "interstitial_view_count"));
			Route("POST", "/advertisements/increase_interstitial_click_count", r => CountAd(r, "advertisement_id", "interstitial_click_count"));
			Route("POST", "/advertisements/increase_view_count", r => CountAd(r, "_id", "view_count"));
			Route("POST", "/advertisements/increase_click_count", r => CountAd(r, "_id", "click_count"));

			// Education catalogue
			Route("GET", "/education/contents", r => List("education.contents", r));
			Route("GET", "/education/content/details", r => Details("education.contents", r.Str("content_id"), "content"));
			Route("GET", "/education/definitions", r => List("education.definitions", r));
			Route("GET", "/education/definition/details", r => Details("education.definitions", r.Str("definition_id"), "definition"));
			Route("GET", "/education/formulas", r => List("education.formulas", r));
			Route("GET", "/education/formula/details", r => Details("education.formulas", r.Str("formula_id"), "formula"));
			Route("GET", "/education/short_questions", r => List("education.short_questions", r));
			Route("GET", "/education/short_question/details", r => Details("education.short_questions", r.Str("short_question_id"), "short question"));
			Route("GET", "/education/essays", r => List("education.essays", r));
			Route("GET", "/education/essay/details", r => Details("education.essays", r.Str("essay_id"), "essay"));
			Route("GET", "/education/poems", r => List("education.poems", r));
			Route("GET", "/education/poem/details", r => Details("education.poems", r.Str("poem_id"), "poem"));
			Route("GET", "/education/questions", r => List("education.questions", r));
			Route("GET", "/education/question/details", r => Details("education.questions", r.Str("question_id"), "question"));
			Route("GET", "/education/chapters", r => List("education.chapters", r));
			Route("GET", "/education/glossaries", r => List("education.glossaries", r));
			Route("GET", "/notes", r => List("notes", r));
			Route("GET", "/audio_contents", r => List("audio_contents", r));
			Route("GET", "/audio_content", r => Details("audio_contents", r.Str("audio_content_id"), "audio content"));
			Route("GET", "/audio_groups", r => List("audio_groups", r));
			Route("GET", "/audio_group", r => Details("audio_groups", r.Str("audio_group_id"), "audio group"));
			Route("GET", "/facebook_shares", r => List("facebook_shares", r));
			Route("GET", "/facebook_share", r => Details("facebook_shares", r.Str("facebook_share_id"), "Facebook share"));
			Route("GET", "/applink/facebook_shares", FacebookSharePage);

			// Downloadable contents, achievements, leaderboards
			Route("GET", "/v1.1/downloadable_contents", r => List("downloadable_contents", r, "type"));
			Route("GET", "/player/downloadable_contents", MyContents);
			Route("POST", "/player/downloadable_contents", AddToCollection);
			Route("POST", "/player/downloadable_content/remove", RemoveFromCollection);
			Route("GET", "/achievement/configs", r => Ok(Section("achievements")));
			Route("GET", "/player/achievements", GetAchievements);
			Route("POST", "/player/achievements", CreateAchievement);
			Route("GET", "/combination/check_application", CheckApplication);
			Route("GET", "/combination/leaderboards", r => Ok(Section("leaderboards")));

			// Analytics, feedback, transactions
			Route("POST", "/analytics/events", AddAnalyticsEvent);
			Route("GET", "/analytics/events", GetPlayerEvents);
			Route("GET", "/analytics/events/all", r => Ok(ToArray(analyticsEvents.Select(e => e.DeepClone()))));
			Route("POST", "/feedbacks", GiveFeedback);
			Route("GET", "/feedbacks", GetFeedbacks);
			Route("GET", "/transactions", GetTransactions);

			// Images served for advertisement, icon and profile addresses in data.json
			Route("GET", "/images/blank.png", r => Reply.Png());
		}

		void Route(string method, string path, Func<ServerRequest, Reply> handler)
		{
			routes[method + " " + path] = handler;
		}

		#region Store helpers

		static string Now()
		{
			return DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
		}

		static string Hex(int byteCount)
		{
			return Convert.ToHexString(RandomNumberGenerator.GetBytes(byteCount)).ToLowerInvariant();
		}

		/// <summary>A MongoDB-style object id: 24 hex digits, the first 8 the creation time.</summary>
		static string NewId()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString("x8") + Hex(8);
		}

		static JObject Obj(params object[] pairs)
		{
			JObject o = new JObject();
			for (int i = 0; i + 1 < pairs.Length; i += 2)
			{
				o[(string)pairs[i]] = pairs[i + 1] == null ? JValue.CreateNull() : JToken.FromObject(pairs[i + 1]);
			}
			return o;
		}

		JArray Section(string path)
		{
			JArray section = data.SelectToken(path) as JArray;
			return section == null ? new JArray() : (JArray)section.DeepClone();
		}

		string AccessToken(ServerRequest r)
		{
			string token = r.Str("access_token");
			if (token == "")
			{
				token = JwtClaim(r.Header("app_auth"), "access_token");
			}
			return token;
		}

		JObject CurrentUser(ServerRequest r)
		{
			Session session;
			JObject user;
			string token = AccessToken(r);
			if (token != "" && sessions.TryGetValue(token, out session) && users.TryGetValue(session.UserId, out user))
			{
				return user;
			}
			return null;
		}

		JObject CurrentPlayer(ServerRequest r)
		{
			JObject user = CurrentUser(r);
			return user == null ? null : players[IdOf(user)];
		}

		JObject FindUser(string field, string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return null;
			}
			return users.Values.FirstOrDefault(u => Str(u, field) == value);
		}

		static void Touch(JObject item)
		{
			item["updated_at"] = Now();
		}

		JObject CreateUser(string name, string email, string gender, long age, string fbId, JObject fbProfile)
		{
			string userId = NewId();
			string playerId = NewId();
			string now = Now();

			JObject user = new JObject();
			user["_id"] = Oid(userId);
			user["player_id"] = playerId;
			user["name"] = name;
			user["email"] = email;
			user["gender"] = gender;
			user["age"] = age;
			user["fb_id"] = fbId;
			user["images"] = new JObject();
			user["device_web_udid"] = Hex(16);
			foreach (string op in Operators)
			{
				user["ph_" + op] = "";
				user["ph_" + op + "_verified"] = false;
			}
			user["subscriptions"] = new JObject();          // a new account has no subscription
			user["belverex_subscription"] = new JObject();
			user["fb_profile"] = fbProfile ?? new JObject();
			user["created_at"] = now;
			user["updated_at"] = now;

			JObject player = new JObject();
			player["_id"] = Oid(playerId);
			player["user_id"] = userId;
			player["fb_id"] = fbId;
			player["name"] = name;
			player["nickname"] = name;
			player["gender"] = gender;
			player["email"] = email;
			player["role"] = "player";
			player["country_code"] = "MM";
			player["credits"] = 0;
			player["gems"] = 0;
			player["status_message"] = "";
			player["images"] = new JObject();
			player["fb_profile"] = Obj("cover", fbProfile == null ? new JObject() : (fbProfile["cover"] as JObject ?? new JObject()));
			player["custom_data"] = new JObject();
			player["is_banned"] = false;
			player["created_at"] = now;
			player["updated_at"] = now;

			users[userId] = user;
			players[userId] = player;
			return user;
		}

		Reply NewSessionReply(JObject user)
		{
			Session session = new Session();
			session.UserId = IdOf(user);
			session.AppSecret = Hex(16);
			string token = Hex(16);
			sessions[token] = session;
			return SessionReply(token, session);
		}

		Reply SessionReply(string token, Session session)
		{
			JObject message = new JObject();
			message["access_token"] = token;
			message["app_secret"] = session.AppSecret;
			message["user"] = users[session.UserId].DeepClone();
			message["player"] = players[session.UserId].DeepClone();
			return Ok(message);
		}

		#endregion

		#region Connection and time

		Reply Root(ServerRequest r)
		{
			return Ok(Obj("name", "game server stand-in", "server_time", Now()));
		}

		Reply ServerTimeStamp(ServerRequest r)
		{
			long server = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			long client = r.Long("client_time_stamp", server);
			return Ok(Obj("server_time_stamp", server, "client_time_stamp", client, "difference", server - client));
		}

		#endregion

		#region PR_User

		Reply Authorize(ServerRequest r)
		{
			Session session;
			string token = AccessToken(r);
			if (token == "" || !sessions.TryGetValue(token, out session))
			{
				return NotLoggedIn();
			}
			return SessionReply(token, session);
		}

		Reply AuthenticateWithFacebook(ServerRequest r)
		{
			JObject account = ParseObject(r.Str("acc_data"));
			string fbId = r.Str("fb_id");
			if (fbId == "")
			{
				fbId = Str(account, "id");
			}
			if (fbId == "")
			{
				return Fail(400, "fb_id is missing");
			}

			string email = r.Str("email");
			if (email == "")
			{
				email = Str(account, "email");
			}
			if (email == "")
			{
				email = fbId + "@facebookmail.com";
			}
			long age = r.Long("age", Num(account, "age"));
			string name = Str(account, "name");
			if (name == "")
			{
				name = "Player " + fbId;
			}

			JObject user = FindUser("fb_id", fbId);
			if (user == null)
			{
				user = CreateUser(name, email, Str(account, "gender"), age, fbId, account);
			}
			else
			{
				user["email"] = email;
				user["age"] = age;
				if (account.Count > 0)
				{
					user["fb_profile"] = account;
				}
				Touch(user);
			}
			return NewSessionReply(user);
		}

		Reply AuthenticateWithPhone(ServerRequest r)
		{
			string phone = NormalisePhone(r.Str("ph_no"));
			string error = CheckOtp(phone, r.Str("code"));
			if (error != null)
			{
				return Fail(400, error);
			}

			string op = OperatorOf(phone, r.Str("telecom"));
			JObject user = users.Values.FirstOrDefault(u => Operators.Any(o => Str(u, "ph_" + o) == phone && (bool)u["ph_" + o + "_verified"]));
			if (user == null)
			{
				user = CreateUser(phone, "", "", 0, "", null);
			}
			SetPhone(user, op, phone);
			return NewSessionReply(user);
		}

		Reply Logout(ServerRequest r)
		{
			string token = AccessToken(r);
			if (token != "")
			{
				sessions.Remove(token);
			}
			return Ok(Obj("logged_out", true));
		}

		Reply RefreshUser(ServerRequest r)
		{
			JObject user = CurrentUser(r);
			return user == null ? NotLoggedIn() : Ok(user.DeepClone());
		}

		#endregion

		#region PR_Player

		Reply GetPlayer(ServerRequest r)
		{
			string playerId = r.Str("player_id");
			if (playerId == "")
			{
				JObject player = CurrentPlayer(r);
				return player == null ? NotLoggedIn() : Ok(player.DeepClone());
			}

			JObject found = players.Values.FirstOrDefault(p => IdOf(p) == playerId || Str(p, "user_id") == playerId || Str(p, "fb_id") == playerId);
			return found == null ? Fail(404, "No player " + playerId) : Ok(found.DeepClone());
		}

		Reply UpdatePlayer(ServerRequest r)
		{
			JObject player = CurrentPlayer(r);
			if (player == null)
			{
				return NotLoggedIn();
			}
			JObject user = CurrentUser(r);
			if (r.Str("gender") != "")
			{
				player["gender"] = r.Str("gender");
				user["gender"] = r.Str("gender");
				Touch(user);
			}
			if (r.Str("nickname") != "")
			{
				player["nickname"] = r.Str("nickname");
			}
			Touch(player);
			return Ok(player.DeepClone());
		}

		Reply GetPlayers(ServerRequest r)
		{
			return Ok(Page(players.Values.Select(p => (JToken)p.DeepClone()), r));
		}

		Reply AddCurrency(ServerRequest r, string field, string amountParam)
		{
			JObject player = CurrentPlayer(r);
			if (player == null)
			{
				return NotLoggedIn();
			}

			string iapId = r.Str("iap_id");
			string gameType = r.Str("game_type");
			if (gameType == "coins" || PaymentSources.Contains(iapId))
			{
				return Unpaid((field == "gems" ? "Gems" : "Coins") + " purchase through " + (iapId == "" ? "the shop" : iapId));
			}

			long amount = r.Long(amountParam);
			long balance = Num(player, field) + amount;
			if (balance < 0)
			{
				return Fail(400, "Not enough " + field);
			}
			player[field] = balance;
			Touch(player);

			JObject transaction = Obj("player_id", IdOf(player), "iap_id", iapId, "game_type", gameType,
				"currency", field, "amount", amount, "balance", balance, "created_at", Now(), "updated_at", Now());
			transaction["_id"] = Oid(NewId());
			transactions.Add(transaction);

			return Ok(player.DeepClone());
		}

		Reply CustomData(ServerRequest r, string action)
		{
			JObject player = CurrentPlayer(r);
			if (player == null)
			{
				return NotLoggedIn();
			}
			string field = r.Str("custom_data_field");
			if (field == "")
			{
				return Fail(400, "custom_data_field is missing");
			}

			JObject custom = player["custom_data"] as JObject;
			if (custom == null)
			{
				custom = new JObject();
				player["custom_data"] = custom;
			}

			switch (action)
			{
				case "add":
				case "remove":
				{
					JArray list = custom[field] as JArray ?? new JArray();
					string val = r.Str("val");
					JToken existing = list.FirstOrDefault(t => t.Type == JTokenType.String && (string)t == val);
					if (action == "add" && existing == null)
					{
						list.Add(val);
					}
					else if (action == "remove" && existing != null)
					{
						existing.Remove();
					}
					custom[field] = list;
					break;
				}
				case "increase":
					custom[field] = Num(custom, field) + r.Long("amount");
					break;
				default:
					custom[field] = ParseToken(r.Str("data"));
					break;
			}
			Touch(player);
			return Ok(player.DeepClone());
		}

		#endregion

		#region OTP

		static string NormalisePhone(string phone)
		{
			string digits = new string((phone ?? "").Where(char.IsDigit).ToArray());
			if (digits.StartsWith("959", StringComparison.Ordinal))
			{
				digits = "0" + digits.Substring(2);
			}
			return digits;
		}

		static string OperatorOf(string phone, string telecom)
		{
			if (Operators.Contains((telecom ?? "").ToLowerInvariant()))
			{
				return telecom.ToLowerInvariant();
			}
			if (phone.StartsWith("097", StringComparison.Ordinal))
			{
				return "belverex";
			}
			if (phone.StartsWith("099", StringComparison.Ordinal))
			{
				return "ooredoo";
			}
			if (phone.StartsWith("096", StringComparison.Ordinal))
			{
				return "mytel";
			}
			return "mpt";
		}

		static void SetPhone(JObject user, string op, string phone)
		{
			user["ph_" + op] = phone;
			user["ph_" + op + "_verified"] = true;
			Touch(user);
		}

		Reply GenerateOtp(ServerRequest r)
		{
			string phone = NormalisePhone(r.Str("ph_no"));
			if (phone.Length < 9 || phone.Length > 13)
			{
				return Fail(400, "Invalid phone number");
			}

			PendingOtp otp = new PendingOtp();
			otp.Code = RandomNumberGenerator.GetInt32(10000, 100000).ToString(CultureInfo.InvariantCulture);
			otp.Expires = DateTime.UtcNow.AddMinutes(10);
			otps[phone] = otp;

			// No SMS can be sent here: the code is shown on the server's console.
			WriteLine("OTP for " + phone + ": " + otp.Code);

			return Ok(Obj("ph_no", phone, "sent", true, "expires_in", 600));
		}

		/// <summary>null when the code is right (and then used up), else the reason.</summary>
		string CheckOtp(string phone, string code)
		{
			PendingOtp otp;
			if (phone == "" || !otps.TryGetValue(phone, out otp))
			{
				return "No code was sent to this number";
			}
			if (otp.Expires < DateTime.UtcNow)
			{
				otps.Remove(phone);
				return "The code has expired: ask for a new one";
			}
			if ((code ?? "").Trim() != otp.Code)
			{
				return "Wrong code";
			}
			otps.Remove(phone);
			return null;
		}

		Reply VerifyOtp(ServerRequest r)
		{
			string phone = NormalisePhone(r.Str("ph_no"));
			string error = CheckOtp(phone, r.Str("code"));
			if (error != null)
			{
				return Fail(400, error);
			}

			string op = OperatorOf(phone, r.Str("telecom"));
			JObject user = CurrentUser(r);
			if (user != null)
			{
				SetPhone(user, op, phone);
			}
			return Ok(Obj("ph_no", phone, "telecom", op, "verified", true));
		}

		#endregion

		#region Billing and sales

		Reply RedeemEasypoints(ServerRequest r)
		{
			JObject confirm = Obj("Version", "1.0", "TimeStamp", DateTime.UtcNow.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
				"MessageID", NewId(), "PartnerID", "", "AgentID", "", "DigitalCode", r.Str("digital_code"),
				"ResCode", "99", "ResDesc", "Top-up card not redeemed: payment not received (unpaid)",
				"TranAmount", r.Str("amount"), "TranRef", "", "HashValue", "");
			return Reply.Envelope(402, Obj("ConfirmRes", confirm));
		}

		Reply AddSale(ServerRequest r, List<JObject> into)
		{
			JObject player = CurrentPlayer(r);
			if (player == null)
			{
				return NotLoggedIn();
			}
			JObject sale = new JObject();
			sale["_id"] = Oid(NewId());
			sale["iap_item"] = ParseToken(r.Str("iap_item"));
			sale["player"] = Obj("_id", Oid(IdOf(player)), "user_id", Str(player, "user_id"), "fb_id", Str(player, "fb_id"), "name", Str(player, "name"));
			sale["source"] = r.Str("source");
			sale["source_type"] = r.Str("source_type");
			sale["referral_claimed"] = false;
			sale["created_at"] = Now();
			sale["updated_at"] = Now();
			into.Add(sale);
			return Ok(sale.DeepClone());
		}

		#endregion

		#region Content

		Reply GetApplication(ServerRequest r)
		{
			return Ok(ApplicationInfo());
		}

		/// <summary>The application of data.json with its bundle codes set to "latest_bundle_code".</summary>
		JObject ApplicationInfo()
		{
			JObject application = (JObject)(data["application"] as JObject ?? new JObject()).DeepClone();
			long bundleCode = Num(data, "latest_bundle_code");
			application["bundle_code_android"] = bundleCode;
			application["bundle_code_android_int"] = bundleCode;
			application["bundle_code_ios"] = bundleCode;
			return application;
		}

		Reply BySlug(string section, string slug, string what)
		{
			JArray items = Section(section);
			JToken found = slug == "" ? items.FirstOrDefault() : items.FirstOrDefault(i => Str(i, "slug") == slug);
			return found == null ? Fail(404, "No " + what + " with slug " + slug) : Ok(found);
		}

		/// <summary>A list section filtered by search_string, subject_id, subject_slug (and filterField), ordered and paged.</summary>
		Reply List(string section, ServerRequest r, string filterField = null)
		{
			IEnumerable<JToken> items = Section(section);

			string search = r.Str("search_string").ToLowerInvariant();
			if (search != "")
			{
				items = items.Where(i => i.ToString(Formatting.None).ToLowerInvariant().Contains(search));
			}
			string subjectId = r.Str("subject_id");
			if (subjectId != "")
			{
				items = items.Where(i => Str(i, "subject_id") == subjectId);
			}
			string subjectSlug = r.Str("subject_slug");
			if (subjectSlug != "")
			{
				items = items.Where(i => Str(i["subject"], "slug") == subjectSlug);
			}
			if (filterField != null && r.Str(filterField) != "")
			{
				items = items.Where(i => Str(i, filterField) == r.Str(filterField));
			}

			string orderBy = r.Str("order_by");
			if (orderBy != "")
			{
				items = r.Long("order", 1) < 0
					? items.OrderByDescending(i => Str(i, orderBy), StringComparer.Ordinal)
					: items.OrderBy(i => Str(i, orderBy), StringComparer.Ordinal);
			}

			JArray page = Page(items, r);
			if (r.Str("is_body_included") == "false")
			{
				foreach (JObject item in page.OfType<JObject>())
				{
					item.Remove("bodies");
				}
			}
			return Ok(page);
		}

		static JArray Page(IEnumerable<JToken> items, ServerRequest r)
		{
			long count = r.Long("count_per_page", 0);
			long index = Math.Max(0, r.Long("page_index", 0));
			if (count > 0)
			{
				items = items.Skip((int)(index * count)).Take((int)count);
			}
			return ToArray(items);
		}

		static JArray ToArray(IEnumerable<JToken> items)
		{
			JArray array = new JArray();
			foreach (JToken item in items.ToList())
			{
				array.Add(item);
			}
			return array;
		}

		Reply Details(string section, string id, string what)
		{
			JToken found = Section(section).FirstOrDefault(i => id != "" && (IdOf(i) == id || Str(i, "slug") == id));
			return found == null ? Fail(404, "No " + what + " with id " + id) : Ok(found);
		}

		Reply CountAd(ServerRequest r, string idParam, string counter)
		{
			string id = r.Str(idParam);
			JObject parsed = ParseObject(id);
			if (parsed["$oid"] != null)
			{
				id = Str(parsed, "$oid");
			}
			long add = r.Long("count_to_add", 1);
			string key = counter + ":" + id;
			long total;
			adCounters.TryGetValue(key, out total);
			total += add;
			adCounters[key] = total;
			return Ok(Obj("advertisement_id", id, counter, total));
		}

		Reply FacebookSharePage(ServerRequest r)
		{
			string id = r.Str("facebook_share_id");
			JToken share = Section("facebook_shares").FirstOrDefault(i => IdOf(i) == id || Str(i, "slug") == id) ?? new JObject();
			string title = WebUtility.HtmlEncode(Str(share, "title"));
			string description = WebUtility.HtmlEncode(Str(share, "description"));
			string image = WebUtility.HtmlEncode(Str(share, "image_url"));
			string url = WebUtility.HtmlEncode(Str(share, "url"));
			return Reply.Html("<!DOCTYPE html><html><head><meta charset=\"utf-8\">"
				+ "<meta property=\"og:title\" content=\"" + title + "\">"
				+ "<meta property=\"og:description\" content=\"" + description + "\">"
				+ "<meta property=\"og:image\" content=\"" + image + "\">"
				+ "<meta property=\"og:url\" content=\"" + url + "\">"
				+ "<title>" + title + "</title></head><body><h1>" + title + "</h1><p>" + description + "</p></body></html>");
		}

		#endregion

		#region Downloadable contents, achievements, combinations

		List<string> CollectionOf(JObject user)
		{
			List<string> ids;
			if (!collections.TryGetValue(IdOf(user), out ids))
			{
				ids = new List<string>();
				collections[IdOf(user)] = ids;
			}
			return ids;
		}

		JArray CollectionContents(JObject user)
		{
			List<string> ids = CollectionOf(user);
			return ToArray(Section("downloadable_contents").Where(c => ids.Contains(IdOf(c))));
		}

		Reply MyContents(ServerRequest r)
		{
			JObject user = CurrentUser(r);
			return user == null ? NotLoggedIn() : Ok(CollectionContents(user));
		}

		Reply AddToCollection(ServerRequest r)
		{
			JObject user = CurrentUser(r);
			if (user == null)
			{
				return NotLoggedIn();
			}
			string id = r.Str("downloadable_content_id");
			JToken content = Section("downloadable_contents").FirstOrDefault(c => IdOf(c) == id);
			if (content == null)
			{
				return Fail(404, "No downloadable content with id " + id);
			}

			List<string> ids = CollectionOf(user);
			if (!ids.Contains(id))
			{
				// The price is paid in game currency, not through billing.
				JObject player = players[IdOf(user)];
				long credits = Num(content, "credits");
				long gems = Num(content, "gems");
				if (Num(player, "credits") < credits || Num(player, "gems") < gems)
				{
					return Fail(400, "Not enough credits or gems for this content");
				}
				player["credits"] = Num(player, "credits") - credits;
				player["gems"] = Num(player, "gems") - gems;
				Touch(player);
				ids.Add(id);
			}
			return Ok(CollectionContents(user));
		}

		Reply RemoveFromCollection(ServerRequest r)
		{
			JObject user = CurrentUser(r);
			if (user == null)
			{
				return NotLoggedIn();
			}
			CollectionOf(user).Remove(r.Str("downloadable_content_id"));
			return Ok(CollectionContents(user));
		}

		JArray EarnedOf(JObject user)
		{
			JArray earned;
			if (!achievementsEarned.TryGetValue(IdOf(user), out earned))
			{
				earned = new JArray();
				achievementsEarned[IdOf(user)] = earned;
			}
			return earned;
		}

		Reply GetAchievements(ServerRequest r)
		{
			JObject user = CurrentUser(r);
			return user == null ? NotLoggedIn() : Ok(EarnedOf(user).DeepClone());
		}

		Reply CreateAchievement(ServerRequest r)
		{
			JObject user = CurrentUser(r);
			if (user == null)
			{
				return NotLoggedIn();
			}
			string id = r.Str("achievement_id");
			JToken config = Section("achievements").FirstOrDefault(a => IdOf(a) == id || Str(a, "type") == id);
			if (config == null)
			{
				return Fail(404, "No achievement with id " + id);
			}

			JArray earned = EarnedOf(user);
			if (!earned.Any(a => Str(a, "achievement_id") == id))
			{
				JObject achievement = (JObject)config.DeepClone();
				achievement["_id"] = Oid(NewId());
				achievement["achievement_id"] = id;
				achievement["player_id"] = Str(user, "player_id");
				achievement["created_at"] = Now();
				achievement["updated_at"] = Now();
				earned.Add(achievement);
			}
			return Ok(earned.DeepClone());
		}

		Reply CheckApplication(ServerRequest r)
		{
			JObject player = CurrentPlayer(r);
			JObject message = new JObject();
			message["application"] = ApplicationInfo();
			message["player"] = player == null ? new JObject() : player.DeepClone();
			message["server_time_stamp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			message["country_code"] = r.Str("country_code");
			return Ok(message);
		}

		#endregion

		#region Analytics, feedback, transactions

		Reply AddAnalyticsEvent(ServerRequest r)
		{
			JObject user = CurrentUser(r);
			JObject player = user == null ? null : players[IdOf(user)];

			JObject analyticsEvent = new JObject();
			analyticsEvent["_id"] = Oid(NewId());
			analyticsEvent["event_id"] = r.Str("event_id");
			analyticsEvent["type"] = r.Str("type");
			analyticsEvent["data"] = ParseToken(r.Str("data"));
			analyticsEvent["user_id"] = user == null ? "" : IdOf(user);
			analyticsEvent["player_id"] = player == null ? "" : IdOf(player);
			analyticsEvent["name"] = player == null ? "" : Str(player, "name");
			analyticsEvent["email"] = user == null ? "" : Str(user, "email");
			analyticsEvent["gender"] = user == null ? "" : Str(user, "gender");
			analyticsEvent["fb_id"] = user == null ? "" : Str(user, "fb_id");
			analyticsEvent["created_at"] = Now();
			analyticsEvent["updated_at"] = Now();
			analyticsEvents.Add(analyticsEvent);

			// PR_AnalyticsEvent keeps the reply as the user profile, so the reply is the user.
			return user == null ? Fail(401, "Not logged in: the event was recorded without a user") : Ok(user.DeepClone());
		}

		Reply GetPlayerEvents(ServerRequest r)
		{
			JObject user = CurrentUser(r);
			if (user == null)
			{
				return NotLoggedIn();
			}
			string userId = IdOf(user);
			return Ok(ToArray(analyticsEvents.Where(e => Str(e, "user_id") == userId).Select(e => e.DeepClone())));
		}

		Reply GiveFeedback(ServerRequest r)
		{
			string message = r.Str("message");
			if (message.Trim() == "")
			{
				return Fail(400, "The feedback message is empty");
			}
			JObject player = CurrentPlayer(r);
			JObject feedback = new JObject();
			feedback["_id"] = Oid(NewId());
			feedback["message"] = message;
			feedback["player_id"] = player == null ? "" : IdOf(player);
			feedback["created_at"] = Now();
			feedback["updated_at"] = Now();
			feedbacks.Add(feedback);
			return Ok(feedback.DeepClone());
		}

		Reply GetFeedbacks(ServerRequest r)
		{
			JObject player = CurrentPlayer(r);
			string playerId = player == null ? "" : IdOf(player);
			return Ok(ToArray(feedbacks.Where(f => Str(f, "player_id") == playerId).Select(f => f.DeepClone())));
		}

		Reply GetTransactions(ServerRequest r)
		{
			JObject player = CurrentPlayer(r);
			if (player == null)
			{
				return NotLoggedIn();
			}
			string playerId = IdOf(player);
			return Ok(ToArray(transactions.Where(t => Str(t, "player_id") == playerId).Select(t => t.DeepClone())));
		}

		#endregion

		#region Outside addresses

		/// <summary>
		/// The fixed outside addresses the code fetches, arriving as /{host}{path}: Facebook Graph
		/// (profile, friends lists, pictures), the Belverex subscription page, the HiyPay page, the
		/// club subscription page, and any picture (the gradient PNG).
		/// </summary>
		Reply Outside(ServerRequest r, string host, string path)
		{
			string lower = path.ToLowerInvariant();
			if (lower.EndsWith(".png") || lower.EndsWith(".jpg") || lower.EndsWith(".jpeg") || lower.EndsWith(".gif"))
			{
				return Reply.Png();
			}

			if (host == "graph.facebook.com")
			{
				return Graph(r, path);
			}
			if (host.EndsWith("payments.example") && path == "/payment/belverex/subscribe")
			{
				return BelverexWebsiteSubscribe(r);
			}
			if (host.EndsWith("gameportal.example") && path == "/payment/hiypay/web")
			{
				return PaymentPage("HiyPay", "HiyPay payment failed: payment not received (unpaid).");
			}
			if (host.EndsWith("subscriptions.example") && path == "/account_kit/club")
			{
				return PaymentPage("Education club", "Subscription failed: payment not received (unpaid).");
			}
			if (host.EndsWith("gameplatform.example") && path.StartsWith("/payment/", StringComparison.Ordinal))
			{
				return Unpaid("Payment notification");
			}

			Reply reply = Reply.Html("<!DOCTYPE html><html><body><p>Not served by the game server stand-in: " + WebUtility.HtmlEncode(host + path) + "</p></body></html>", 404);
			return reply;
		}

		static Reply PaymentPage(string title, string text)
		{
			// HiyPay reads the page text: it must say "failed" and must not contain "successful".
			return Reply.Html("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + title + "</title></head>"
				+ "<body><h1>" + title + "</h1><p>" + text + "</p></body></html>");
		}

		Reply BelverexWebsiteSubscribe(ServerRequest r)
		{
			JObject user = CurrentUser(r) ?? FindUser("device_web_udid", r.Str("device_web_udid"));
			if (user == null)
			{
				return NotLoggedIn();
			}

			switch (r.Str("action"))
			{
				case "subscribe":
					return Unpaid("Belverex subscription");
				case "unsubscribe":
					user["belverex_subscription"] = new JObject();
					Touch(user);
					return Ok(user.DeepClone());
				default:
					return Fail(400, "Unknown action: " + r.Str("action"));
			}
		}

		Reply Graph(ServerRequest r, string path)
		{
			// Drop a version segment such as /v3.0.
			string[] segments = path.Trim('/').Split('/');
			if (segments.Length > 0 && segments[0].Length > 1 && segments[0][0] == 'v' && char.IsDigit(segments[0][1]))
			{
				segments = segments.Skip(1).ToArray();
			}
			string graphPath = string.Join("/", segments);

			if (path.Contains("/picture"))
			{
				return Reply.Png();
			}

			JObject facebook = data["facebook"] as JObject ?? new JObject();
			switch (graphPath)
			{
				case "me":
					return Reply.Json(facebook["me"] ?? new JObject());
				case "me/friends":
				{
					JArray friends = facebook["friends"] as JArray ?? new JArray();
					return Reply.Json(Obj("data", friends, "paging", new JObject(), "summary", Obj("total_count", friends.Count)));
				}
				case "me/invitable_friends":
					return Reply.Json(Obj("data", facebook["invitable_friends"] as JArray ?? new JArray(), "paging", new JObject()));
			}

			JObject error = Obj("error", Obj("message", "Unsupported request: /" + graphPath, "type", "GraphMethodException", "code", 100));
			return Reply.Json(error, 400);
		}

		#endregion
	}
}
