/*
 * Base for llama behaviours. Subclasses fill words with a random sequence and solutions with a
 * grid of action rows by sequence-position columns. The class also holds the happiness counter,
 * which the game compares with maxHappiness and resets to its starting value.
 */
using UnityEngine;

//Use an abstract for a kind of dummy class for type checking
//This is "pure virtual base support"
public abstract class LlamaController : MonoBehaviour {
    public GameObject llama;
    public int happiness;
    public int maxHappiness;
    protected int initialHappiness;
    protected LlamaType type_;
    protected int[] words;
    protected bool[,] solutions;

    protected abstract void SetWords();
    protected abstract void SetSolutions();

    public void IncreaseHappiness()
    {
        happiness += 1;
    }

    public void DecreaseHappiness()
    {
        happiness -= 1;
    }

    public int GetHappiness()
    {
        return happiness;
    }

    public bool IsActionCorrect(int actionNumber, int actionCount)
    {
        // actionNumber must be below the row count and actionCount below the sequence length, or
        // the array access throws.
        return solutions[actionNumber, actionCount];
    }

    public int NumberOfSolutions()
    {
        return solutions.GetLength(1);
    }

    public bool IsLlamaHappy()
    {
        return happiness >= maxHappiness;
    }

    public bool IsLlamaAngry()
    {
        return (happiness <= 0);
    }

    public void ResetHappiness()
    {
        happiness = initialHappiness;
    }

    public int[] GetWords()
    {
        return words;
    }

    public abstract void PlayDifficulty(int number);
}
