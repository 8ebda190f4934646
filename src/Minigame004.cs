/*
 * Runs a picture-question round. Only questions with an object or sprite type are loaded, and the
 * question box shows the allSprites entry indexed by the question's objectType. Answers are built
 * from AnswersList, with only the first entry paired with the expected answer, and then shuffled
 * over the slots. Matching is a case-insensitive substring test, and boxes enter from below and
 * leave downward while the question box drops in and rises out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class Minigame004 : Minigame
{
    protected override void Started()
    {
        objQuestionBox.transform.Translate(new Vector3(0, 10, 0));

        StartCoroutine(ShowNextQuestions(0.5f));

        answerBoxes = new ArrayList();

        // Passing true drops questions whose object and sprite types are both None.
        PrepareQuestions(true);
    }

    protected override IEnumerator ShowNextQuestions(float delay = 1f)
    {
        yield return new WaitForSeconds(delay);
        bAnswerClicked = false;

        Question_Minigame question = GetNextQuestion();

        Timer.instance.Reset(10);
        Messenger<int>.Invoke("QuestionAdded", curQuestionIndex + 1);

        print(question.objectType);

        // The numeric value of objectType indexes allSprites directly, so the sprite order must
        // follow that enum.
        objQuestionBox.GetComponent<QuestionBox>().Initialise(allSprites[(int)question.objectType]);

        TweenUtility.MoveObjectTo(objQuestionBox, endPosQuestionBox.position, LeanTweenType.easeOutQuart, 0.5f);

        answerBoxes.Clear();

        List<Answer> answerList = new List<Answer>();

        // Only the first AnswersList entry is paired with question.Answer, and the rest are paired
        // with "None". The shuffle below then puts the paired entry in a random slot.
        for (int j = 0; j < endPosAnswerBoxes.Length; j++)
        {
            Answer answer = null;

            if (j == 0)
                answer = new Answer(question.AnswersList[j].ToString(), question.Answer);
            else
                answer = new Answer(question.AnswersList[j].ToString(), "None");

            answerList.Add(answer);
        }

        answerList = Utility.ShuffleList<Answer>(answerList);

        for (int i = 0; i < endPosAnswerBoxes.Length; i++)
        {
            Vector3 answerBoxScale = Vector3.zero;

            Transform trans = null;

            // Even slots pass true as the last spawn argument and odd slots pass false.
            if (i % 2 == 0)
                trans = SpawnManager.instance.SpawnAnswerBoxMinigame(MinigameType.Minigame_004, endPosAnswerBoxes[i].transform.position, true);
            else
                trans = SpawnManager.instance.SpawnAnswerBoxMinigame(MinigameType.Minigame_004, endPosAnswerBoxes[i].transform.position, false);
            answerBoxes.Add(trans);

            answerBoxScale = trans.transform.localScale;
            // The box is initialised with the entry's strID, but its own strID is then replaced by
            // the paired value. Only one box ends up holding question.Answer, and every other box
            // holds "None".
            trans.GetComponent<AnswerBox_Minigame>().Initialise(answerList[i].strID);
            trans.GetComponent<AnswerBox_Minigame>().strID = answerList[i].strAnswer;
            // The box starts at zero scale and 10 units below its slot, so the tweens below grow
            // it and raise it into place.
            trans.transform.localScale = new Vector3(0, 0, 0);
            trans.transform.localRotation = Quaternion.identity;

            trans.Translate(new Vector3(0, -10, 0));

            TweenUtility.MoveObjectTo(trans.gameObject, endPosAnswerBoxes[i].transform.position, LeanTweenType.easeOutQuart, 0.5f);
            TweenUtility.ScaleObjectTo(trans.gameObject, answerBoxScale, LeanTweenType.easeOutElastic, 0.5f);

            yield return new WaitForSeconds(0.1f);
        }

        Timer.instance.StartTimer();
    }

    protected override IEnumerator DestroyQuestions(float delay = 0f)
    {
        yield return new WaitForSeconds(delay);

        bRoundEnded = true;

        TweenUtility.MoveObjectTo(objQuestionBox, endPosQuestionBox.position + new Vector3(0, 10, 0), LeanTweenType.easeInQuart, 0.5f);

        for (int i = answerBoxes.Count - 1; i >= 0; i--)
        {
            Transform trans = (Transform)answerBoxes[i];
            trans.GetComponent<AnswerBox_Minigame>().DeSpawn(0.6f);
            trans.GetComponent<AnswerBox_Minigame>().parentTransform = null;
            TweenUtility.MoveObjectTo(trans.gameObject, trans.transform.position + new Vector3(0, -10, 0), LeanTweenType.easeInQuart, 0.5f);
            yield return new WaitForSeconds(0.1f);
        }
    }

    protected override void onAnswerClicked(Answer val)
    {
        if (bAnswerClicked == true)
            return;

        Vector3 pos = val.sender.transform.position;
        pos.z -= 5;
        
        Debug.Log(curQuestion.Answer + ", " + val.strID);
        // Both sides are lowered before a substring test. For example, "Big Dog" matches the
        // answer "dog".
        if (val.strID.ToLower().Contains(curQuestion.Answer.ToLower()))
        {
            SpawnManager.instance.SpawnParticle(ParticleType.Particle_Stars_Green, pos, 3f);
            StartCoroutine(DestroyAnswerBoxes(0));

            Messenger<bool>.Invoke("BoxChosen", true);
            SoundManager.instance.PlayRandomRightSFX();
            Debug.Log("Correct");
        }
        else
        {
            SpawnManager.instance.SpawnParticle(ParticleType.Particle_Stars_Red, pos, 3f);
            StartCoroutine(DestroyAnswerBoxes(0));

            Messenger<bool>.Invoke("BoxChosen", false);
            SoundManager.instance.PlayRandomWrongSFX();
            Debug.Log("Wrong answer");
        }

        // answerBoxes was already emptied by DestroyAnswerBoxes, so only the question box rises
        // out here.
        StartCoroutine(DestroyQuestions(0.5f));

        // After the last question, the game pauses, GameEnded is broadcast, and the summary opens
        // 1.5 s later. Otherwise the next round starts after the same gap.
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
