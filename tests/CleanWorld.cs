using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game and the stand-in keep static state: tests run one at a time, each from a clean world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class CleanWorld
{
    static Dictionary<FieldInfo, object> gameStatics;

    protected CleanWorld()
    {
        Host.Reset();
        // the game's own static fields go back to the values they had when the game was loaded
        if (gameStatics == null)
            gameStatics = typeof(general).Assembly.GetTypes()
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsGenericType && !f.FieldType.IsArray)
                .ToDictionary(f => f, f => f.GetValue(null));
        foreach (var kv in gameStatics) kv.Key.SetValue(null, kv.Value);
    }
}
