using UnityEngine;
using UnityEngine.UI;

// Customized Text Script
public class FontSelector : MonoBehaviour
{
    //Initialize Variables Here
    #region Variables

    public bool bChangeAtStart = false;

    // font
    public Text txtFont;

    public string		strID = "";

    public bool			bChangeFont = true;

    // detect font
    public bool			bDetectFont;

    //Scene Mode
    protected ELanguage curLanguage; //Contains present language
    protected bool bLocalise;
    protected bool bManualLanguage; //Contains manual language if text is set to manual language
    protected ELanguage previousLanguage = ELanguage.None;
    protected bool bNeedToChangeFont = true;

    protected Color topColor, bottomColor, shadowColor, outlineColor;

    protected float originalFontSize;
    #endregion

    #region Member Functions

    protected virtual void Awaked() {}

    protected virtual void Started() {}

    //Awake function defined over frame based class to Sitch Base On Scene's
    private void Awake()
    {
        if (txtFont == null)
            txtFont = GetComponent<Text>();        
        
        if (txtFont != null)
            originalFontSize = txtFont.fontSize;

        //Initially Configure text scene mode to present scene mode
        bLocalise = true;
        //Initialize Current Language
        curLanguage = Localisation.instance.Language;
        if (!bChangeFont)
            return;


        // Switch Font Base On Single and Double Font
        ActivateFont(curLanguage, true);

        // Set Localised Text Base On Scene
        if (strID != "" && bChangeAtStart)
        {
            SetText(strID, true, ELanguage.None, false);
        }

		Awaked();

		Messenger<bool>.AddListener("OnLanguageChanged", OnLanguageChanged);

    }

    private void Start()
    {
        Started();
    }

    private void OnDestroy()
    {
        Messenger<bool>.RemoveListener("OnLanguageChanged", OnLanguageChanged);
    }


    public virtual string Text
    {
        get
        {
			return txtFont? txtFont.text: "";
        }
        set { SetTextInternal(value, false); }
    }

    //Intance function just to Set Text
    public virtual void SetText(string strID, bool bLocalise, bool bForceNumber)
    {
        SetTextInternal(strID, bLocalise, ELanguage.None, bForceNumber);
    }

    //Intance function to Set Text
    public virtual void SetText(string strID, bool bLocalise = true, ELanguage manualLanguage = ELanguage.None, bool bForceNumber = false)
    {
        SetTextInternal(strID, bLocalise, manualLanguage, bForceNumber);
    }

    //Intance function to Set Text
    public virtual void SetText(ELanguage language, string strID, bool bLocalise = true, bool bForceNumber = false)
    {
        SetTextInternal(language, strID, bLocalise, bForceNumber);
    }

    //Set text to the reference game object and get the corresponding localised text
    public void SetTextInternal(string strID, bool bLocalise = true, ELanguage manualLanguage = ELanguage.None, bool bForceNumber = false)
    {
        if (txtFont == null)
            txtFont = GetComponent<Text>();

		if (txtFont == null)
			return;
        //Changing Text To Manual Mode
        if (manualLanguage != ELanguage.None)
            ActivateFont(manualLanguage, false);
        else //Change Text Based On Present Language
            ActivateFont(curLanguage, false);

        this.strID = strID;
        this.bLocalise = bLocalise;

        string textToSet = Localisation.instance.GetText(strID);

        if (!bLocalise)
            textToSet = strID;
        if (curLanguage == ELanguage.Myanmar)
        {
            //To Convert Burmese Letter To Myanmar Numbers
            if (bForceNumber)
                textToSet = GlobalVariables.ConvertToZawgyi(textToSet);
            if (bChangeFont && GlobalVariables.bUseWinMyanmarFont)
            {
                if (textToSet.ToLower() == "error")
                {
                    textToSet = "r&Sdyg";
                }
                else
                    textToSet = PR_CodeConverter.ConvertZawgyiToWinMyanmar(textToSet);
            }
        }

        //Set Final String to the refernce string
		if (txtFont)
			txtFont.text = textToSet;
    }

    public void SetTextInternal(ELanguage language, string strID, bool bLocalise = true, bool bForceNumber = false)
    {
        if (txtFont == null)
            return;

        //Changing Text To Manual Mode
        ActivateFont(language, false);

        this.strID = strID;
        this.bLocalise = bLocalise;

        string textToSet = Localisation.instance.GetText(strID);

        if (!bLocalise)
            textToSet = strID;
        if (curLanguage == ELanguage.Myanmar)
        {
            //To Convert Burmese Letter To Myanmar Numbers
            if (bForceNumber)
                textToSet = GlobalVariables.ConvertToZawgyi(textToSet);
        
            if (GlobalVariables.bUseWinMyanmarFont)
            {
                if (textToSet.ToLower() == "error")
                {
                    textToSet = "r&Sdyg";
                }
                else
                    textToSet = PR_CodeConverter.ConvertZawgyiToWinMyanmar(textToSet);
            }
        }

        txtFont.text = textToSet;
    }


    public void SetSpacing(int spacingX, int spacingY)
    {
    }

    public virtual void ActivateFont(ELanguage language, bool bFirstTime = false)
    {
        if (txtFont == null || !bChangeFont)
            return;

        if (!bFirstTime)
            previousLanguage = language;

        bNeedToChangeFont = true;
        
        if (bNeedToChangeFont)
        {
            if (language == ELanguage.Myanmar)
            {
				if (txtFont)
				{
                	txtFont.font = UI_FontManager.instance.unityFontMyanmar;
                	txtFont.FontTextureChanged();
				}
            }
            else
            {
				if (txtFont)
				{
                	txtFont.font = UI_FontManager.instance.unityFontUnicode;
                	txtFont.FontTextureChanged();
				}
            }

            bNeedToChangeFont = false;
        }
    }

    public void SetColor(Color color)
    {
        if (txtFont != null)
            txtFont.color = color;
    }

    public void SetColor(Color colorTop, Color colorBottom)
    {
        if (txtFont != null)
            txtFont.color = colorTop;
    }

    public void SetShadowColor(Color color)
    {
        if (txtFont != null)
            shadowColor = color;
    }

    public void SetOutlineColor(Color color)
    {
        if (txtFont != null)
            outlineColor = color;
    }


    private void onValueUpdate(float val)
    {
        Color clr = topColor;
        clr.a = val;

        Color clrBot = new Color(1,1,1,1);
    }

    private void OnEnable()
    {
        if (txtFont == null)
            txtFont = GetComponent<Text>();

        ActivateFont(curLanguage, false);
    }

    private void OnLanguageChangedDelay()
    {
        OnLanguageChanged(true);
    }

    private void OnDisable()
    {

    }

    private void OnLanguageChanged(bool val)
    {
        bNeedToChangeFont = true;

        //If text is changed to manual mode, no need to change the text
        if (bManualLanguage || Localisation.instance == null)
            return;


        curLanguage = Localisation.instance.Language;

        ActivateFont(curLanguage, false);
    
        SetText(strID, bLocalise, ELanguage.None, false);
    }

    #endregion
}
