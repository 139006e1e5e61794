/*
 * Runs play for the selected llama. It builds a word sequence at the current difficulty, has the
 * audio controller speak it, and checks each action button click against the next position.
 * Correct clicks advance actionCount, and a finished sequence raises happiness; enough happiness
 * raises difficulty up to maxDifficulty. Wrong clicks restart from the first word, and each third
 * failure brings a new sequence. The static instance lets the audio controller reach the llamas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {

    public LlamaController[] llamas;
    int selectedLlama;
    int difficulty;
    int actionCount;
    bool waiting = true;
    public int maxDifficulty;

    public static GameController instance;
    public AudioController ac;
    Animator anim;
    Animation animat;

    int failureCount;

    private void Awake()
    {

        // Only the first instance is kept and survives scene loads; Destroy(this) removes only the
        // component, not its GameObject.
        if (instance == null)
        {
            instance = this;
            //Pass characters among those levels
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Debug.LogError("Second GameController instantiated. Fix me now!");
            Destroy(this);
        }
    }

    // Use this for initialization
    void Start () {

        selectedLlama = 0;
        actionCount = 0;
        failureCount = 0;

        // SelectLlama fetches the animator again for the chosen llama.
        anim = llamas[selectedLlama].llama.GetComponent<Animator>();

        difficulty = 1;

        llamas[selectedLlama].PlayDifficulty(difficulty);

        ac.Talk(selectedLlama);

        waiting = true;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    int PickLlamaIndex()
    {
        // Integer Random.Range excludes the upper bound, so the result is a valid index into
        // llamas.
        return Random.Range(0, llamas.Length);
    }

    IEnumerator WaitForFailure()
    {
        actionCount = 0;
        anim.SetTrigger("angry");
        failureCount++;
        llamas[selectedLlama].DecreaseHappiness();

        Debug.Log("Wrong. Difficulty: " + difficulty + "; Happiness: " + llamas[selectedLlama].GetHappiness() + " Failures: " + failureCount);
        yield return new WaitForSeconds(1.0f);

        // failureCount is reset only here and in Start, so three failures need not come in one
        // sequence.
        if (failureCount >= 3)
        {
            failureCount = 0;
            llamas[selectedLlama].PlayDifficulty(difficulty);
            ac.Talk(selectedLlama);
        }

    }

    IEnumerator WaitForSuccess()
    {
        actionCount++;
        anim.SetTrigger("heart" + actionCount);

        if (actionCount >= difficulty)
        {
            llamas[selectedLlama].IncreaseHappiness();
            // A completed sequence is regenerated at once; clicks are ignored until the wait below
            // ends and it is spoken.
            llamas[selectedLlama].PlayDifficulty(difficulty);
        }
        else
        {
            yield break;
        }

        if (llamas[selectedLlama].IsLlamaHappy())
        {
            if (difficulty < maxDifficulty)
            {
                difficulty++;
                llamas[selectedLlama].ResetHappiness();
                llamas[selectedLlama].PlayDifficulty(difficulty);
                // Setting actionCount to the new length makes the click guard refuse input, and
                // the check after the wait then speaks the longer sequence; e.g. difficulty 2
                // becomes 3, and actionCount 3 covers all three columns.
                actionCount = difficulty;
            }
            else
            {
                Debug.Log("You win! Difficulty: " + difficulty + "; Happiness: " + llamas[selectedLlama].GetHappiness());
            }
        }
        
        yield return new WaitForSeconds(1.0f);

        Debug.Log("Correct. ActionCount: " + actionCount + "; Difficulty: " + difficulty + "; Happiness: " + llamas[selectedLlama].GetHappiness());
        // This holds both on completion and on level up; the count resets only after speaking, so
        // clicks made during the wait are ignored.
        if (actionCount >= difficulty)
        {
            ac.Talk(selectedLlama);
            actionCount = 0;
        }
    }

    public void ActionButtonClicked(int actionNumber)
    {
        Debug.Log("actionNumber: " + actionNumber + "; actionCount: " + actionCount);
        // After a completed sequence actionCount stays at its length until the next is spoken.
        if (actionCount >= llamas[selectedLlama].NumberOfSolutions())
        {
            return;
        }
        // actionCount is the position within the sequence, so the click is checked against that
        // column of the solution table.
        if (llamas[selectedLlama].IsActionCorrect(actionNumber, actionCount))
        {
            //Animate Happy
            StartCoroutine(WaitForSuccess());
        }
        else
        {
            //Animate Angry
            StartCoroutine(WaitForFailure());
        }
    }

    //character selection sets their index
    public void SelectLlama(int index)
    {
        // Switching llamas drops progress and speaks a new sequence; difficulty and failureCount
        // carry over.
        selectedLlama = index;
        actionCount = 0;
        anim = llamas[selectedLlama].llama.GetComponent<Animator>();
        llamas[selectedLlama].PlayDifficulty(difficulty);
        ac.Talk(selectedLlama);
    }
}
