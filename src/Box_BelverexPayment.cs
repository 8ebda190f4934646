/*
 * Runs a phone-number and one-time-code flow in a popup box. Show clears both fields and enables
 * only phone entry. onSubmitPhoneNumber checks the number, switches to code entry, locks the
 * re-enter button for a 60-second countdown and sends the number to PR_OTP.GenerateOTP.
 * onSubmitOTP sends number and code to PR_OTP.VerifyOTP. Each successful callback then starts the
 * next request: a user data refresh, then SubscribeFromWebsite, then a delayed confirmation
 * message. A failed subscription closes this box and opens Box_PhoneNumber with the stored number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using AldaRex;
using System.Xml.Serialization;

public class Box_BelverexPayment : HUDBox {

    #region Static VARS
    private static Box_BelverexPayment s_Instance;
    public static Box_BelverexPayment instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(Box_BelverexPayment)) as Box_BelverexPayment;
                if (s_Instance == null) {
                    Debug.Log("Could not locate an MenuManager object. \n You have to have exactly one MenuManager in the scene.");
                }
            }
            return s_Instance;
        }
    }
    void OnApplicationQuit() {
        s_Instance = null;
    }
    #endregion

    #region Variables
    public InputField inputPhoneNum;
    public InputField inputOTP;
    public UI_Button btnSubmitPhoneNumber;
    public UI_Button btnSubmitOTP;
    public UI_Button bnReEnterPhoneNumber;

    TelecomType telecomType;
    #endregion

    #region Default Functions
    protected override void Started() {
        base.Started();
        btnSubmitPhoneNumber.AddEventListener(gameObject, "onSubmitPhoneNumber", "onSelectionChanged");
        btnSubmitOTP.AddEventListener(gameObject, "onSubmitOTP", "onSelectionChanged");
        bnReEnterPhoneNumber.AddEventListener(gameObject, "onReEnterPhoneNumber", "onSelectionChanged");
    }

    public override void Show() {
        base.Show();

        inputPhoneNum.text = "";
        inputOTP.text = "";

        // Stops a countdown left running from an earlier opening, so it cannot re-enable or
        // relabel the re-enter button during this one.
        StopAllCoroutines();

        ShowValidateUI();
    }
    #endregion

    #region UI Functions
    void ShowValidateUI() {
        inputPhoneNum.interactable = true;
        btnSubmitPhoneNumber.SetInteractable(true);
        bnReEnterPhoneNumber.SetInteractable(false);

        inputOTP.interactable = false;
        btnSubmitOTP.SetInteractable(false);
    }

    /// <summary>
    /// Leaves the re-enter button alone, because its state is driven by HideReEnterBehaviour and
    /// the callbacks.
    /// </summary>
    void HideValidateUI() {
        inputPhoneNum.interactable = false;
        btnSubmitPhoneNumber.SetInteractable(false);       

        inputOTP.interactable = true;
        btnSubmitOTP.SetInteractable(true);
    }
    
    IEnumerator HideReEnterBehaviour() {
        bnReEnterPhoneNumber.SetInteractable(false);

        // Counts from 60 down to 1, showing "60s" to "1s" once per second, so the button stays
        // locked for about a minute before it is enabled and relabelled.
        for (int i = 60; i > 0; i--) {
            bnReEnterPhoneNumber.SetText(i + "s");
            yield return new WaitForSeconds(1);
        }
        bnReEnterPhoneNumber.SetInteractable(true);
        bnReEnterPhoneNumber.SetText("ID_ReEnterPhoneNumber");
    }
    #endregion

    #region Actions
    void onSubmitPhoneNumber() {
        // The length check comes first so that Substring(0, 3) always has three characters. For
        // example, "0971234567" passes, "12345678" fails on length and "0881234567" fails on the
        // prefix.
        if (inputPhoneNum.text.Length < 9) {
            Box_Toast.instance.Show("ID_InvalidPhoneNum");
            return;
        }
        else if (inputPhoneNum.text.Substring(0, 3) != "097") {
            Box_Toast.instance.Show("ID_PhoneNumNeedsToStartWith097");
            return;
        }

        // The inputs switch to code entry before any reply arrives. On a non-200 status,
        // callbackGenerateOTP changes only the re-enter button, so the phone field stays locked
        // until that button is pressed.
        HideValidateUI();
        Box_BusyIndicator.instance.Show();

        StartCoroutine(HideReEnterBehaviour());

        PR_OTP.GenerateOTP(inputPhoneNum.text, callbackGenerateOTP);
    }

    void onSubmitOTP() {
        Box_BusyIndicator.instance.Show();

        // Sends the number still held in inputPhoneNum, which stays locked while the code is
        // typed.
        PR_OTP.VerifyOTP(inputPhoneNum.text, inputOTP.text, callbackVerifyOTP);
    }
    void onReEnterPhoneNumber() {
        inputPhoneNum.text = "";
        inputOTP.text = "";

        ShowValidateUI();
    }
    /// <summary>
    /// On status 200 the code-entry state is kept and a toast confirms sending. On another status
    /// the countdown is cancelled and re-entry is enabled at once. On a transport error only a
    /// toast appears and the countdown keeps running.
    /// </summary>
    int callbackGenerateOTP(WWW www) {
        Box_BusyIndicator.instance.Hide();
        if (string.IsNullOrEmpty(www.error)) {
            int statusCode = -1;
            object jData = PR_Resource.LoadJData(www.text, out statusCode);
            if (statusCode == 200) {
                HideValidateUI();
                Box_Toast.instance.Show("OTP Sent!", false);
            }
            else {
                StopAllCoroutines();
                bnReEnterPhoneNumber.SetText("ID_ReEnterPhoneNumber");
                bnReEnterPhoneNumber.SetInteractable(true);
                PR_Resource.ShowMessage(www.text);
            }
        }
        else {
            Box_Toast.instance.Show(www.error, false);

            if (!PR_Config.bReleaseVersion) {
                System.Console.WriteLine("Error" + www.error);
            }
        }

        return 0;
    }

    int callbackVerifyOTP(WWW www) {
        Box_BusyIndicator.instance.Hide();
        if (string.IsNullOrEmpty(www.error)) {
            int statusCode = -1;
            object jData = PR_Resource.LoadJData(www.text, out statusCode);
            if (statusCode == 200) {
                // Hide only fades the box and later deactivates its children, so this component
                // stays alive to receive the rest of the callback chain.
                Hide();
                PR_User.RefreshUserData(callbackUserInfo);
            }
            else {
                StopAllCoroutines();
                bnReEnterPhoneNumber.SetText("ID_ReEnterPhoneNumber");
                bnReEnterPhoneNumber.SetInteractable(true);

                PR_Resource.ShowMessage(www.text);
            }
        }
        else {
            Box_Toast.instance.Show(www.error, false);

            if (!PR_Config.bReleaseVersion) {
                Debug.Log("Error" + www.error);
            }
        }
        return 0;
    }

    protected int callbackUserInfo(WWW www) {
        if (string.IsNullOrEmpty(www.error)) {
            if (PR_Resource.GetStatusCode(www.text) == 200) {
                PR_BelverexPayment.SubscribeFromWebsite("education_club", GlobalVariables.User.ph_belverex, 1500, "subscribe", callbackSubscription);
            }
            else {
                Box_BusyIndicator.instance.Hide();
                PR_Resource.ShowMessage(www.text);
            }
        }
        else {
            Box_BusyIndicator.instance.Hide();
            Box_Toast.instance.Show(www.error, false);

            if (!PR_Config.bReleaseVersion) {
                System.Console.WriteLine("Error" + www.error);
            }
        }
        return 0;
    }

    public int callbackSubscription(WWW www) {
        if (string.IsNullOrEmpty(www.error)) {
            int statusCode = -1;
            object jData = PR_Resource.LoadData(www.text, out statusCode);
            if (statusCode == 200) {
                // This Invoke still fires after Hide because only child objects are deactivated.
                // ShowMessageBox then hides the busy indicator and shows the processed message.
                Invoke("ShowMessageBox", 3f);
            }
            else {
                Hide();
                Box_BusyIndicator.instance.Hide();
                // A non-200 answer sends the user to Box_PhoneNumber, prefilled with the stored
                // number.
                Box_PhoneNumber.instance.Show(TelecomType.Belverex, GlobalVariables.User.ph_belverex);
            }
        }
        else {
            Box_BusyIndicator.instance.Hide();
            Box_Toast.instance.Show(www.error, false);
        }
        return 0;
    }

    void ShowMessageBox() {
        Box_BusyIndicator.instance.Hide();
        Box_Message.instance.Show(gameObject, "ID_Warning", "ID_SubscriptionProcessed", MessageBoxType.OK, 5);
    }
    #endregion
}
