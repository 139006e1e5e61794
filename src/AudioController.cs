/*
 * Plays a llama's word sequence as sounds. Start copies the clip array and shuffles the copy, so
 * each run maps word values to different clips while the inspector array keeps its order. Talk
 * stores the chosen llama's animator and starts a coroutine that plays one clip per word, one
 * second apart, firing a talking trigger for each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public AudioClip[] clipsA;
    public List<AudioClip> shuffled_clips;
    AudioSource source;
    Animator anim;

    // Use this for initialization
    
    void Start () {
        shuffled_clips = new List<AudioClip>(clipsA);
        shuffled_clips = Fisher_Yates_CardDeck_Shuffle(shuffled_clips);
        source = gameObject.GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Shuffles in place and returns the same list; r lies in i to n-1 because NextDouble is below
    /// 1, e.g. n=4, i=1 and 0.5 give r=2.
    /// </summary>
    protected static List<AudioClip> Fisher_Yates_CardDeck_Shuffle(List<AudioClip> aList)
    {

        System.Random _random = new System.Random();

        AudioClip swap;

        int n = aList.Count;
        for (int i = 0; i < n; i++)
        {
            // NextDouble returns a random number between 0 and 1.
            // ... It is equivalent to Math.random() in Java.
            int r = i + (int)(_random.NextDouble() * (n - i));
            swap = aList[r];
            aList[r] = aList[i];
            aList[i] = swap;
        }

        return aList;
    }

    public void Talk(int selectedLlama)
    {
        int[] wordList = GameController.instance.llamas[selectedLlama].GetWords();
        anim = GameController.instance.llamas[selectedLlama].llama.GetComponent<Animator>();

        StartCoroutine(Talking(wordList));

    }

    IEnumerator Talking(int[] wordList)
    {
        for (int i = 0; i < wordList.Length; i++)
        {
            Debug.Log("Sound File Index: " + wordList[i]);
            // Word values index the shuffled list, so it needs more clips than the largest word
            // value.
            source.clip = shuffled_clips[wordList[i]];
            source.Play();
            anim.SetTrigger("talking");
            yield return new WaitForSeconds(1f);
        }
	}
}
