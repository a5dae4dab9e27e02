/*
 * Runs the game headless on the console. A background thread queues lines from standard input.
 * Each loop step turns at most one queued line into a key press and a developer console line, runs
 * a frame with the real elapsed time, and prints the splash, logo and console state.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

if (args.Length > 0)
{
    Application.dataPath = args[0];
}
var scene = new Scene();
var lines = new BlockingCollection<string>();
new Thread(() =>
{
    for (string line; (line = System.Console.ReadLine()) != null;)
    {
        lines.Add(line);
    }
    lines.CompleteAdding();
}) { IsBackground = true }.Start();

var shown = new Dictionary<string, string>();
void Show(string part, string text)
{
    // A part is printed only when its text has changed since it was last printed.
    if (shown.GetValueOrDefault(part) != text)
    {
        System.Console.WriteLine(part + ": " + (shown[part] = text));
    }
}

var clock = Stopwatch.StartNew();
// The loop ends only once the canvas is hidden and input has both ended and been fully taken.
while (scene.Canvas.activeSelf || !lines.IsCompleted)
{
    Thread.Sleep(16);
    if (lines.TryTake(out string line))
    {
        Input.anyKeyDown = true;
        DevConsole.ConsoleLine = line;
    }
    PlayerLoop.Frame((float)clock.Elapsed.TotalSeconds);
    clock.Restart();
    bool muted = SoundManager.GetInstance().mute;
    Show("splash", scene.Canvas.activeSelf
        ? $"{scene.Splash.sizeDelta}, alpha {scene.Splash.color.a:0.0}, background {scene.Background.color}, muted {muted}"
        : $"hidden, muted {muted}, mute button \"{scene.Menu.muteSoundBtnTXT.text}\"");
    Sprite logo = scene.Logo.LogoSpr.sprite;
    Show("logo", $"{logo.rect.width}x{logo.rect.height}, pivot {logo.pivot}, {logo.pixelsPerUnit} pixels per unit");
    Show("console", scene.Console.text);
}
