// Drives the start's host and scene table, as examples/Play does, with its own PlayerPrefs folder.
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Run : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    public readonly Host host;

    public Run(string scene)
    {
        Directory.CreateDirectory(data);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", data);
        FreshStatics();
        host = new Host(output);
        host.Start(scene);
    }

    /// <summary>
    /// The scripts' static fields as a new start of the game has them, read when the test
    /// assembly loads, before any test: the runtime runs a type initializer once only, so invoking
    /// it again changes nothing, and its values are kept here to be put back.
    /// </summary>
    static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

    [ModuleInitializer]
    internal static void ReadInitialStatics()
    {
        foreach (var type in typeof(BeginScript).Assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition || type.Name.Contains("<"))
            {
                continue;
            }
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    initial[field] = Copy(field.GetValue(null));
                }
            }
        }
    }

    /// <summary>
    /// The scripts' static fields as a new start of the game has them: the tests share one
    /// process, so a flag one leaves (BeginScript.Back, a pad click) would reach the next.
    /// </summary>
    static void FreshStatics()
    {
        foreach (var pair in initial)
        {
            pair.Key.SetValue(null, Copy(pair.Value));
        }
    }

    /// <summary>
    /// A copy a test may change: an array (the inventory) is copied item by item.
    /// </summary>
    static object Copy(object value)
    {
        var array = value as Array;
        if (array == null)
        {
            return value;
        }
        var copy = (Array)array.Clone();
        var clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);
        for (var i = 0; i < copy.Length; i++)
        {
            var item = copy.GetValue(i);
            if (item != null && !(item is string) && !item.GetType().IsValueType)
            {
                copy.SetValue(clone.Invoke(item, null), i);
            }
        }
        return copy;
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    public string Do(params string[] commands)
    {
        var start = output.GetStringBuilder().Length;
        foreach (var command in commands)
        {
            host.Do(command);
        }
        return output.ToString().Substring(start);
    }

    /// <summary>
    /// PlayScene after the setup commands, with the level's own waves held back: the test places
    /// the enemies it needs.
    /// </summary>
    public static Run HeldBackLevel(params string[] setup)
    {
        var run = new Run("BeginScene");
        run.Do(setup);
        run.Do("load PlayScene", "wait 0.1");
        GameObject.Find("Manager").GetComponent<LevelManager>().StopAllCoroutines();
        return run;
    }

    /// <summary>
    /// The printed line that starts so.
    /// </summary>
    public static string Line(string printed, string start)
    {
        return printed.Split('\n').First(l => l.StartsWith(start));
    }

    /// <summary>
    /// The enemy's health bar: its life over its starting life.
    /// </summary>
    public static float HealthBar(GameObject enemy)
    {
        return enemy.transform.Find("fullHP").Find("HealthHolder").localScale.x;
    }

    public void Dispose()
    {
        Directory.Delete(data, true);
    }
}
