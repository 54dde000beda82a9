// Runs the random 3D stage: `dotnet run --project example -- <seed>` builds the stage for that seed (without
// one, RendomGen3D picks and saves a seed) and prints what stands.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Host.Reset();
        if (args.Length > 0)
            PlayerPrefs.SetInt("seed", int.Parse(args[0]));
        Host.SceneBuilder = name => RandomStage.Build();
        var stage = RandomStage.Build();
        Host.Frames(2);

        var gen = stage.generator;
        var hud = stage.general;
        Console.WriteLine("Seed: " + PlayerPrefs.GetInt("seed"));
        Console.WriteLine("Nodes: " + string.Join(" ", gen.activeNodes));
        Console.WriteLine("Bridges: " + string.Join(" ", gen.activeBridges));
        Console.WriteLine("Stars: " + string.Join(" ", gen.activeItems));
        Console.WriteLine($"Max stars {hud.maxNumberOfItem}, solution length {hud.maxNumberOfBridge}, pushes {hud.maxNumberOfPush}, pulls {hud.maxNumberOfPull}");
        Console.WriteLine("HUD rows: " + string.Join(", ", hud.texts.Where(t => t != null).Select(t => t.transform.Find("MaxText").GetComponent<TMPro.TextMeshProUGUI>().text)));
        foreach (var e in Host.Errors) Console.Error.WriteLine("error: " + e.Message);
        return Host.Errors.Count == 0 ? 0 : 1;
    }
}
