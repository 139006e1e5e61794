/*
 * Generates sequences of words 0 to 5 over six action rows, where a position can accept two
 * actions.
 */
using UnityEngine;

//normal
public class LlamaControllerB : LlamaController {
    // Use this for initialization
    void Start()
    {
        type_ = LlamaType.NORMAL;

        initialHappiness = happiness;
    }

    protected override void SetWords()
    {
        for (int i = 0; i < words.Length; i++)
        {
            words[i] = Random.Range(0,6);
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

        for (int j = 0; j < words.Length; j++)
        {
            solutions[words[j], j] = true;
            // Also accepts the word modulo 3, e.g. word 4 accepts actions 4 and 1; words 0 to 2
            // map to themselves and keep one correct action.
            solutions[words[j] % 3, j] = true;
        }
    }

    public override void PlayDifficulty(int number)
    {
        words = new int[number];
        solutions = new bool[6, number];

        SetWords();
        SetSolutions();
    }
}
