/*
 * Runs the game at a console: Main builds the scene, and a background thread turns each input line
 * into a queue entry. The main thread then loops. Each pass advances Engine by the real seconds
 * since the last pass, hands every queued line to Click, and sleeps. Click maps a bare number to
 * ActionButtonClicked, "llama N" to SelectLlama and "scene N" to SceneController.LoadByIndex. The
 * tests reuse BuildScene to get the same scene.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

// Does the engine's part: builds the scene, runs the frames and turns typed lines into button clicks.
public static class Program
{
    /// <summary>
    /// Filled by the reader thread and drained by the main loop; the concurrent queue lets both
    /// threads use it without a lock.
    /// </summary>
    static ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
    /// <summary>
    /// Volatile so that the main loop's condition sees the reader thread's write.
    /// </summary>
    static volatile bool inputEnded;

    // The scene as the inspector sets it.
    public static GameController BuildScene()
    {
        // AddComponent calls Awake at once, so each component's Awake sees only the components
        // added before it on Main. Start waits for the first RunFrame, after the fields below are
        // set.
        GameObject main = new GameObject("Main");
        main.AddComponent<AudioSource>();
        AudioController ac = main.AddComponent<AudioController>();
        ac.clipsA = new AudioClip[6];
        for (int i = 0; i < ac.clipsA.Length; i++)
        {
            // These names, word0 to word5, are what AudioSource.Play prints.
            ac.clipsA[i] = new AudioClip { name = "word" + i };
        }
        GameController game = main.AddComponent<GameController>();
        main.AddComponent<SceneController>();
        game.llamas = new LlamaController[] { AddLlama<LlamaControllerA>("LlamaA"), AddLlama<LlamaControllerB>("LlamaB") };
        game.ac = ac;
        game.maxDifficulty = 3;
        return game;
    }

    /// <summary>
    /// The Animator is added before the controller, so it already exists when the controller's
    /// Awake runs.
    /// </summary>
    static LlamaController AddLlama<T>(string name) where T : LlamaController, new()
    {
        GameObject llama = new GameObject(name);
        llama.AddComponent<Animator>();
        T controller = llama.AddComponent<T>();
        controller.llama = llama;
        controller.happiness = 0;
        controller.maxHappiness = 2;
        return controller;
    }

    static void Main()
    {
        Console.WriteLine("Type an action number, \"llama N\" or \"scene N\"; end the input to quit.");
        GameController game = BuildScene();
        Thread reader = new Thread(() =>
        {
            string line;
            // ReadLine returns null once input ends, for example when a piped file is exhausted.
            while ((line = Console.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
            // Set only after the last line is queued, so the loop cannot see the flag and an empty
            // queue while lines are still unqueued.
            inputEnded = true;
        });
        // A background thread does not keep the process alive while ReadLine is blocked.
        reader.IsBackground = true;
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        float last = 0f;
        // The loop goes on while input may still come, lines are queued or a coroutine still
        // waits.
        do
        {
            // The delta is the real time since the last pass: at 0.52 s after 0.50 s, the frame
            // advances 0.02 s.
            float now = (float)clock.Elapsed.TotalSeconds;
            Engine.RunFrame(now - last);
            last = now;
            string line;
            while (lines.TryDequeue(out line))
            {
                // Lines split on single spaces, so "llama  1" gives three words and matches no
                // command.
                Click(game, line.Trim().Split(' '));
            }
            Thread.Sleep(20);
        }
        while (!inputEnded || !lines.IsEmpty || Engine.Waiting);
    }

    static void Click(GameController game, string[] words)
    {
        int number;
        try
        {
            if (words.Length == 1 && int.TryParse(words[0], out number))
            {
                game.ActionButtonClicked(number);
            }
            else if (words.Length == 2 && int.TryParse(words[1], out number))
            {
                // A first word other than "llama" or "scene" is ignored.
                if (words[0] == "llama")
                {
                    game.SelectLlama(number);
                }
                else if (words[0] == "scene")
                {
                    game.gameObject.GetComponent<SceneController>().LoadByIndex(number);
                }
            }
        }
        catch (Exception e)
        {
            // A failing command is reported and the loop goes on.
            Console.Error.WriteLine(e);
        }
    }
}
