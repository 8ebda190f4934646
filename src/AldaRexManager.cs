/*
 * Singleton component whose handlers take a string message, log it in non-release builds and
 * forward it to PR_Events as SMS-received, SMS-sent or Android-permission events. At start it logs
 * the URL reported by PR_NativeWrapper.GetLaunchedURL. The static instance is found lazily on
 * first access and dropped on quit.
 */
using UnityEngine;
using AldaRex;

public class AldaRexManager : MonoBehaviour
{
	private static AldaRexManager s_Instance;
	public static AldaRexManager instance
	{
		get{
			// The first access searches the scene. If no component exists it logs and returns
			// null, and the search runs again on every later access.
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(AldaRexManager)) as AldaRexManager;
				
				if (s_Instance == null)
					Debug.Log ("Could not locate an AldaRexManager object. \n You have to have exactly one AldaRexManager in the scene.");
			}
			
			return s_Instance;
		}
	}

    void OnApplicationQuit()
    {
        // Dropping the reference makes any later access do a fresh scene search instead of
        // returning the old component.
        s_Instance = null;
    }

    void Start()
    {
    	string strLaunchedMessage = PR_NativeWrapper.GetLaunchedURL();
    	Debug.Log("Launched message : " + strLaunchedMessage);
    }
	
	protected void SMSReceived(string message)
	{
		if (!PR_Config.bReleaseVersion)
		{
			Debug.Log("SMS received : " + message);
		}
		PR_Events.FireSMSReceivedEvent(message);	
	}
	
	private void CheckVerification(string message)
	{
		// Expected format is comma-separated: code, text, application ID. With fewer than two
		// fields the message is ignored silently. With exactly two fields, or a third field not
		// equal to gcmProjectID, it is logged and dropped.
		string[] msgs = message.Split(new char[]{','});
		if (msgs.Length > 1)
		{
			string verificationCode = msgs[0];
			string strMsg = msgs[1];
			if (msgs.Length >= 3)
			{
				if (msgs[2] != PR_NativeWrapper.gcmProjectID)
				{
					Debug.Log("SMS Billing : Wrong Application ID");
					return;
				}
			}
			else
			{
				Debug.Log("SMS Billing : Wrong Application ID");
				return;
			}

			// && binds tighter than ||, so text containing "verification" passes on its own.
			// Otherwise the text needs one of the three spellings plus "verify". The event
			// receives the whole raw message.
			if ((strMsg.Contains("NorlaTor") || strMsg.Contains("Norlator") || strMsg.Contains("norlator")) && strMsg.Contains("verify")  ||  strMsg.Contains("verification"))
			{
				GetVerificationCode(message);
				PR_Events.FireVerificationCodeReceivedEvent(message);
			}
		}		
	}
   
	private string GetVerificationCode(string strMessage)
	{
		// Collects every run of digits and returns the first one that is exactly five long. For
		// example, "12,code 1234567 or 54321" yields "54321"; if there is none, it returns "".
		System.Text.RegularExpressions.Match[] arrMatch = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Cast<System.Text.RegularExpressions.Match>(System.Text.RegularExpressions.Regex.Matches(strMessage, @"\d+")));
		foreach (System.Text.RegularExpressions.Match match in arrMatch)
		{
			if (match.Value.Length == 5)
			{
				return match.Value;
			}
		}

		return "";
	}
	
	protected void SMSSent(string message)
	{
		if (!PR_Config.bReleaseVersion)
		{
			Debug.Log("SMS Sent : " + message);
		}
		PR_Events.FireSMSSentEvent(message);	
	}
	
	public void AndroidPermissionCallback(string message)
	{
		PR_Events.FireAndroidPermissionCallback(message);
	}
}
