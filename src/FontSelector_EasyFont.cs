/*
 * Shows text on one of two EasyFontTextMesh children, one used for Myanmar and one for every other
 * language, keeping exactly one of them active. Awaked finds the two meshes by child name. SetText
 * activates the right mesh, resolves the text through Localisation unless told to use it
 * literally, converts Myanmar text to Zawgyi, and writes the result to the active mesh.
 */
using UnityEngine;
using AldaRex;

public class FontSelector_EasyFont : FontSelector {

	public EasyFontTextMesh txtUnicode;
	public EasyFontTextMesh txtMM;

	/// <summary>
	/// The getter prefers the Unicode mesh when its object is active, falls back to the MM mesh,
	/// and returns "" when neither is assigned.
	/// </summary>
	public override string Text {	
		get {
			if(txtUnicode && txtUnicode.gameObject.activeSelf) return txtUnicode.Text;
			if(txtMM) return txtMM.Text;
			return "";
		}		
		set {
			SetText(value,false);
		}
	}
	
	/// <summary>
	/// The "Unicode" test runs first, so a child whose name contains both words is taken as
	/// txtUnicode. If several children match, the last one found wins.
	/// </summary>
	protected override void Awaked () {
		foreach(Transform child in transform) {
			if(child.name.Contains("Unicode")) {
				txtUnicode = child.GetComponent<EasyFontTextMesh>();
			} else if(child.name.Contains("MM")) {
				txtMM = child.GetComponent<EasyFontTextMesh>();
			}
		}
	}
	
	/// <summary>
	/// Both meshes must be assigned before this is called. The bFirstTime argument is not used
	/// here.
	/// </summary>
	public override void ActivateFont (ELanguage language, bool bFirstTime = false) {
		if(language == ELanguage.Myanmar) {
			txtMM.gameObject.SetActive(true);	txtUnicode.gameObject.SetActive(false);
		} else {
			txtMM.gameObject.SetActive(false);	txtUnicode.gameObject.SetActive(true);			
		}
	}
	
	/// <summary>
	/// Returns without changing anything when the inherited txtFont is null. When bLocalise is
	/// false, strID is shown literally instead of being looked up.
	/// </summary>
	public void SetText(ELanguage language, string strID, bool bLocalise = true) {
		
		if(txtFont == null) {
			return;		
		}
		
		ActivateFont(language);
		
		this.strID = strID;
		this.bLocalise = bLocalise;
		
		string str = Localisation.instance.GetText(strID);
		
		if(!bLocalise) { str = strID; }
		
		if(language == ELanguage.Myanmar) {
			str = GlobalVariables.ConvertToZawgyi (str);
		}
		
		if(txtMM && language == ELanguage.Myanmar) { txtMM.Text = str; }
		else if(txtUnicode) { txtUnicode.Text = str; }
		
	}
	
	/// <summary>
	/// The font is first chosen from manualLanguage or curLanguage. When bDetectFont is set and the
	/// text is not localised, the detected encoding then overrides that choice. Unicode Myanmar is
	/// converted to Zawgyi, Zawgyi is kept as it is, and anything else switches to English.
	/// </summary>
	public override void SetText(string strID, bool bLocalise = true, ELanguage manualLanguage = ELanguage.None, bool bForceNumber = true) {
		
		if(manualLanguage!=ELanguage.None) {
			ActivateFont(manualLanguage);
		} else {
			ActivateFont(curLanguage);
		}
		
		if(bDetectFont && !bLocalise) {
			switch(PR_CodeConverter.DetectEncoding(strID)) {
				case PR_CodeConverter.MyanmarFontType.Unicode : ActivateFont(ELanguage.Myanmar); strID = PR_CodeConverter.ConvertUnicodeToZawgyi(strID); break;			
				case PR_CodeConverter.MyanmarFontType.Zawgyi : ActivateFont(ELanguage.Myanmar); break;
				default : ActivateFont(ELanguage.English); break;
			}
		}
		
		this.strID = strID;
		this.bLocalise = bLocalise;
		
		string str = Localisation.instance.GetText(strID);
		
		if(!bLocalise) { str = strID; }
		
		// Zawgyi conversion applies only when the current language is Myanmar and no manual
		// language was given.
		if(curLanguage == ELanguage.Myanmar && manualLanguage == ELanguage.None) {
			str = GlobalVariables.ConvertToZawgyi (str);
		}
		
		// Writes to whichever mesh ActivateFont left active and enabled, checking the MM mesh
		// first.
		if(txtMM.isActiveAndEnabled) { txtMM.Text = str; }
		else if(txtUnicode.isActiveAndEnabled) { txtUnicode.Text = str; }
		
	}
	
}
