/*
 * Sets the fill of an Image, taken from the field or from the same object, to show progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ProgressBar : MonoBehaviour {
    public Image imgProgressBar;

	// Use this for initialization
	void Start () {
        if (imgProgressBar == null)
            imgProgressBar = GetComponent<Image>();

        if (imgProgressBar == null)
            Debug.Log("Progress bar needs to add into parent with image component");
	}
	
    public void SetAmount(float percentage)
    {
        if (imgProgressBar == null)
        {
            Debug.Log("Progress bar needs to add into parent with image component");
            return;
        }

        // fillAmount is a 0..1 fraction, so 0.5 fills half and a value such as 50 shows full.
        imgProgressBar.fillAmount = percentage;
    }
}
