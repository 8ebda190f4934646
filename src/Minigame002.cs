/*
 * Runs a text-answer round. Each round shows the question text and one box per slot, labelled from
 * the question's AnswersList in order. Each box slides in from the right while growing from zero
 * to its spawned scale. Timer calls run only when a Timer instance exists. A click is judged by
 * exact match, the chosen ID is written into the question box, and everything slides out before
 * the next round or the summary.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class Minigame002 : Minigame
{
    protected override void Started()
    {
        // The coroutine waits before it touches any state, so the setup below runs first.
        StartCoroutine(ShowNextQuestions(1f));

        answerBoxes = new ArrayList();

        PrepareQuestions();
    }

    protected override IEnumerator ShowNextQuestions(float delay = 1f)
    {
        yield return new WaitForSeconds(delay);

        // Input reopens before the boxes spawn, so a click can land before the timer starts.
        bAnswerClicked = false;

        Question_Minigame question = GetNextQuestion();

        if (Timer.instance)
            Timer.instance.Reset(10);

        Messenger<int>.Invoke("QuestionAdded", curQuestionIndex + 1);

        objQuestionBox.GetComponent<QuestionBox>().Initialise(question.Question);

        TweenUtility.MoveObjectTo(objQuestionBox, endPosQuestionBox.position, LeanTweenType.easeOutQuart, 0.5f);

        answerBoxes.Clear();

        for (int i = 0; i < endPosAnswerBoxes.Length; i++)
        {
            Vector3 answerBoxScale = Vector3.zero;

            Transform trans = SpawnManager.instance.SpawnAnswerBoxMinigame(MinigameType.Minigame_002, endPosAnswerBoxes[i].transform.position, false);
            answerBoxes.Add(trans);

            // Slot i is labelled with AnswersList[i], so the list needs at least one entry per
            // slot. The order comes from the data and is not shuffled here.
            trans.GetComponent<AnswerBox_Minigame>().Initialise(question.AnswersList[i].ToString());
            // The slot is remembered on the box, and DestroyQuestions clears it again on exit.
            trans.GetComponent<AnswerBox_Minigame>().parentTransform = endPosAnswerBoxes[i];

            // The spawned scale is kept and the box is shrunk to zero, so the scale tween grows it
            // back to its own size.
            answerBoxScale = trans.transform.localScale;
            trans.transform.localScale = new Vector3(0, 0, 0);
            trans.transform.localRotation = Quaternion.identity;

            trans.Translate(new Vector3(11.6f, 0, 0));

            TweenUtility.MoveObjectTo(trans.gameObject, endPosAnswerBoxes[i].transform.position, LeanTweenType.easeOutQuart, 0.5f);
            TweenUtility.ScaleObjectTo(trans.gameObject, answerBoxScale, LeanTweenType.easeOutQuart, 0.5f);

            yield return new WaitForSeconds(0.1f);
        }

        if (Timer.instance)
            Timer.instance.StartTimer();
    }

    protected override IEnumerator DestroyQuestions(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        bRoundEnded = true;

        // The question box leaves to the left while the boxes, in reverse spawn order and 0.1 s
        // apart, leave to the right.
        TweenUtility.MoveObjectTo(objQuestionBox, endPosQuestionBox.position + new Vector3(-11.6f, 0, 0), LeanTweenType.easeInQuart, 0.5f);

        for (int i = answerBoxes.Count - 1; i >= 0; i--)
        {
            Transform trans = (Transform)answerBoxes[i];
            trans.GetComponent<AnswerBox_Minigame>().DeSpawn(1f);
            trans.GetComponent<AnswerBox_Minigame>().parentTransform = null;
            TweenUtility.MoveObjectTo(trans.gameObject, trans.transform.position + new Vector3(11.6f, 0, 0), LeanTweenType.easeInQuart, 0.5f);
            yield return new WaitForSeconds(0.1f);
        }
    }

    protected override void onAnswerClicked(Answer val)
    {
        if (bAnswerClicked == true)
            return;

        Vector3 pos = val.sender.transform.position;
        pos.z -= 5;

        if (curQuestion.Answer == val.strID)
        {
            SpawnManager.instance.SpawnParticle(ParticleType.Particle_Stars_Green, pos, 3f);
            StartCoroutine(DestroyAnswerBoxes(0f));

            Messenger<bool>.Invoke("BoxChosen", true);
            SoundManager.instance.PlayRandomRightSFX();

            if (!AldaRex.PR_Config.bReleaseVersion)
                Debug.Log("Correct");
        }
        else
        {
            SpawnManager.instance.SpawnParticle(ParticleType.Particle_Stars_Red, pos, 3f);
            StartCoroutine(DestroyAnswerBoxes(0f));

            Messenger<bool>.Invoke("BoxChosen", false);
            SoundManager.instance.PlayRandomWrongSFX();
            Debug.Log("Wrong answer");
        }

        // The chosen ID is shown on the question box whether the pick was right or wrong, before
        // the box slides away 0.5 s later.
        objQuestionBox.GetComponent<QuestionBox>().SetAnswerText(val.strID);
        StartCoroutine(DestroyQuestions(0.5f));

        // After the last question, the game pauses and GameEnded is broadcast. The summary opens
        // 1.5 s later through a name-based Invoke.
        if (curQuestionIndex + 1 >= maxQuestions)
        {
            SoundManager.instance.PlayRandomWinSFX();

            GlobalVariables.bGamePaused = true;

            Messenger<bool>.Invoke("GameEnded", true);
            Invoke("ShowSummaryMenu", 1.5f);
        }
        else
            StartCoroutine(ShowNextQuestions(1.5f));
    }
}
