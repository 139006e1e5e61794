/*
 * Generates sequences where each word is 0, 1 or 2, and at each position only the action with the
 * same number is correct.
 */
using UnityEngine;

public class LlamaControllerA : LlamaController {

	// Use this for initialization
	void Start () {
        type_ = LlamaType.NORMAL;

        // Keeps the inspector happiness value so ResetHappiness can return to it.
        initialHappiness = happiness;
    }

    protected override void SetWords()
    {
        for (int i = 0; i < words.Length; i++)
        {
            words[i] = Random.Range(0, 3); // One for each hand. 
        }
    }

    protected override void SetSolutions()
    {
        for (int i = 0; i < solutions.GetLength(0); i++)
        {
            for (int j = 0; j < solutions.GetLength(1); j++)
            {
                solutions[i, j] = false;
            }
        }

        // Marks one true cell per column, e.g. words {2,0} marks row 2 of column 0 and row 0 of
        // column 1.
        for (int j = 0; j < words.Length; j++)
        {
            solutions[words[j], j] = true;
        }
    }

    public override void PlayDifficulty(int number)
    {
        words = new int[number];
        solutions = new bool[3, number];

        SetWords();
        SetSolutions();
    }
  }
