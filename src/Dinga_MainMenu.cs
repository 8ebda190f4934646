/*
 * Main menu whose Start wires two buttons to handlers that load either the store demo scene or the
 * Unicode converter scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DingaStore;

/// <summary>
/// Main menu for Dinga Store Demo
/// </summary>

public class Dinga_MainMenu : MonoBehaviour 
{
    public UI_Button btnDingaStoreMain;
    public UI_Button btnUnicodeConverter;

    // Use this for initialization
	void Start () 
    {
        // The handler is passed by name as a string, so it must match the method name below.
        btnDingaStoreMain.AddEventListener(this.gameObject, "onDingaStoreMain", UIButtonEventTrigger.onSelectionChanged);
        btnUnicodeConverter.AddEventListener(this.gameObject, "onUnicodeConverter", UIButtonEventTrigger.onSelectionChanged);
	}

    void onDingaStoreMain()
    {
        Application.LoadLevel("DingaStore_Demo");
    }

    void onUnicodeConverter()
    {
        Application.LoadLevel("UnicodeConverter");
    }
}
