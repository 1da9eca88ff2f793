/*
 * Feeds lines to the host while capturing Console output; tests run serially because the capture
 * swaps the process-wide Console.Out.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays input lines through the host's line player and returns what it printed.
public static class Lines
{
    public static string Play(params string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
                Host.Play(line);
        }
        finally
        {
            // restored in finally so a line that throws does not leave later output captured
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static string Scene { get { return SceneManager.activeScene; } }
}
