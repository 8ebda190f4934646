/*
 * Summary screen for lessons. It always awards three stars and counts the lesson as won, picks a
 * random congratulation message, saves reading or practice progress, animates the stars and plays
 * a cheer sound. Its UpdateProfile override uses the per-type index instead of curLevel and stores
 * no star record.
 */
using UnityEngine;
using UnityEngine.UI;

public class SummaryLessonsMenu : SummaryMenu
{
    public override void SetupMenu()
    {
        // The full base setup runs first; the steps below then replace its star count and status
        // message.
        base.SetupMenu();

        CheckMaximumLevels();

        // Because numStars is fixed at 3, bWon is always true here and the win message is chosen.
        numStars = 3; 

        for(int i = 0; i < stars.Length; i++)
        {
            stars[i].localScale = Vector3.zero;
        }

        if(numStars > 0)
        {
            bWon = true;
        }
        else
        {
            bWon = false;
        }

        string[] messagesWin = {"ID_CongratulationWonMessageA", "ID_CongratulationWonMessageB", "ID_CongratulationWonMessageC"};
        string[] messagesLost = {"ID_LostMessageA", "ID_LostMessageB", "ID_LostMessageC"};

        if(bWon)
        {
            txtSummaryStatus.SetText(messagesWin[Random.Range(0, messagesWin.Length)]);
        }
        else
        {
            txtSummaryStatus.SetText(messagesLost[Random.Range(0, messagesWin.Length)]);
        }

        UpdateProfile();

        StartCoroutine(DoStarsAnimations());

        SoundManager.instance.PlaySFX(SFXType.SFX_Yayy, Vector3.zero, 1f);
    }

    protected override void UpdateProfile()
    {
        int curMaxIndex = PlayerProfile.GetCurLevel(GlobalVariables.gameType);
        int oldIndex = 0;

        if(GlobalVariables.gameType == GameType.Reading)
        {
            oldIndex = GlobalVariables.curReadingIndex;
        }
        else if(GlobalVariables.gameType == GameType.Practice)
        {
            oldIndex = GlobalVariables.curPracticeIndex;
        }

        // Example: oldIndex 4 with saved level 5 gives 5 >= 5, so level 5 is saved. With saved
        // level 7, nothing changes, so replaying an earlier lesson never lowers progress. Game
        // types other than Reading and Practice leave oldIndex at 0.
        if(oldIndex + 1 >= curMaxIndex)
        {
            PlayerProfile.SetCurLevel(GlobalVariables.gameType, oldIndex + 1);
        }
    }
}
