/*
 * Shows the current question and tracks the player's results. Initialise overloads set either the
 * question text or the icon sprite, and SetAnswerText fills a blank in the text. Each "BoxChosen"
 * message adds to numCorrect or numWrong. Once three wrong answers have been counted, the box
 * plays the losing sound, broadcasts "GameEnded" and opens the summary menu after 0.5 s.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine;

public class QuestionBox : MonoBehaviour
{
    public int numCorrect;
    public int numWrong;

    public SpriteRenderer iconImage;
    public TextMeshPro txtQuestion;
    public TextMeshPro txtCorrect;
    public TextMeshPro txtWrong;

    public void Initialise(string question)
    {
        // A box with no text component assigned still runs ApplyTexts.
        if (txtQuestion)
            txtQuestion.text = question;
        ApplyTexts();
    }

    public void Initialise(MinigameObjectType imageType)
    {
    }

    public void Initialise(Sprite image)
    {
        iconImage.sprite = image;
    }

    public void SetAnswerText(string answer)
    {
        string strQuestion = txtQuestion.text;

        strQuestion = strQuestion.Replace("_____", answer);
        strQuestion = strQuestion.Replace("____", answer);
        strQuestion = strQuestion.Replace("___", answer);

        Initialise(strQuestion);
    }

    void OnEnable()
    {
        Messenger<bool>.AddListener("BoxChosen", OnBoxChosen);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener("BoxChosen", OnBoxChosen);
    }

    void OnBoxChosen(bool val)
    {
        if (val)
            numCorrect++;
        else
            numWrong++;

        // The check is >= rather than ==, so every wrong answer from the third on repeats the loss
        // sequence.
        if (numWrong >= 3)
        {
             SoundManager.instance.PlaySFX(SFXType.SFX_LostA,new Vector3(0,0,0),1);
            Messenger<bool>.Invoke("GameEnded", true);
            // Invoke calls ShowSummaryMenu by name half a second later.
            Invoke("ShowSummaryMenu", 0.5f);
        }
        ApplyTexts();
    }

    protected virtual void ShowSummaryMenu()
    {
        IngameMenuManager.instance.CreateBox(IngameMenuType.SummaryMenu);
    }

    void ApplyTexts()
    {
    }
}
