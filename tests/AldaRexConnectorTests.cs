using System.IO;
using System.Net;
using System.Net.Sockets;
using AldaRex;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class AldaRexConnectorTests
{
	[Fact]
	public void FacebookSignInReplyIsParsedAndTheSubscriptionStaysUnpaid()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();

		GameServer server = new GameServer();
		server.Log = TextWriter.Null;
		server.Start("http://127.0.0.1:" + port);
		try
		{
			EngineLoop.Reset();
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "aldarex-test-" + port);
			PR_Config.instance.Host = server.Address;
			WebHosts.Server = server.Address;

			int signInCode = -1;
			new PR_User().AuthenticateWithFacebook("kid@example.com", 7, "1001", "{\"id\":\"1001\",\"name\":\"Test Kid\"}",
				www => { PR_Resource.LoadJData(www.text, out signInCode); return 0; });
			for (int i = 0; i < 5 && signInCode == -1; i++) EngineLoop.Step();

			Assert.Equal(200, signInCode);
			Assert.True(PR_User.LoggedIn);
			Assert.Equal("Test Kid", PR_User.User.name);
			Assert.True(PR_User.User.HasEducationClubExpired());

			int extendCode = -1;
			PR_User.ExtendSubscriptionDays("education_club", 30, "hiypay", "mpt", www => { extendCode = PR_Resource.GetStatusCode(www.text); return 0; });
			for (int i = 0; i < 5 && extendCode == -1; i++) EngineLoop.Step();

			Assert.Equal(402, extendCode);
			Assert.True(PR_User.User.HasEducationClubExpired());
		}
		finally
		{
			server.Stop();
		}
	}
}
