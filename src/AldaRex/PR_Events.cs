using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace AldaRex
{
  public class PR_Events
  {
    //Event action trigger when play info is refresh
    public static System.Action<bool> onPlayerRefresh;
    //Event action trigger when user info is refresh
    public static System.Action<bool> onUserRefresh;
    //Event action trigger when player info refresh is failed
    public static System.Action<bool> onPlayerRefreshFailed;
    //Event action to update credit UI
    public static System.Action<bool> onDashboardRefresh;
    //Event action trigger when creadits is purchased
    public static System.Action<string> onCreditsPurchase;
    //Event action trigger when User is registered and authorized
    public static System.Action<bool> onUserRegistered;
    //Event action trigger when User is registered and authorized
    public static System.Action<bool> onUserAuthorised;
    //Event action trigger when Configuration loaded
    public static System.Action<bool> onConfigurationsLoaded;
    //Event action trigger when User published/Shared something on FB
    public static System.Action<bool> onUserPublishedPermission;
    //Event action trigger when SMS is received
    public static System.Action<string> onSMSReceived;
    //Event action trigger when Verification phone is verified succesfully
    public static System.Action<string> onPhoneVerified;
    //Event action trigger when Verification code received
    public static System.Action<string> onVerificationCodeReceived;
    //Event action trigger when SMS is sent
    public static System.Action<string> onSMSSent;
    //Event action trigger when URL Scheme is resumed
    public static System.Action<Hashtable> ResumedURLSchemeEvent;
    //Event action trigger when Wheel stops
    public static System.Action<int> onRotateWheelCompletedEvent;
    //Event action trigger when login is canceled
    public static System.Action<bool> onCancelledLogin;
    //Event action trigger when app needs Upgrade for send/Receive gift,session expired, user is disable, server side change, or invalid access error 
    public static System.Action<bool> onAppUpgraded;
    //Event action trigger when Player creates auction
    public static System.Action<bool> auctionCreated;
    //Event action trigger when Player sends bid
    public static System.Action<bool> auctionBid;
    //Event action trigger when Player accepts invite
    public static System.Action<bool> inviteAccepted;
    //Event action trigger when chat is diconnected
    public static System.Action<bool> chatChannelDisconnected;
    //Event action trigger when in game urls are updated
    public static System.Action<ServerType> onServerChanged;
    //Event action trigger when clan logo is updated
    public static System.Action<Sprite> onClanLogoChanged;
    //When notifications updates/ gets updated/ included
    public static System.Action<int> onNotificationsUpdated;
    //Event action trigger when Apps's Permission request actions finish

    public static event System.Action<List<AndroidPermissionRequestResult>> OnAndroidPermissionCallback;



    //Player Events

    public static void FirePlayerRefreshEvent(bool val)
    {
      if (onPlayerRefresh != null)
        onPlayerRefresh(val);
    }

    public static void FireUserRefreshEvent(bool val)
    {
      if (onUserRefresh != null)
        onUserRefresh(val);
    }

    public static void FirePlayerRefreshFailedEvent(bool val)
    {
      if (onPlayerRefreshFailed != null)
        onPlayerRefreshFailed(val);
    }

    public static void FireDashboardRefreshEvent(bool val)
    {
      if (onDashboardRefresh != null)
        onDashboardRefresh(val);
    }

    public static void CreditsPurchaseEvent(string val)
    {
      if (onCreditsPurchase != null)
        onCreditsPurchase(val);
    }

    public static void FireUserRegisteredEvent(bool val)
    {
      if (onUserRegistered != null)
        onUserRegistered(val);
    }

    public static void FireUserAuthorisedEvent(bool val)
    {
      if (onUserAuthorised != null)
        onUserAuthorised(val);
    }

    public static void FireConfigurationsLoaded(bool val)
    {
      if (onConfigurationsLoaded != null)
        onConfigurationsLoaded(val);
    }

    public static void FireUserPublishedPermissionEvent(bool val)
    {
      if (onUserPublishedPermission != null)
        onUserPublishedPermission(val);
    }

    public static void FireOnCancelledLogin(bool val)
    {
      if (onCancelledLogin != null)
        onCancelledLogin(val);
    }

    public static void FireOnAppUpgraded(bool val)
    {
      if (onAppUpgraded != null)
        onAppUpgraded(val);
    }

    public static void FireAuctionCreatedEvent(bool val)
    {
      if (auctionCreated != null)
        auctionCreated(val);
    }

    public static void FireAuctionBidEvent(bool val)
    {
      if (auctionBid != null)
        auctionBid(val);
    }

    public static void FireInviteAccepted(bool val)
    {
      if (inviteAccepted != null)
        inviteAccepted(val);
    }

    public static void FireChatChannelDisconnected(bool val)
    {
      if (chatChannelDisconnected != null)
        chatChannelDisconnected(val);
    }

    public static void FireOnServerChanged(ServerType val)
    {
      if (onServerChanged != null)
        onServerChanged(val);
    }

    public static void FireClanLogoChanged(Sprite val)
    {
      if (onClanLogoChanged != null)
        onClanLogoChanged(val);
    }

    public static void FireNotificationsUpdated(int val)
    {
      if (onNotificationsUpdated != null)
        onNotificationsUpdated(val);
    }

    public static void FireSMSReceivedEvent(string val)
    {
      if (onSMSReceived != null)
        onSMSReceived(val);
    }

    public static void FirePhoneVerifiedEvent(string val)
    {
      if (onPhoneVerified != null)
        onPhoneVerified(val);
    }

    public static void FireVerificationCodeReceivedEvent(string val)
    {
      if (onVerificationCodeReceived != null)
        onVerificationCodeReceived(val);
    }

    public static void FireSMSSentEvent(string val)
    {
      if (onSMSSent != null)
        onSMSSent(val);
    }

    public static void FireResumedURLSchemeEvent(Hashtable val)
    {
      if (ResumedURLSchemeEvent != null)
        ResumedURLSchemeEvent(val);
    }

    public static void FireRotateWheelCompletedEvent(int val)
    {
      if (onRotateWheelCompletedEvent != null)
        onRotateWheelCompletedEvent(val);
    }

    public static void FireAndroidPermissionCallback(string message)
    {
      Debug.Log("AndroidPermissions - Response received from requesting native permissions: " + message);
      if (OnAndroidPermissionCallback != null)
      {
        List<AndroidPermissionRequestResult> results = new List<AndroidPermissionRequestResult>();
        string[] messages = message.Split('|');
        for (int i = 0; i < messages.Length; i++)
        {
          AndroidPermissionRequestResult result = JsonUtility.FromJson<AndroidPermissionRequestResult>(messages[i]);
          if (result.Status == AndroidPermissions.NativeAndroidPermissionStatus.PERMISSION_DENIED && PR_NativeWrapper.ShouldShowRequestPermissionRationale(result.Permission) == false)
          {
            result.NeverAskAgain = true;
          }
          results.Add(result);
        }
        OnAndroidPermissionCallback(results);
      }

    }
  }
}
