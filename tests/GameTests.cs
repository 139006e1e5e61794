/*
 * Tests the game through Program.BuildScene, driving time by calling Engine.RunFrame with 0 or 1
 * seconds. Console output and errors go to string writers, so tests can assert on printed lines
 * such as "LlamaA: talking". The engine clock, its waiting list, the active scene and
 * GameController.instance are static and shared across tests. The constructor resets the instance
 * and Dispose drains waiting coroutines, so each test starts from a quiet engine.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so that the tests run one after another on the stand-in's static clock.
public class GameTests : IDisposable
{
    /// <summary>
    /// Output() returns this text and clears it, so each assert sees only what was printed since
    /// the last call.
    /// </summary>
    StringWriter output = new StringWriter();
    StringWriter errors = new StringWriter();

    public GameTests()
    {
        // Each test builds a new GameController. The last test shows that one added while instance
        // is set is destroyed.
        GameController.instance = null;
        Console.SetOut(output);
        Console.SetError(errors);
    }

    // Lets what a test left running end before the next test.
    public void Dispose()
    {
        do
        {
            // Runs one-second frames until no coroutine waits, so nothing from this test resumes
            // during the next.
            Engine.RunFrame(1f);
        }
        while (Engine.Waiting);
    }

    GameController StartGame()
    {
        GameController game = Program.BuildScene();
        // A zero-second frame calls Start on the new components without moving the clock.
        Engine.RunFrame(0f);
        return game;
    }

    string Output()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    // The right action for every word of the llama's sequence, then frames until all is spoken.
    static void AnswerSequence(GameController game, LlamaController llama)
    {
        // Clicking each word itself is always right, since LlamaA accepts an action equal to the
        // word.
        foreach (int word in llama.GetWords())
        {
            game.ActionButtonClicked(word);
        }
        while (Engine.Waiting)
        {
            Engine.RunFrame(1f);
        }
    }

    [Fact]
    public void StartSpeaksAOneWordSequenceOfTheFirstLlama()
    {
        GameController game = StartGame();
        int[] words = game.llamas[0].GetWords();

        Assert.Single(words);
        // The clip put on the AudioSource is the shuffled clip at the spoken word's index.
        Assert.Same(game.ac.shuffled_clips[words[0]], game.gameObject.GetComponent<AudioSource>().clip);
        Assert.Contains("LlamaA: talking", Output());
    }

    [Fact]
    public void ShuffleKeepsTheClipsAndLeavesClipsAAsSet()
    {
        GameController game = Program.BuildScene();
        // Copied before the frame whose Start shuffles, so the original order can be compared.
        AudioClip[] set = (AudioClip[])game.ac.clipsA.Clone();
        Engine.RunFrame(0f);

        Assert.Equal(set, game.ac.clipsA);
        Assert.Equal(set.Length, game.ac.shuffled_clips.Count);
        Assert.All(set, clip => Assert.Contains(clip, game.ac.shuffled_clips));
    }

    [Fact]
    public void RightAnswerRaisesHappinessAndTheNextSequenceIsSpokenASecondLater()
    {
        GameController game = StartGame();
        LlamaController llama = game.llamas[0];
        // Drops the start-up output so the asserts below see only the clicks.
        Output();

        game.ActionButtonClicked(llama.GetWords()[0]);
        // The second identical click leaves happiness at 1, and nothing is spoken until a frame
        // passes the wait.
        game.ActionButtonClicked(llama.GetWords()[0]);
        Assert.Equal(1, llama.GetHappiness());
        Assert.DoesNotContain("talking", Output());

        Engine.RunFrame(1f);
        Assert.Contains("LlamaA: talking", Output());
    }

    [Fact]
    public void WrongAnswersAngerTheLlamaRestartInputAndTheThirdBringsANewSequence()
    {
        GameController game = StartGame();
        LlamaController llama = game.llamas[0];
        AnswerSequence(game, llama);
        // Two answered sequences give a two-word sequence at happiness 0, as the next test
        // asserts.
        AnswerSequence(game, llama);
        int[] words = llama.GetWords();

        game.ActionButtonClicked(words[0]);
        // (w + 1) % 3 never equals w: 2 gives 0 and 4 gives 2. So this is always a wrong action
        // for LlamaA.
        game.ActionButtonClicked((words[1] + 1) % 3);
        Assert.Equal(-1, llama.GetHappiness());
        Assert.Contains("LlamaA: angry", Output());
        game.ActionButtonClicked(words[0]);
        Assert.Contains("LlamaA: heart1", Output());
        // A second wrong answer; the frame after it brings no new sequence yet.
        game.ActionButtonClicked((words[1] + 1) % 3);
        Engine.RunFrame(1f);
        Assert.DoesNotContain("talking", Output());

        // The third wrong answer gives -3, and after one frame a new sequence is spoken.
        game.ActionButtonClicked((words[0] + 1) % 3);
        Assert.Equal(-3, llama.GetHappiness());
        Engine.RunFrame(1f);
        // Compares references, so this passes when a new array was made.
        Assert.NotSame(words, llama.GetWords());
        Assert.Contains("LlamaA: talking", Output());
    }

    [Fact]
    public void LlamaATakesOnlyTheWordAndLlamaBAlsoTheWordModThree()
    {
        GameController game = Program.BuildScene();
        // Words are random, so fifty rounds cover the possible words.
        for (int n = 0; n < 50; n++)
        {
            foreach (LlamaController llama in game.llamas)
            {
                llama.PlayDifficulty(1);
                int word = llama.GetWords()[0];
                bool b = llama is LlamaControllerB;
                // For LlamaB with word 4, actions 4 and 1 are correct; LlamaA accepts only 4.
                for (int action = 0; action < (b ? 6 : 3); action++)
                {
                    Assert.Equal(action == word || (b && action == word % 3), llama.IsActionCorrect(action, 0));
                }
            }
        }
    }

    [Fact]
    public void HappinessLengthensTheSequenceUpToMaxDifficultyThenWins()
    {
        GameController game = StartGame();
        LlamaController llama = game.llamas[0];
        AnswerSequence(game, llama);
        AnswerSequence(game, llama);
        Assert.Equal(2, llama.GetWords().Length);
        Assert.Equal(0, llama.GetHappiness());
        Assert.DoesNotContain("You win", Output());

        // Four more answered sequences reach maxDifficulty, 3 words, and the win message.
        for (int i = 0; i < 4; i++)
        {
            AnswerSequence(game, llama);
        }
        Assert.Equal(3, llama.GetWords().Length);
        Assert.Contains("You win", Output());
    }

    [Fact]
    public void SelectedLlamaSpeaksAndShowsTheHeart()
    {
        GameController game = StartGame();
        Output();

        game.SelectLlama(1);
        Assert.Contains("LlamaB: talking", Output());
        game.ActionButtonClicked(game.llamas[1].GetWords()[0]);
        string shown = Output();
        Assert.Contains("LlamaB: heart1", shown);
        // Only the selected llama reacts.
        Assert.DoesNotContain("LlamaA", shown);
    }

    [Fact]
    public void SecondGameControllerIsDestroyedAndTheFirstStays()
    {
        GameController first = Program.BuildScene();
        GameObject second = new GameObject("Second");
        second.AddComponent<GameController>();

        Assert.Same(first, GameController.instance);
        // Destroy removes the component from its object, so GetComponent finds none.
        Assert.Null(second.GetComponent<GameController>());
        Assert.Contains("Second GameController", errors.ToString());
    }

    [Fact]
    public void SceneButtonsMakeTheirIndexTheActiveScene()
    {
        GameController game = Program.BuildScene();
        game.gameObject.GetComponent<SceneController>().LoadByIndex(2);
        // The active scene is static, so 2 then 3 shows that each call replaced it.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        new GameObject("Menu").AddComponent<LoadScreenOnClick>().LoadByIndex(3);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }
}
