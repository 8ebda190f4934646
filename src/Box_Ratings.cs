/*
 * A prompt asking the user to rate the app. It appears at most once every six Show requests, and
 * stops appearing once the user rates or declines.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using AldaRex;

public class Box_Ratings : HUDBox
{
	private static Box_Ratings s_Instance = null;
	public static Box_Ratings instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(Box_Ratings)) as Box_Ratings;
				if (s_Instance == null)
				{
					Debug.Log("Could not locate an Box_Ratings object. \n You have to have exactly one Box_Ratings in the scene.");
				}
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	public FontSelector txtTitle;
	public UI_Button btnRate;
	public UI_Button btnNever;

	public GameObject objCoin;
	public GameObject objLike;

	protected override void Started ()
	{
		base.Started ();

		// Fills the localized message's {0} placeholder with 500.
		txtTitle.SetText (string.Format(Localisation.instance.GetText("ID_RatingMessage"), 500), false);

		btnRate.AddEventListener (this.gameObject, "onRate");
		btnNever.AddEventListener (this.gameObject, "onNever");
	}

	public override void Show ()
	{
		objCoin.gameObject.SetActive(true);
		objLike.gameObject.SetActive(false);

		PR_Profile.RatingsShowCount++;

		// Each request increments the stored counter, and the panel opens only when the counter
		// exceeds 5, after which it resets to 0. Requests 1 to 5 are swallowed and the 6th shows,
		// unless AlreadyRated is set.
		if (PR_Profile.RatingsShowCount > 5 && !PR_Profile.AlreadyRated)
		{
			PR_Profile.RatingsShowCount = 0;
			base.Show ();
		}
	}

	protected void onRate()
	{
		base.onEnter ();

		// Set before opening the store link, so the prompt never returns even if the user leaves
		// the store without rating.
		PR_Profile.AlreadyRated = true;

		Hide ();

		Application.OpenURL (Config_Links.GetStoreLink());
	}

	void onNever()
	{
		Hide ();

		PR_Profile.AlreadyRated = true;
	}

}
