/*
 * Builds the reading selection list: one button per level up to PlayerProfile.maxLevelReadings,
 * each set up through ContentButton.Initialise with GameType.Reading and its zero-based index.
 * Back returns to the main menu.
 */
using UnityEngine;

public class ReadingsSelectionMenu : Menu {

    public Transform spawnPoint;
    public GameObject objReading;
    public RectTransform scrollbarContent;
    public FontSelector txtTitle;

    protected override void Started()
    {
        base.Started();

        txtTitle.SetText("ID_Readings");

        int count = PlayerProfile.maxLevelReadings;

        // A count of zero leaves the list empty.
        for (int i = 0; i < count; i++)
        {
            GameObject obj  = Instantiate(objReading, spawnPoint.position, Quaternion.identity);
            obj.GetComponent<ContentButton>().Initialise(GameType.Reading, i);
            // SetParent keeps the world transform by default, so the local scale is reset to 1
            // afterwards.
            obj.transform.SetParent(spawnPoint);
            obj.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public override void SetupMenu()
    {
        base.SetupMenu();

        // Records ReadingsSelectionMenu as the last menu. SummaryMenu.onExit logs this value.
        GlobalVariables.lastMenu = MenuType.ReadingsSelectionMenu;
    }

    protected override void onBack()
    {
        // When the content's world y is above 80, its local y is reset to 0 before the menu is
        // destroyed.
        if (scrollbarContent.transform.position.y > 80)
        {
            scrollbarContent.transform.localPosition = new Vector3(scrollbarContent.transform.localPosition.x, 0, 0);
        }

        DestroyMenu();
        MainMenuManager.instance.CreateBox(MenuType.MainMenu);
    }

    void onRestart()
    {

    }

    void onNext()
    {

    }

    void onExit()
    {

    }
}
