/*
 * Test screen for the plugin's text processing. Start initialises DRM with empty key and ID, wires
 * the buttons and fills the input with sample text. Convert replaces the input with the plugin's
 * processed text, Test logs a test call, and Escape returns to Main.
 */
using UnityEngine;
using UnityEngine.UI;
using DingaStore;

public class UnicodeConverter : MonoBehaviour 
{
	public InputField	inputUnicode;
	public UI_Button	btnConvert;
	public UI_Button	btnTest;

	// Use this for initialization
	void Start () 
	{
		DingaStorePlugin.InitialiseDRM("","", false);

		btnConvert.AddEventListener(this.gameObject, "onConvert", UIButtonEventTrigger.onSelectionChanged);
		btnTest.AddEventListener(this.gameObject, "onTest", UIButtonEventTrigger.onSelectionChanged);

		inputUnicode.text = "နီပေါနိုင်ငံမှာ ဧပြီ၂၅ ရက်က လှုပ်ခတ်သွားခဲ့တဲ့ ငလျင်ဒဏ်ကြောင့် ထိခိုက်ပျက်စီးမှုနဲ့ ကြုံတွေ့နေရတဲ့သူ ၈ သန်းထိ ရှိသွားပြီလို့ ကုလသမ္မဂ က ပြောကြားလိုက်ပါတယ်။ နီပေါနိုင်ငံအတွက် ကနဦး အလှူငွေ ဒေါ်လာ ၁ သန်း အပေါ် နောက်ထပ် အကူအညီတွေ လာအုံးမယ်လို့ အမေရိကန် နိုင်ငံခြားရေးဝန်ကြီး ဂျွန်ကယ်ရီက ပြောကြားခဲ့ပါတယ်။ ";
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			Application.LoadLevel ("Main");
		}
	}

	void onConvert()
	{
		Debug.Log("Trying to convert Unicode : " + inputUnicode.text);

		string strConverText = DingaStorePlugin.ProcessText(inputUnicode.text);
		// The field is overwritten, so pressing Convert again processes text that was already
		// converted.
		inputUnicode.text = strConverText;
	}

	void onTest ()
	{
		Debug.Log(DingaStorePlugin.TestCall("Hello Dinga"));
	}
}
