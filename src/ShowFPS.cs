/*
 * Shows a framerate counter on this object's text element, averaged over the last 60 frame times,
 * and registers a "showfps" console command that toggles the text on and off.
 */
using System.Collections.Generic;
using NorvaLio.DevConsole;
using TMPro;
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    private readonly int averageOverFrames = 60;

    private Queue<float> frameTimes;
    private float lastFrame;
    private TextMeshProUGUI textElement;

    private void Awake()
    {
        textElement = GetComponent<TextMeshProUGUI>();

        frameTimes = new Queue<float>(averageOverFrames);
    }
    
    private void Start()
    {
        _ = new SimpleConsoleCommand("showfps", "Display the framerate as an overlay.", null, Toggle, false);
    }

    private void Update()
    {
        // Keeps the queue as a sliding window of at most 60 frames; before it fills, the average
        // uses the frames seen so far.
        if (frameTimes.Count == averageOverFrames)
        {
            frameTimes.Dequeue();
        }

        frameTimes.Enqueue(Time.deltaTime);

        var average = 0f;

        foreach (var queuedTime in frameTimes)
        {
            average += queuedTime;
        }

        average /= frameTimes.Count;

        // Truncated, e.g. a mean frame time of 0.016 s gives 62 fps.
        var frames = (int)(1 / average);

        textElement.text = frames.ToString() + " fps";
    }

    private string Toggle(string[] args)
    {
        textElement.enabled = !textElement.enabled;

        return "FPS display " + (textElement.enabled ? "enabled" : "disabled") + ".";
    }
}
